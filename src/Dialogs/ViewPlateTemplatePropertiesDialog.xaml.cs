/*
 * Code-behind for a plate template properties view whose OK button closes the window that hosts
 * it. The second constructor sets DataContext before InitializeComponent, so the XAML bindings can
 * resolve against the view model as soon as they are created.
 */
using System.Windows;
using System.Windows.Controls;
using Brimerel.MIP.UI.App.WpfUI.Common;

namespace Brimerel.MIP.UI.SettingsModule.Dialogs
{
    /// <summary>
    /// Interaction logic for ViewPlateTemplatePropertiesDialog.xaml
    /// </summary>
    public partial class ViewPlateTemplatePropertiesDialog : UserControl
    {
        public ViewPlateTemplatePropertiesDialog()
        {
            InitializeComponent();
        }

        public ViewPlateTemplatePropertiesDialog(ViewModelBase viewModel)
        {
            this.DataContext = viewModel;
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this);
            window.Close();
            
        }
    }
}
