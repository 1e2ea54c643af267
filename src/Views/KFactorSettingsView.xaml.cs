/*
 * Code-behind for a user control that either starts without a data context or binds the given
 * KFactorsViewModel right after its components are created.
 */
using System.Windows.Controls;
using Brimerel.MIP.UI.SettingsModule.ViewModels;

namespace Brimerel.MIP.UI.SettingsModule.Views
{
    /// <summary>
    /// Interaction logic for KFactorSettingsView.xaml
    /// </summary>
    public partial class KFactorSettingsView : UserControl
    {
        public KFactorSettingsView()
        {
            InitializeComponent();
        }

        public KFactorSettingsView(KFactorsViewModel kFactorsViewModel)
        {
            InitializeComponent();
            DataContext = kFactorsViewModel;
        }
    }
}
