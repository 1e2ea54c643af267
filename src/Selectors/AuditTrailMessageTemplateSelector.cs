using System.Windows;
using System.Windows.Controls;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.SettingsModule.Selectors
{
    /// <summary>
    /// Picks the message template for an audit trail record from its AuditType.
    /// </summary>
    public class AuditTrailMessageTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the audit trail login message template.
        /// </summary>
        /// <value>
        /// The audit trail login message template.
        /// </value>
        public DataTemplate LoginMessageTemplate { get; set; }

        /// <summary>
        /// Gets or sets the audit trail session message template.
        /// </summary>
        /// <value>
        /// The audit trail session message template.
        /// </value>
        public DataTemplate SessionMessageTemplate { get; set; }

        /// <summary>
        /// Gets or sets the audit trail signature message template.
        /// </summary>
        /// <value>
        /// The audit trail signature message template.
        /// </value>
        public DataTemplate SignatureMessageTemplate { get; set; }

        /// <summary>
        /// Gets or sets the audit trail setting message template.
        /// </summary>
        /// <value>
        /// The audit trail setting message template.
        /// </value>
        public DataTemplate SettingMessageTemplate { get; set; }

        /// <summary>
        /// Gets or sets the audit trail saved curve message template.
        /// </summary>
        /// <value>
        /// The audit trail saved curve message template.
        /// </value>
        public DataTemplate SavedCurveMessageTemplate { get; set; }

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
                    return this.LoginMessageTemplate;
                case AuditTrailRecordType.SessionStatus:
                    return this.SessionMessageTemplate;
                case AuditTrailRecordType.Signature:
                    return this.SignatureMessageTemplate;
                case AuditTrailRecordType.SettingChanged:
                    return this.SettingMessageTemplate;
                case AuditTrailRecordType.SavedCurve:
                    return this.SavedCurveMessageTemplate;
                // An audit type with no template here returns null and falls back to the default
                // WPF display. Any template property left unset in XAML has the same effect.
                default: return null;
            }
        }
    }
}
