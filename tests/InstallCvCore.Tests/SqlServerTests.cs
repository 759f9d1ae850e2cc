/*
 * Tests SqlServer connections against a local server started by SqlServerStandIn for instance
 * CASES, checking that an encrypted override round-trips through FromRegistry, that a wrong
 * password yields the server's login-failed text, and that plain stored strings get encrypted.
 */
using System;
using AI;
using DataUtilities;
using Microsoft.Win32;
using Stubs;
using Xunit;

namespace InstallCvCore.Tests
  {
  public class SqlServerTests
    {
    const String Plain = "Data Source=PC;Integrated Security=True";

    public SqlServerTests()
      {
      CasebaseTests.ClearRegistry();
      }

    /// <summary>
    /// Naming the instance makes the client ask the browser on UDP 1434 for its port before it logs
    /// in with SQL authentication.
    /// </summary>
    static SqlServer SqlLogin( String password )
      {
      return new SqlServer() { Machine = "127.0.0.1", InstanceName = "CASES", WindowsAuthentication = false, UserName = "client", Password = password };
      }

    [Fact]
    public void SettingsStoredOnOkAreReadBackAndConnectAtStart()
      {
      using ( new SqlServerStandIn( "CASES", "client", "s3cret" ) )
        {
        String connection = SqlLogin( "s3cret" ).BuildConnectionString( true );
        ConnectionStringEncyption.ConnectionStringOverride = connection;
        // The registry holds the base64 encrypted form, not the text itself.
        Assert.NotEqual( connection, ConnectionStringEncyption.StoredValue );

        SqlServer sql = new InitializeSqlServer().FromRegistry( "PC" );
        // FromRegistry splits Data Source at the first backslash back into machine and instance,
        // so the rebuilt string matches exactly.
        Assert.Equal( connection, sql.BuildConnectionString( true ) );
        Assert.True( sql.IsValid, sql.Status );
        }
      }

    [Fact]
    public void WrongPasswordFailsWithTheServersMessage()
      {
      using ( new SqlServerStandIn( "CASES", "client", "s3cret" ) )
        {
        SqlServer sql = SqlLogin( "wrong" );
        sql.TestConnection();
        Assert.False( sql.IsValid );
        Assert.Contains( "Login failed for user 'client'.", sql.Status );
        }
      }

    [Fact]
    public void WithNothingStoredTheCasebaseMachineIsTriedAndFailsWithNoServer()
      {
      // No server is started in this test, so the connection test fails and IsValid is false.
      SqlServer sql = new InitializeSqlServer().FromRegistry( "127.0.0.1" );
      Assert.Equal( "127.0.0.1", sql.Machine );
      Assert.True( sql.WindowsAuthentication );
      Assert.False( sql.IsValid );
      }

    [Fact]
    public void PlainOverrideIsEncryptedOnClose()
      {
      Registry.SetValue( ConnectionStringEncyption.Key, ConnectionStringEncyption.ValueName, Plain );
      InitializeSqlServer.ManageUnencryptedConnectionString();
      Assert.NotEqual( Plain, ConnectionStringEncyption.StoredValue );
      Assert.Equal( Plain, ConnectionStringEncyption.ConnectionStringOverride );
      }
    }
  }
