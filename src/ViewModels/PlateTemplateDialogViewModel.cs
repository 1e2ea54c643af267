/*
 * Backs the dialog for adding or editing one plate template. It holds a working
 * PlateTemplateModel, exposes its name, well count and instrument types for binding, and derives
 * plate size limits from the chosen instruments. The three-argument constructor runs first; the
 * chained constructors then set the operation and callback, build the commands and set up name
 * validation. The commands pass the current model and operation string to the caller's callback
 * and save nothing themselves. In add mode, picking a well count may replace the working model
 * with a copy of a matching default template.
 */
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.Validations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Brimerel.MIP.UI.SettingsModule.Models;
using Brimerel.MIP.UI.SettingsModule.Resources;

namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    /// <summary>
    ///     The plate template view model
    /// </summary>
    public class PlateTemplateDialogViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        #region Private Fields

        private ISettingsFacade _settingsFacade;
        /// <summary>
        /// Holds the operation string; it is "edit" after the three-argument constructor, and the
        /// chained constructors overwrite it. SelectedNumWells, the commands and the dialog title
        /// all read it.
        /// </summary>
        private string _operation;
        private ValidationHandlerEngine<string> _stringValidationHandlerEngine;
        /// <summary>
        /// Keeps the full instrument list so AllInstrumentTypes can be recomputed whenever the
        /// working model or its well count changes.
        /// </summary>
        private List<InstrumentType> _knownInstruments;
        private List<PlateTemplateModel> _defaultDataPlateTemplateModels;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="PlateTemplateDialogViewModel" /> class.
        /// </summary>
        public PlateTemplateDialogViewModel(ISettingsFacade settingsFacade,
            PlateTemplateModel editedPlateTemplateModel, List<InstrumentType> allInstrumentTypes) : base(Guid.NewGuid())
        {
            _settingsFacade = settingsFacade;
            InitFacadeEventHandlers();
            InitCommands();
            // Goes through the property setter, which reads the model's Name at once, so a null
            // model throws here.
            EditedPlateTemplateModel = editedPlateTemplateModel;
            _knownInstruments = allInstrumentTypes;
            InitAvailableInstrumentTypes(allInstrumentTypes);
            // These are the only well counts offered to the view; SelectedNumWells itself accepts
            // any int.
            WellCounts = new ObservableCollection<int> { 6, 12, 24, 48, 96, 384, 1536 };
            WellBottomShapes = new ObservableCollection<BottomShape>
            { BottomShape.Flat, BottomShape.Round, BottomShape.Tapered, BottomShape.VShape };
            // Edit is the default operation; the chained constructors replace it right after this
            // constructor returns.
            _operation = "edit";
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PlateTemplateDialogViewModel" /> class for editing
        /// </summary>
        public PlateTemplateDialogViewModel(ISettingsFacade settingsFacade,
            PlateTemplateModel editedPlateTemplateModel, List<InstrumentType> allInstrumentTypes, string operation,
            Action<PlateTemplateModel, string> processPlateTemplateModelAction)
            : this(settingsFacade, editedPlateTemplateModel, allInstrumentTypes)
        {
            _operation = operation;
            ProcessPlateTemplateModelAction = processPlateTemplateModelAction;

            // Runs InitCommands a second time because the call in the chained constructor happened
            // while ProcessPlateTemplateModelAction was still null, so it created no commands.
            InitCommands();
            InitValidationHandlers();
            OnPropertyChanged(() => EditedPlateTemplateName);
            // Sets the initial validity from the model's name; after this, the name validation
            // handler keeps it current.
            IsEditedPlateTemplateValid = IsEditedPlateTemplateModelValidCheck(EditedPlateTemplateModel);
            //Localisation
            if (_operation != null)
            {
                // Equals is ordinal and case-sensitive, so an operation such as "Edit", any other
                // value, or null leaves DialogTitle unset.
                if (_operation.Equals("edit"))
                {
                    DialogTitle = PlateTemplates.PlateTemplatePropertiesTitleEdit;
                }
                else if (_operation.Equals("add"))
                {
                    DialogTitle = PlateTemplates.PlateTemplatePropertiesTitleAdd;
                }
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PlateTemplateDialogViewModel" /> class for editing
        /// </summary>
        public PlateTemplateDialogViewModel(ISettingsFacade settingsFacade,
            PlateTemplateModel editedPlateTemplateModel, List<InstrumentType> allInstrumentTypes, string operation,
            Action<PlateTemplateModel, string> processPlateTemplateModelAction,
            List<PlateTemplateModel> defaultDataProviderTemplateModels)
            : this(settingsFacade, editedPlateTemplateModel, allInstrumentTypes)
        {
            _operation = operation;
            // Default templates are kept only here; SelectedNumWells in add mode reads them, and
            // without them the well count is set on the model as it is.
            _defaultDataPlateTemplateModels = defaultDataProviderTemplateModels;
            ProcessPlateTemplateModelAction = processPlateTemplateModelAction;

            // As in the other chained constructor, commands are only created once
            // ProcessPlateTemplateModelAction has been assigned.
            InitCommands();
            InitValidationHandlers();
            OnPropertyChanged(() => EditedPlateTemplateName);
            IsEditedPlateTemplateValid = IsEditedPlateTemplateModelValidCheck(EditedPlateTemplateModel);
            //Localisation
            if (_operation != null)
            {
                if (_operation.Equals("edit"))
                {
                    DialogTitle = PlateTemplates.PlateTemplatePropertiesTitleEdit;
                }
                else if (_operation.Equals("add"))
                {
                    DialogTitle = PlateTemplates.PlateTemplatePropertiesTitleAdd;
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the all instrument types.
        /// </summary>
        public List<InstrumentType> AllInstrumentTypes { get; set; }

        /// <summary>
        ///     Selected Instrument Types
        /// </summary>
        public List<InstrumentType> SelectedInstrumentTypes
        {
            get { return EditedPlateTemplateModel.InstrumentTypes; }
            set
            {
                // Writes straight into the working model, so the plate size limits computed from
                // its instrument types change as well. That is why all six limit properties are
                // announced afterwards.
                EditedPlateTemplateModel.InstrumentTypes = value;
                OnPropertyChanged("SelectedInstrumentTypes");
                OnPropertyChanged(() => PlateSizeXMax);
                OnPropertyChanged(() => PlateSizeXMin);
                OnPropertyChanged(() => PlateSizeYMax);
                OnPropertyChanged(() => PlateSizeYMin);
                OnPropertyChanged(() => PlateSizeZMax);
                OnPropertyChanged(() => PlateSizeZMin);
            }
        }

        /// <summary>
        ///     Selected number of wells on a template
        /// </summary>
        public int SelectedNumWells
        {
            get { return EditedPlateTemplateModel.NumWells; }
            set
            {
                // A null operation throws here. For "add", the chosen count selects a default
                // template; for any other operation, only NumWells changes.
                if (_operation.Equals("add"))
                {
                    // If several defaults share the count, the first in list order wins. For
                    // example, choosing 96 with a 96-well default present uses that default; with
                    // none present, the current model just gets NumWells = 96.
                    var found = _defaultDataPlateTemplateModels?.Where(t => t.NumWells == value).FirstOrDefault();
                    if (found != null)
                    {
                        // Replacing the model also replaces its name through the model setter. The
                        // fresh Id keeps the new template distinct from the default it was copied
                        // from.
                        EditedPlateTemplateModel = found.Copy();
                        EditedPlateTemplateModel.Id = Guid.NewGuid();
                        InitAvailableInstrumentTypes(_knownInstruments);

                        // Builds a new list from the default's instrument types, so the working
                        // model does not hold the same list instance as the default.
                        SelectedInstrumentTypes = new List<InstrumentType>(found.InstrumentTypes);
                    }
                    else
                    {
                        EditedPlateTemplateModel.NumWells = value;
                    }
                }
                else
                {
                    EditedPlateTemplateModel.NumWells = value;
                }
                // Recomputes availability after every change, because the available instruments
                // depend on the model, and the model or its well count may have just changed.
                InitAvailableInstrumentTypes(_knownInstruments);
                OnPropertyChanged("SelectedNumWells");
            }
        }

        /// <summary>
        ///     The EditedPlateTemplateModel, deep copy of the selected plate Template
        /// </summary>
        public PlateTemplateModel EditedPlateTemplateModel
        {
            get
            {
                return Get<PlateTemplateModel>();
            }
            set
            {
                Set(value);
                // Writes the model's own name back through EditedPlateTemplateName, which raises
                // that property's change notification for the newly set model.
                EditedPlateTemplateName = EditedPlateTemplateModel.Name;
                OnPropertyChanged("EditedPlateTemplateModel");
            }
        }

        /// <summary>
        ///     Edited Plate Template Name
        /// </summary>
        public string EditedPlateTemplateName
        {
            get { return EditedPlateTemplateModel.Name; }
            set
            {
                EditedPlateTemplateModel.Name = value;
                OnPropertyChanged("EditedPlateTemplateName");
            }
        }

        /// <summary>
        /// Indicates whether the edited plate template is valid
        /// </summary>
        public bool IsEditedPlateTemplateValid
        {
            get { return Get<bool>(); }
            set
            {
                Set(value);
                OnPropertyChanged("IsEditedPlateTemplateValid");
            }
        }

        /// <summary>
        /// Holds the property definition for the DialogTitle
        /// </summary>
        public string DialogTitle
        {
            get { return Get<string>(); }
            set
            {
                Set(value);
                OnPropertyChanged("DialogTitle");
            }
        }

        /// <summary>
        ///     Acceptable well counts
        /// </summary>
        public ObservableCollection<int> WellCounts { get; set; }

        /// <summary>
        ///     Acceptable well bottom shapes
        /// </summary>
        public ObservableCollection<BottomShape> WellBottomShapes { get; set; }

        /// <summary>
        ///     Gets the add plate template command.
        /// </summary>
        public RelayCommand AddPlateTemplateCommand { get; set; }

        /// <summary>
        ///     Gets the remove plate template command.
        /// </summary>
        public RelayCommand RemovePlateTemplateCommand { get; set; }

        /// <summary>
        ///     Gets the modify plate template command.
        /// </summary>
        public RelayCommand ModifyPlateTemplateCommand { get; set; }

        /// <summary>
        ///     Gets or sets the process plate template model action.
        /// </summary>
        public Action<PlateTemplateModel, string> ProcessPlateTemplateModelAction { get; set; }

        /// <summary>
        /// Gets the minimum plate horizontal dimension.
        /// </summary>
        public decimal PlateSizeXMin
        {
            get
            {
                // Computed on every read from the model's current instrument types and never
                // cached; the SelectedInstrumentTypes setter raises the change notifications.
                return SettingsRules.GetPlateSizeXMin(EditedPlateTemplateModel.InstrumentTypes);
            }
        }

        /// <summary>
        /// Gets the maximum plate horizontal dimension.
        /// </summary>
        public decimal PlateSizeXMax
        {
            get { return SettingsRules.GetPlateSizeXMax(EditedPlateTemplateModel.InstrumentTypes); }
        }

        /// <summary>
        /// Gets the minimum plate vertical dimension.
        /// </summary>
        public decimal PlateSizeYMin
        {
            get
            {
                return SettingsRules.GetPlateSizeYMin(EditedPlateTemplateModel.InstrumentTypes);
            }
        }

        /// <summary>
        /// Gets the maximum plate vertical dimension.
        /// </summary>
        public decimal PlateSizeYMax
        {
            get { return SettingsRules.GetPlateSizeYMax(EditedPlateTemplateModel.InstrumentTypes); }
        }

        /// <summary>
        /// Gets the minimum plate height dimension.
        /// </summary>
        public decimal PlateSizeZMin
        {
            get
            {
                return SettingsRules.GetPlateSizeZMin(EditedPlateTemplateModel.InstrumentTypes);
            }
        }

        /// <summary>
        /// Gets the maximum plate height dimension.
        /// </summary>
        public decimal PlateSizeZMax
        {
            get { return SettingsRules.GetPlateSizeZMax(EditedPlateTemplateModel.InstrumentTypes); }
        }

        public bool HasErrors
        {
            // The engine is created only in InitValidationHandlers, which the four- and
            // five-argument constructors call.
            get { return _stringValidationHandlerEngine.HasValidationErrors(); }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            // A null property name asks for entity-level errors, and none are reported.
            return propertyName != null ? _stringValidationHandlerEngine.GetValidationErrors(propertyName) : null;
        }
        #endregion
        #region Public Events

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public void OnErrorsChanged(string propertyName)
        {
            // Copies the delegate first, so an unsubscribe between the null check and the call
            // cannot cause a null invocation.
            EventHandler<DataErrorsChangedEventArgs> handler = ErrorsChanged;
            if (handler != null)
            {
                handler(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public void _validationHandlerEngine_ViewModelPropertyValidated(object sender, PropertyValidationEvent e)
        {
            // Forwards each property the engine has validated as ErrorsChanged, so bound controls
            // query GetErrors again.
            OnErrorsChanged(e.PropertyName);
        }
        #endregion
        #region Validation

        public void InitValidationHandlers()
        {
            _stringValidationHandlerEngine = new ValidationHandlerEngine<string>(this);
            _stringValidationHandlerEngine.ViewModelPropertyValidated += _validationHandlerEngine_ViewModelPropertyValidated;
            // The name handler returns the error list and also refreshes
            // IsEditedPlateTemplateValid, keeping the flag in step with the messages.
            _stringValidationHandlerEngine.AddValidationHandler("EditedPlateTemplateName", () =>
            {
                var result = ValidateIsNonEmptyAlphaNumeric(EditedPlateTemplateName, "EditedPlateTemplateName");
                IsEditedPlateTemplateValid = IsEditedPlateTemplateModelValidCheck(EditedPlateTemplateModel);
                return result;
            });
        }

        public List<string> ValidateIsNonEmptyAlphaNumeric(string input, string propertyName)
        {
            List<string> result = new List<string>();
            string localizedName = GetLocalizedString(propertyName);
            // The two checks are independent and there is no early return, so one input can
            // collect both messages.
            if (string.IsNullOrEmpty(input))
            {
                // Each message starts with the localized field name. For a property
                // GetLocalizedString does not know, that name is null and concatenation turns it
                // into an empty string, so the message begins with a space.
                result.Add(localizedName + " " + KFactors.CannotBeEmpty);
            }
            if (!InputValidationUtil.IsAlphanumericCharacterContainingString(input, 1))
            {
                result.Add(localizedName + " " + KFactors.HasToContainCharacter);
            }
            return result;
        }
        #endregion

        #region Private Methods

        /// <summary>
        ///     Inits the commands.
        /// </summary>
        private void InitCommands()
        {
            // Both commands are built the same way and have no CanExecute predicate. They read
            // EditedPlateTemplateModel and _operation when executed, so a model swapped in by
            // SelectedNumWells is the one passed on.
            if (ProcessPlateTemplateModelAction != null)
            {
                ModifyPlateTemplateCommand =
                new RelayCommand(_ => { ProcessPlateTemplateModelAction(EditedPlateTemplateModel, _operation); });
            }
            if (ProcessPlateTemplateModelAction != null)
            {
                AddPlateTemplateCommand =
                new RelayCommand(_ => { ProcessPlateTemplateModelAction(EditedPlateTemplateModel, _operation); });
            }
        }

        /// <summary>
        ///     Subscribes to facade events
        /// </summary>
        private void InitFacadeEventHandlers()
        {
        }

        /// <summary>
        /// Determines the available instrument types for a specified template
        /// </summary>
        /// <param name="allInstrumentTypes">Contains all the known instrument types</param>
        private void InitAvailableInstrumentTypes(List<InstrumentType> allInstrumentTypes)
        {
            // When either the model or the list is null, AllInstrumentTypes keeps its previous
            // value, but the change notification is still raised.
            if (EditedPlateTemplateModel != null && allInstrumentTypes != null)
            {
                AllInstrumentTypes = allInstrumentTypes.GetAvailableInstrumentTypes(EditedPlateTemplateModel);
            }
            OnPropertyChanged(() => AllInstrumentTypes);
        }

        /// <summary>
        /// Checks whether the input model is valid
        /// </summary>
        /// <param name="template">The model to check</param>
        /// <returns><c>True</c> if the model is valid. Otherwise returns <c>False</c>.</returns>
        private bool IsEditedPlateTemplateModelValidCheck(PlateTemplateModel template)
        {
            // Validity depends only on the name; well count, shape and dimensions are not checked
            // here.
            if (template.Name != null && InputValidationUtil.IsAlphanumericCharacterContainingString(template.Name, 1))
            {
                return true;
            }
            return false;
        }

        #endregion

        public string GetLocalizedString(string propertyName)
        {
            // Only EditedPlateTemplateName has a localized label; every other name yields null.
            if (propertyName == nameof(EditedPlateTemplateName))
            {
                return PlateTemplates.PlateTemplateNameText;
            }
            return null;
        }
    }
}
