using System;
using System.IO;

namespace AI
  {
  /// <summary>
  /// The shared casebase folder, normally a UNC path such as \\PC\Share.
  /// </summary>
  public class Casebase : CheckedSettings
    {
    private String path = "";
    public String Path
      {
      get { return path; }
      set { Set( ref path, value ); }
      }

    public String MachineName
      {
      get { return GetMachineName( path ); }
      }

    public void CopyFrom( Casebase other )
      {
      Path = other.Path;
      Record( other.IsValid, other.Status );
      }

    /// <summary>
    /// Records whether the folder can be reached; for a UNC path the machine is looked up first,
    /// which can take a while.
    /// </summary>
    public void CheckIsValid()
      {
      String folder = path;
      if ( String.IsNullOrWhiteSpace( folder ) )
        {
        Record( false, "No casebase path given." );
        }
      else
        {
        Boolean found = Directory.Exists( folder );
        Record( found, found ? "Casebase found." : "Cannot reach " + folder );
        }
      }

    /// <summary>
    /// The machine of a UNC path (\\PC or \\PC\Share gives PC); empty for any other path.
    /// </summary>
    public static String GetMachineName( String path )
      {
      if ( path == null || !path.StartsWith( "\\\\" ) )
        {
        return "";
        }
      return path.Substring( 2 ).Split( '\\' )[0];
      }
    }
  }
