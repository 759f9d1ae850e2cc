/*
 * Dialog for editing a copy of SQL Server connection settings, bound as the data context so the
 * caller's object stays unchanged unless OK is pressed. The authentication choice and the password
 * reach the copy through event handlers, since a password box value cannot be bound. OK stores a
 * connection string built from the copy as the override, and the connection test runs on a worker
 * thread while the window is disabled.
 */
using System.Windows;
using System.Windows.Controls;
using DataUtilities;

namespace AI
  {
  /// <summary>
  /// Interaction logic for SqlConfiguration.xaml
  /// </summary>
  public partial class SqlConfiguration : Window
    {
    public SqlConfiguration( SqlServer initialSqlSettings )
      {
      // start by copying initial Sql Server configuration - user can edit this up to hitting OK
      sql = new SqlServer();
      sql.CopyFrom( initialSqlSettings );

      // initialise user interface
      InitializeComponent();

      // initially data context is copy of our settings
      DataContext = sql;
      // Only the SQL-authentication option is ticked here, and nothing changes when Windows
      // authentication is already set.
      if ( !sql.WindowsAuthentication )
        {
        sqlServerCheck.IsChecked = true;
        }
      password.Password = sql.Password;
      // The copy's connection is tested once when the dialog opens, before any edit.
      sql.TestConnection();
      }

    private SqlServer sql;
    public SqlServer Sql
      {
      get { return sql; }
      }

    private void OnCloseClick( object sender, RoutedEventArgs e )
      {
      this.DialogResult = false;
      }

    private void OnOk( object sender, RoutedEventArgs e )
      {
      // The string is built from the data context, which is the edited copy, and saved before the
      // dialog returns true.
      ConnectionStringEncyption.ConnectionStringOverride = ( (SqlServer)DataContext ).BuildConnectionString( true );
      DialogResult = true;
      }

    private void OnTestConnection( object sender, RoutedEventArgs e )
      {
      testConnectionBusy.IsBusy = true;
      IsEnabled = false;

      // test the connection off the dispatcher thread
      SqlServer sql = (SqlServer)DataContext;
      // The worker tests the bound copy, and BeginInvoke brings the busy state and enabling back
      // onto the dispatcher thread, which alone may touch controls.
      System.Threading.Thread worker = new System.Threading.Thread( () =>
      {
      sql.TestConnection();
      Dispatcher.BeginInvoke( System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)( () =>
        {
        testConnectionBusy.IsBusy = false;
        IsEnabled = true;
        } ) );
      } );
      worker.Start();
      }

    private void SqlAuthChecked( object sender, RoutedEventArgs e )
      {
      ((SqlServer)DataContext).WindowsAuthentication = false;
      }

    private void WindowsAuthChecked( object sender, RoutedEventArgs e )
      {
      ((SqlServer)DataContext).WindowsAuthentication = true;
      }

    private void OnPasswordChanged( object sender, RoutedEventArgs e )
      {
      ((SqlServer)DataContext).Password = password.Password;
      }
    }
  }
