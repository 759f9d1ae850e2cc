using System;
using System.Windows;
using System.Windows.Controls;

namespace Skin
  {
  /// <summary>
  /// Applies a theme to the whole application through its resources, before any window is shown.
  /// </summary>
  public class ThemeManager
    {
    // resource keys that WindowBorderSmall draws with
    public const String BackgroundKey = "Skin.Background";
    public const String ForegroundKey = "Skin.Foreground";
    public const String BorderKey = "Skin.Border";

    public static readonly ThemeManager Current = new ThemeManager();

    public void ApplyTheme( Theme theme )
      {
      ResourceDictionary resources = Application.Current.Resources;
      resources[BackgroundKey] = theme.Background;
      resources[ForegroundKey] = theme.Foreground;
      resources[BorderKey] = theme.Border;

      // These controls set their own text colour, so WindowBorderSmall's light text does not reach
      // them.
      foreach ( Type type in new[] { typeof( CheckBox ), typeof( RadioButton ), typeof( GroupBox ) } )
        {
        Style style = new Style( type );
        style.Setters.Add( new Setter( Control.ForegroundProperty, theme.Foreground ) );
        resources[type] = style;
        }
      }
    }
  }
