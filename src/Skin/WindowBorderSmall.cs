using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ThemeManager = Skin.ThemeManager;

namespace AI.Skin
  {
  /// <summary>
  /// Holds a window's content inside a thin border drawn with the brushes of the applied theme;
  /// without one, the window keeps its own colours.
  /// </summary>
  public class WindowBorderSmall : Border
    {
    public WindowBorderSmall()
      {
      BorderThickness = new Thickness( 1 );
      SetResourceReference( BackgroundProperty, ThemeManager.BackgroundKey );
      SetResourceReference( BorderBrushProperty, ThemeManager.BorderKey );
      SetResourceReference( TextElement.ForegroundProperty, ThemeManager.ForegroundKey );
      }
    }
  }
