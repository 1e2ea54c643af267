/*
 * Code-behind for a plate adapters view whose content and bindings come from its XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Brimerel.MIP.UI.App.WpfUI.Common;

namespace Brimerel.MIP.UI.SettingsModule.Views
{
    /// <summary>
    /// Interaction logic for PlateAdaptersView.xaml
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Temporary")]
    public partial class PlateAdaptersView : UserControl
    {
        /// <summary>
        /// With this constructor the DataContext is not set here, so it comes from the XAML or is
        /// inherited from the parent element.
        /// </summary>
        public PlateAdaptersView()
        {
            InitializeComponent();
        }

        public PlateAdaptersView(ViewModelBase viewModel)
        {
            // The view model is set before InitializeComponent, so the XAML's bindings see it as
            // soon as they are created.
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
