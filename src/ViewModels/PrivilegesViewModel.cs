/*
 * Backs the security settings view, covering user groups, their members, the privilege list and
 * the login, comment and auto-lock application settings. Each change goes to the settings facade
 * as a request, and the outcome comes back through a facade event whose handler updates the
 * collections. Between request and result, the pending fields (_toBeAdded, _toBeModified,
 * _toBeDeleted, _usersToAdd, _userToDelete) record what was asked, so the handler can apply or
 * undo it. Application settings are requested at construction, and every successful settings
 * update triggers a reload. Dispose detaches every facade handler attached here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using DevExpress.Xpf.Core;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.Validations;
using Brimerel.MIP.UI.SettingsModule.Dialogs.ActiveDirectory;
using Brimerel.MIP.UI.SettingsModule.Resources;

namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    public class PrivilegesViewModel : ViewModelBase
    {
        /// <summary>
        /// Lower bound applied by the AutoLockTime setter, so a requested 30 seconds is stored as
        /// 60.
        /// </summary>
        private static readonly int MinAutoLockTimeSeconds = 60;
        /// <summary>
        /// Used around the Active Directory picker to disable the application's main window while
        /// the picker runs and to enable it again afterwards.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool EnableWindow(IntPtr hwnd, bool bEnable);
        private ISettingsFacade _settingsFacade;
        private Action _closeAction;
        private ApplicationSettings _applicationSettings;
        /// <summary>
        /// Group passed to RemoveUserGroup, kept so the remove handler knows which entry to drop
        /// from AllUserGroups; cleared after every result.
        /// </summary>
        private UserGroup _toBeDeleted;
        /// <summary>
        /// Group awaiting the add result; on success the handler appends and selects it, and it is
        /// cleared either way.
        /// </summary>
        private UserGroup _toBeAdded;
        /// <summary>
        /// Edited group awaiting the update result; on success it replaces the entry with the same
        /// Id in AllUserGroups.
        /// </summary>
        private UserGroup _toBeModified;
        /// <summary>
        /// Users the picker added to the selected group in the current update; on failure they are
        /// removed again, and the list is reset to empty after every update result.
        /// </summary>
        private List<User> _usersToAdd = new List<User>();
        /// <summary>
        /// Member removed locally before the update is sent; it is re-added if the update fails.
        /// </summary>
        private User _userToDelete;
        /// <summary>
        /// Set when the auto-lock time changes so the next successful settings update shows the
        /// restart notice; EnableLogin shows its notice directly instead.
        /// </summary>
        private bool _changeAutolock = false;

        public PrivilegesViewModel(ISettingsFacade facade,
            Action close,
            IEventAggregator eventAggregator,
            Action<PrivilegesDialogViewModel> openAddUserGroupDialog,
            Action<PrivilegesDialogViewModel> openEditUserGroupDialog)
            : base(Guid.Empty)
        {
            _settingsFacade = facade;
            _closeAction = close;

            // Dialogs and the picker turn this off, and their callbacks or the facade handlers
            // turn it back on.
            IsViewEnabled = true;

            // Each Init call creates its collection before subscribing and requesting, because the
            // handlers add into those collections.
            InitAllPrivileges();
            InitUserGroupsAndUsers();
            InitCommands();
            // Given to both dialogs so they can re-enable this view when they close without saving
            // through this model.
            Action setViewVisibleAction = () => IsViewEnabled = true;
            
            OpenAddUserGroupDialogCommand = new RelayCommand(
                (_) =>
                {
                    this.IsViewEnabled = false;
                    // A new group gets a fresh Guid, and the dialog gets its own copy of the
                    // privilege list and AddNewUserGroup as its save callback.
                    var dialogViewModel = new PrivilegesDialogViewModel(
                        new UserGroup { Id = Guid.NewGuid() },
                        this.AllPrivileges.ToList(),
                        this.AddNewUserGroup,
                        setViewVisibleAction,
                        facade);

                    openAddUserGroupDialog(dialogViewModel);
                    // The dialog model is disposed as soon as the open delegate returns, so the
                    // delegate must be done with it by then.
                    dialogViewModel.Dispose();
                });

            OpenEditUserGroupDialogCommand = new RelayCommand(
                (_) =>
            {
                this.IsViewEnabled = false;
                    // The edit dialog receives the selected group object itself, not a copy, with
                    // ModifyUserGroup as its save callback.
                    var dialogViewModel = new PrivilegesDialogViewModel(this.SelectedUserGroup,
                        this.AllPrivileges.ToList(),
                        this.ModifyUserGroup,
                        setViewVisibleAction,
                        facade);

                    openEditUserGroupDialog(dialogViewModel);
                    dialogViewModel.Dispose();
                });

            // get settings
            _settingsFacade.UpdateApplicationSettingsEvent += OnUpdateApplicationSettings;
            _settingsFacade.GetApplicationSettingsEvent += OnGetApplicationSettings;
            // Requested last, after both handlers are attached; until the result arrives
            // _applicationSettings is null, so the settings getters return false or zero and the
            // setters do nothing.
            _settingsFacade.GetApplicationSettings();
        }

        #region Properties
        public bool EnableComentsAvailable
        {
            // The comment option is offered only when the version equals Compliance.
            get { return _applicationSettings != null && _applicationSettings.ApplicationVersion == (int)ApplicationVersion.Compliance; }
        }

        public bool EnableComents
        {
            get => (_applicationSettings != null && _applicationSettings.CommentRequired);
            set
            {
                // Writes through to the facade only on a real change; OnUpdateApplicationSettings
                // then reloads the settings.
                if (_applicationSettings != null && _applicationSettings.CommentRequired != value)
                {
                    _applicationSettings.CommentRequired = value;
                    OnPropertyChanged(() => EnableComents);
                    _settingsFacade.UpdateApplicationSettings(_applicationSettings);
                }
            }
        }

        public bool EnableLoginAvailable
        {
            // The login option is offered only for versions below Compliance.
            get { return _applicationSettings != null && _applicationSettings.ApplicationVersion < (int)ApplicationVersion.Compliance; }
        }

        public bool EnableLogin
        {
            // Reads true for any version above LabBook, so versions that cannot be toggled here
            // still report login as on.
            get => (_applicationSettings != null && _applicationSettings.ApplicationVersion > (int)ApplicationVersion.LabBook);
            set
            {
                // The setter only switches between LabBook and Enhanced; any version above
                // Enhanced is left untouched.
                if (_applicationSettings == null || _applicationSettings.ApplicationVersion > (int)ApplicationVersion.Enhanced)
                    return;
                		
                // Login counts as on only in Enhanced, so setting true while in LabBook is a
                // change and leads to the confirmation below.
                bool currentSetting = _applicationSettings.ApplicationVersion == (int)ApplicationVersion.Enhanced;
                if (value != currentSetting)
                {
                    // Only enabling asks for confirmation, with No as the default; disabling goes
                    // through without a prompt.
                    if (value && (MessageBoxResult.No == ValidationHelper.ShowMessageBoxQuestion(string.Format(Resources.Security.EnableSettingConfirmationMessage, Resources.Security.RequireUserLoginLabel.ToLower(CultureInfo.CurrentCulture)), Resources.Security.ConfirmationHeader, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No)))
                    {
                        return;
                    }
                    _applicationSettings.ApplicationVersion = value ? (int)ApplicationVersion.Enhanced : (int)ApplicationVersion.LabBook;
                    OnPropertyChanged(() => EnableLogin);
                    // AutoLockTimeAvailable depends on EnableLogin, so it is raised as well.
                    OnPropertyChanged(() => AutoLockTimeAvailable);
                    _settingsFacade.UpdateApplicationSettings(_applicationSettings);
                    NotifyUserOfRestartRequired();
                }
            }
        }

        
        public bool AutoLockTimeAvailable
        {
            get { return _applicationSettings != null && EnableLogin; }
        }
        
        public TimeSpan AutoLockTime
        {
            // The stored seconds are turned into a TimeSpan, and the value is zero before settings
            // load.
            get => (_applicationSettings != null ? TimeSpan.FromSeconds(_applicationSettings.AutoLockTimeInSeconds) : TimeSpan.Zero);
            set
            {
                if (_applicationSettings == null)
                    return;
                
                // Fractional seconds are truncated before clamping, so 45.7 s gives 45 and then
                // 60, while 90 s stays 90.
                int updated = Math.Max((int)value.TotalSeconds, MinAutoLockTimeSeconds);
                if (updated != _applicationSettings.AutoLockTimeInSeconds)
                {
                    // Set before the update call so the update-result handler sees it and shows
                    // the restart notice.
                    _changeAutolock = true;

                    _applicationSettings.AutoLockTimeInSeconds = updated;
                    OnPropertyChanged(() => AutoLockTime);
                    _settingsFacade.UpdateApplicationSettings(_applicationSettings);
                }
            }
        }

        public bool IsViewEnabled
        {
            get => Get<bool>();
            set => Set(value);
        }

        public User SelectedUser
        {
            get => Get<User>();
            set => Set(value);
        }

        public UserGroup SelectedUserGroup
        {
            get => Get<UserGroup>();
            set
            {
                // SelectedUserGroupUsers is derived from the selection, so it is raised after the
                // new value is stored.
                Set(value);
                OnPropertyChanged("SelectedUserGroup");
                OnPropertyChanged(() => SelectedUserGroupUsers);
            }
        }

        #endregion

        #region Commands
        public RelayCommand RemoveUserFromUserGroupCommand { get; set; }

        public RelayCommand DeleteUserGroupCommand { get; set; }

        public RelayCommand OpenAddUserGroupDialogCommand { get; set; }
        public RelayCommand OpenEditUserGroupDialogCommand { get; set; }

        public RelayCommand GetActiveDirectoryUsersCommand { get; set; }

        #endregion

        #region Dialog Boxes
        /// <summary>
        /// The view supplies these delegates; when one is null, the code proceeds without
        /// confirmation or skips the message.
        /// </summary>
        public Func<bool> DeleteConfirmation { get; set; }

        public Func<bool> DeleteUserConfirmation { get; set; }

        public Func<bool> DeleteUserGroupConfirmation { get; set; }

        public Func<string, string, bool> ShowMessage { get; set; }

        #endregion

        #region Collections
        public ObservableCollection<UserGroup> AllUserGroups { get; set; }

        public ObservableCollection<Privilege> AllPrivileges { get; set; }

        /// <summary>
        /// Builds a new collection on every read, so later edits to SelectedUserGroup.Users show
        /// only once this property is raised again.
        /// </summary>
        public ObservableCollection<User> SelectedUserGroupUsers
        {
            get
            {
                if (SelectedUserGroup == null || SelectedUserGroup.Users == null)
                {
                    return new ObservableCollection<User>();
                }

                return new ObservableCollection<User>(SelectedUserGroup.Users);
            }
        }
        #endregion

        public bool IsAdmin
        {
            get
            {
                return UserHelper.IsAdmin();
            }
        }

        public bool CanChangeLogin
        {
            get 
            {
                // In LabBook with login off, anyone may change the login setting; otherwise only
                // an administrator may.
                if ((_applicationSettings != null) && (_applicationSettings.ApplicationVersion == (int) ApplicationVersion.LabBook) && (!EnableLogin))
                {
                    return true;
                }
                return UserHelper.IsAdmin();
            }
        }
        
        #region Methods
        public override void Close()
        {
            _closeAction();
        }

        public void InitAllPrivileges()
        {
            AllPrivileges = new ObservableCollection<Privilege>();

            _settingsFacade.GetPrivilegesEvent += _settingsFacade_GetPrivilegesEvent;
            _settingsFacade.GetPrivileges();
        }

        public void InitCommands()
        {
            DeleteUserGroupCommand = new RelayCommand(
                userGroup =>
                {
                    DeleteUserGroup((UserGroup)userGroup);
                });

            RemoveUserFromUserGroupCommand = new RelayCommand(
                user =>
                {
                    RemoveUserFromUserGroup((User)user);
                });

            GetActiveDirectoryUsersCommand = new RelayCommand(p => { GetActiveDirectoryUsersForUserGroup(); });
        }

        /// <summary>
        /// Attaches the four user-group result handlers before asking for the groups.
        /// </summary>
        public void InitUserGroupsAndUsers()
        {
            AllUserGroups = new ObservableCollection<UserGroup>();

            _settingsFacade.GetUserGroupsEvent += _settingsFacade_GetUserGroupsEvent;
            _settingsFacade.RemoveUserGroupEvent += _settingsFacade_RemoveUserGroupEvent;
            _settingsFacade.AddUserGroupEvent += _settingsFacade_AddUserGroupEvent;
            _settingsFacade.UpdateUserGroupEvent += _settingsFacade_UpdateUserGroupEvent;
            _settingsFacade.GetUserGroups();
        }

        public void RemoveUserFromUserGroup(User selectedUser)
        {
            // Confirmation is asked before anything else, including the null check on the user.
            if (DeleteUserConfirmation != null && !DeleteUserConfirmation())
            {
                return;
            }

            if (selectedUser != null)
            {
                // Cleared first so a user from an earlier removal is never rolled back by this
                // update's result.
                _userToDelete = null;

                if (SelectedUserGroup != null && SelectedUserGroup.Users != null)
                {
                    // Matched by Id in the selected group's members; the local removal is undone
                    // by the update handler if the facade reports failure.
                    _userToDelete = SelectedUserGroup.Users.FirstOrDefault(u => (u.Id == selectedUser.Id));
                }

                if (_userToDelete != null)
                {
                    SelectedUserGroup.Users.Remove(_userToDelete);
                    _settingsFacade.UpdateUserGroup(SelectedUserGroup);
                }
            }
        }

        /// <summary>
        /// Checks run in order: the sysadmin group is refused, a group that still has members is
        /// refused, and only then is confirmation asked. The list entry is removed only when the
        /// facade reports success.
        /// </summary>
        public void DeleteUserGroup(UserGroup userGroup)
        {
            if (AllUserGroups == null || userGroup == null)
            {
                return;
            }

            if (userGroup.IsSysAdmin)
            {
                if (ShowMessage != null)
                {
                    ShowMessage(Security.DeleteAdminUserGroupMessage, Security.InformationCaption);
                }
                return;
            }

            if (userGroup.Users != null && userGroup.Users.Any())
            {
                if (ShowMessage != null)
                {
                    ShowMessage(Security.UserGroupHasUsers, Security.InformationCaption);
                }
                return;
            }

            if (DeleteUserGroupConfirmation != null && !DeleteUserGroupConfirmation())
            {
                return;
            }

            _toBeDeleted = userGroup;
            _settingsFacade.RemoveUserGroup(userGroup.Id);
        }

        public void AddNewUserGroup(UserGroup userGroup)
        {
            _toBeAdded = userGroup;
            _settingsFacade.AddUserGroup(userGroup);
        }

        public void ModifyUserGroup(UserGroup modifiedGroup)
        {
            _toBeModified = modifiedGroup;
            _settingsFacade.UpdateUserGroup(modifiedGroup);
        }

        /// <summary>
        /// Replaces by Id at the same index, so the group keeps its place in the list; the loop
        /// checks every entry.
        /// </summary>
        public void ReplaceUserGroupInAllUserGroups(UserGroup ug)
        {
            for (int i = 0; i < AllUserGroups.Count; i++)
            {
                if (AllUserGroups.ElementAt(i).Id.Equals(ug.Id))
                {
                    AllUserGroups.RemoveAt(i);
                    AllUserGroups.Insert(i, ug);
                }
            }
        }

        public void GetActiveDirectoryUsersForUserGroup()
        {
            // The form only supplies a window handle for the picker and is disposed at the end.
            var frm = new System.Windows.Forms.Form { StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen, TopMost = true };
            IsViewEnabled = false;
            ADObjectPickerClient adObjectPickerClient = new ADObjectPickerClient(frm.Handle);
            // The main window stays disabled for the whole picker call, so the user cannot act on
            // the application meanwhile.
            EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
            adObjectPickerClient.FindUsersAndGroups();
            EnableWindow(Process.GetCurrentProcess().MainWindowHandle, true);

            // A null result adds nothing, and the view is still re-enabled below.
            if (adObjectPickerClient.FoundUsers != null)
            {
                _usersToAdd = new List<User>();
                foreach (var user in adObjectPickerClient.FoundUsers)
                {
                    // add only found users that are not yet members of the selected user group
                    if (this.SelectedUserGroup != null && this.SelectedUserGroup.Users != null && (this.SelectedUserGroup.Users.Where(u => u.Sid.Equals(user.Sid)).FirstOrDefault() == null))
                    {
                        _usersToAdd.Add(user);
                        SelectedUserGroup.Users.Add(user);
                    }
                }

                // An update is sent only when at least one new user was added; duplicates are
                // detected by Sid, not Id.
                if (_usersToAdd.Any())
                {
                    _settingsFacade.UpdateUserGroup(SelectedUserGroup);
                }
            }

            IsViewEnabled = true;
            frm.Dispose();
        }
        #endregion

        #region IDisposible Methods

        /// <summary>
        /// Detaches the seven handlers attached in the constructor and the Init methods.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // unregister all events
                    _settingsFacade.GetPrivilegesEvent -= _settingsFacade_GetPrivilegesEvent;
                    _settingsFacade.GetUserGroupsEvent -= _settingsFacade_GetUserGroupsEvent;
                    _settingsFacade.RemoveUserGroupEvent -= _settingsFacade_RemoveUserGroupEvent;
                    _settingsFacade.AddUserGroupEvent -= _settingsFacade_AddUserGroupEvent;
                    _settingsFacade.UpdateUserGroupEvent -= _settingsFacade_UpdateUserGroupEvent;
                    _settingsFacade.UpdateApplicationSettingsEvent -= OnUpdateApplicationSettings;
                    _settingsFacade.GetApplicationSettingsEvent -= OnGetApplicationSettings;
                }
            }

            base.Dispose(disposing);
        }

        private void OnGetApplicationSettings(object sender, GenericEvent<ApplicationSettings> genericEvent)
        {
            // A failed load keeps the previous settings; on success every property that depends on
            // them is raised.
            if (genericEvent.Success)
            {
                _applicationSettings = genericEvent.Result;
                OnPropertyChanged(() => EnableComentsAvailable);
                OnPropertyChanged(() => EnableComents);
                OnPropertyChanged(() => EnableLoginAvailable);
                OnPropertyChanged(() => EnableLogin);
                OnPropertyChanged(() => AutoLockTimeAvailable);
                OnPropertyChanged(() => AutoLockTime);
                OnPropertyChanged(() => CanChangeLogin);
            }
        }

        private void OnUpdateApplicationSettings(object sender, GenericEvent<bool> genericEvent)
        {
            if (genericEvent.Success)
            {
                if (_changeAutolock)
                {
                    NotifyUserOfRestartRequired();
                    _changeAutolock = false;
                }
                // Each successful write is followed by a reload, so OnGetApplicationSettings
                // refreshes the bound properties.
                _settingsFacade.GetApplicationSettings();
            }
        }

        private void NotifyUserOfRestartRequired()
        {
            // The message box is deferred until the dispatcher is idle.
            DispatcherHelper.ExecuteWhenIdle(() =>
            {
                DXMessageBox.Show(Security.ApplicationRestartRequired, string.Empty, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            });
        }

        private void _settingsFacade_GetPrivilegesEvent(object sender, GenericEvent<IEnumerable<Privilege>> e)
        {
            var privileges = e.Result;
            if (privileges != null)
            {
                // Privileges are sorted by Description and appended to the existing collection; a
                // null result replaces the collection with a new empty one.
                privileges = privileges.OrderBy(p => p.Description);
                foreach (var item in privileges)
                {
                    AllPrivileges.Add(item);
                }
            }
            else
            {
                AllPrivileges = new ObservableCollection<Privilege>();
            }
        }

        private void _settingsFacade_GetUserGroupsEvent(object sender, GenericEvent<IEnumerable<UserGroup>> e)
        {
            if (AllUserGroups != null)
            {
                AllUserGroups.Clear();
            }

            IEnumerable<UserGroup> allUserGroups = e.Result;

            if (allUserGroups != null)
            {
                // Groups are sorted by Name, and the first one is selected, or null when there are
                // none.
                allUserGroups = allUserGroups.OrderBy(u => u.Name);
                foreach (var item in allUserGroups)
                {
                    AllUserGroups.Add(item);
                }
            }

            if (AllUserGroups != null)
            {
                SelectedUserGroup = AllUserGroups.FirstOrDefault();
            }
        }

        private void _settingsFacade_RemoveUserGroupEvent(object sender, GenericEvent<bool> e)
        {
            // On success the deleted group is found by Id and the selection cleared; on failure
            // only a message is shown. The pending group is cleared in both cases.
            if (e.Result)
            {
                if (AllUserGroups != null && _toBeDeleted != null)
                {
                    var deletedUserGroup = AllUserGroups.Where(ug => ug.Id == _toBeDeleted.Id).FirstOrDefault();
                    if (deletedUserGroup != null)
                    {
                        AllUserGroups.Remove(deletedUserGroup);
                    }
                }
                SelectedUserGroup = null;
            }
            else
            {
                if (ShowMessage != null)
                {
                    ShowMessage(Security.UserGroupDeleteFailed, Security.ErrorCaption);
                }
            }

            _toBeDeleted = null;
        }

        private void _settingsFacade_AddUserGroupEvent(object sender, GenericEvent<bool> e)
        {
            if (e.Result)
            {
                if (AllUserGroups != null)
                {
                    // A new group is appended at the end rather than at its sorted position, then
                    // selected.
                    AllUserGroups.Add(_toBeAdded);
                }
                SelectedUserGroup = _toBeAdded;
                IsViewEnabled = true;
            }
            else
            {
                if (ShowMessage != null)
                {
                    ShowMessage(Security.UserGroupAddFailed, Security.ErrorCaption);
                }
                IsViewEnabled = true;
            }

            _toBeAdded = null;
        }

        /// <summary>
        /// One handler serves member removal, group edits and picker additions; which pending field
        /// is set tells which operation this result belongs to.
        /// </summary>
        private void _settingsFacade_UpdateUserGroupEvent(object sender, GenericEvent<bool> e)
        {
            if (e.Result)
            {
                if (_userToDelete != null)
                {
                    OnPropertyChanged(() => SelectedUserGroupUsers);
                }
                if (_toBeModified != null)
                {
                    SelectedUserGroup = _toBeModified;
                    ReplaceUserGroupInAllUserGroups(SelectedUserGroup);
                    IsViewEnabled = true;
                }
                if (_usersToAdd != null && _usersToAdd.Any())
                {
                    OnPropertyChanged(() => SelectedUserGroup);
                    OnPropertyChanged(() => SelectedUserGroup.Users);
                    OnPropertyChanged(() => SelectedUserGroupUsers);
                    IsViewEnabled = true;
                }
            }
            else
            {
                if (_userToDelete != null)
                {
                    // Puts the removed member back, appended at the end of the member list.
                    SelectedUserGroup.Users.Add(_userToDelete);
                }
                if (_toBeModified != null)
                {
                    IsViewEnabled = true;
                }
                if (ShowMessage != null)
                {
                    ShowMessage(Security.UserGroupUpdateFailed, Security.ErrorCaption);
                }
                if (_usersToAdd != null && _usersToAdd.Any())
                {
                    foreach (var user in _usersToAdd)
                    {
                        // Undoes the picker's additions so the group matches what the facade kept.
                        SelectedUserGroup.Users.Remove(user);
                    }
                    OnPropertyChanged(() => SelectedUserGroup);
                    OnPropertyChanged(() => SelectedUserGroup.Users);
                    OnPropertyChanged(() => SelectedUserGroupUsers);
                    IsViewEnabled = true;
                    if (ShowMessage != null)
                    {
                        ShowMessage(Security.UserGroupFailedToAddUsers, Security.ErrorCaption);
                    }
                }
            }
            // Every pending field is reset after each result, so the next update starts clean.
            _toBeModified = null;
            _userToDelete = null;
            _usersToAdd = new List<User>();
        }
        #endregion
    }
}
