// Stand-in for the platform's database: the settings data the stand-in facade serves, read from
// SettingsData.xml beside this assembly and written back there by the host when it ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Stubs.Platform
{
    /// <summary>
    /// The default plate template chosen by one user.
    /// </summary>
    public class DefaultPlateTemplate
    {
        /// <summary>
        /// Gets or sets the user's security identifier.
        /// </summary>
        public string UserSid { get; set; }

        /// <summary>
        /// Gets or sets the id of the chosen template.
        /// </summary>
        public Guid PlateTemplateId { get; set; }
    }

    /// <summary>
    /// The stored settings data. Adapters, groups and templates name their templates, users,
    /// privileges and instrument types by Id only.
    /// </summary>
    [XmlRoot("SettingsData")]
    public class SettingsStore
    {
        /// <summary>
        /// Gets the path of the data file in the application folder, where the build copies it.
        /// </summary>
        public static string DefaultPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SettingsData.xml"); }
        }

        /// <summary>
        /// Gets or sets the application settings.
        /// </summary>
        public ApplicationSettings ApplicationSettings { get; set; } = new ApplicationSettings();
        /// <summary>
        /// Gets or sets the instrument types.
        /// </summary>
        public List<InstrumentType> InstrumentTypes { get; set; } = new List<InstrumentType>();
        /// <summary>
        /// Gets or sets the plate templates.
        /// </summary>
        public List<PlateTemplate> PlateTemplates { get; set; } = new List<PlateTemplate>();
        /// <summary>
        /// Gets or sets the plate adapters.
        /// </summary>
        public List<PlateAdapter> PlateAdapters { get; set; } = new List<PlateAdapter>();
        /// <summary>
        /// Gets or sets the default template of each user.
        /// </summary>
        public List<DefaultPlateTemplate> DefaultPlateTemplates { get; set; } = new List<DefaultPlateTemplate>();
        /// <summary>
        /// Gets or sets the K-factors.
        /// </summary>
        public List<KFactor> KFactors { get; set; } = new List<KFactor>();
        /// <summary>
        /// Gets or sets the privileges, one per activity.
        /// </summary>
        public List<Privilege> Privileges { get; set; } = new List<Privilege>();
        /// <summary>
        /// Gets or sets the users.
        /// </summary>
        public List<User> Users { get; set; } = new List<User>();
        /// <summary>
        /// Gets or sets the user groups.
        /// </summary>
        public List<UserGroup> UserGroups { get; set; } = new List<UserGroup>();
        /// <summary>
        /// Gets or sets the saved curves.
        /// </summary>
        public List<Curve> Curves { get; set; } = new List<Curve>();
        /// <summary>
        /// Gets or sets the audit trail records.
        /// </summary>
        public List<AuditTrailRecord> AuditRecords { get; set; } = new List<AuditTrailRecord>();

        /// <summary>
        /// Reads a store from a data file.
        /// </summary>
        public static SettingsStore Load(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (SettingsStore)new XmlSerializer(typeof(SettingsStore)).Deserialize(stream);
            }
        }

        /// <summary>
        /// Writes the store to a data file, in the form Load reads.
        /// </summary>
        public void Save(string path)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(SettingsStore)).Serialize(stream, this);
            }
        }
    }
}
