/*
 * Holds a colour scheme as three brushes built from colours in the constructor; Black is the
 * ready-made dark one.
 */
using System.Windows.Media;

namespace Skin
  {
  /// <summary>
  /// The colours that ThemeManager puts into the application's resources.
  /// </summary>
  public class Theme
    {
    public static readonly Theme Black = new Theme( Colors.Black, Colors.WhiteSmoke, Colors.DimGray );

    public Theme( Color background, Color foreground, Color border )
      {
      Background = new SolidColorBrush( background );
      Foreground = new SolidColorBrush( foreground );
      Border = new SolidColorBrush( border );
      }

    /// <summary>
    /// The private setters leave these brushes fixed once the constructor has built them.
    /// </summary>
    public Brush Background { get; private set; }
    public Brush Foreground { get; private set; }
    public Brush Border { get; private set; }
    }
  }
