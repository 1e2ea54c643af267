namespace Brimerel.MIP.UI.SettingsModule
{
    /// <summary>
    ///  Settings Module Dialogs enumeration
    /// </summary>
    public enum SettingsDialogType
    {
        /// <summary>
        /// Defines the add user/group dialog (simple version)
        /// </summary>
        AddUserGroupDialog = 0,

        /// <summary>
        /// Defines the edit  user dialog
        /// </summary>
        EditUserGroupDialog,

        /// <summary>
        /// Defines the get active directory user dialog
        /// </summary>
        GetActiveDirectoryUserDialog,

        /// <summary>
        /// Defines the add Associated Plate Templates dialog
        /// </summary>
        AddAssociatedPlateTemplatesDialog,

        /// <summary>
        /// Defines the view Plate Template Properties dialog
        /// </summary>
        ViewPlateTemplatePropertiesDialog,

        /// <summary>
        /// Defines the add Plate Template dialog
        /// </summary>
        AddPlateTemplateDialog,

        /// <summary>
        /// Defines the Add Or Edit KFactor dialog
        /// </summary>
        AddOrEditKFactorDialog,

        /// <summary>
        /// The preceding members take 0 to 6 implicitly, so 7 and 8 are unused and this value is
        /// fixed at 9. Values here may be stored or compared as numbers, so existing members should
        /// not be renumbered.
        /// </summary>
        AuditTrailSessionDetails = 9
    }
}
