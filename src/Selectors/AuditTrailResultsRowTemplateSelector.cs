using System.Windows;
using System.Windows.Controls;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.SettingsModule.Selectors
{
    /// <summary>
    /// Selector for temlate of audit trail row.
    /// </summary>
    public class AuditTrailResultsRowTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the session row template.
        /// </summary>
        /// <value>
        /// The session row template.
        /// </value>
        public DataTemplate SessionRowTemplate { get; set; }

        /// <summary>
        /// Gets or sets the login row template.
        /// </summary>
        /// <value>
        /// The login row template.
        /// </value>
        public DataTemplate LoginRowTemplate { get; set; }

        /// <summary>
        /// Gets or sets the signature row template.
        /// </summary>
        /// <value>
        /// The signature row template.
        /// </value>
        public DataTemplate SignatureRowTemplate { get; set; }

        /// <summary>
        /// This holds the row template for records whose audit type is a setting change.
        /// </summary>
        public DataTemplate SettingRowTemplate { get; set; }

        /// <summary>
        /// Unlike the other selectors, this one chooses by the record's concrete type, not by its
        /// AuditType.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (!(item is IAuditTrailRecord))
            {
                return null;
            }

            // The type checks run in this order, and the first match wins.
            if (item is AuditTrailLogin)
            {
                return LoginRowTemplate;
            }

            if (item is AuditTrailSession)
            {
                return SessionRowTemplate;
            }

            if (item is SessionSignature)
            {
                return SignatureRowTemplate;
            }

            if (item is AuditTrailSetting)
            {
                return SettingRowTemplate;
            }

            // Records of any other type get no row template here.
            return null;
        }
    }
}
