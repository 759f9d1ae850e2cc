using System;
using System.Data.SqlClient;

namespace AI
  {
  /// <summary>
  /// The SQL Server that the client connects to; IsValid and Status tell how the last connection
  /// test went, with the server's message when it failed.
  /// </summary>
  public class SqlServer : CheckedSettings
    {
    private String machine = "";
    public String Machine
      {
      get { return machine; }
      set { Set( ref machine, value ); }
      }

    private String instanceName = "";
    public String InstanceName
      {
      get { return instanceName; }
      set { Set( ref instanceName, value ); }
      }

    private Boolean windowsAuthentication = true;
    public Boolean WindowsAuthentication
      {
      get { return windowsAuthentication; }
      set { Set( ref windowsAuthentication, value ); }
      }

    private String userName = "";
    public String UserName
      {
      get { return userName; }
      set { Set( ref userName, value ); }
      }

    private String password = "";
    public String Password
      {
      get { return password; }
      set { Set( ref password, value ); }
      }

    public void CopyFrom( SqlServer other )
      {
      Machine = other.Machine;
      InstanceName = other.InstanceName;
      WindowsAuthentication = other.WindowsAuthentication;
      UserName = other.UserName;
      Password = other.Password;
      Record( other.IsValid, other.Status );
      }

    /// <summary>
    /// Connects to Machine, or Machine\InstanceName, with Windows authentication or the user name
    /// and password; the password is left out when not included.
    /// </summary>
    public String BuildConnectionString( Boolean includePassword )
      {
      SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
      builder.DataSource = String.IsNullOrEmpty( instanceName ) ? machine : machine + "\\" + instanceName;
      builder.IntegratedSecurity = windowsAuthentication;
      if ( !windowsAuthentication )
        {
        builder.UserID = userName;
        if ( includePassword )
          {
          builder.Password = password;
          }
        }
      return builder.ConnectionString;
      }

    public void TestConnection()
      {
      try
        {
        using ( SqlConnection connection = new SqlConnection( BuildConnectionString( true ) ) )
          {
          connection.Open();
          }
        Record( true, "Connected." );
        }
      catch ( Exception e )
        {
        Record( false, e.Message );
        }
      }
    }
  }
