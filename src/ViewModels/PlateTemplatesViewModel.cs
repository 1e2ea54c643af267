/*
 * Backs a settings view that lists plate templates and lets the user add, edit and delete them and
 * pick a personal default, with every change sent through a settings facade. Each facade request
 * is answered through an event, and the handlers subscribed at construction rebuild the lists or
 * set the default; add, update and delete replies each trigger a fresh GetPlateTemplates.
 * Selecting a template copies it into EditedPlateTemplateModel, which the add and edit dialogs
 * work on and hand back to ProcessPlateTemplate. Dispose removes the same handlers.
 */
namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
	using App.WpfUI.Common;
	using App.WpfUI.Common.Commands;
	using Platform.Domain;
	using Platform.Common;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Resources;
	using Models;
	using System.Linq;
	using DevExpress.Xpf.Core;
	using System.ComponentModel;
	using System.Collections;
	using System.Linq.Expressions;
	using System.Threading;

	public class PlateTemplatesViewModel : ViewModelBase, INotifyDataErrorInfo
	{
		#region Constructors

		/// <summary>
		/// Attaches no facade and creates no commands or collections, so only property defaults
		/// exist on this instance.
		/// </summary>
		public PlateTemplatesViewModel()
			: base(Guid.NewGuid())
		{
		}

		public PlateTemplatesViewModel(ISettingsFacade settingsFacade)
			: base(Guid.NewGuid())
		{
			_settingsFacade = settingsFacade;
			// Must exist before InitAllPlateTemplates runs, because the GetPlateTemplates handler
			// clears and fills this list, possibly during that call.
			DefaultValueProviderPlateTemplateModels = new List<PlateTemplateModel>();
			// Handlers are subscribed before any request is made, so a reply that arrives at once
			// is not lost.
			InitFacadeEventHandlers();
			InitAllPlateTemplates();

			InitCommands();
			// A fixed set of counts; nothing in this class changes it.
			WellCounts = new ObservableCollection<int>() { 6, 12, 24, 48, 96, 384, 1536 };
		}

		public PlateTemplatesViewModel(ISettingsFacade facade
,Action<ViewModelBase> openViewPlateTemplatePropertiesDialogAction)
			: this(facade)
		{
			// The reply sets AllInstrumentTypes through the GetInstrumentTypesEvent handler, and
			// each dialog receives whatever that property holds when it opens.
			_settingsFacade.GetInstrumentTypes();
			// Passed to each dialog along with the "edit" or "add" text, which
			// ProcessPlateTemplate compares against to choose update or insert.
			Action<PlateTemplateModel, string> processPlateTemplateModelAction = ProcessPlateTemplate;
	
			OpenViewPlateTemplateDialogCommand = new RelayCommand(a =>
			{
				if (EditedPlateTemplateModel == null)
				{
					return;
				}

				if (EditedPlateTemplateModel.Id != null)
				{
					var dialogViewModel = new PlateTemplateDialogViewModel(_settingsFacade,
						EditedPlateTemplateModel,
						AllInstrumentTypes,
						"edit",
						processPlateTemplateModelAction);
					openViewPlateTemplatePropertiesDialogAction(dialogViewModel);
				}
			});
		
			OpenAddPlateTemplateDialogCommand = new RelayCommand(a =>
			{
				// Replaces any selection-based copy; CreateEmptyNewPlateTemplateModel gives every
				// result a new Id, so both checks below pass for it.
				EditedPlateTemplateModel = CreateEmptyNewPlateTemplateModel();

				if (EditedPlateTemplateModel == null)
				{
					return;
				}

				if (EditedPlateTemplateModel.Id != null)
				{
					var dialogViewModel = new PlateTemplateDialogViewModel(_settingsFacade,
						EditedPlateTemplateModel,
						AllInstrumentTypes,
						"add",
						processPlateTemplateModelAction,
						DefaultValueProviderPlateTemplateModels);
					openViewPlateTemplatePropertiesDialogAction(dialogViewModel);
				}
			});

			ConfirmPlateTemplateDeletionFunc = (msg, capt) =>
			{
				// Counts as confirmed only when the user answers Yes; closing the box any other
				// way cancels deletion.
				return DXMessageBox.Show(
					msg,
					capt,
					System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes;
			};

			ViewMessageBoxAction = m => { DXMessageBox.Show(m); };
			// The captioned variant used by the delete result handler.
			TheViewMessageBoxAction = (m, c) => { DXMessageBox.Show(m, c); };
		}

        #endregion Constructors

        #region Public Properties

        public ObservableCollection<PlateTemplate> AllPlateTemplates { get; set; }

		public ObservableCollection<PlateTemplateModel> AllPlateTemplateModels { get; set; }

		public List<PlateTemplateModel> DefaultValueProviderPlateTemplateModels { get; set; }

		public List<InstrumentType> AllInstrumentTypes { get; set; }

		public PlateTemplateModel SelectedPlateTemplateModel
		{
			get { return Get<PlateTemplateModel>(); }
			set
			{
				// A null value is ignored, so clearing the selection keeps the previous selection
				// and its edited copy.
				if (value != null)
				{
					Set(value);

					// Edits go to a copy made with copyLists: false rather than the listed item,
					// which changes only after the facade reload.
					EditedPlateTemplateModel = value.Copy(copyLists: false);

					OnPropertyChanged();

					// The plate size bounds are computed from
					// EditedPlateTemplateModel.InstrumentTypes, so they must be raised again each
					// time the edited copy changes.
					OnPropertyChanged(() => PlateSizeXMax);
					OnPropertyChanged(() => PlateSizeXMin);
					OnPropertyChanged(() => PlateSizeYMax);
					OnPropertyChanged(() => PlateSizeYMin);
					OnPropertyChanged(() => PlateSizeZMax);
					OnPropertyChanged(() => PlateSizeZMin);
				}
			}
		}

		public PlateTemplateModel DefaultPlateTemplateModel
		{
			get { return Get<PlateTemplateModel>(); }
			set
			{
				Set(value);
				OnPropertyChanged();
			}
		}

		public PlateTemplateModel EditedPlateTemplateModel
		{
			get { return Get<PlateTemplateModel>(); }
			set
			{
				Set(value);
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Reads and writes straight through to EditedPlateTemplateModel, which must be non-null
		/// here.
		/// </summary>
		public string EditedPlateTemplateName
		{
			get { return EditedPlateTemplateModel.Name; }
			set { EditedPlateTemplateModel.Name = value; }
		}

		/// <summary>
		/// Validation always reports success; errors are never collected in this class.
		/// </summary>
		public bool IsEditedPlateTemplateValid => true;

		// This is only for displaying (unmodifiable) well counts in the PlateTemplatesView
		public ObservableCollection<int> WellCounts { get; set; }

		public RelayCommand OpenAddPlateTemplateDialogCommand { get; set; }

		public RelayCommand OpenViewPlateTemplateDialogCommand { get; set; }

		public RelayCommand DeletePlateTemplateCommand { get; set; }

		public RelayCommand SetAsDefaultPlateTemplateCommand { get; set; }

		public RelayCommand ModifyPlateTemplateCommand { get; set; }

		public Func<string, string, bool> ConfirmPlateTemplateDeletionFunc { get; set; }

		public Action<string> ViewMessageBoxAction { get; set; }

		public Action<string, string> TheViewMessageBoxAction { get; set; }

		// For plate size entry validation
		public decimal PlateSizeXMin => SettingsRules.GetPlateSizeXMin(EditedPlateTemplateModel.InstrumentTypes);

		public decimal PlateSizeXMax => SettingsRules.GetPlateSizeXMax(EditedPlateTemplateModel.InstrumentTypes);

		public decimal PlateSizeYMin => SettingsRules.GetPlateSizeYMin(EditedPlateTemplateModel.InstrumentTypes);

		public decimal PlateSizeYMax => SettingsRules.GetPlateSizeYMax(EditedPlateTemplateModel.InstrumentTypes);

		public decimal PlateSizeZMin => SettingsRules.GetPlateSizeZMin(EditedPlateTemplateModel.InstrumentTypes);

		public decimal PlateSizeZMax => SettingsRules.GetPlateSizeZMax(EditedPlateTemplateModel.InstrumentTypes);
		#endregion Public Properties

		#region Private Fields

		private ISettingsFacade _settingsFacade;
		/// <summary>
		/// Remembers the template sent with SetDefaultPlateTemplate so the success reply can apply
		/// it.
		/// </summary>
		private PlateTemplateModel _requestedDefaultPlateTemplateModel;

		#endregion Private Fields

		protected override void Dispose(bool disposing)
		{
			// The _disposed guard keeps a second Dispose from unsubscribing again; the list
			// includes GetPlateTemplatesEvent, which InitAllPlateTemplates subscribes.
			if (!_disposed)
			{
				if (disposing)
				{
					_settingsFacade.SetDefaultPlateTemplateEvent -= _settingsFacade_SetDefaultPlateTemplateEvent;
					_settingsFacade.GetDefaultPlateTemplateEvent -= _settingsFacade_GetDefaultPlateTemplateEvent;
					_settingsFacade.GetInstrumentTypesEvent -= _settingsFacade_GetInstrumentTypesEvent;
					_settingsFacade.UpdatePlateTemplateEvent -= _settingsFacade_UpdatePlateTemplateEvent;
					_settingsFacade.AddPlateTemplateEvent -= _settingsFacade_AddPlateTemplateEvent;
					_settingsFacade.DeletePlateTemplateEvent -= _settingsFacade_DeletePlateTemplateEvent;
					_settingsFacade.GetPlateTemplatesEvent -= _settingsFacade_GetPlateTemplatesEvent;
				}
			}
			base.Dispose(disposing);
		}

		#region Private Methods

		private void InitCommands()
		{
			SetAsDefaultPlateTemplateCommand = new RelayCommand(p =>
			{
				// The hard cast throws InvalidCastException if the current identity is not a
				// PlatformIdentity; a request is sent only when a user with a Sid exists and a
				// template is selected.
				var user = ((PlatformIdentity)Thread.CurrentPrincipal.Identity).User;
				if (user?.Sid != null)
				{
					if (SelectedPlateTemplateModel != null)
					{
						_requestedDefaultPlateTemplateModel = SelectedPlateTemplateModel;
						// Only the Id is filled in on the template sent, as the facade needs
						// nothing else to name the default.
						_settingsFacade.SetDefaultPlateTemplate(user.Sid, new PlateTemplate { Id = SelectedPlateTemplateModel.Id });
					}
				}
			});

			DeletePlateTemplateCommand = new RelayCommand(_ =>
			{
				DeleteSelectedPlateTemplate();
			});
		}

		public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged = (a, b) => { };

		public bool HasErrors => false;

		public IEnumerable GetErrors(string propertyName) => null;

		private void InitFacadeEventHandlers()
		{
			_settingsFacade.SetDefaultPlateTemplateEvent += _settingsFacade_SetDefaultPlateTemplateEvent;
			_settingsFacade.GetDefaultPlateTemplateEvent += _settingsFacade_GetDefaultPlateTemplateEvent;
			_settingsFacade.GetInstrumentTypesEvent += _settingsFacade_GetInstrumentTypesEvent;
			_settingsFacade.UpdatePlateTemplateEvent += _settingsFacade_UpdatePlateTemplateEvent;
			_settingsFacade.AddPlateTemplateEvent += _settingsFacade_AddPlateTemplateEvent;
			_settingsFacade.DeletePlateTemplateEvent += _settingsFacade_DeletePlateTemplateEvent;
		}

		private void _settingsFacade_SetDefaultPlateTemplateEvent(object sender, GenericEvent<bool> e)
		{
			if (e.Result)
			{
				// This takes the template that was sent, even when the selection has changed
				// since.
				DefaultPlateTemplateModel = _requestedDefaultPlateTemplateModel;
			}
		}

		private void _settingsFacade_GetDefaultPlateTemplateEvent(object sender, GenericEvent<PlateTemplate> e)
		{
			// The default is rebuilt from the reply each time, not looked up in
			// AllPlateTemplateModels.
			DefaultPlateTemplateModel = new PlateTemplateModel(e.Result);
		}

		private void _settingsFacade_GetInstrumentTypesEvent(object sender, GenericEvent<IEnumerable<InstrumentType>> e)
		{
			// The "as" cast yields null when the reply is any other IEnumerable type, leaving
			// AllInstrumentTypes null.
			AllInstrumentTypes = e.Result as List<InstrumentType>;
		}

		private void _settingsFacade_UpdatePlateTemplateEvent(object sender, GenericEvent<bool> e)
		{
			// Reloads the whole list whatever the success flag says; the add handler below does
			// the same.
			_settingsFacade.GetPlateTemplates();
		}

		private void _settingsFacade_AddPlateTemplateEvent(object sender, GenericEvent<bool> e)
		{
			_settingsFacade.GetPlateTemplates();
		}

		private void _settingsFacade_DeletePlateTemplateEvent(object sender, GenericEvent<bool> e)
		{
			// Either message is shown, and the list is then reloaded in both cases.
			if (!e.Result)
			{
				TheViewMessageBoxAction(PlateTemplates.DeletePlateTemplateFailedMessage, PlateTemplates.DeletePlateTemplateMessageBoxCaption);
			}
			else
			{
				TheViewMessageBoxAction(PlateTemplates.DeletePlateTemplateSucceededMessage, PlateTemplates.DeletePlateTemplateMessageBoxCaption);
			}

			_settingsFacade.GetPlateTemplates();
		}

		private void InitAllPlateTemplates()
		{
			// The collections are created before the handler is subscribed, so the handler has
			// targets even if the reply comes during GetPlateTemplates.
			AllPlateTemplates = new ObservableCollection<PlateTemplate>();
			AllPlateTemplateModels = new ObservableCollection<PlateTemplateModel>();
			_settingsFacade.GetPlateTemplatesEvent += _settingsFacade_GetPlateTemplatesEvent;
			_settingsFacade.GetPlateTemplates();

			var user = ((PlatformIdentity)Thread.CurrentPrincipal.Identity).User;
			if (user?.Sid != null)
			{
				// The default is requested with no instrument type, and only when the user has a
				// Sid.
				_settingsFacade.GetDefaultPlateTemplate(user.Sid, (InstrumentType)null);
			}
		}

		/// <summary>
		/// Clears all three lists and rebuilds them from the reply; a reply that is not a List
		/// leaves them empty.
		/// </summary>
		private void _settingsFacade_GetPlateTemplatesEvent(object sender, GenericEvent<IEnumerable<PlateTemplate>> e)
		{
			if (AllPlateTemplates != null)
			{
				AllPlateTemplates.Clear();
			}

			if (AllPlateTemplateModels != null)
			{
				AllPlateTemplateModels.Clear();
			}

			DefaultValueProviderPlateTemplateModels.Clear();

			var plateTemplates = e.Result as List<PlateTemplate>;
			if (plateTemplates != null)
			{
				foreach (var plateTemplate in plateTemplates)
				{
					AllPlateTemplates.Add(plateTemplate);
					var plateTemplateModel = new PlateTemplateModel(plateTemplate);
					AllPlateTemplateModels.Add(plateTemplateModel);

					// Providers are gathered before filtering, so Eppis and PCR providers still
					// yield starter templates.
					if (plateTemplateModel.IsDefaultValueProvider)
					{
						AddDefaultValueProviderPlateTemplateModel(plateTemplateModel);
					}
				}
			}

			// Sorts by well count, then name, and drops Eppis and PCR types; for 384 "A", 96 "B"
			// and 96 "A" of type PCR, the models end as 96 "B", 384 "A", while AllPlateTemplates
			// keeps all three.
			var orderedAndFilteredPlateTemplateModels = new ObservableCollection<PlateTemplateModel>(
						AllPlateTemplateModels
						.OrderBy(p => p.NumWells)
						.ThenBy(p => p.Name)
						.Where(p => p.Type != PlateTemplateType.Eppis && p.Type != PlateTemplateType.PCR)
			);

			// Refilled in place, so views bound to this collection keep the same instance.
			AllPlateTemplateModels.Clear();
			foreach (var plateTemplateModelToAddAgain in orderedAndFilteredPlateTemplateModels)
			{
				AllPlateTemplateModels.Add(plateTemplateModelToAddAgain);
			}
		}

		private void AddDefaultValueProviderPlateTemplateModel(PlateTemplateModel defaultValueProviderModel)
		{
			if (defaultValueProviderModel == null)
			{
				return;
			}
	
			// For a provider with 384 wells the starter is named "New 384-well plate" and made
			// writable, a favourite and no longer a provider.
			var newPlateTemplateModel = defaultValueProviderModel.Copy(copyLists: false);
            newPlateTemplateModel.Name = "New " + defaultValueProviderModel.NumWells + "-well plate";
            newPlateTemplateModel.ReadOnly = false;
            newPlateTemplateModel.IsDefaultValueProvider = false;
            newPlateTemplateModel.IsFavorite = true;
            DefaultValueProviderPlateTemplateModels.Add(newPlateTemplateModel);
		}

		/// <summary>
		/// Does nothing for a template that is not editable or when the operation is neither "edit"
		/// nor "add"; replies arrive through the update or add event handlers.
		/// </summary>
		private void ProcessPlateTemplate(PlateTemplateModel plateTemplateModel, string operation)
		{
			if (plateTemplateModel.IsEditable)
			{
				// Only supported instruments Info shall be sent to Reader
				plateTemplateModel.RemoveUnsupportedInstruments();
			}

			if (plateTemplateModel.IsEditable && operation.Equals("edit"))
			{
				// Make sure no other plate template has the same name as the one we're trying to rename.
				var nameList = AllPlateTemplates
					.Where(x => x.Id != plateTemplateModel.Id)
					.Select(x => x.Name)
					.ToList();
				var validName = plateTemplateModel.Name.GetName(nameList);
				plateTemplateModel.Name = validName;

				_settingsFacade.UpdatePlateTemplate(plateTemplateModel.ToPlateTemplate());
			}
			else if (plateTemplateModel.IsEditable && operation.Equals("add"))
			{
				// A fresh Id is given here even if the dialog's copy already had one, and the name
				// is checked against every existing template.
				plateTemplateModel.Id = Guid.NewGuid();
				var validName = plateTemplateModel.Name.GetName(AllPlateTemplates.Select(x => x.Name).ToList());
				plateTemplateModel.Name = validName;
				_settingsFacade.AddPlateTemplate(plateTemplateModel.ToPlateTemplate());
			}
		}

		/// <summary>
		/// True only for 96 or 384 wells; a null template gives false.
		/// </summary>
		private bool AreMultiskanGOAndFCSupported(PlateTemplateModel plateTemplateModel)
		{
			if (plateTemplateModel != null)
			{
				if ((plateTemplateModel.NumWells == 96)
					|| (plateTemplateModel.NumWells == 384))
				{
					return true;
				}

				return false;
			}
			return false;
		}

		private PlateTemplateModel CreateEmptyNewPlateTemplateModel()
		{
			// The first 96-well starter template is preferred, copied with a new Id so the starter
			// itself stays unchanged.
			var plateTemplateModel96 = DefaultValueProviderPlateTemplateModels.FirstOrDefault(t => t.NumWells == 96);

			if (plateTemplateModel96 != null)
			{
				var plateTemplateModel = plateTemplateModel96.Copy(copyLists: false);
				plateTemplateModel.Id = Guid.NewGuid();
				return plateTemplateModel;
			}

			// Fallback when no 96-well provider was loaded: a fixed 12 by 8 layout, that is 96
			// wells, with the instrument types currently held.
			return new PlateTemplateModel(new PlateTemplate
			{
				Id = Guid.NewGuid(),
				Name = "New 96-well plate",
				PhysicalSizeX = 127.76M,
				PhysicalSizeY = 85.48M,
				PhysicalSizeZ = 14.35M,
				WellCountX = 12,
				WellCountY = 8,
				WellA1PositionX = 14.38M,
				WellA1PositionY = 11.24M,
				WellSpacing = 9.00M,
				WellTopDiameter = 7.00M,
				WellBottomDiameter = 6.60M,
				WellBottomShape = BottomShape.Flat,  
				WellDepth = 12.05M,                  
				WellVolume = 430.00M,
				Type = PlateTemplateType.None, 
				ReadOnly = false,
				IsFavorite = true,
				WellDiameterPointCount = 7,
				WellDiameterNormalBeamPointCount = 3,
				WellDiameterSmallBeamPointCount = 3,
				IsFluoroSpotEquivalentMeasurementEnabled = true,
				WellDiameterFluoroSpotLux5nmPointCount = 7,
				WellDiameterFluoroSpotLux12nmPointCount = 5,
				WellDiameterFluoroSpotFluoroskanSmallBeamPointCount = 5,
				WellDiameterFluoroSpotFluoroskanNormalBeamPointCount = 5,
				InstrumentTypes = AllInstrumentTypes
			});
		}

		private void DeleteSelectedPlateTemplate()
		{
			// Read-only templates and an empty selection are skipped without any message.
			if (SelectedPlateTemplateModel == null || SelectedPlateTemplateModel.ReadOnly)
			{
				return;
			}

			// The constructors without the dialog action leave this function null, so deletion
			// then goes ahead without asking.
			if (ConfirmPlateTemplateDeletionFunc != null)
			{
				var confirmed = ConfirmPlateTemplateDeletionFunc(PlateTemplates.DeletePlateTemplateMessageBoxConfirmationMessage, PlateTemplates.DeletePlateTemplateMessageBoxCaption);
				if (!confirmed)
				{
					return;
				}
			}

			// The result arrives through DeletePlateTemplateEvent, whose handler shows the outcome
			// and reloads the list.
			_settingsFacade.DeletePlateTemplate(SelectedPlateTemplateModel.ToPlateTemplate());
		}

		#endregion Private Methods
	}
}
