/*
 * Lists standard curves for display and lets the user delete the selected one. Loading is an event
 * chain through the reader settings facade. GetInstrumentTypes raises GetInstrumentTypesEvent,
 * whose handler stores the instrument types and requests the standard curves. GetCurvesEvent then
 * rebuilds AllStandardCurveModels, naming each curve's technology and instrument type. Deletion
 * asks ConfirmFunction and awaits the facade's DeleteCurve; on success it requests the curves
 * again, and the same GetCurvesEvent handler refreshes the list.
 */
namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using Microsoft.Practices.Prism.Events;
    using Brimerel.MIP.Platform.Domain;
    using Brimerel.MIP.Reader.Domain;
    using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
    using Brimerel.MIP.UI.SettingsModule.Models;
    using Brimerel.MIP.UI.SettingsModule.Resources;
    using Brimerel.MIP.UI.App.WpfUI.Common;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows;
    using DevExpress.Xpf.Core;
    using System.Collections;

    /// <summary>
    /// The view model for standard curves.
    /// </summary>
    public class StandardCurvesViewModel : ViewModelBase
    {
        private readonly IReaderSettingsFacade _readerSettingsFacade;
        /// <summary>
        /// Filled by the instrument-types handler and used only to look up instrument names; it
        /// stays null until that event arrives.
        /// </summary>
        List<InstrumentType> _instrumentTypes;

        public StandardCurvesViewModel()
            : base(Guid.NewGuid())
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardCurvesViewModel" /> class.
        /// </summary>
        public StandardCurvesViewModel(ISettingsFacade settingsFacade)
            : base(Guid.NewGuid())
        {
            // The explicit cast throws InvalidCastException if the given facade does not implement
            // IReaderSettingsFacade.
            _readerSettingsFacade = (IReaderSettingsFacade)settingsFacade;
            // By default confirmation shows a Yes/No box; the property is settable, so another
            // function can take its place.
            ConfirmFunction = (msg, capt) => DXMessageBox.Show(msg, capt, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            // GetCurvesEvent is subscribed and the collection is created before InitViewModelData
            // starts the request chain, so a result raised early finds both in place.
            InitFacadeEventHandlers();
            AllStandardCurveModels = new ObservableCollection<CurveModel>();
            InitViewModelData();

            

            // Passes the selection as it is when the command runs. A null selection makes
            // DeleteStandardCurve return without prompting.
            DeleteCurveCommand = new RelayCommand(async _ => await DeleteStandardCurve(SelectedStandardCurveModel));
            
        }
        public ObservableCollection<CurveModel> AllStandardCurveModels { get; set; }

        /// <summary>
        /// Gets or sets the selected standard curve model.
        /// </summary>
        /// <value>The selected standard curve model.</value>
        public CurveModel SelectedStandardCurveModel
        {
            get
            {
                return Get<CurveModel>();
            }

            set
            {
                this.Set(value);
                OnPropertyChanged(() => SelectedStandardCurveModel);
            }
        }

        /// <summary>
        /// Gets or sets the delete curve command.
        /// </summary>
        /// <value>The delete curve command.</value>
        public RelayCommand DeleteCurveCommand { get; set; }

        public Func<string,string, bool> ConfirmFunction { get; set; }
        
        /// <summary>
        /// Ask API to get standard curves
        /// </summary>
        public void InitViewModelData()
        {
            // This lambda stays subscribed, so each later GetInstrumentTypesEvent stores the types
            // again and requests the curves again.
            _readerSettingsFacade.GetInstrumentTypesEvent += (sender, theEvent) =>
            {
                _instrumentTypes = theEvent.Result as List<InstrumentType>;
                _readerSettingsFacade.GetCurves(CurveType.StandardCurve);
            };
            _readerSettingsFacade.GetInstrumentTypes();
           
        }

        /// <summary>
        /// Add facade event handlers
        /// </summary>
        private void InitFacadeEventHandlers()
        {
            _readerSettingsFacade.GetCurvesEvent += SettingsFacadeGetCurvesEvent;
        }

        /// <summary>
        /// Handles the GetCurvesEvent event of the settingsFacade.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Brimerel.MIP.Platform.Domain.GenericEvent{IList{Curve}}"/> instance containing the event data.</param>
        void SettingsFacadeGetCurvesEvent(object sender, GenericEvent<IList<Curve>> e)
        {
            InstrumentType instrumentType = null;
            if (AllStandardCurveModels == null)
            {
                AllStandardCurveModels = new ObservableCollection<CurveModel>();
            }

            // The list is cleared before the result is inspected, so a null or empty result leaves
            // it empty. The as-cast also yields null, and so an empty list, for any IList<Curve>
            // that is not a List<Curve>.
            AllStandardCurveModels.Clear();
            var curvesList = e.Result as List<Curve>;
            if(curvesList == null || curvesList.Count == 0)
                return;

            foreach (Curve curve in curvesList)
            {
                // Reset for each curve so a previous curve's match cannot carry over.
                instrumentType = null;
                var curveModel = new CurveModel(curve);
                curveModel.MeasurementTechnologyTypeName = GetMeasurementTechnologyTypeName(curve.MeasurementTechnologyType);
                // If instrument types are not loaded, or none matches the id, InstrumentTypeName
                // keeps whatever CurveModel set.
                if (_instrumentTypes != null)
                    instrumentType = _instrumentTypes.FirstOrDefault(t => t.Id == curveModel.InstrumentTypeId);

                if (instrumentType != null)
                    curveModel.InstrumentTypeName = instrumentType.Name;

                AllStandardCurveModels.Add(curveModel);
            }
        }

        /// <summary>
        /// Gets the name of the measurement technology type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The name of the type.</returns>
        private string GetMeasurementTechnologyTypeName(int type)
        {
            // The int is cast to the enum; a value matching none of the seven listed members falls
            // through to an empty string.
            switch ((MeasurementSuperTechnologyType)type)
            {
                case MeasurementSuperTechnologyType.None:
                    return StandardCurves.MeasTechNone;

                case MeasurementSuperTechnologyType.Absorbance:
                    return StandardCurves.MeasTechAbsorbance;

                case MeasurementSuperTechnologyType.Fluorescence:
                    return StandardCurves.MeasTechFluorescence;

                case MeasurementSuperTechnologyType.FluorescencePolarization:
                    return StandardCurves.MeasTechFluorescencePolarization;

                case MeasurementSuperTechnologyType.TimeResolvedFluorescencePolarization:
                    return StandardCurves.MeasTechTimeResolvedFluorescencePolarization;

                case MeasurementSuperTechnologyType.Luminescence:
                    return StandardCurves.MeasTechLuminescence;

                case MeasurementSuperTechnologyType.Alpha:
                    return StandardCurves.MeasTechAlpha;
            }

            return string.Empty;
        }

        private async Task DeleteStandardCurve(Curve curve)
        {
            if(curve == null)
                return;
            // Only a Yes from ConfirmFunction leads to the facade call.
            if (ConfirmFunction(StandardCurves.StandardCurveDeleteConfirmationText, StandardCurves.StandardCurveDeleteCaption))
            {
                if (await _readerSettingsFacade.DeleteCurve(curve))
                {
                    // No item is removed locally. The refreshed list arrives through
                    // GetCurvesEvent, which clears and rebuilds the collection.
                    ReloadCurves();
                }
                else
                {
                    // On a false result the list stays as it was and an error box is shown.
                    DXMessageBox.Show(StandardCurves.CantDeleteCurve, StandardCurves.CantDeleteCurveTitle, MessageBoxButton.OK);
                }
            }
            
        }

        void ReloadCurves()
        {
            _readerSettingsFacade.GetCurves(CurveType.StandardCurve);
        }
    }
}
