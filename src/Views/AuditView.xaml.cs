using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Brimerel.MIP.UI.SettingsModule.ViewModels;

namespace Brimerel.MIP.UI.SettingsModule.Views
{
    /// <summary>
    /// Interaction logic for AuditView.xaml
    /// </summary>
    public partial class AuditView
    {
        private const double ColumnMinWidth = 75;
        private const double ColumnMaxWidth = 500;

        public AuditView(AuditViewModel viewModel)
        {
            // DataContext is assigned only on Loaded, so bindings do not evaluate against the view
            // model before the view is in the visual tree.
            DataContext = null;
            InitializeComponent();

            Loaded += (a, b) =>
            {
                DataContext = viewModel;
            };

            // add handler call back to adjust the min and maximum width of the listview column individually
            xResultListView.AddHandler(Thumb.DragDeltaEvent,
                new DragDeltaEventHandler(ThumbDragDelta), true);
        }

        private void ThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            var thumb = e.OriginalSource as Thumb;
            if (thumb is null)
            {
                return;
            }
            var header = thumb.TemplatedParent as GridViewColumnHeader;
            if (header is null)
            {
                return;
            }

            // The width is clamped after the drag step has been applied, so a column can
            // momentarily go past 75 or 500 before snapping back.
            if (header.Column.ActualWidth < ColumnMinWidth)
            {
                header.Column.Width = ColumnMinWidth;
            }
            else if (header.Column.ActualWidth > ColumnMaxWidth)
            {
                header.Column.Width = ColumnMaxWidth;
            }
        }

        private void OnResultListViewHeaderClick(object sender, RoutedEventArgs e)
        {
            var column = e.OriginalSource as GridViewColumnHeader;
            string header = string.Empty;
            if (column is object && column.Column is object)
            {
                // A header that is not a string gives null, which is stored in Tag.
                header = column.Column.Header as string;
            }
            // Cleared first, so that a second click on the same header reaches the view model and
            // reverses the order.
            xResultListView.Tag = null;
            xResultListView.Tag = header;
        }
    }
}
