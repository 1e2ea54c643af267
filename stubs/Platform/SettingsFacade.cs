// Stand-in for the platform's settings service: keeps its data in a SettingsStore in memory, hands out
// copies as a remote server would, and answers every call through its event during the call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;

namespace Brimerel.MIP.Stubs.Platform
{
    /// <summary>
    /// The settings facade over an in-memory store.
    /// </summary>
    public class SettingsFacade : ISettingsFacade, IReaderSettingsFacade
    {
        private readonly SettingsStore _store;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsFacade"/> class.
        /// </summary>
        public SettingsFacade(SettingsStore store)
        {
            _store = store;
        }

        public event EventHandler<GenericEvent<ApplicationSettings>> GetApplicationSettingsEvent;
        public event EventHandler<GenericEvent<bool>> UpdateApplicationSettingsEvent;
        public event EventHandler<GenericEvent<IEnumerable<User>>> GetUsersEvent;
        public event EventHandler<GenericEvent<IEnumerable<Privilege>>> GetPrivilegesEvent;
        public event EventHandler<GenericEvent<IEnumerable<UserGroup>>> GetUserGroupsEvent;
        public event EventHandler<GenericEvent<bool>> AddUserGroupEvent;
        public event EventHandler<GenericEvent<bool>> UpdateUserGroupEvent;
        public event EventHandler<GenericEvent<bool>> RemoveUserGroupEvent;
        public event EventHandler<GenericEvent<AuditTrailRecordModel>> GetAuditTrailRecordsEvent;
        public event EventHandler<GenericEvent<XmlRecordModel>> GetXmlStringFromAuditTrailRecordsEvent;
        public event EventHandler<GenericEvent<IEnumerable<InstrumentType>>> GetInstrumentTypesEvent;
        public event EventHandler<GenericEvent<IEnumerable<PlateTemplate>>> GetPlateTemplatesEvent;
        public event EventHandler<GenericEvent<bool>> AddPlateTemplateEvent;
        public event EventHandler<GenericEvent<bool>> UpdatePlateTemplateEvent;
        public event EventHandler<GenericEvent<bool>> DeletePlateTemplateEvent;
        public event EventHandler<GenericEvent<PlateTemplate>> GetDefaultPlateTemplateEvent;
        public event EventHandler<GenericEvent<bool>> SetDefaultPlateTemplateEvent;
        public event EventHandler<GenericEvent<IEnumerable<PlateAdapter>>> GetPlateAdaptersEvent;
        public event EventHandler<GenericEvent<IEnumerable<KFactor>>> GetKFactorsEvent;
        public event EventHandler<GenericEvent<bool>> AddKFactorEvent;
        public event EventHandler<GenericEvent<bool>> UpdateKFactorEvent;
        public event EventHandler<GenericEvent<bool>> DeleteKFactorEvent;
        public event EventHandler<GenericEvent<IList<Curve>>> GetCurvesEvent;

        public Task<ApplicationSettings> GetApplicationSettings()
        {
            var settings = Clone(_store.ApplicationSettings);
            Raise(GetApplicationSettingsEvent, settings);
            return Task.FromResult(settings);
        }

        public Task<bool> UpdateApplicationSettings(ApplicationSettings settings)
        {
            _store.ApplicationSettings = Clone(settings);
            Raise(UpdateApplicationSettingsEvent, true);
            return Task.FromResult(true);
        }

        public void GetUsers()
        {
            Raise<IEnumerable<User>>(GetUsersEvent, _store.Users.Select(Clone).ToList());
        }

        public void GetPrivileges()
        {
            Raise<IEnumerable<Privilege>>(GetPrivilegesEvent, _store.Privileges.Select(Clone).ToList());
        }

        public void GetUserGroups()
        {
            Raise<IEnumerable<UserGroup>>(GetUserGroupsEvent, _store.UserGroups.Select(Serve).ToList());
        }

        public void AddUserGroup(UserGroup userGroup)
        {
            _store.UserGroups.Add(WithStoredUsers(userGroup));
            Raise(AddUserGroupEvent, true);
        }

        public void UpdateUserGroup(UserGroup userGroup)
        {
            Raise(UpdateUserGroupEvent, Replace(_store.UserGroups, WithStoredUsers(userGroup)));
        }

        public void RemoveUserGroup(Guid userGroupId)
        {
            Raise(RemoveUserGroupEvent, _store.UserGroups.RemoveAll(g => g.Id == userGroupId) > 0);
        }

        public void GetAuditTrailRecords(Guid? userId, List<AuditTrailRecordType> types, DateTime? fromUtc, DateTime? toUtc)
        {
            var records = _store.AuditRecords
                .Where(r => userId == null || r.UserId == userId)
                .Where(r => types.Contains(r.AuditType) || types.Contains(GroupOf(r.AuditType)))
                .Where(r => (fromUtc == null || r.Date >= fromUtc) && (toUtc == null || r.Date <= toUtc))
                .Select(r => (IAuditTrailRecord)Clone(r))
                .ToList();
            Raise(GetAuditTrailRecordsEvent, new AuditTrailRecordModel { Success = true, Records = records });
        }

        public void GetXmlStringFromAuditTrailRecords(Dictionary<Guid, AuditTrailRecordType> records)
        {
            var chosen = _store.AuditRecords.Where(r => records.ContainsKey(r.Id)).ToList();
            var stream = new MemoryStream();
            new XmlSerializer(typeof(List<AuditTrailRecord>), new XmlRootAttribute("AuditTrail")).Serialize(stream, chosen);
            stream.Position = 0;
            Raise(GetXmlStringFromAuditTrailRecordsEvent, new XmlRecordModel { Success = true, RecordStream = stream });
        }

        public void GetInstrumentTypes()
        {
            Raise<IEnumerable<InstrumentType>>(GetInstrumentTypesEvent, _store.InstrumentTypes.Select(Clone).ToList());
        }

        public void GetPlateTemplates()
        {
            Raise<IEnumerable<PlateTemplate>>(GetPlateTemplatesEvent, _store.PlateTemplates.Select(Serve).ToList());
        }

        public void AddPlateTemplate(PlateTemplate plateTemplate)
        {
            _store.PlateTemplates.Add(Clone(plateTemplate));
            Raise(AddPlateTemplateEvent, true);
        }

        public void UpdatePlateTemplate(PlateTemplate plateTemplate)
        {
            Raise(UpdatePlateTemplateEvent, Replace(_store.PlateTemplates, plateTemplate));
        }

        public void UpdatePlateTemplates(List<PlateTemplate> plateTemplates)
        {
            foreach (var plateTemplate in plateTemplates)
            {
                Replace(_store.PlateTemplates, plateTemplate);
            }
        }

        public void DeletePlateTemplate(PlateTemplate plateTemplate)
        {
            var removed = _store.PlateTemplates.RemoveAll(t => t.Id == plateTemplate.Id) > 0;
            foreach (var adapter in _store.PlateAdapters)
            {
                adapter.PlateTemplates.RemoveAll(t => t.Id == plateTemplate.Id);
            }
            Raise(DeletePlateTemplateEvent, removed);
        }

        public void GetDefaultPlateTemplate(string userSid, InstrumentType instrumentType)
        {
            var candidates = _store.PlateTemplates
                .Where(t => instrumentType == null || (t.InstrumentTypes != null && t.InstrumentTypes.Any(i => i.Id == instrumentType.Id)))
                .ToList();
            var chosen = _store.DefaultPlateTemplates.FirstOrDefault(d => d.UserSid == userSid);
            var template = candidates.FirstOrDefault(t => chosen != null && t.Id == chosen.PlateTemplateId) ?? candidates.FirstOrDefault();
            Raise(GetDefaultPlateTemplateEvent, template == null ? null : Serve(template));
        }

        public void SetDefaultPlateTemplate(string userSid, PlateTemplate plateTemplate)
        {
            var found = _store.PlateTemplates.Any(t => t.Id == plateTemplate.Id);
            if (found)
            {
                _store.DefaultPlateTemplates.RemoveAll(d => d.UserSid == userSid);
                _store.DefaultPlateTemplates.Add(new DefaultPlateTemplate { UserSid = userSid, PlateTemplateId = plateTemplate.Id });
            }
            Raise(SetDefaultPlateTemplateEvent, found);
        }

        public void GetPlateAdapters()
        {
            Raise<IEnumerable<PlateAdapter>>(GetPlateAdaptersEvent, _store.PlateAdapters.Select(Serve).ToList());
        }

        public void UpdateAdapterPlateTemplateLinks(Guid adapterId, IEnumerable<Guid> plateTemplateIds)
        {
            var adapter = _store.PlateAdapters.FirstOrDefault(a => a.Id == adapterId);
            if (adapter != null)
            {
                adapter.PlateTemplates = plateTemplateIds.Select(id => new PlateTemplate { Id = id }).ToList();
            }
        }

        public void GetKFactors()
        {
            Raise<IEnumerable<KFactor>>(GetKFactorsEvent, _store.KFactors.Select(Clone).ToList());
        }

        public void AddKFactor(KFactor kFactor)
        {
            _store.KFactors.Add(Clone(kFactor));
            Raise(AddKFactorEvent, true);
        }

        public void UpdateKFactor(KFactor kFactor)
        {
            Raise(UpdateKFactorEvent, Replace(_store.KFactors, kFactor));
        }

        public void DeleteKFactor(KFactor kFactor)
        {
            Raise(DeleteKFactorEvent, _store.KFactors.RemoveAll(k => k.Id == kFactor.Id) > 0);
        }

        public void GetCurves(CurveType curveType)
        {
            Raise<IList<Curve>>(GetCurvesEvent, _store.Curves.Where(c => c.CurveType == curveType).Select(Clone).ToList());
        }

        public Task<bool> DeleteCurve(Curve curve)
        {
            return Task.FromResult(_store.Curves.RemoveAll(c => c.Id == curve.Id) > 0);
        }

        /// <summary>
        /// The group an audit search asks for that a record kind belongs to.
        /// </summary>
        private static AuditTrailRecordType GroupOf(AuditTrailRecordType type)
        {
            return type == AuditTrailRecordType.SettingAudit || type == AuditTrailRecordType.SettingChanged
                ? AuditTrailRecordType.Settings
                : AuditTrailRecordType.Acquisition;
        }

        /// <summary>
        /// A deep copy, made by writing the object as XML and reading it back.
        /// </summary>
        private static T Clone<T>(T value)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, value);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// Replaces the stored entity that has the given one's Id; false when there is none.
        /// </summary>
        private static bool Replace<T>(List<T> stored, T entity) where T : Entity
        {
            var index = stored.FindIndex(e => e.Id == entity.Id);
            if (index >= 0)
            {
                stored[index] = Clone(entity);
            }
            return index >= 0;
        }

        private void Raise<T>(EventHandler<GenericEvent<T>> handler, T result)
        {
            if (handler != null)
            {
                handler(this, new GenericEvent<T> { Success = true, Result = result });
            }
        }

        /// <summary>
        /// A copy of the group whose users are the store's: a user the store does not know by Id is
        /// the stored user with its Sid, or is added to the store when there is none.
        /// </summary>
        private UserGroup WithStoredUsers(UserGroup userGroup)
        {
            var copy = Clone(userGroup);
            foreach (var user in copy.Users.Where(u => _store.Users.All(s => s.Id != u.Id)))
            {
                var stored = _store.Users.FirstOrDefault(s => s.Sid == user.Sid);
                if (stored != null)
                {
                    user.Id = stored.Id;
                }
                else
                {
                    _store.Users.Add(Clone(user));
                }
            }
            return copy;
        }

        private List<T> Find<T>(List<T> stored, IEnumerable<Entity> references) where T : Entity
        {
            return (references ?? new List<Entity>())
                .Select(r => stored.FirstOrDefault(s => s.Id == r.Id))
                .Where(s => s != null)
                .Select(Clone)
                .ToList();
        }

        private PlateTemplate Serve(PlateTemplate template)
        {
            var copy = Clone(template);
            copy.InstrumentTypes = Find(_store.InstrumentTypes, template.InstrumentTypes);
            return copy;
        }

        private PlateAdapter Serve(PlateAdapter adapter)
        {
            var copy = Clone(adapter);
            copy.PlateTemplates = adapter.PlateTemplates
                .Select(r => _store.PlateTemplates.FirstOrDefault(t => t.Id == r.Id))
                .Where(t => t != null)
                .Select(Serve)
                .ToList();
            return copy;
        }

        private UserGroup Serve(UserGroup userGroup)
        {
            var copy = Clone(userGroup);
            copy.Users = Find(_store.Users, userGroup.Users);
            copy.Privileges = Find(_store.Privileges, userGroup.Privileges);
            return copy;
        }
    }
}
