/*
 * Runs a setup program on a thread-pool thread, checks once a second until it exits, then closes
 * this window through the dispatcher.
 */
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Diagnostics;

namespace AI
  {
  public partial class InstallCytovision : Window
    {
    public InstallCytovision()
      {
      InitializeComponent();

      // run in async mode
      ThreadPool.QueueUserWorkItem( e =>
      {
        // run client setup and wait for it to finish
        Process runner = ProcessLaunch.RunExe( System.IO.Path.Combine("Cytovision", "setup.exe"), "" );
        // Waiting here instead of on the dispatcher thread keeps the window responsive while setup
        // runs.
        while ( !runner.HasExited )
          {
          Thread.Sleep( 1000 );
          }

        Dispatcher.BeginInvoke( System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)( () =>
          {
          Close();
          }));
      } );
      }
    }
  }
