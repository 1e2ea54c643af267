using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.SettingsModule.Resources;

namespace Brimerel.MIP.UI.SettingsModule.Models
{
    /// <summary>
    /// Model class used by user group edit dialog to show user group privileges.
    /// </summary>
    public class PrivilegeModel : Entity
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets privilege's activity type.
        /// </summary>
        public Activity Activity { get; set; }

        /// <summary>
        /// Gets or sets privilege's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets privilege's description.
        /// </summary>
        public string Description
        {
            get
            {
                // The text comes from the localized Security resources, so the shown description
                // follows the UI culture.
                switch (Activity)
                {
                    case Activity.ModifySessions:
                        return Security.PrivilegeModifySessions;
                    case Activity.ExecuteSessions:
                        return Security.PrivilegeExecuteSessions;
                    case Activity.ImportData:
                        return Security.PrivilegeImportData;
                    case Activity.ModifyConfigurations:
                        return Security.PrivilegeModifySettings;
                    case Activity.EditUserManagement:
                        return Security.PrivilegeUserAccounts;
                    case Activity.SignData:
                        return Security.PrivilegeSignData;
                    // An Activity without a mapping gets an empty description, which shows as a
                    // blank check box label in the user group dialog.
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the privilege is checked.
        /// </summary>
        public bool IsChecked { get; set; }

        #endregion

    }
}
