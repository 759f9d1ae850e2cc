/*
 * Gives settings classes one Set helper that stores a property's new value and raises
 * PropertyChanged, named after the calling property, only when the value changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AI
  {
  /// <summary>
  /// Raises PropertyChanged for the settings that the windows bind to.
  /// </summary>
  public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
    public event PropertyChangedEventHandler PropertyChanged;

    protected void Set<T>( ref T field, T value, [CallerMemberName] String name = null )
      {
      // Values that are equal by Equals raise nothing.
      if ( !EqualityComparer<T>.Default.Equals( field, value ) )
        {
        field = value;
        PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( name ) );
        }
      }
    }
  }
