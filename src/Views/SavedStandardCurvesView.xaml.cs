/*
 * Code-behind for the saved standard curves view, with custom column sorting for its two
 * DevExpress grids. The points grid compares cell text as invariant-culture decimals and the
 * curves grid compares cell text as dates. Both handlers set e.Result and mark the event handled,
 * so the grid uses these comparisons instead of its own.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Brimerel.MIP.UI.SettingsModule.ViewModels;

namespace Brimerel.MIP.UI.SettingsModule.Views
{
    /// <summary>
    /// Interaction logic for SavedStandardCurvesView.xaml
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1500:CurlyBracketsForMultiLineStatementsMustNotShareLine", Justification = "Reviewed.")]
    public partial class SavedStandardCurvesView : UserControl
    {
        public SavedStandardCurvesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model is set after InitializeComponent, so the bindings receive it once the
        /// controls exist.
        /// </summary>
        public SavedStandardCurvesView(StandardCurvesViewModel standardCurvesViewModel)
        {
            InitializeComponent();
            DataContext = standardCurvesViewModel;
        }

        private void StandardCurvePointsGridControl_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            bool canPass = true;
            decimal value1 = default(decimal), value2 = default(decimal);

            // If either value is null, the pair is ordered by reversed source row index. For
            // example, rows 5 and 3 give -1, so row 5 sorts first, whichever value is null.
            if (e.Value1 == null || e.Value2 == null)
            {
                if (e.ListSourceRowIndex1 > e.ListSourceRowIndex2)
                {
                    e.Result = -1;
                }
                else
                {
                    e.Result = 1;
                }
            }
            else
            {
                try
                {
                    // NumberStyles.Any accepts thousands separators and exponents, so "1,234.5"
                    // parses as 1234.5 and "1e3" as 1000.
                    value1 = decimal.Parse(e.Value1 as string, NumberStyles.Any, CultureInfo.InvariantCulture);
                    value2 = decimal.Parse(e.Value2 as string, NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                catch
                {
                    // A value that is not a number sorts after every number, and two such values
                    // sort as text, so the order does not depend on comparison order.
                    bool isNumber1 = decimal.TryParse(e.Value1 as string, NumberStyles.Any, CultureInfo.InvariantCulture, out value1);
                    bool isNumber2 = decimal.TryParse(e.Value2 as string, NumberStyles.Any, CultureInfo.InvariantCulture, out value2);
                    e.Result = isNumber1 ? -1 : isNumber2 ? 1 : string.CompareOrdinal(e.Value1 as string, e.Value2 as string);
                    // This stops the numeric comparison below from overwriting the result just set
                    // for the failed parse.
                    canPass = false;
                }

                if (canPass)
                {
                    if (value1 < value2)
                    {
                        e.Result = -1;
                    }
                    else if (value1 > value2)
                    {
                        e.Result = 1;
                    }
                    else
                    {
                        e.Result = 0;
                    }
                }
            }

            // Without Handled the grid ignores e.Result and sorts by its default comparison.
            e.Handled = true;
        }

        /// <summary>
        /// Same scheme as the points grid, but it compares cell text as dates.
        /// </summary>
        private void StandardCurveGridControl_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            bool canPass = true;

            if (e.Value1 == null || e.Value2 == null)
            {
                if (e.ListSourceRowIndex1 > e.ListSourceRowIndex2)
                {
                    e.Result = -1;
                }
                else
                {
                    e.Result = 1;
                }
            }
            else
            {
                // These starting values are only placeholders; a successful parse or the TryParse
                // calls overwrite both.
                DateTime value1 = DateTime.UtcNow, value2 = DateTime.UtcNow;
                try
                {
                    // DateTime.Parse uses the current culture, so the same text can parse to a
                    // different date, or fail, under another culture.
                    value1 = DateTime.Parse(e.Value1 as string);
                    value2 = DateTime.Parse(e.Value2 as string);
                }
                catch
                {
                    // A text that is not a date sorts after every date, and two such texts sort as
                    // text, so the order does not depend on comparison order.
                    bool isDate1 = DateTime.TryParse(e.Value1 as string, out value1);
                    bool isDate2 = DateTime.TryParse(e.Value2 as string, out value2);
                    e.Result = isDate1 ? -1 : isDate2 ? 1 : string.CompareOrdinal(e.Value1 as string, e.Value2 as string);
                    canPass = false;
                }

                if (canPass)
                {
                    // DateTime.CompareTo compares ticks only, so values with different Kind are
                    // not adjusted to one time zone first.
                    int comparison = value1.CompareTo(value2);
                    if (comparison < 0)
                    {
                        e.Result = -1;
                    }
                    else if (comparison > 0)
                    {
                        e.Result = 1;
                    }
                    else
                    {
                        e.Result = 0;
                    }
                }
            }

            e.Handled = true;
        }
    }
}
