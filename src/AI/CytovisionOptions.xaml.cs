/*
 * Dialog that loads two mutually exclusive installation flags from the registry into the given
 * options, lets the user choose one behind an enabling checkbox, and writes both back on OK.
 */
using System.Windows;
using System.Windows.Controls;

namespace AI
  {
  public partial class CytovisionOptions : Window
    {
    public CytovisionOptions( CytoOptions options )
      {
      this.options = options;

      options.Zeiss = RegistryManagement.ZeissAxioImagerInstalled;
      options.OtherZeiss = RegistryManagement.OtherZeissInstalled;

      InitializeComponent();

      // This is set after InitializeComponent because the checkbox exists only once the markup is
      // loaded, and it is ticked if either flag was on.
      zeissCheck.IsChecked = options.OtherZeiss || options.Zeiss;

      // When neither flag was set, the first is preselected so a choice exists if the checkbox is
      // ticked later, while the checkbox itself stays unticked.
      if ( !options.Zeiss && !options.OtherZeiss)
        {
        options.Zeiss = true;
        options.OtherZeiss = false;
        }
      }

    private void Zeiss_Checked( object sender, RoutedEventArgs e )
      {
      options.Zeiss = true;
      options.OtherZeiss= false;

      }

    private void OtherZeiss_Checked( object sender, RoutedEventArgs e )
      {
      options.Zeiss = false;
      options.OtherZeiss = true;

      }
    private CytoOptions options;
    public CytoOptions Options
      {
      get { return options; }
      }

    private void OnOk( object sender, RoutedEventArgs e )
      {
      // An unticked checkbox clears both flags whatever choice was made, so false, false is
      // written back.
      if (!zeissCheck.IsChecked.Value)
        {
        options.Zeiss = options.OtherZeiss = false;
        }

      RegistryManagement.ZeissAxioImagerInstalled = options.Zeiss;
      RegistryManagement.OtherZeissInstalled = options.OtherZeiss;

      this.DialogResult = true;
      }
    }
  }
