/*
 * Code-behind that holds the result number format values typed into six spin edits and writes them
 * to the view model's number format settings only when the view unloads. Each spin edit's
 * EditValueChanged handler stores its value in a private field chosen by the control's name. The
 * Unloaded handler then copies all six fields to the settings object taken from the view model in
 * the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using Brimerel.MIP.UI.SettingsModule.ViewModels;

namespace Brimerel.MIP.UI.SettingsModule.Views
{
    /// <summary>
    /// Interaction logic for ResultSettingsView.xaml
    /// </summary>
    public partial class ResultSettingsView
    {
        /// <summary>
        /// Set only by the view-model constructor; the Unloaded handler writes into this object.
        /// </summary>
        private NumberFormatSettingsViewModel _numberFormatSettings;

        /// <summary>
        /// Each of these fields starts at 0 and holds the latest value of the spin edit with the
        /// matching name.
        /// </summary>
        private int _photometricDataNumberFormat;
        private int _fluorometricDataNumberFormat;
        private int _trfDataNumberFormat;
        private int _luminescenceDataNumberFormat;
        private int _alphaScreenDataNumberFormat;
        private int _calculatedDataNumberFormat;


        /// <summary>
        /// Parameterless constructor leaves _numberFormatSettings null, so unloading such an instance
        /// throws in the Unloaded handler.
        /// </summary>
        public ResultSettingsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent before the DataContext and the settings
        /// object are assigned.
        /// </summary>
        public  ResultSettingsView(App.WpfUI.Common.ViewModelBase viewModel) : this()
        {
            DataContext = viewModel;
            // The cast throws InvalidCastException when the argument is not a
            // ResultSettingsViewModel.
            _numberFormatSettings = ((ResultSettingsViewModel)viewModel).NumberFormatSettings;
        }

        /// <summary>
        /// Writes all six fields back; each holds its spin edit's value, since the OneWay bindings
        /// raise EditValueChanged for all six when the view loads.
        /// </summary>
        private void ResultSettingsView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Until the view unloads, edits stay only in the fields, so the settings object keeps
            // its previous values.
            _numberFormatSettings.PhotometricDataNumberFormat = _photometricDataNumberFormat;
            _numberFormatSettings.FluorometricDataNumberFormat = _fluorometricDataNumberFormat;
            _numberFormatSettings.TrfDataNumberFormat = _trfDataNumberFormat;
            _numberFormatSettings.LuminescenceDataNumberFormat = _luminescenceDataNumberFormat;
            _numberFormatSettings.AlphaScreenDataNumberFormat = _alphaScreenDataNumberFormat;
            _numberFormatSettings.CalculatedDataNumberFormat = _calculatedDataNumberFormat;
        }


        private void SpinEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // A null value is stored as 0. Convert.ToInt32 rounds a fractional value half to even,
            // so 2.5 becomes 2 and 3.5 becomes 4.
            var newValue = e.NewValue != null ? Convert.ToInt32(e.NewValue) : 0;
            // The event source is expected to be a SpinEdit; any other source throws
            // InvalidCastException here.
            var spinEdit = (SpinEdit)e.Source;

            // The cases must match the x:Name values of the spin edits in the XAML; a control with
            // any other name changes no field.
            switch (spinEdit.Name)
            {
                case "PhotometricDataNumberFormat":
                    _photometricDataNumberFormat = newValue;
                    break;
                case "FluorometricDataNumberFormat":
                    _fluorometricDataNumberFormat = newValue;
                    break;
                case "TrfDataNumberFormat":
                    _trfDataNumberFormat = newValue;
                    break;
                case "LuminescenceDataNumberFormat":
                    _luminescenceDataNumberFormat = newValue;
                    break;
                case "AlphaScreenDataNumberFormat":
                    _alphaScreenDataNumberFormat = newValue;
                    break;
                case "CalculatedDataNumberFormat":
                    _calculatedDataNumberFormat = newValue;
                    break;
            }
        }
    }
}
