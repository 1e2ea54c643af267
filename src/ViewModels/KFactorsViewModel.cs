using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Brimerel.MIP.UI.SettingsModule.Resources;
using DevExpress.Xpf.Core;
using Brimerel.MIP.UI.App.WpfUI.Common.Validations;

namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    /// <summary>
    /// The K-factors view model
    /// </summary>
    public class KFactorsViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        #region Private Fields
        private ISettingsFacade _settingsFacade;

        /// <summary>
        /// The constants for Operations
        /// </summary>
        private const string OperationAdd = "add";
        private const string OperationEdit = "edit";
        private const string OperationDelete = "delete";

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="KFactorsViewModel"/> class.
        /// </summary>
        public KFactorsViewModel()
            : base(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KFactorsViewModel"/> class.
        /// </summary>
        public KFactorsViewModel(ISettingsFacade settingsFacade)
            : base(Guid.NewGuid())
        {
            // The facade is required here: it is used straight away to subscribe to events and to
            // request the list, so a null argument throws.
            _settingsFacade = settingsFacade;
            // Handlers must be attached before GetKFactors is called below, otherwise a
            // synchronously raised GetKFactorsEvent would be missed and the list would stay empty.
            InitFacadeEventHandlers();
            InitCommands();
            ConfirmFunc = (msg, capt) => DXMessageBox.Show(msg, capt, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            ViewMessageBoxAction = (message) =>
            {
                DXMessageBox.Show(message);
            };
            TheViewMessageBoxAction = (message, caption) =>
            {
                DXMessageBox.Show(message, caption);
            };
            // The collection has to exist before the initial load, because the GetKFactorsEvent
            // handler clears and fills it.
            AllKFactors = new ObservableCollection<KFactor>();
            _settingsFacade.GetKFactors();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KFactorsViewModel"/> class.
        /// </summary>
        public KFactorsViewModel(ISettingsFacade facade, Action<ViewModelBase> openAddOrEditKFactorDialogAction)
            : this(facade)
        {
            // The same callback serves add, edit and delete; the operation string passed alongside
            // it selects the branch in ProcessKFactor.
            Action<KFactor, string> processKFactorAction = ProcessKFactor;
            OpenEditKFactorDialogCommand = new RelayCommand(a =>
            {
                // EditedKFactor is a copy of the selection, so the dialog edits the copy and the
                // listed item only changes after the facade reloads the list.
                if (EditedKFactor == null) return;
                if (!EditedKFactor.ReadOnly)
                    openAddOrEditKFactorDialogAction(new KFactorDialogViewModel(EditedKFactor, OperationEdit, processKFactorAction));
            }, CanEditKFactor);

            OpenAddKFactorDialogCommand = new RelayCommand(_ =>
            {
                // A new K-factor starts with a fresh id, an empty name and a value of 0.173; an
                // empty name is rejected by ProcessKFactor on add, so the user must enter one.
                EditedKFactor = new KFactor();
                EditedKFactor.Id = Guid.NewGuid();
                EditedKFactor.Name = string.Empty;
                EditedKFactor.ReadOnly = false;
                EditedKFactor.Value = 0.173m;
                openAddOrEditKFactorDialogAction(new KFactorDialogViewModel(EditedKFactor, OperationAdd, processKFactorAction));
            });

            DeleteKFactorCommand = new RelayCommand(_ =>
            {
                // Delete works on SelectedKFactor itself rather than on the edited copy.
                ProcessKFactor(SelectedKFactor, OperationDelete);
            }, CanDeleteKFactor);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the collection of KFactors
        /// </summary>
        public ObservableCollection<KFactor> AllKFactors { get; set; }

        /// <summary>
        /// Selected KFactor
        /// </summary>
        public KFactor SelectedKFactor
        {
            get { return Get<KFactor>(); }
            set
            {
                // The edited copy follows every selection change; a null selection clears it, so
                // the edit command returns early.
                Set(value);
                EditedKFactor = value == null
                    ? null
                    : ObjectExtensions.Copy<KFactor>(value);
                OnPropertyChanged("SelectedKFactor");
                // Edit and delete availability depends on the selection, so both commands must be
                // re-queried after it changes.
                OpenEditKFactorDialogCommand.RaiseCanExecuteChanged();
                DeleteKFactorCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Default KFactor
        /// </summary>
        public KFactor DefaultKFactor
        {
            get { return Get<KFactor>(); }
            set
            {
                Set(value);
                OnPropertyChanged("DefaultKFactor");
            }
        }

        /// <summary>
        /// Edited KFactor
        /// </summary>
        public KFactor EditedKFactor
        {
            get { return Get<KFactor>(); }
            set
            {
                Set(value);
                OnPropertyChanged("EditedKFactor");
            }
        }

        /// <summary>
        /// Gets the open add KFactor dialog command.
        /// </summary>
        public RelayCommand OpenAddKFactorDialogCommand { get; set; }

        /// <summary>
        /// Gets the open edit KFactor dialog command.
        /// </summary>
        public RelayCommand OpenEditKFactorDialogCommand { get; set; }

        /// <summary>
        /// Gets the delete KFactor command.
        /// </summary>
        public RelayCommand DeleteKFactorCommand { get; set; }

        /// <summary>
        /// Gets the update KFactor command.
        /// </summary>
        public RelayCommand UpdateKFactorCommand { get; set; }

        /// <summary>
        /// Gets the add KFactor command.
        /// </summary>
        public RelayCommand AddKFactorCommand { get; set; }

        /// <summary>
        /// Gets or sets the confirm func.
        /// </summary>
        public Func<string, string, bool> ConfirmFunc { get; set; }

        /// <summary>
        /// Gets or sets the view message box action.
        /// </summary>
        public Action<string> ViewMessageBoxAction { get; set; }

        /// <summary>
        /// Gets or sets the the view message box action.
        /// </summary>
        public Action<string, string> TheViewMessageBoxAction { get; set; }

        #endregion

        #region Public Events
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged = (a, b) => { };
        public bool HasErrors
        {
            get { return false; }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            return null;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Init Facade Event Handlers
        /// </summary>
        private void InitFacadeEventHandlers()
        {
            // Every reload replaces the whole list, sorted by name; a result that is not a List of
            // KFactor leaves the list empty.
            _settingsFacade.GetKFactorsEvent += (sender, theEvent) =>
            {
                var kFactors = theEvent.Result as List<KFactor>;

                AllKFactors.Clear();
                if (kFactors != null)
                    foreach (var kf in kFactors.OrderBy(k => k.Name))
                    {
                        AllKFactors.Add(kf);
                    }
            };

            // Add, delete and update all just trigger a fresh load, so the displayed list always
            // comes from the facade rather than being patched locally.
            _settingsFacade.AddKFactorEvent += (sender, theEvent) =>
            {
                _settingsFacade.GetKFactors();
            };

            _settingsFacade.DeleteKFactorEvent += (sender, theEvent) =>
            {
                _settingsFacade.GetKFactors();
            };

            _settingsFacade.UpdateKFactorEvent += (sender, theEvent) =>
            {
                _settingsFacade.GetKFactors();
            };
        }



        /// <summary>
        /// Inits the commands.
        /// </summary>
        private void InitCommands()
        {

        }

        /// <summary>
        /// Processes KFactor for Adding, Editing and Deleting
        /// </summary>
        /// <param name="kFactorToProcess">KFactor to process</param>
        /// <param name="operation">The specified operation</param>
        private void ProcessKFactor(KFactor kFactorToProcess, string operation)
        {
            // Null operation or item, and read-only items, are ignored for every operation.
            if (operation == null) return;
            if (kFactorToProcess == null) return;
            if (!kFactorToProcess.ReadOnly && operation.Equals(OperationEdit))
            {
                _settingsFacade.UpdateKFactor(kFactorToProcess);
            }
            else if (!kFactorToProcess.ReadOnly && operation.Equals(OperationAdd))
            {
                // On add, a null or empty name or a value of zero or less means nothing is sent to
                // the facade and no message is shown.
                if (kFactorToProcess.Name == null)
                {
                    return;
                }
                if (kFactorToProcess.Name.Equals(string.Empty))
                {
                    return;
                }
                if (kFactorToProcess.Value <= 0)
                {
                    return;
                }
                _settingsFacade.AddKFactor(kFactorToProcess);
            }

            else if (!kFactorToProcess.ReadOnly && operation.Equals(OperationDelete))
            {
                if (kFactorToProcess == null) return;
                if (kFactorToProcess.ReadOnly) return;
                // Without a confirm function delete proceeds unasked; with one, a No answer
                // cancels it.
                if (ConfirmFunc != null)
                    if (
                        !ConfirmFunc(KFactors.KFactorDeleteConfirmationMessage,
                            KFactors.KFactorDeleteConfirmationCaption))
                        return;
                _settingsFacade.DeleteKFactor(kFactorToProcess);
            }
        }

        /// <summary>
        /// To determine whether delete can be called or not
        /// </summary>
        /// <param name="param">Param</param>
        /// <returns></returns>
        private bool CanDeleteKFactor(object param)
        {
            // Read-only K-factors can never be edited or deleted through these commands.
            return SelectedKFactor != null && !SelectedKFactor.ReadOnly;
        }

        /// <summary>
        /// To determine whether Edit can be called or not
        /// </summary>
        /// <param name="param">Param</param>
        /// <returns></returns>
        private bool CanEditKFactor(object param)
        {
            return SelectedKFactor != null && !SelectedKFactor.ReadOnly;
        }

        #endregion
    }
}
