/*
 * Code-behind for a dialog that shows data from an optional view model and closes the window that
 * contains it on OK.
 */
using System.Windows;
using Brimerel.MIP.UI.App.WpfUI.Common;

namespace Brimerel.MIP.UI.SettingsModule.Dialogs
{
    /// <summary>
    /// Interaction logic for ViewKFactorDialog.xaml
    /// </summary>
    public partial class ViewKFactorDialog
    {
        public ViewKFactorDialog()
        {
            InitializeComponent();
        }

        public ViewKFactorDialog(ViewModelBase viewModel)
        {
            // Assigned before the XAML loads, so each binding resolves against this view model
            // from the start.
            DataContext = viewModel;
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }
    }
}
