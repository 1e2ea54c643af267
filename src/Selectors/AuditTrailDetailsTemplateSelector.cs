using System.Windows;
using System.Windows.Controls;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.SettingsModule.Selectors
{
    /// <summary>
    /// Selector for temlate of Audit trail details, it will select a detail template per audit type.
    /// </summary>
    public class AuditTrailDetailsTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the audit trail login details template.
        /// </summary>
        /// <value>
        /// The audit trail login details template.
        /// </value>
        public DataTemplate LoginDetailsTemplate { get; set; }

        /// <summary>
        /// Gets or sets the audit trail session details template.
        /// </summary>
        /// <value>
        /// The audit trail session details template.
        /// </value>
        public DataTemplate SessionDetailsTemplate { get; set; }

        /// <summary>
        /// Gets or sets the audit trail signature details template.
        /// </summary>
        /// <value>
        /// The audit trail signature details template.
        /// </value>
        public DataTemplate SignatureDetailsTemplate { get; set; }

        /// <summary>
        /// Gets or sets the audit trail setting details template.
        /// </summary>
        /// <value>
        /// The audit trail setting details template.
        /// </value>
        public DataTemplate SettingDetailsTemplate { get; set; }

        /// <summary>
        /// Gets or sets the audit trail saved curve details template.
        /// </summary>
        /// <value>
        /// The audit trail saved curve details template.
        /// </value>
        public DataTemplate SavedCurveDetailsTemplate { get; set; }

        /// <summary>
        /// Picks the details template for an audit trail record from its AuditType, following the
        /// same mapping as AuditTrailMessageTemplateSelector.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items that are not audit trail records, including null, get no template.
            IAuditTrailRecord detail = item as IAuditTrailRecord;
            if (detail == null)
            {
                return null;
            }

            switch (detail.AuditType)
            {
                case AuditTrailRecordType.UserLogin:
                    return this.LoginDetailsTemplate;
                case AuditTrailRecordType.SessionStatus:
                    return this.SessionDetailsTemplate;
                case AuditTrailRecordType.Signature:
                    return this.SignatureDetailsTemplate;
                case AuditTrailRecordType.SettingChanged:
                    return this.SettingDetailsTemplate;
                case AuditTrailRecordType.SavedCurve:
                    return this.SavedCurveDetailsTemplate;
                // An audit type with no template here returns null, and an unset template property
                // also gives null. In both cases WPF shows the item with its default presentation.
                default: return null;
            }
        }
    }
}
