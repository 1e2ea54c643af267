/*
 * Backs a dialog that edits a user group's name, description and set of privileges. The
 * constructor turns the full privilege list into checkable PrivilegeModel rows, ticking those the
 * group already holds. OK runs ProcessUserGroup, which rebuilds the group's privileges from the
 * ticked rows and hands the group to the OK callback; closing the view calls the cancel callback.
 * The name is validated through a ValidationHandlerEngine, whose results reach the view through
 * INotifyDataErrorInfo. The facade-based constructor also loads the existing groups by event, so a
 * new name can be checked against them while the group's original name stays allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common.Validations;
using Brimerel.MIP.UI.SettingsModule.Models;
using Brimerel.MIP.UI.SettingsModule.Resources;
using Brimerel.MIP.UI.SettingsModule.ViewModels;

namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    public class PrivilegesDialogViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        private Action<UserGroup> _okAction;
        private ValidationHandlerEngine<string> _validationHandlerEngine;
        private ISettingsFacade _settingsFacade;
        /// <summary>
        /// Original name of the edited group, set only by the facade constructor; IsUserGroupUnique
        /// accepts this name so an unchanged name does not clash with the group's own stored entry.
        /// </summary>
        private string _modifiedUserGroupName;
        private string _validationErrorMessage;
        /// <summary>
        /// Existing groups sorted by name, replaced whenever GetUserGroupsEvent fires; while it is
        /// empty, every name counts as unique.
        /// </summary>
        private List<UserGroup> _userGroups = new List<UserGroup>();

        public UserGroup UserGroup { get; set; }
        
		/// <summary>
		/// Stored through the base Get/Set and recomputed by the UserGroupName validation handler
		/// on each run.
		/// </summary>
		public bool IsUserGroupValid
        {
            get { return Get<bool>("IsUserGroupValid"); }
            set { Set(value, "IsUserGroupValid"); }

        }
        /// <summary>
        /// Reads and writes straight through to UserGroup, so UserGroup must be set before this is
        /// used.
        /// </summary>
        public string UserGroupName
        {
            get { return UserGroup.Name; }
            set 
            { 
                UserGroup.Name = value;
                OnPropertyChanged("UserGroupName");
            }
        }
        public string UserGroupDescription
        {
            get { return UserGroup.Description; }
            set 
            { 
                UserGroup.Description = value;
                OnPropertyChanged("UserGroupDescription");
            }
        }
        public List<PrivilegeModel> Privileges { get; set; }
        public RelayCommand OkCommand { get; set; }
        public RelayCommand ViewClosingCommand { get; set; }

        /// <summary>
        /// Without a facade, _userGroups stays empty and _modifiedUserGroupName stays null, so the
        /// uniqueness check always passes.
        /// </summary>
        public PrivilegesDialogViewModel(UserGroup group, List<Privilege> allPrivileges, Action<UserGroup> okAction, Action cancelAction)
            :base(Guid.Empty)
        {
            this.UserGroup = group;
            Privileges = new List<PrivilegeModel>();
            _okAction = okAction;

            // Example: if allPrivileges holds Ids 1, 2 and 3 and the group holds 2, only the row
            // with Id 2 starts checked.
            allPrivileges.ForEach(p =>
                {
                    Privileges.Add(new PrivilegeModel() 
                    { 
                        Id = p.Id, 
                        Name = p.Name,
                        Activity = p.Type, 
                        IsChecked = UserGroup.Privileges.Any(pri => pri.Id == p.Id)
                    });
                });

            OkCommand = new RelayCommand(_ =>
            {
                ProcessUserGroup();
            });

            ViewClosingCommand = new RelayCommand(_ =>
            {
                cancelAction.Invoke();
            });

            InitValidationHandlers();

            // Runs after InitValidationHandlers so the view receives the initial name and validity
            // once the validation handler is in place.
            OnPropertyChanged(() => UserGroupName);
            OnPropertyChanged(() => IsUserGroupValid);
        }

        public PrivilegesDialogViewModel(UserGroup group, List<Privilege> allPrivileges, Action<UserGroup> okAction, Action cancelAction, ISettingsFacade settingsFacade) : base(Guid.Empty)
        {
            UserGroup = group;
            _modifiedUserGroupName = group.Name;
            Privileges = new List<PrivilegeModel>();
            _okAction = okAction;
            _settingsFacade = settingsFacade;

            // The handler is attached before GetUserGroups is called, so a result raised during
            // that call is not missed.
            InitGetUserGroupsEventHandler();
            _settingsFacade.GetUserGroups();

            allPrivileges.ForEach(p =>
            {
                Privileges.Add(new PrivilegeModel()
                {
                    Id = p.Id,
                    Name = p.Name,
                    Activity = p.Type,
                    IsChecked = UserGroup.Privileges.Any(pri => pri.Id == p.Id)
                });
            });

            OkCommand = new RelayCommand(_ =>
            {
                ProcessUserGroup();
            });

            ViewClosingCommand = new RelayCommand(_ =>
            {
                cancelAction.Invoke();
            });

            InitValidationHandlers();

            OnPropertyChanged(() => UserGroupName);
            OnPropertyChanged(() => IsUserGroupValid);
        }
		#region INotifyDataErrorInfo

        public string ValidationErrorMessage
        {
            get { return _validationErrorMessage; }
            set { _validationErrorMessage = value; }
        }

        public bool HasErrors
        {
            // Delegates to the engine; both constructors create it in InitValidationHandlers
            // before this can be read.
            get { return _validationHandlerEngine.HasValidationErrors(); }
        }

        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            // A null property name returns null, so errors for the whole object are never
            // reported.
            if (propertyName == null)
            {
                return null;
            }

            return _validationHandlerEngine.GetValidationErrors(propertyName);
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        #endregion

        public void InitGetUserGroupsEventHandler()
        {
            // Each result replaces the cached list; a null result leaves it empty, which makes
            // every name count as unique.
            _settingsFacade.GetUserGroupsEvent += (sender, theEvent) =>
                                                                {
                                                                    _userGroups = new List<UserGroup>();
                                                                    IEnumerable<UserGroup> userGroups = theEvent.Result;

                                                                    if (userGroups != null)
                                                                    {
                                                                        userGroups = userGroups.OrderBy(u => u.Name);

                                                                        foreach (var userGroup in userGroups)
                                                                        {
                                                                            _userGroups.Add(userGroup);
                                                                        }
                                                                    }
                                                                };
        }

        public void InitValidationHandlers()
        {
            _validationHandlerEngine = new ValidationHandlerEngine<string>(this);
            // Relays the engine's per-property result to ErrorsChanged so bound controls fetch the
            // new errors.
            _validationHandlerEngine.ViewModelPropertyValidated += _validationHandlerEngine_ViewModelPropertyValidated;

            // Uniqueness is checked only when the format checks pass, so the messages come from
            // one category at a time; IsUserGroupValid is refreshed on every run.
            _validationHandlerEngine.AddValidationHandler("UserGroupName", () =>
            {
                var messages = ValidateIsNonEmptyAlphaNumeric(UserGroupName, "UserGroupName");

                if (messages.Count == 0)
                {
                    messages = ValidateUserGroupIsUnique(UserGroupName);
                }

                IsUserGroupValid = IsUserGroupValidCheck(UserGroup);

                return messages;
            });
        }

        public void OnErrorsChanged(string propertyName)
        {
            var handler = ErrorsChanged;
            if (handler != null)
            {
                handler(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public void _validationHandlerEngine_ViewModelPropertyValidated(object sender, PropertyValidationEvent e)
        {
            OnErrorsChanged(e.PropertyName);
        }


        #region Validation

        public List<string> ValidateIsNonEmptyAlphaNumeric(string input, string propertyName)
        {
            var messages = new List<string>();
            var localizedPropertyName = GetLocalizedPropertyName(propertyName);

            // Both checks run independently, so one input can collect two messages.
            if (input == null || input.Length == 0)
            {
                messages.Add(localizedPropertyName + " " + Security.UserGroupCannotBeEmptyString);
            }

            if (!InputValidationUtil.IsAlphanumericString(input))
            {
                messages.Add(localizedPropertyName + " " + Security.UserGroupHasToContainAlphanumerics);
            }

            return messages;
        }

        public List<string> ValidateUserGroupIsUnique(string userGroupName)
        {
            var messages = new List<string>();

            // For a null name with groups loaded, IsUserGroupUnique also returns false, so two
            // messages are added.
            if (userGroupName == null)
            {
                messages.Add(GetLocalizedPropertyName("UserGroupName") + " is null");
            }

            if (!IsUserGroupUnique(userGroupName))
            {
                messages.Add(GetLocalizedPropertyName("UserGroupName") + " " + Security.UniqueText);
            }

            return messages;
        }

        /// <summary>
        /// Only "UserGroupName" is mapped to its localized text; other names come back unchanged,
        /// and null becomes an empty string.
        /// </summary>
        public string GetLocalizedPropertyName(string propertyName)
        {
            if (propertyName == null)
            {
                return string.Empty;
            }

            if (propertyName == "UserGroupName")
            {
                return Security.UserGroupName;
            }

            return propertyName;
        }

        /// <summary>
        /// Applies the same rules as the validation handler but returns a single bool, using
        /// IsNonEmptyAlphaNumeric instead of the two separate checks.
        /// </summary>
        public bool IsUserGroupValidCheck(UserGroup userGroup)
        {
            if (userGroup == null)
            {
                return false;
            }

            if (!InputValidationUtil.IsNonEmptyAlphaNumeric(userGroup.Name))
            {
                return false;
            }

            if (!IsUserGroupUnique(userGroup.Name))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The empty-list test comes first, so a null name counts as unique until groups are
        /// loaded. Example: editing "Admins" with [Admins, Users] loaded, "Admins" passes through
        /// the original-name test, "Users" fails, and "Guests" passes. Both comparisons use
        /// string.Equals, which is case-sensitive.
        /// </summary>
        public bool IsUserGroupUnique(string userGroupName)
        {
            if (_userGroups == null || _userGroups.Count == 0)
            {
                return true;
            }

            if (userGroupName == null)
            {
                return false;
            }

            if (_modifiedUserGroupName != null)
            {
                if (_modifiedUserGroupName.Equals(userGroupName))
                {
                    return true;
                }
            }

            if (_userGroups != null)
            {
                var sameUserGroup = _userGroups.Where(ug => ug.Name.Equals(userGroupName)).FirstOrDefault();

                if (sameUserGroup != null)
                {
                    return false;
                }
            }
            
            return true;
        }
        #endregion

        private void ProcessUserGroup()
        {
            // The list is replaced wholesale, so privileges that were unticked drop out of the
            // group.
            UserGroup.Privileges = new List<Privilege>();
            Privileges.Where(p => p.IsChecked).ToList().ForEach(p => 
            {
                UserGroup.Privileges.Add(new Privilege()
                {
                    Id = p.Id,
                    Name = p.Name,
                    Type = p.Activity,
                    Description = p.Description
                });
            });
            // Neither HasErrors nor IsUserGroupValid is consulted here; the callback receives the
            // group as it stands.
            _okAction.Invoke(UserGroup);
        }
    }
}
