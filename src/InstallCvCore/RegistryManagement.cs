using System;
using Microsoft.Win32;

namespace AI
  {
  /// <summary>
  /// The client's settings in the registry, in the key that also holds the Db key of the SQL
  /// connection string.
  /// </summary>
  public static class RegistryManagement
    {
    public const String Key = "HKEY_LOCAL_MACHINE\\Software\\BradeDex\\Cytovision";

    /// <summary>
    /// The casebase folder; empty when none is stored.
    /// </summary>
    public static String ServerPath
      {
      get { return ( Registry.GetValue( Key, "ServerPath", null ) as String ) ?? ""; }
      }

    public static void SetServer( String machineName, String path )
      {
      Registry.SetValue( Key, "Server", machineName );
      Registry.SetValue( Key, "ServerPath", path );
      }

    public static Boolean ZeissAxioImagerInstalled
      {
      get { return GetFlag( "ZeissAxioImagerInstalled" ); }
      set { SetFlag( "ZeissAxioImagerInstalled", value ); }
      }

    public static Boolean OtherZeissInstalled
      {
      get { return GetFlag( "OtherZeissInstalled" ); }
      set { SetFlag( "OtherZeissInstalled", value ); }
      }

    // flags are stored as DWORD 0 or 1; a missing one reads as false
    static Boolean GetFlag( String name )
      {
      return Convert.ToInt32( Registry.GetValue( Key, name, 0 ) ?? 0 ) != 0;
      }

    static void SetFlag( String name, Boolean value )
      {
      Registry.SetValue( Key, name, value ? 1 : 0, RegistryValueKind.DWord );
      }
    }
  }
