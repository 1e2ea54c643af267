namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    /// <summary>
    /// PrivilegesDialogType
    /// </summary>
    public enum PrivilegesDialogType
    {
        /// <summary>
        /// Add user group dialog
        /// </summary>
        AddUserGroupDialog,

        /// <summary>
        /// Modify user group dialog
        /// </summary>
        ModifyUserGroupDialog,

        /// <summary>
        /// Get active directory user dialog
        /// </summary>
        GetActiveDirectoryUserDialog
    }
}
