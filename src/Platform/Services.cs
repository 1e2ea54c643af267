using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Threading.Tasks;
using Brimerel.MIP.Reader.Domain;

namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// The error a failed service call reports.
    /// </summary>
    public class ServiceError
    {
        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// The answer of a service call, raised as an event.
    /// </summary>
    public class GenericEvent<T> : EventArgs
    {
        /// <summary>
        /// Gets or sets whether the call succeeded.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        public T Result { get; set; }

        /// <summary>
        /// Gets or sets the error, when the call failed.
        /// </summary>
        public ServiceError Exception { get; set; }
    }

    /// <summary>
    /// The identity of the signed-in platform user.
    /// </summary>
    public class PlatformIdentity : IIdentity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlatformIdentity"/> class.
        /// </summary>
        public PlatformIdentity(User user)
        {
            User = user;
        }

        /// <summary>
        /// Gets the user.
        /// </summary>
        public User User { get; private set; }

        /// <summary>
        /// Gets the account name.
        /// </summary>
        public string Name
        {
            get { return User == null ? null : User.DomainName; }
        }

        /// <summary>
        /// Gets the authentication type.
        /// </summary>
        public string AuthenticationType
        {
            get { return "Platform"; }
        }

        /// <summary>
        /// Gets whether a user is signed in.
        /// </summary>
        public bool IsAuthenticated
        {
            get { return User != null; }
        }
    }

    /// <summary>
    /// Gives the platform's service facades.
    /// </summary>
    public interface IFacadeFactory
    {
        /// <summary>
        /// Gets the settings facade of a client.
        /// </summary>
        ISettingsFacade GetSettingsFacade(string clientId);

        /// <summary>
        /// Gets the session facade of a client.
        /// </summary>
        ISessionFacade GetSessionFacade(string clientId);
    }

    /// <summary>
    /// The platform's session service.
    /// </summary>
    public interface ISessionFacade
    {
    }

    /// <summary>
    /// The signed-in user and their rights.
    /// </summary>
    public interface IAuthorization
    {
        /// <summary>
        /// Gets the signed-in user.
        /// </summary>
        User GetCurrentUser();

        /// <summary>
        /// Tells whether the signed-in user may perform any of the activities.
        /// </summary>
        bool HasRightsForAny(params Activity[] activities);
    }

    /// <summary>
    /// The platform's log.
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Gets the folder the logs are written to.
        /// </summary>
        string GetLogPath();
    }

    /// <summary>
    /// The platform's settings service. Each call answers through its event.
    /// </summary>
    public interface ISettingsFacade
    {
        event EventHandler<GenericEvent<ApplicationSettings>> GetApplicationSettingsEvent;
        event EventHandler<GenericEvent<bool>> UpdateApplicationSettingsEvent;
        event EventHandler<GenericEvent<IEnumerable<User>>> GetUsersEvent;
        event EventHandler<GenericEvent<IEnumerable<Privilege>>> GetPrivilegesEvent;
        event EventHandler<GenericEvent<IEnumerable<UserGroup>>> GetUserGroupsEvent;
        event EventHandler<GenericEvent<bool>> AddUserGroupEvent;
        event EventHandler<GenericEvent<bool>> UpdateUserGroupEvent;
        event EventHandler<GenericEvent<bool>> RemoveUserGroupEvent;
        event EventHandler<GenericEvent<AuditTrailRecordModel>> GetAuditTrailRecordsEvent;
        event EventHandler<GenericEvent<XmlRecordModel>> GetXmlStringFromAuditTrailRecordsEvent;
        event EventHandler<GenericEvent<IEnumerable<InstrumentType>>> GetInstrumentTypesEvent;
        event EventHandler<GenericEvent<IEnumerable<PlateTemplate>>> GetPlateTemplatesEvent;
        event EventHandler<GenericEvent<bool>> AddPlateTemplateEvent;
        event EventHandler<GenericEvent<bool>> UpdatePlateTemplateEvent;
        event EventHandler<GenericEvent<bool>> DeletePlateTemplateEvent;
        event EventHandler<GenericEvent<PlateTemplate>> GetDefaultPlateTemplateEvent;
        event EventHandler<GenericEvent<bool>> SetDefaultPlateTemplateEvent;
        event EventHandler<GenericEvent<IEnumerable<PlateAdapter>>> GetPlateAdaptersEvent;
        event EventHandler<GenericEvent<IEnumerable<KFactor>>> GetKFactorsEvent;
        event EventHandler<GenericEvent<bool>> AddKFactorEvent;
        event EventHandler<GenericEvent<bool>> UpdateKFactorEvent;
        event EventHandler<GenericEvent<bool>> DeleteKFactorEvent;

        Task<ApplicationSettings> GetApplicationSettings();
        Task<bool> UpdateApplicationSettings(ApplicationSettings settings);
        void GetUsers();
        void GetPrivileges();
        void GetUserGroups();
        void AddUserGroup(UserGroup userGroup);
        void UpdateUserGroup(UserGroup userGroup);
        void RemoveUserGroup(Guid userGroupId);
        void GetAuditTrailRecords(Guid? userId, List<AuditTrailRecordType> types, DateTime? fromUtc, DateTime? toUtc);
        void GetXmlStringFromAuditTrailRecords(Dictionary<Guid, AuditTrailRecordType> records);
        void GetInstrumentTypes();
        void GetPlateTemplates();
        void AddPlateTemplate(PlateTemplate plateTemplate);
        void UpdatePlateTemplate(PlateTemplate plateTemplate);
        void UpdatePlateTemplates(List<PlateTemplate> plateTemplates);
        void DeletePlateTemplate(PlateTemplate plateTemplate);
        void GetDefaultPlateTemplate(string userSid, InstrumentType instrumentType);
        void SetDefaultPlateTemplate(string userSid, PlateTemplate plateTemplate);
        void GetPlateAdapters();
        void UpdateAdapterPlateTemplateLinks(Guid adapterId, IEnumerable<Guid> plateTemplateIds);
        void GetKFactors();
        void AddKFactor(KFactor kFactor);
        void UpdateKFactor(KFactor kFactor);
        void DeleteKFactor(KFactor kFactor);
    }
}

namespace Brimerel.MIP.Reader.Domain
{
    using Brimerel.MIP.Platform.Domain;

    /// <summary>
    /// The settings service of the reader, with its saved curves.
    /// </summary>
    public interface IReaderSettingsFacade : ISettingsFacade
    {
        event EventHandler<GenericEvent<IList<Curve>>> GetCurvesEvent;

        void GetCurves(CurveType curveType);
        Task<bool> DeleteCurve(Curve curve);
    }
}
