/*
 * Top-level client setup window that shows and edits one shared ConnectionSettings resource, found
 * under the key "connection", holding casebase and SQL Server settings. On opening, a background
 * thread reads the casebase path from the registry, checks it, and derives SQL settings from the
 * casebase machine name. It then hands both back to the dispatcher thread, which fills in the
 * shared settings and ends the busy state. Each configure button opens a modal editor on the
 * current settings and replaces the matching part only when the editor returns true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;
using System.Threading;
using System.Security.Permissions;

namespace AI
  {
  [RegistryPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
  public partial class ClientInstall : Window
    {
    public ClientInstall()
      {
      // initialise UI
      InitializeComponent();
      // get data settings
      ConnectionSettings mySettings = (ConnectionSettings)FindResource( "connection" );
      DataContext = mySettings;
      // start in busy state
      casebaseBusy.IsBusy = true;
      sqlBusy.IsBusy = true;
      // The window stays disabled until the background thread posts back, so no button acts on
      // settings that are still loading.
      IsEnabled = false;
      // configure casebase and database settings in our background thread
      Thread configurator = new Thread( () =>
        {
        // initialise casebase settings
        Casebase casebase = InitialiseCasebaseFromRegistry();
        casebase.CheckIsValid();

        // initialise sql settings
        SqlServer sql = InitialiseSqlFromRegistry( casebase.MachineName );

        // done  - inform dispatcher thread of this to update the form
        Dispatcher.BeginInvoke( System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)( () =>
          {
          // The shared settings are assigned only here, on the dispatcher thread, because they are
          // the window's data context.
          mySettings.Casebase = casebase;
          mySettings.Sql = sql;
          sqlBusy.IsBusy = false;
          casebaseBusy.IsBusy = false;
          IsEnabled = true;
          } ) );
        } );
      configurator.Start();
      }

    public ConnectionSettings ConnectionSettings
      {
      get { return (ConnectionSettings)FindResource( "connection" ); }
      }

    #region initialisation
    static void TrySql( SqlServer sql, String machine, String instance )
      {
      sql.Machine = machine;
      sql.InstanceName = instance;
      sql.WindowsAuthentication = false;
      sql.TestConnection();
      }

    static Casebase InitialiseCasebaseFromRegistry()
      {
      return new Casebase() { Path = RegistryManagement.ServerPath };
      }

    SqlServer InitialiseSqlFromRegistry( String casebaseMachineName )
      {
      return new InitializeSqlServer().FromRegistry( casebaseMachineName );
      }
    #endregion

    private Boolean IsPreviousConnectionStringAvilable()
      {
      String odbcConnection = (String)Microsoft.Win32.Registry.GetValue( "HKEY_LOCAL_MACHINE\\Software\\BradeDex\\Cytovision\\Db", "ConnectionStringOverride", "" );
      return !String.IsNullOrWhiteSpace(odbcConnection);
      }

    #region event handlers
    private void OnCloseClick( object sender, RoutedEventArgs e )
      {
      // The unencrypted connection string is handled only when the combined settings report valid,
      // and the window closes either way.
      if ( ( (ConnectionSettings)FindResource( "connection" ) ).IsValid )
        {
        InitializeSqlServer.ManageUnencryptedConnectionString();
        }

      // close
      Close();
      }

    private void OnConfigureCasebase( object sender, RoutedEventArgs e )
      {
      var connections = (ConnectionSettings)FindResource( "connection" );
      CasebaseConfiguration cs = new CasebaseConfiguration( connections );
      cs.Owner = this;
      // ShowDialog returns bool?, and a null result is treated like cancel, so the casebase
      // settings stay as they were.
      if ( cs.ShowDialog()??false )
        {
        connections.Casebase = cs.Casebase;
        }
      }

    private void OnConfigureSql( object sender, RoutedEventArgs e )
      {
      var connections = (ConnectionSettings)FindResource( "connection" );
      var cs = new SqlConfiguration( connections.Sql );
      cs.Owner = this;
      // Only a true result replaces the SQL settings with the editor's edited copy.
      if ( cs.ShowDialog()??false )
        {
        connections.Sql = cs.Sql;
        }
      }

    #endregion
    }
  }
