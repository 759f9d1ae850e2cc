using System;
using System.Data.SqlClient;
using DataUtilities;

namespace AI
  {
  public class InitializeSqlServer
    {
    /// <summary>
    /// Reads the stored connection string back into a SqlServer; with none stored, the casebase's
    /// machine with Windows authentication. The connection is tested before it is returned.
    /// </summary>
    public SqlServer FromRegistry( String casebaseMachineName )
      {
      SqlServer sql = new SqlServer() { Machine = casebaseMachineName };
      String stored = ConnectionStringEncyption.ConnectionStringOverride;
      if ( stored.Length > 0 )
        {
        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder( stored );
        String[] source = builder.DataSource.Split( new[] { '\\' }, 2 );
        sql.Machine = source[0];
        sql.InstanceName = source.Length > 1 ? source[1] : "";
        sql.WindowsAuthentication = builder.IntegratedSecurity;
        sql.UserName = builder.UserID;
        sql.Password = builder.Password;
        }
      sql.TestConnection();
      return sql;
      }

    /// <summary>
    /// Replaces a connection string stored in plain text, as an earlier install or an
    /// administrator may have left it, by its encrypted form.
    /// </summary>
    public static void ManageUnencryptedConnectionString()
      {
      String stored = ConnectionStringEncyption.StoredValue;
      if ( stored.Length > 0 && stored == ConnectionStringEncyption.ConnectionStringOverride )
        {
        ConnectionStringEncyption.ConnectionStringOverride = stored;
        }
      }
    }
  }
