/*
 * Lets the user edit a copy of the casebase location and, on OK, save it to the registry. The
 * constructor copies the passed-in settings into a private Casebase that becomes the data context,
 * so edits leave the caller's object untouched until the owner reads the Casebase property after a
 * true dialog result. Path verification runs on a worker thread while the window is disabled and a
 * busy indicator shows, then re-enables the window through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Security.Permissions;

namespace AI
  {
  [RegistryPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
  public partial class CasebaseConfiguration : Window
    {
    public CasebaseConfiguration( ConnectionSettings currentSettings )
      {
      InitializeComponent();

      // copy settings for editing
      casebase = new Casebase();
      casebase.CopyFrom( currentSettings.Casebase );
      this.DataContext = casebase;
      // The check runs on the copy as soon as the dialog opens, before the user has changed
      // anything.
      casebase.CheckIsValid();

      // add examples to help user 
      example1.Text = "\\\\" + Environment.MachineName;
      example2.Text = "\\\\" + Environment.MachineName + "\\CytoVision";
      example3.Text = "\\\\ANOTHER-MACHINE";
      example4.Text = "\\\\ANOTHER-MACHINE\\CytoVision";
      }

    private void OnCloseClick( object sender, RoutedEventArgs e )
      {
      this.DialogResult = false;
      }

    private void OnOk( object sender, RoutedEventArgs e )
      {
      // strip trailing separators and store the casebase in the registry
      try
        {
        // Trailing backslashes are removed one at a time, so \\HOST\share\\ becomes \\HOST\share
        // before the machine name is taken from it and both are stored.
        while ( casebase.Path.EndsWith( "\\" ) )
          {
          casebase.Path = casebase.Path.Remove( casebase.Path.Length - 1 );
          }
        RegistryManagement.SetServer( Casebase.GetMachineName( casebase.Path ), casebase.Path );
        }
      catch ( Exception ee )
        {
        MessageBox.Show( "Problem updating registry.\nException: " + ee.Message );
        }

      // close
      this.DialogResult = true;
      }

    private Casebase casebase;
    public Casebase Casebase
      {
      get { return casebase; }
      }

    private void OnVerifyPath( object sender, RoutedEventArgs e )
      {
      verifyBusy.IsBusy = true;
      IsEnabled = false;

      // check our path / machine off the dispatcher thread
      Casebase casebase = (Casebase)DataContext;
      // The worker checks the same object the form is bound to, and the UI is restored through
      // BeginInvoke because controls may only be touched on the dispatcher thread.
      System.Threading.Thread worker = new System.Threading.Thread( () =>
      {
        casebase.CheckIsValid();
        Dispatcher.BeginInvoke( System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)( () =>
          {
          verifyBusy.IsBusy = false;
          IsEnabled = true;
          } ) );
      } );
      worker.Start();
      }
    }
  }
