/*
 * Code-behind for a dialog whose XAML can bind to a view model passed to the constructor; clicking
 * the OK button closes whatever window hosts the dialog.
 */
using System.Windows;
using Brimerel.MIP.UI.App.WpfUI.Common;

namespace Brimerel.MIP.UI.SettingsModule.Dialogs
{
    /// <summary>
    /// Interaction logic for AddAvailablePlateTemplatesDialog.xaml
    /// </summary>
    public partial class AddAvailablePlateTemplatesDialog
    {
        public AddAvailablePlateTemplatesDialog()
        {
            InitializeComponent();
        }

        public AddAvailablePlateTemplatesDialog(ViewModelBase viewModel)
        {
            // The view model is assigned before InitializeComponent, so the XAML bindings find it
            // as soon as they are created.
            DataContext = viewModel;
            InitializeComponent();
        }

        private void AddPlateTemplatesOkButton_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }
    }
}
