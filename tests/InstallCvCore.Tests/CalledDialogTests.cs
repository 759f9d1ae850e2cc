/*
 * Tests the two microscope flags, stored as separate registry values, and RunExe, each starting
 * from a cleared registry key.
 */
using System.Diagnostics;
using AI;
using Xunit;

namespace InstallCvCore.Tests
  {
  public class CalledDialogTests
    {
    public CalledDialogTests()
      {
      CasebaseTests.ClearRegistry();
      }

    [Fact]
    public void ZeissFlagsAreStoredApart()
      {
      Assert.False( RegistryManagement.ZeissAxioImagerInstalled );
      RegistryManagement.OtherZeissInstalled = true;
      Assert.True( RegistryManagement.OtherZeissInstalled );
      Assert.False( RegistryManagement.ZeissAxioImagerInstalled );
      }

    [Fact]
    public void RunExeStartsTheProgramWithItsArguments()
      {
      // Exit code 3 can only come from the -c script, so it shows that the arguments reached the
      // shell.
      Process process = ProcessLaunch.RunExe( "/bin/sh", "-c \"exit 3\"" );
      Assert.True( process.WaitForExit( 10000 ) );
      Assert.Equal( 3, process.ExitCode );
      }
    }
  }
