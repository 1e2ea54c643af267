/*
 * Code-behind for a view that sets its view model as DataContext only once the control has loaded,
 * so its bindings stay empty until then.
 */
using System.Windows;
using System.Windows.Controls;
using ViewModels = Brimerel.MIP.UI.SettingsModule.ViewModels;

namespace Brimerel.MIP.UI.SettingsModule.Views
{
    /// <summary>
    /// Interaction logic for GeneralView.xaml
    /// </summary>
    public partial class GeneralView
	{

		public GeneralView( ViewModels.GeneralViewModel viewModel)
		{
			DataContext = null;
			InitializeComponent();

		    Loaded += (a, b) =>
		    {
		        DataContext = viewModel;
		    };
		}
	}
}
