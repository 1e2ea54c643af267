/*
 * Code-behind that leaves the security view without a DataContext until it has loaded, then
 * assigns the view model.
 */
using System.Windows;
using Brimerel.MIP.UI.SettingsModule.ViewModels;

namespace Brimerel.MIP.UI.SettingsModule.Views
{
    /// <summary>
    /// Interaction logic for SecurityView.xaml
    /// </summary>
    public partial class SecurityView
    {
        public SecurityView(SecurityViewModel viewModel)
        {
            DataContext = null;
            InitializeComponent();

            // Loaded can fire again when the view is re-added to the tree, and each time it
            // assigns the same view model again.
            Loaded += (a,b) => DataContext = viewModel;
        }
    }
}
