using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// Kinds of audit trail record, and the two groups (Acquisition, Settings) that a search asks for.
    /// </summary>
    public enum AuditTrailRecordType
    {
        SecurityAudit,
        Audit,
        SettingAudit,
        Acquisition,
        Settings,
        UserLogin,
        SessionStatus,
        Signature,
        SettingChanged,
        SavedCurve
    }

    /// <summary>
    /// One audit trail record.
    /// </summary>
    public interface IAuditTrailRecord
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the kind of record.
        /// </summary>
        AuditTrailRecordType AuditType { get; }

        /// <summary>
        /// Gets when it happened, in UTC.
        /// </summary>
        DateTime Date { get; }

        /// <summary>
        /// Gets whether the record passed its integrity check.
        /// </summary>
        bool Verified { get; }

        /// <summary>
        /// Gets the account name of the user who did it.
        /// </summary>
        string UserDomainName { get; }
    }

    /// <summary>
    /// The fields every audit trail record has.
    /// </summary>
    [XmlInclude(typeof(AuditTrailLogin)), XmlInclude(typeof(AuditTrailSession)), XmlInclude(typeof(SessionSignature)), XmlInclude(typeof(AuditTrailSetting))]
    public abstract class AuditTrailRecord : IAuditTrailRecord
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the kind of record.
        /// </summary>
        public AuditTrailRecordType AuditType { get; set; }

        /// <summary>
        /// Gets or sets when it happened, in UTC.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets whether the record passed its integrity check.
        /// </summary>
        public bool Verified { get; set; }

        /// <summary>
        /// Gets or sets the id of the user who did it.
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// Gets or sets the account name of the user who did it.
        /// </summary>
        public string UserDomainName { get; set; }
    }

    /// <summary>
    /// A login attempt.
    /// </summary>
    public class AuditTrailLogin : AuditTrailRecord
    {
        /// <summary>
        /// Gets or sets whether the login succeeded.
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets the computer logged in from.
        /// </summary>
        public string Workstation { get; set; }
    }

    /// <summary>
    /// A change of a session.
    /// </summary>
    public class AuditTrailSession : AuditTrailRecord
    {
        /// <summary>
        /// Gets or sets the session name.
        /// </summary>
        public string SessionName { get; set; }

        /// <summary>
        /// Gets or sets what happened.
        /// </summary>
        public string Message { get; set; }
    }

    /// <summary>
    /// A signature on a session.
    /// </summary>
    public class SessionSignature : AuditTrailRecord
    {
        /// <summary>
        /// Gets or sets the user signed on behalf of, if any.
        /// </summary>
        public string OnBehalfOf { get; set; }

        /// <summary>
        /// Gets or sets the signer's comment.
        /// </summary>
        public string Comment { get; set; }
    }

    /// <summary>
    /// A change of settings.
    /// </summary>
    public class AuditTrailSetting : AuditTrailRecord
    {
        /// <summary>
        /// Gets or sets the items added.
        /// </summary>
        public string AddedItems { get; set; }

        /// <summary>
        /// Gets or sets the items changed.
        /// </summary>
        public string ChangedItems { get; set; }

        /// <summary>
        /// Gets or sets the items deleted.
        /// </summary>
        public string DeletedItems { get; set; }
    }

    /// <summary>
    /// The answer to an audit trail search.
    /// </summary>
    public class AuditTrailRecordModel
    {
        /// <summary>
        /// Gets or sets whether the search ran.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the records found.
        /// </summary>
        public IList<IAuditTrailRecord> Records { get; set; }
    }

    /// <summary>
    /// Audit trail records written as an XML document.
    /// </summary>
    public class XmlRecordModel
    {
        /// <summary>
        /// Gets or sets whether the document was written.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the stream holding the document.
        /// </summary>
        public Stream RecordStream { get; set; }
    }
}
