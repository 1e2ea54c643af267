using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;

namespace Brimerel.MIP.UI.App.WpfUI.Common.UserControls
{
    /// <summary>
    /// The window the modules show their dialogs in. It sizes itself to its content, so the frame
    /// never hides part of it.
    /// </summary>
    public class CustomDialog : Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomDialog"/> class.
        /// </summary>
        public CustomDialog()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
        }
    }
}

namespace Brimerel.MIP.UI.App.WpfUI.Common.UserControls.Dialogs
{
    /// <summary>
    /// Shows the details of an audited session.
    /// </summary>
    public class AuditTrailSessionDetailsDialogContent : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuditTrailSessionDetailsDialogContent"/> class.
        /// </summary>
        public AuditTrailSessionDetailsDialogContent(SessionDetailsDialogViewModel viewModel)
        {
            DataContext = viewModel;
            var details = new TextBox { IsReadOnly = true, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(10) };
            details.SetBinding(TextBox.TextProperty, new Binding("Details") { Mode = BindingMode.OneWay });
            Content = details;
        }
    }
}
