/*
 * Code-behind for a dialog that can take a view model as its data context; its OK handler only
 * closes the hosting window.
 */
using System.Windows;
using Brimerel.MIP.UI.App.WpfUI.Common;

namespace Brimerel.MIP.UI.SettingsModule.Dialogs
{
    /// <summary>
    /// Interaction logic for EditUserGroupDialog.xaml
    /// </summary>
    public partial class EditUserGroupDialog
    {
        public EditUserGroupDialog()
        {
            InitializeComponent();
        }

        public EditUserGroupDialog(ViewModelBase viewModel)
        {
            // Set ahead of InitializeComponent so bindings built while the XAML loads resolve
            // against this view model.
            DataContext = viewModel;
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }
    }
}
