using System.Windows;
using Skin;
using AI;

namespace InstallCvClient
  {
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application
    {
    /// <summary>
    /// Startup handler. The theme is applied before any window is created, then ClientInstall is
    /// shown modally.
    /// </summary>
    private void Main( object sender, StartupEventArgs e )
      {
      // configure user interface ...
      ThemeManager.Current.ApplyTheme(Theme.Black);

      // configure
      AI.ClientInstall ci = new AI.ClientInstall();
      ci.ShowDialog();
      }
    }
  }
