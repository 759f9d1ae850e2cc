using System;

namespace AI
  {
  /// <summary>
  /// Which Zeiss microscope is installed, as CytovisionOptions shows and edits it.
  /// </summary>
  public class CytoOptions : NotifyPropertyChanged
    {
    private Boolean zeiss;
    public Boolean Zeiss
      {
      get { return zeiss; }
      set { Set( ref zeiss, value ); }
      }

    private Boolean otherZeiss;
    public Boolean OtherZeiss
      {
      get { return otherZeiss; }
      set { Set( ref otherZeiss, value ); }
      }
    }
  }
