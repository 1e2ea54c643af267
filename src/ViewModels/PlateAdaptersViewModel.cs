/*
 * Lists plate adapters and lets the user link plate templates to the selected adapter. The
 * constructor attaches the facade result handlers before requesting adapters and templates, so the
 * results fill AllPlateAdapters and AllPlateTemplates through those handlers. Selecting an adapter
 * rebuilds two lists: its linked templates sorted by name, and the non-timing templates it lacks,
 * sorted by well count and then name. Associating or removing a template edits the adapter's
 * PlateTemplates in place, sends the complete resulting id list to the facade, and rebuilds both
 * lists. CanAssociatePlateTemplates and its tooltip are re-raised on every rebuild of the
 * available list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.SettingsModule.Resources;

namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    public class PlateAdaptersViewModel : ViewModelBase
    {
        private ISettingsFacade _settingsFacade;
        private ObservableCollection<PlateTemplate> _selectedAvailablePlateTemplates;

        /// <summary>
        /// Creates the view model with a new Guid but sets no facade, collections or commands.
        /// </summary>
        public PlateAdaptersViewModel()
            : base(Guid.NewGuid())
        {
        }

        /// <summary>
        /// The dialog action receives this view model, so the dialog binds to the same viewable
        /// lists and selections.
        /// </summary>
        public PlateAdaptersViewModel(ISettingsFacade facade, IEventAggregator eventAggregator, Action<ViewModelBase> openAddPlateTemplateDialogAction)
            : base(Guid.Empty)
        {
            _settingsFacade = facade;

            ViewableAssociatedPlateTemplates = new ObservableCollection<PlateTemplate>();
            ViewableAvailablePlateTemplates = new ObservableCollection<PlateTemplate>();

            // Handlers are attached before the Init calls below issue their requests, and those
            // calls create the collections that the handlers clear and fill.
            InitFacadeEventHandlers();

            InitCommands();

            InitAllPlateAdapters();
            InitAllPlateTemplates();

            // The dialog opens only for a selected adapter whose Id differs from the fixed Guid.
            // The available list is rebuilt first, so the dialog shows current choices.
            OpenAddPlateTemplatesDialogCommand = new RelayCommand(a =>
            {
                if (SelectedPlateAdapter != null && !SelectedPlateAdapter.Id.Equals(new Guid("1C47A859-1F95-486F-9E0B-321213EDA5EB")))
                {
                    UpdateViewableAvailablePlateTemplates();
                    openAddPlateTemplateDialogAction(this);
                }
            });
            // No adapter is selected yet, so the tooltip resolves to the cannot-associate text.
            OnPropertyChanged(() => AssociatePlateTemplatesToolTip);
        }

        public PlateAdapter SelectedPlateAdapter
        {
            get { return Get<PlateAdapter>(); }
            set
            {
                Set(value);
                // The viewable lists are rebuilt for every selection; with no adapter, or one
                // without a template list, they are left empty.
                UpdateViewableAssociatedPlateTemplates();
                UpdateViewableAvailablePlateTemplates();
                OnPropertyChanged(() => CanAssociatePlateTemplates);
                OnPropertyChanged(() => AssociatePlateTemplatesToolTip);
                OnPropertyChanged(() => SelectedPlateAdapter);
            }
        }

        public PlateTemplate SelectedPlateTemplate
        {
            get { return Get<PlateTemplate>(); }
            set
            {
                Set(value);
                OnPropertyChanged(() => SelectedPlateTemplate);
            }
        }

        public ObservableCollection<PlateAdapter> AllPlateAdapters { get; set; }
        public ObservableCollection<PlateTemplate> AllPlateTemplates { get; set; }
        public ObservableCollection<PlateTemplate> ViewableAssociatedPlateTemplates { get; set; }
        public ObservableCollection<PlateTemplate> ViewableAvailablePlateTemplates { get; set; }

        /// <summary>
        /// A plain field with no change notification, unlike the Get/Set-backed properties.
        /// </summary>
        public ObservableCollection<PlateTemplate> SelectedAvailablePlateTemplates
        {
            get { return _selectedAvailablePlateTemplates; }
            set { _selectedAvailablePlateTemplates = value; }
        }

        public RelayCommand OpenAddPlateTemplatesDialogCommand { get; set; }
        public RelayCommand AssociatePlateTemplatesCommand { get; set; }
        public RelayCommand RemoveAssociatedPlateTemplateCommand { get; set; }

        /// <summary>
        /// True only when an adapter is selected, its Number is not 255, and at least one template
        /// is still available. The getter computes this on every read.
        /// </summary>
        public bool CanAssociatePlateTemplates
        {
            get
            {
                if (SelectedPlateAdapter != null && SelectedPlateAdapter.Number != 255)
                {
                    return ViewableAvailablePlateTemplates != null && ViewableAvailablePlateTemplates.Count > 0;
                }
                return false;
            }
            set
            {
                Set(value);
                OnPropertyChanged(() => CanAssociatePlateTemplates);
            }
        }


        /// <summary>
        /// Follows CanAssociatePlateTemplates, so it is raised wherever that property is raised.
        /// </summary>
        public string AssociatePlateTemplatesToolTip
        {
            get
            {
                if (CanAssociatePlateTemplates)
                {
                    return Settings.PlateAdaptersViewChangeAssociationsButtonTooltip;
                }
                else
                {
                    return PlateAdapters.CannotAssociatePlateTemplatesTooltip;
                }
            }
        }

        /// <summary>
        /// Starts with an empty list. The facade delivers the adapters later through
        /// GetPlateAdaptersEvent.
        /// </summary>
        public void InitAllPlateAdapters()
        {
            AllPlateAdapters = new ObservableCollection<PlateAdapter>();
            _settingsFacade.GetPlateAdapters();
        }

        /// <summary>
        /// Starts with an empty list. The facade delivers the templates later through
        /// GetPlateTemplatesEvent.
        /// </summary>
        public void InitAllPlateTemplates()
        {
            AllPlateTemplates = new ObservableCollection<PlateTemplate>();
            _settingsFacade.GetPlateTemplates();
        }

        public void InitCommands()
        {
            // The command parameter is passed on as an object. AssociatePlateTemplates needs it to
            // be an IList whose items are PlateTemplate, such as a multi-select's selected items.
            AssociatePlateTemplatesCommand = new RelayCommand(plateTemplates =>
            {
                AssociatePlateTemplates(plateTemplates);
            });
            RemoveAssociatedPlateTemplateCommand = new RelayCommand(plateTemplate =>
            {
                RemoveAssociatedPlateTemplate(plateTemplate);
            });
        }

        public void InitFacadeEventHandlers()
        {
            _settingsFacade.GetPlateAdaptersEvent += _settingsFacade_GetPlateAdaptersEvent;
            _settingsFacade.GetPlateTemplatesEvent += _settingsFacade_GetPlateTemplatesEvent;
        }

        /// <summary>
        /// A null argument returns without rebuilding either list.
        /// </summary>
        public void AssociatePlateTemplates(object templates)
        {
            if (templates == null)
            {
                return;
            }

            // The IList cast fails at once for other types. Cast is lazy, so any non-PlateTemplate
            // element only fails when the foreach below reaches it.
            IEnumerable<PlateTemplate> templateList = ((IList)templates).Cast<PlateTemplate>();

            if (templateList != null)
            {
                if (SelectedPlateAdapter != null)
                {
                    foreach (var template in templateList)
                    {
                        SelectedPlateAdapter.PlateTemplates.Add(template);
                    }

                    // The whole current link list is sent, not just the added templates, so the
                    // saved links match PlateTemplates after the adds.
                    Guid adapterId = SelectedPlateAdapter.Id;
                    // ToArray fixes the ids now, so the facade gets a snapshot instead of a query
                    // over the live collection.
                    IEnumerable<Guid> templateIds = SelectedPlateAdapter.PlateTemplates.Select(s => s.Id).ToArray<Guid>();

                    _settingsFacade.UpdateAdapterPlateTemplateLinks(adapterId, templateIds);
                }
            }

            UpdateViewableAssociatedPlateTemplates();
            UpdateViewableAvailablePlateTemplates();
        }

        /// <summary>
        /// Removes by Id, not by reference, so an equal-Id instance from another list still removes
        /// the adapter's own copy.
        /// </summary>
        public void RemoveAssociatedPlateTemplate(object plateTemplate)
        {
            if (plateTemplate == null)
            {
                return;
            }

            PlateTemplate templateToRemove = (PlateTemplate)plateTemplate;

            if (SelectedPlateAdapter != null && SelectedPlateAdapter.PlateTemplates != null)
            {
                var existingItems = SelectedPlateAdapter.PlateTemplates.Where(t => t.Id == templateToRemove.Id);
                PlateTemplate theTemplate = existingItems.FirstOrDefault<PlateTemplate>();

                if (theTemplate != null)
                {
                    SelectedPlateAdapter.PlateTemplates.Remove(theTemplate);
                }

                // The facade update is sent even when no template matched, and it then repeats the
                // unchanged list.
                Guid adapterId = SelectedPlateAdapter.Id;
                IEnumerable<Guid> templateIds = SelectedPlateAdapter.PlateTemplates.Select(s => s.Id).ToArray<Guid>();

                _settingsFacade.UpdateAdapterPlateTemplateLinks(adapterId, templateIds);
            }

            UpdateViewableAvailablePlateTemplates();
            UpdateViewableAssociatedPlateTemplates();
        }

        /// <summary>
        /// Clearing first drops the previous adapter's entries. The list is then filled with the
        /// current adapter's templates sorted by Name.
        /// </summary>
        public void UpdateViewableAssociatedPlateTemplates()
        {
            ViewableAssociatedPlateTemplates.Clear();
            if (SelectedPlateAdapter != null && SelectedPlateAdapter.PlateTemplates != null)
            {
                foreach (var item in SelectedPlateAdapter.PlateTemplates.OrderBy(p => p.Name))
                {
                    this.ViewableAssociatedPlateTemplates.Add(item);
                }
            }
        }

        /// <summary>
        /// Example: with X(96 wells, "Beta"), Y(96, "Alpha"), Z(24, "Gamma") and a timing template
        /// T, and an adapter already linked to Z, the result is Y then X. With no adapter selected
        /// the list stays empty, because the check sits inside the loop.
        /// </summary>
        public void UpdateViewableAvailablePlateTemplates()
        {
            this.ViewableAvailablePlateTemplates.Clear();


            if (AllPlateTemplates != null && AllPlateTemplates.Count() > 0)
            {
                // Create a IEnumerable of PlateTemplate by filtering "AllPlateTemplates" by PlateTemplateType first and then order by WELLCOUNT then NAME
                IEnumerable<PlateTemplate> plateTemplates = AllPlateTemplates
                    .Where(x => x.Type != PlateTemplateType.Timing)
                    .OrderBy(x => x.WellCount)
                    .ThenBy(x => x.Name);

                foreach (var theTemplate in plateTemplates)
                {
                    if (SelectedPlateAdapter != null && SelectedPlateAdapter.PlateTemplates != null)
                    {
                        var existingItems = SelectedPlateAdapter.PlateTemplates.Where(t => t.Id == theTemplate.Id);
                        if (existingItems.FirstOrDefault<PlateTemplate>() == null)
                        {
                            this.ViewableAvailablePlateTemplates.Add(theTemplate);
                        }
                    }
                }

            }

            // These are raised even when the list ends up empty, so the button and tooltip reflect
            // that case as well.
            OnPropertyChanged(() => CanAssociatePlateTemplates);
            OnPropertyChanged(() => AssociatePlateTemplatesToolTip);
        }

        /// <summary>
        /// A null Result empties AllPlateTemplates. The available list is rebuilt only when
        /// templates arrived, so an empty result leaves it as it was.
        /// </summary>
        void _settingsFacade_GetPlateTemplatesEvent(object sender, GenericEvent<IEnumerable<PlateTemplate>> e)
        {
            IEnumerable<PlateTemplate> templates = e.Result;

            this.AllPlateTemplates.Clear();
            if (templates != null)
            {
                foreach (var item in templates)
                {
                    this.AllPlateTemplates.Add(item);
                }
            }

            if (this.AllPlateTemplates.Count > 0)
            {
                UpdateViewableAvailablePlateTemplates();
            }
        }

        /// <summary>
        /// Adapters are kept in ascending Number order, and those numbered 255 or 333 are skipped.
        /// SelectedPlateAdapter and the viewable lists are not touched here.
        /// </summary>
        void _settingsFacade_GetPlateAdaptersEvent(object sender, GenericEvent<IEnumerable<PlateAdapter>> e)
        {
            IEnumerable<PlateAdapter> plateAdapters = e.Result;

            this.AllPlateAdapters.Clear();
            if (plateAdapters != null)
            {
                foreach (var item in plateAdapters.OrderBy(a => a.Number))
                {
                    if (!item.Number.Equals(255) &&
                        !item.Number.Equals(333))
                    {
                        this.AllPlateAdapters.Add(item);
                    }
                }
            }
        }
    }
}
