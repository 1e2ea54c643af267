/*
 * Shows the Active Directory object picker and turns the chosen directory objects into User
 * records. FindUsersAndGroups first checks domain membership, which decides the object types
 * offered and the starting location. It then runs the picker against the stored parent window
 * handle. For each picked object that is not a computer, it asks for a full name when the object
 * has none and builds a User with CreateUser, which looks up the SID through GetSid. The results
 * collect in FoundUsers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CubicOrange.Windows.Forms.ActiveDirectory;
using Brimerel.MIP.UI.SettingsModule.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Common;

namespace Brimerel.MIP.UI.SettingsModule.Dialogs.ActiveDirectory
{
    using System;
    using System.Collections.Generic;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Security.Principal;
    using System.Text;
    using DevExpress.Xpf.Core;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>
    /// Wrapper class for the Microsoft ADObject Picker dialog.
    /// </summary>
    public class ADObjectPickerClient
    {
        #region Fields

        IntPtr _parentWindowHandle;
        /// <summary>
        /// FindUsersAndGroups appends to this list and nothing here clears it, so a second call
        /// adds to the first call's results.
        /// </summary>
        List<Platform.Domain.User> _foundUsers;

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the ADObjectPickerClient class.
        /// </summary>
        /// <param name="nativeParentWindowHandle">Native window handle of the calling window.</param>
        public ADObjectPickerClient(System.IntPtr nativeParentWindowHandle)
        {
            _parentWindowHandle = nativeParentWindowHandle;

            _foundUsers = new List<User>();
        }

        #region Public Properties

        /// <summary>
        /// The collection of found users after 
        /// a succesfull call to the FindUsersAndGroups method.
        /// </summary>
        public List<Platform.Domain.User> FoundUsers
        {
            get { return _foundUsers; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Helper method that constructs a User object from searched directiry object upon return from the ad search.
        /// </summary>
        /// <param name="adObject"></param>
        /// <param name="userFullname"></param>
        /// <returns></returns>
        public User CreateUser(DirectoryObject adObject, string userFullname = "")
        {
	        // A user takes its SID and DomainName from adObject.DomainName and keeps the given
	        // full name. Groups and computers use adObject.Name for both. Class names match only
	        // in all-lowercase or capitalized form. Any other class still returns a User with only
	        // Id, Info and IsActive set.
	        User user = new User();
            if (adObject == null)
                return null;
            if (adObject.SchemaClassName == null)
                return null;
            if (adObject.SchemaClassName.Equals("user") || adObject.SchemaClassName.Equals("User"))
            {
                user.UserType = UserType.User;
                user.Sid = GetSid(adObject.DomainName);
                user.DomainName = adObject.DomainName;
                user.FullName = userFullname;
            }
            if (adObject.SchemaClassName.Equals("group") || adObject.SchemaClassName.Equals("Group"))
            {
                user.UserType = UserType.UserGroup;
                user.Sid = GetSid(adObject.Name);
                user.DomainName = adObject.Name;
            }
            if (adObject.SchemaClassName.Equals("computer") || adObject.SchemaClassName.Equals("Computer"))
            {
                user.UserType = UserType.Computer;
                user.Sid = GetSid(adObject.Name);
                user.DomainName = adObject.Name;
            }

            // Every User created here gets a new random Id and is marked active. Info holds the
            // directory path.
            user.Id = Guid.NewGuid();
            user.Info = adObject.Path;
            user.IsActive = true;
            return user;
        }

        /// <summary>
        /// Resolves an account name to its SID string through NTAccount.Translate. Any exception,
        /// such as one for a name that cannot be resolved, is swallowed and gives an empty string.
        /// </summary>
        public string GetSid(string userDomainName)
        {
            string sid = string.Empty;
            try
            {
                NTAccount account = new NTAccount(userDomainName);

                IdentityReference identifier = account.Translate(typeof(SecurityIdentifier));
                sid = identifier.ToString();
            }
            catch (Exception)
            {
            }
            return sid;
        }
        /// <summary>
        /// Pops up the AD Object picker dialog.
        /// </summary>
        public void FindUsersAndGroups()
        {
            // check to see if the user's computer belongs to a domain
            bool foundDomain = ComputerBelongsToDomain();

            try
            {
                var allowedTypes = ObjectTypes.Users | ObjectTypes.Groups | ObjectTypes.BuiltInGroups;

                // Computers are offered and preselected only when the machine is not in a domain.
                // The picker starts at the joined domain when there is one, otherwise at the local
                // computer. Every location stays allowed.
                if (!foundDomain)
                {
                    allowedTypes |= ObjectTypes.Computers;
                }

                var defaultTypes = ObjectTypes.Users | ObjectTypes.Groups | ObjectTypes.BuiltInGroups;

                if (!foundDomain)
                {
                    defaultTypes |= ObjectTypes.Computers;
                }

                var allowedLocations = Locations.All;

                var defaultLocations = foundDomain ? Locations.JoinedDomain : Locations.LocalComputer;

                var controller = new ADObjectPickerDialogController();
                controller.AllowedObjectTypes = allowedTypes;
                controller.DefaultObjectTypes = defaultTypes;
                controller.AllowedLocations = allowedLocations;
                controller.DefaultLocations = defaultLocations;
                controller.MultiSelect = true;

                // When RunDialog returns false, FoundUsers is left unchanged.
                if (controller.RunDialog(_parentWindowHandle))
                {
                    // Get list of objects picked by the user
                    DirectoryObject[] pickedObjects = controller.SelectedObjects;

                    if (pickedObjects == null)
                    {
                        return;
                    }

                    for (int i = 0; i < pickedObjects.Length; i++)
                    {
                        // Computers are skipped here even though the picker can offer them outside
                        // a domain, so only users and groups reach CreateUser.
                        if ((pickedObjects[i] == null) || ((!pickedObjects[i].SchemaClassName.Equals("computer")) && (!pickedObjects[i].SchemaClassName.Equals("Computer"))))
                        {
                            User user; 
                            string fullname = pickedObjects[i].Name;
                            // If the picked object has no name, the name dialog opens again and
                            // again until a non-empty full name is entered.
                            while (String.IsNullOrEmpty(fullname))
                            {
                                GetUserNameDialogViewModel dialogViewModel = new GetUserNameDialogViewModel();
                                GetUserNameDialog dialog = new GetUserNameDialog(dialogViewModel);
                                dialog.ShowDialog();
                                fullname = dialogViewModel.FullName;
                            }
                            user = CreateUser(pickedObjects[i], fullname);
                            if (user != null)
                                _foundUsers.Add(user);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the picker or from building users is shown in a message box
                // through DispatcherHelper instead of being thrown to the caller. Users added
                // before the failure stay in FoundUsers.
                DispatcherHelper.Execute(() => DXMessageBox.Show(ex.ToString()));
            }
        }

        /// <summary>
        /// Returns true when IPGlobalProperties reports a non-empty domain name for this machine,
        /// and false when it is null or empty.
        /// </summary>
        public bool ComputerBelongsToDomain()
        {
            // get the domain name
            string domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;

            // this could be null or empty
            if ((null != domainName) && (domainName != string.Empty))
            {
                return true;
            }

            return false;
        }
        #endregion Public Methods
    }
}
