using System;

namespace AI
  {
  /// <summary>
  /// The casebase and SQL Server that ClientInstall shows; the dialogs edit copies of them.
  /// </summary>
  public class ConnectionSettings : NotifyPropertyChanged
    {
    private Casebase casebase = new Casebase();
    public Casebase Casebase
      {
      get { return casebase; }
      set { Set( ref casebase, value ); }
      }

    private SqlServer sql = new SqlServer();
    public SqlServer Sql
      {
      get { return sql; }
      set { Set( ref sql, value ); }
      }

    /// <summary>
    /// True when both the casebase and the SQL Server passed their last check.
    /// </summary>
    public Boolean IsValid
      {
      get { return casebase.IsValid && sql.IsValid; }
      }
    }
  }
