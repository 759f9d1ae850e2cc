using System;
using System.Windows;
using System.Windows.Controls;

namespace AI
  {
  /// <summary>
  /// An indeterminate progress bar that shows only while a check is running.
  /// </summary>
  public class BusyDisplay : ProgressBar
    {
    public BusyDisplay()
      {
      Height = 10;
      IsBusy = false;
      }

    public Boolean IsBusy
      {
      get { return IsIndeterminate; }
      set
        {
        IsIndeterminate = value;
        Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }
      }
    }
  }
