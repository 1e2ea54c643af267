/*
 * Code-behind for a dialog that binds to an optional view model and closes its hosting window when
 * OK is clicked.
 */
using System.Windows;
using Brimerel.MIP.UI.App.WpfUI.Common;

namespace Brimerel.MIP.UI.SettingsModule.Dialogs
{
    /// <summary>
    /// Interaction logic for GetUserNameDialog.xaml
    /// </summary>
    public partial class GetUserNameDialog
    {
        public GetUserNameDialog()
        {
            InitializeComponent();
        }

        public GetUserNameDialog(ViewModelBase viewModel)
        {
            // The data context comes first so that bindings created by InitializeComponent see the
            // view model at once.
            DataContext = viewModel;
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }
    }
}
