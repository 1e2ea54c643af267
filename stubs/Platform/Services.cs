// Stand-ins for the platform's facade factory, sign-in/authorization service and log service.
using System;
using System.IO;
using System.Linq;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Stubs.Platform
{
    /// <summary>
    /// Gives the one settings facade and a session facade.
    /// </summary>
    public class FacadeFactory : IFacadeFactory
    {
        private readonly ISettingsFacade _settingsFacade;

        /// <summary>
        /// Initializes a new instance of the <see cref="FacadeFactory"/> class.
        /// </summary>
        public FacadeFactory(ISettingsFacade settingsFacade)
        {
            _settingsFacade = settingsFacade;
        }

        /// <summary>
        /// Gets the settings facade, whatever the client.
        /// </summary>
        public ISettingsFacade GetSettingsFacade(string clientId)
        {
            return _settingsFacade;
        }

        /// <summary>
        /// Gets a session facade.
        /// </summary>
        public ISessionFacade GetSessionFacade(string clientId)
        {
            return new SessionFacade();
        }

        private class SessionFacade : ISessionFacade
        {
        }
    }

    /// <summary>
    /// Sign-in stand-in: the current user is the store's user named after the account the process runs
    /// as; an account the store does not know is added to it, with its name as its Sid, as a member of the
    /// administrators' group.
    /// </summary>
    public class AuthorizationService : IAuthorization
    {
        private readonly SettingsStore _store;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationService"/> class.
        /// </summary>
        public AuthorizationService(SettingsStore store)
        {
            _store = store;
        }

        /// <summary>
        /// Gets the store's user of the account the process runs as.
        /// </summary>
        public User GetCurrentUser()
        {
            var account = Environment.UserDomainName + "\\" + Environment.UserName;
            var user = _store.Users.FirstOrDefault(u => string.Equals(u.DomainName, account, StringComparison.OrdinalIgnoreCase));
            if (user == null)
            {
                user = new User { Id = Guid.NewGuid(), Sid = account, DomainName = account, FullName = Environment.UserName, UserType = UserType.Windows, IsActive = true };
                _store.Users.Add(user);
                var administrators = _store.UserGroups.FirstOrDefault(g => g.IsSysAdmin);
                if (administrators != null)
                {
                    administrators.Users.Add(new User { Id = user.Id });
                }
            }
            return user;
        }

        /// <summary>
        /// Tells whether a group of the current user has a privilege for any of the activities.
        /// </summary>
        public bool HasRightsForAny(params Activity[] activities)
        {
            var userId = GetCurrentUser().Id;
            var privilegeIds = _store.UserGroups
                .Where(g => g.Users.Any(u => u.Id == userId))
                .SelectMany(g => g.Privileges)
                .Select(p => p.Id)
                .ToList();
            return _store.Privileges.Any(p => privilegeIds.Contains(p.Id) && activities.Contains(p.Type));
        }
    }

    /// <summary>
    /// Log stand-in: tells where the logs go, and makes that folder.
    /// </summary>
    public class LogService : ILog
    {
        /// <summary>
        /// Gets the folder the logs are written to, created when it is missing.
        /// </summary>
        public string GetLogPath()
        {
            return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Brimerel", "MIP", "Logs")).FullName;
        }
    }
}
