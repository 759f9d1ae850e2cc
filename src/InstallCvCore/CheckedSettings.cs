using System;

namespace AI
  {
  /// <summary>
  /// Settings that are checked: whether the last check passed, and what it found, for the user.
  /// </summary>
  public abstract class CheckedSettings : NotifyPropertyChanged
    {
    private Boolean isValid;
    public Boolean IsValid
      {
      get { return isValid; }
      private set { Set( ref isValid, value ); }
      }

    private String status = "";
    public String Status
      {
      get { return status; }
      private set { Set( ref status, value ); }
      }

    protected void Record( Boolean isValid, String status )
      {
      IsValid = isValid;
      Status = status;
      }
    }
  }
