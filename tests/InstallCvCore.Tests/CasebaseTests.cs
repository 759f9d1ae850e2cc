/*
 * Tests Casebase against the real file system and registry: a path written by SetServer is read
 * back and found valid, missing or empty paths fail with their status texts, and GetMachineName
 * splits UNC paths.
 */
using System;
using System.IO;
using AI;
using Microsoft.Win32;
using Xunit;

// The tests share this machine's registry key, so they run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace InstallCvCore.Tests
  {
  public class CasebaseTests
    {
    public CasebaseTests()
      {
      ClearRegistry();
      }

    // every test starts with nothing stored under RegistryManagement.Key
    internal static void ClearRegistry()
      {
      // Strips the hive prefix because DeleteSubKeyTree takes a path under LocalMachine; false
      // makes a missing key no error, so the first run passes too.
      Registry.LocalMachine.DeleteSubKeyTree( RegistryManagement.Key.Substring( "HKEY_LOCAL_MACHINE\\".Length ), false );
      }

    [Fact]
    public void CasebaseStoredOnOkIsShownAndValidAtStart()
      {
      Assert.Equal( "", RegistryManagement.ServerPath );
      // An existing folder, so the check below can pass.
      String folder = Path.GetTempPath();
      RegistryManagement.SetServer( Casebase.GetMachineName( folder ), folder );

      Casebase casebase = new Casebase() { Path = RegistryManagement.ServerPath };
      casebase.CheckIsValid();
      Assert.Equal( folder, casebase.Path );
      Assert.True( casebase.IsValid, casebase.Status );
      }

    [Fact]
    public void MissingFolderOrEmptyPathIsNotValid()
      {
      // A fresh Guid names a folder that does not exist.
      Casebase casebase = new Casebase() { Path = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() ) };
      casebase.CheckIsValid();
      Assert.False( casebase.IsValid );
      Assert.Equal( "Cannot reach " + casebase.Path, casebase.Status );

      casebase.Path = "";
      casebase.CheckIsValid();
      Assert.False( casebase.IsValid );
      Assert.Equal( "No casebase path given.", casebase.Status );
      }

    [Fact]
    public void MachineNameIsTheServerOfAUncPath()
      {
      Assert.Equal( "PC", Casebase.GetMachineName( "\\\\PC\\Share" ) );
      Assert.Equal( "PC", Casebase.GetMachineName( "\\\\PC" ) );
      Assert.Equal( "", Casebase.GetMachineName( "C:\\Casebase" ) );
      }
    }
  }
