using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace DataUtilities
  {
  /// <summary>
  /// The SQL connection string that overrides the default one, kept encrypted for this machine.
  /// </summary>
  public static class ConnectionStringEncyption
    {
    public const String Key = AI.RegistryManagement.Key + "\\Db";
    public const String ValueName = "ConnectionStringOverride";

    /// <summary>
    /// Stored as base64 text of its ProtectedData (LocalMachine) form. Reads as empty when
    /// nothing is stored, and as the stored text itself when that is not in encrypted form.
    /// </summary>
    public static String ConnectionStringOverride
      {
      get
        {
        String stored = StoredValue;
        try
          {
          return Encoding.UTF8.GetString( ProtectedData.Unprotect( Convert.FromBase64String( stored ), null, DataProtectionScope.LocalMachine ) );
          }
        catch ( Exception e ) when ( e is FormatException || e is CryptographicException )
          {
          return stored;
          }
        }
      set
        {
        byte[] encrypted = ProtectedData.Protect( Encoding.UTF8.GetBytes( value ), null, DataProtectionScope.LocalMachine );
        Registry.SetValue( Key, ValueName, Convert.ToBase64String( encrypted ) );
        }
      }

    /// <summary>
    /// The value as it is in the registry; empty when none is stored.
    /// </summary>
    public static String StoredValue
      {
      get { return ( Registry.GetValue( Key, ValueName, null ) as String ) ?? ""; }
      }
    }
  }
