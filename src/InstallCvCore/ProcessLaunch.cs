using System;
using System.Diagnostics;

namespace AI
  {
  public static class ProcessLaunch
    {
    /// <summary>
    /// Starts a program with the given arguments and returns its process, so the caller can wait
    /// for it to exit.
    /// </summary>
    public static Process RunExe( String exe, String arguments )
      {
      return Process.Start( exe, arguments );
      }
    }
  }
