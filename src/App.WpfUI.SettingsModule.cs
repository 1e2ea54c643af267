/*
 * A Prism module, exported through MEF, that serves the settings screens and their modal dialogs.
 * Initialize subscribes to the open and close events and registers GetView, DoPreload and
 * CloseView with ModuleInfo, so the host can ask GetView for the view that matches a
 * SettingsViewType. GetView creates the settings and session facades on its first call and reuses
 * them. It shares those facades with every view model it builds and passes OpenModalDialog
 * callbacks to the view models that open dialogs. The plate templates and standard curves view
 * models are kept in fields so the event handlers can reach them later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.UserControls;
using Brimerel.MIP.UI.App.WpfUI.Common.UserControls.Dialogs;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.SettingsModule.Dialogs;
using Brimerel.MIP.UI.SettingsModule.Models;
using Brimerel.MIP.UI.SettingsModule.ViewModels;
using Brimerel.MIP.UI.SettingsModule.Views;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using System.Windows.Controls;

namespace Brimerel.MIP.UI.SettingsModule
{
	/// <summary>
	/// Exported through MEF so Prism can discover and load the module.
	/// </summary>
	[ModuleExport(typeof(SettingsModule))]
	public class SettingsModule : ModuleBase
	{
		/// <summary>
		/// Fixed id passed to the base class; the event handlers and closeAction also use it as the
		/// ViewId.
		/// </summary>
		private const string ModuleID = "5c33f80e-b3cc-4742-b7df-1b5b659abcc7";

		private readonly IFacadeFactory _facadeFactory;

		private readonly ApplicationVersion _applicationVersion;

		private ISettingsFacade _settingsFacade;

		private readonly IAuthorization _authorization;

		/// <summary>
		/// Ids of the views handed out by GetView; GetView adds each id and CloseView removes it.
		/// </summary>
		private readonly List<Guid> _openViews = new List<Guid>();

		/// <summary>
		/// Built once and returned for every PlateTemplates request, so edits made in it remain
		/// until CloseSettings saves them.
		/// </summary>
		private PlateTemplatesView _plateTemplatesView;

		private PlateTemplatesViewModel _plateTemplatesViewModel;

		private ISessionFacade _sessionFacade;
		/// <summary>
		/// Replaced on each StandardCurves request, so the OpenSettingsWindow handler refreshes
		/// only the most recently created view model.
		/// </summary>
		private StandardCurvesViewModel _standardCurvesViewModel;
		/// <summary>
		/// Initializes a new instance of the SettingsModule class.
		/// </summary>
		[ImportingConstructor]
		public SettingsModule(Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator, ILog log,
			IFacadeFactory facadeFactory, ApplicationVersion applicationVersion, IAuthorization authorization)
			: base("Settings", ModuleID, eventAggregator, log, applicationVersion, authorization)
		{
			_facadeFactory = facadeFactory;
			_applicationVersion = applicationVersion;
			_authorization = authorization;
		}

		public override void Initialize()
		{
            
            // Reloads the standard curves data each time the settings window opens; it does
            // nothing until a StandardCurves view has been requested.
            this.EventAggregator.GetEvent<OpenSettingsWindow>().Subscribe(_ =>
            {
                if (_standardCurvesViewModel != null)
                {
                    _standardCurvesViewModel.InitViewModelData();
                }
            });

			// Turns an OpenSettings request into an ActivateModule event and passes the event
			// payload on as the only parameter.
			this.EventAggregator.GetEvent<OpenSettings>().Subscribe(e =>
			{
				var parameters = new ModuleActionParameters
				{
					ModuleId = this.ModuleId,
					ViewId = this.ModuleId,
					Description = Resources.Settings.ModuleTitle,
					Parameters = new object[] { e }
				};
				EventAggregator.GetEvent<ActivateModule>().Publish(parameters);
			});

			this.EventAggregator.GetEvent<CloseSettings>().Subscribe(e =>
			{
				// This is non-null only after GetView has built it, and GetView sets
				// _settingsFacade first, so the facade is available here.
				if (_plateTemplatesViewModel != null)
				{
					var plateTemplates = new List<PlateTemplate>();
					// Every plate template model is converted back and sent in a single
					// UpdatePlateTemplates call before the module closes.
					foreach (var plateTemplateModel in _plateTemplatesViewModel.AllPlateTemplateModels)
					{
						plateTemplates.Add(plateTemplateModel.ToPlateTemplate());
					}
					_settingsFacade.UpdatePlateTemplates(plateTemplates);
				}
				var parameters = new ModuleActionParameters
				{
					ModuleId = this.ModuleId,
					ViewId = this.ModuleId,
					Parameters = new object[] { Guid.NewGuid() }
				};
				EventAggregator.GetEvent<CloseModule>().Publish(parameters);
			});
			this.ModuleInfo.SetAction(this.GetView);
			this.ModuleInfo.SetPreLoadAction(this.DoPreload);
			this.ModuleInfo.SetCloseAction(this.CloseView);

			base.Initialize();
		}

		public UserControl GetView(SettingsViewType viewType)
		{
			// Each call gets its own id, and closeAction below captures it so that closing
			// publishes CloseModule for exactly this view.
			var currentViewId = Guid.NewGuid();
			_openViews.Add(currentViewId);

			// Both facades are created on the first call and reused by every later view, because
			// ?? keeps the existing instance.
			_settingsFacade = _settingsFacade ?? _facadeFactory.GetSettingsFacade(1.ToString());
			_sessionFacade = _sessionFacade ?? _facadeFactory.GetSessionFacade(1.ToString());
			Action closeAction = () =>
			   {
				   var parameters = new ModuleActionParameters
				   {
					   ModuleId = this.ModuleId,
					   ViewId = this.ModuleId,
					   Parameters = new object[] { currentViewId }
				   };
				   EventAggregator.GetEvent<CloseModule>().Publish(parameters);
			   };
			// The checks run in order, and any view type not matched below falls back to the
			// general SettingsView.
			if (viewType == SettingsViewType.AccountSettings)
			{
				var viewModel = new PrivilegesViewModel(_settingsFacade,
																closeAction,
														EventAggregator,
														(vm) => this.OpenModalDialog(vm, SettingsDialogType.AddUserGroupDialog),
														(vm) => this.OpenModalDialog(vm, SettingsDialogType.EditUserGroupDialog));
				return new PrivilegesView(viewModel);
			}
			if (viewType == SettingsViewType.Security)
			{
				return new SecurityView(new SecurityViewModel(_settingsFacade, this.ApplicationVersion, _authorization));
			}
			if (viewType == SettingsViewType.PlateAdapters)
			{
				return new PlateAdaptersView(new PlateAdaptersViewModel(this._settingsFacade, EventAggregator, (viewModel) => this.OpenModalDialog(viewModel, SettingsDialogType.AddAssociatedPlateTemplatesDialog)));
			}
			if (viewType == SettingsViewType.PlateTemplates)
			{
				// Created once and reused, so each later request returns the same view over the
				// same data.
				if (_plateTemplatesViewModel == null)
					_plateTemplatesViewModel = new PlateTemplatesViewModel(_settingsFacade, (viewModel) => this.OpenModalDialog(viewModel, SettingsDialogType.ViewPlateTemplatePropertiesDialog));

				if (_plateTemplatesView == null)
					_plateTemplatesView = new PlateTemplatesView(_plateTemplatesViewModel);

				return _plateTemplatesView;
			}
			else if (viewType == SettingsViewType.ResultSettings)
			{
				return new ResultSettingsView(new ResultSettingsViewModel(_settingsFacade));
			}
			else if (viewType == SettingsViewType.StandardCurves)
			{
				// Creates a new view model on every request; the field keeps the latest one for
				// the OpenSettingsWindow handler.
				_standardCurvesViewModel = new StandardCurvesViewModel(_settingsFacade);
				return new SavedStandardCurvesView(_standardCurvesViewModel);
			}
            else if (viewType == SettingsViewType.KFactor)
            {
                return new KFactorSettingsView(new KFactorsViewModel(_settingsFacade, (viewModel) => this.OpenModalDialog(viewModel, SettingsDialogType.AddOrEditKFactorDialog)));
            }
			else
			{
				return new SettingsView(new SettingsViewModel(_settingsFacade, closeAction, EventAggregator, Log));
			}
		}

		/// <summary>
		/// Preloads nothing, so the host receives an empty list.
		/// </summary>
		public IEnumerable<UserControl> DoPreload()
		{
			return new List<UserControl>();
		}

		/// <summary>
		/// Always reports the close as allowed; an id that is not in the list leaves it unchanged.
		/// </summary>
		private bool CloseView(Guid id)
		{
			_openViews.Remove(id);
			return true;
		}

		/// <summary>
		/// Builds a dialog whose content, title and size depend on the view model's type and on
		/// dialogType, then shows it. The view model's type is tested first, so the
		/// AuditTrailSessionDetails case is reached only for view models that match none of the
		/// four earlier types.
		/// </summary>
		private void OpenModalDialog(ViewModelBase viewModel, SettingsDialogType dialogType)
		{
			var dialog = new CustomDialog();
			dialog.DataContext = viewModel;
			if (viewModel is PrivilegesDialogViewModel)
			{
				string title;
				// Only EditUserGroupDialog gets the edit title; any other dialog type with this
				// view model gets the add title.
				if (dialogType == SettingsDialogType.EditUserGroupDialog)
				{
					title = Resources.Security.EditUserGroupTitle;
				}
				else
				{
					title = Resources.Security.AddUserGroupTitle;
				}
				var content = new EditUserGroupDialog(viewModel);
				dialog.Content = content;
				dialog.Title = title;
				dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				dialog.WindowStyle = WindowStyle.ToolWindow;
				dialog.ResizeMode = ResizeMode.NoResize;
				dialog.Width = 600;
				dialog.Height = 450;

				// Runs the view model's ViewClosingCommand whenever the dialog closes.
				dialog.Closing += (s, e) =>
				{
					var dialogViewModel = (PrivilegesDialogViewModel)viewModel;
					dialogViewModel.ViewClosingCommand.Execute(null);
				};
			}
			else if (viewModel is PlateAdaptersViewModel)
			{
				if (dialogType == SettingsDialogType.AddAssociatedPlateTemplatesDialog)
				{
					// This content gets no view model of its own and depends on the DataContext
					// set on the dialog above.
					var content = new AddAvailablePlateTemplatesDialog();
					content.Width = 600;
					content.Height = 420;
					var title = Resources.PlateAdapters.AssociatePlateTemplatesTitle;
					dialog.Content = content;
					dialog.Title = title;
					dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
					dialog.WindowStyle = WindowStyle.ToolWindow;
					dialog.ResizeMode = ResizeMode.NoResize;
					dialog.Width = 600;
					dialog.Height = 420;
				}
			}
			else if (viewModel is PlateTemplateDialogViewModel)
			{
				if (dialogType == SettingsDialogType.ViewPlateTemplatePropertiesDialog)
				{
					var content = new ViewPlateTemplatePropertiesDialog();
					// This dialog takes its title from the view model, not from the resources.
					var title = (viewModel as PlateTemplateDialogViewModel).DialogTitle;
					dialog.Content = content;
					dialog.Title = title;
					dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
					dialog.WindowStyle = WindowStyle.ToolWindow;
					dialog.ResizeMode = ResizeMode.NoResize;
					dialog.Width = 900;
					dialog.Height = 650;
				}
			}
            else if (viewModel is KFactorDialogViewModel)
            {
                if (dialogType == SettingsDialogType.AddOrEditKFactorDialog)
                {
                    var content = new ViewKFactorDialog();
                    content.Width = 450;
                    content.Height = 150;
                    var title = Resources.KFactors.KFactorDialogTitle;
                    dialog.Content = content;
                    dialog.Title = title;
                    dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    dialog.WindowStyle = WindowStyle.ToolWindow;
                    dialog.ResizeMode = ResizeMode.NoResize;
                    dialog.Width = 450;
                    dialog.Height = 160;
                }
            }            
			else if (dialogType == SettingsDialogType.AuditTrailSessionDetails)
			{
				// A view model of any other type ends the method without showing a dialog.
				var dialogViewModel = viewModel as SessionDetailsDialogViewModel;
				if (dialogViewModel == null)
				{
					return;
				}

				var dialogContent = new AuditTrailSessionDetailsDialogContent(dialogViewModel);

				dialog.Content = dialogContent;
				dialog.Title = dialogViewModel.Label;
				dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				dialog.WindowStyle = WindowStyle.ToolWindow;
				// Unlike the other dialogs this one can be resized, though not below 505 by 450.
				dialog.ResizeMode = ResizeMode.CanResize;
				dialog.Width = 650;
				dialog.Height = 550;
				dialog.MinWidth = 505;
				dialog.MinHeight = 450;
			}

			// Every branch except the early return above reaches this call.
			dialog.ShowDialog();
		}
	}
}
