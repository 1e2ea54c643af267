using System;
using System.Collections.Generic;

namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// Base class of the stored objects, identified by Id.
    /// </summary>
    public class Entity
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Tells whether the other object is an entity of the same type with the same Id, as the
        /// copies a facade hands out are.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && ((Entity)obj).Id == Id;
        }

        /// <summary>
        /// Gets the hash code of the Id.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }

    /// <summary>
    /// Kinds of user account.
    /// </summary>
    public enum UserType
    {
        User,
        UserGroup,
        Computer,
        Windows
    }

    /// <summary>
    /// A user account known to the platform.
    /// </summary>
    public class User : Entity
    {
        /// <summary>
        /// Gets or sets the security identifier of the account.
        /// </summary>
        public string Sid { get; set; }

        /// <summary>
        /// Gets or sets the account name, for example DOMAIN\name.
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Gets or sets the full name.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Gets or sets the kind of account.
        /// </summary>
        public UserType UserType { get; set; }

        /// <summary>
        /// Gets or sets the directory path of the account.
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        /// Gets or sets whether the account is active.
        /// </summary>
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// The actions a privilege grants.
    /// </summary>
    public enum Activity
    {
        ModifySessions,
        ExecuteSessions,
        ImportData,
        ModifyConfigurations,
        EditUserManagement,
        SignData,
        PrintExport
    }

    /// <summary>
    /// The right to perform one activity.
    /// </summary>
    public class Privilege : Entity
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the activity granted.
        /// </summary>
        public Activity Type { get; set; }
    }

    /// <summary>
    /// A group of users sharing privileges.
    /// </summary>
    public class UserGroup : Entity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserGroup"/> class with no users and no
        /// privileges.
        /// </summary>
        public UserGroup()
        {
            Users = new List<User>();
            Privileges = new List<Privilege>();
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets whether this is the system administrators' group.
        /// </summary>
        public bool IsSysAdmin { get; set; }

        /// <summary>
        /// Gets or sets the members.
        /// </summary>
        public List<User> Users { get; set; }

        /// <summary>
        /// Gets or sets the privileges granted.
        /// </summary>
        public List<Privilege> Privileges { get; set; }
    }

    /// <summary>
    /// The application editions, in ascending order.
    /// </summary>
    public enum ApplicationVersion
    {
        LabBook,
        Enhanced,
        Compliance,
        VERSION_DDE
    }

    /// <summary>
    /// The application-wide settings.
    /// </summary>
    public class ApplicationSettings
    {
        /// <summary>
        /// Gets or sets the edition, as an <see cref="Domain.ApplicationVersion"/> value.
        /// </summary>
        public int ApplicationVersion { get; set; }

        /// <summary>
        /// Gets or sets whether critical actions need a comment.
        /// </summary>
        public bool CommentRequired { get; set; }

        /// <summary>
        /// Gets or sets the idle time before the application locks.
        /// </summary>
        public int AutoLockTimeInSeconds { get; set; }

        /// <summary>
        /// Gets or sets the culture code of the user interface.
        /// </summary>
        public string UILanguage { get; set; }

        /// <summary>
        /// Gets or sets the e-mail address reports are sent from.
        /// </summary>
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the SMTP server.
        /// </summary>
        public string EmailServer { get; set; }

        /// <summary>
        /// Gets or sets whether the plate stays in after a run.
        /// </summary>
        public bool LeavePlateInAfterExecution { get; set; }

        /// <summary>
        /// Gets or sets whether the plate is checked before a run.
        /// </summary>
        public bool CheckPlateBeforeExecution { get; set; }

        /// <summary>
        /// Gets or sets whether optical response compensation is on.
        /// </summary>
        public bool OpticalResponseCompensation { get; set; }

        /// <summary>
        /// Gets or sets whether the instrument communication is logged.
        /// </summary>
        public bool GenerateIntrumentCommunicationLog { get; set; }

        /// <summary>
        /// Gets or sets the laboratory name.
        /// </summary>
        public string LaboratoryName { get; set; }

        /// <summary>
        /// Gets or sets the laboratory address.
        /// </summary>
        public string LaboratoryAddress { get; set; }

        /// <summary>
        /// Gets or sets the laboratory phone number.
        /// </summary>
        public string LaboratoryPhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the laboratory e-mail address.
        /// </summary>
        public string LaboratoryEmail { get; set; }

        /// <summary>
        /// Gets or sets the photometric data number format.
        /// </summary>
        public int PhotometricDataNumberFormat { get; set; }

        /// <summary>
        /// Gets or sets the fluorometric data number format.
        /// </summary>
        public int FluorometricDataNumberFormat { get; set; }

        /// <summary>
        /// Gets or sets the time resolved fluorometric data number format.
        /// </summary>
        public int TrfDataNumberFormat { get; set; }

        /// <summary>
        /// Gets or sets the luminescence data number format.
        /// </summary>
        public int LuminescenceDataNumberFormat { get; set; }

        /// <summary>
        /// Gets or sets the alpha screen data number format.
        /// </summary>
        public int AlphaScreenDataNumberFormat { get; set; }

        /// <summary>
        /// Gets or sets the calculated data number format.
        /// </summary>
        public int CalculatedDataNumberFormat { get; set; }

        /// <summary>
        /// Gets or sets the kind of calculated data number format, as the name of a
        /// CalculatedDataNumberFormatType member.
        /// </summary>
        public string CalculatedDataNumberFormatType { get; set; }
    }

    /// <summary>
    /// A K-factor.
    /// </summary>
    public class KFactor : Entity
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public decimal Value { get; set; }

        /// <summary>
        /// Gets or sets whether it can be neither edited nor deleted.
        /// </summary>
        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// A saved curve.
    /// </summary>
    public class Curve : Entity
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the kind of curve.
        /// </summary>
        public Reader.Domain.CurveType CurveType { get; set; }

        /// <summary>
        /// Gets or sets the unit along X.
        /// </summary>
        public string XUnit { get; set; }

        /// <summary>
        /// Gets or sets the unit along Y.
        /// </summary>
        public string YUnit { get; set; }

        /// <summary>
        /// Gets or sets the creation date, in UTC.
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Gets or sets the id of the instrument type that measured it.
        /// </summary>
        public Guid InstrumentTypeId { get; set; }

        /// <summary>
        /// Gets or sets the measurement technology, as a MeasurementSuperTechnologyType value.
        /// </summary>
        public int MeasurementTechnologyType { get; set; }

        /// <summary>
        /// Gets or sets the points.
        /// </summary>
        public List<CurvePoint> CurvePoints { get; set; }
    }

    /// <summary>
    /// One point of a curve; the values are kept as entered.
    /// </summary>
    public class CurvePoint
    {
        /// <summary>
        /// Gets or sets the name of the standard.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the X value (the concentration).
        /// </summary>
        public string XValue { get; set; }

        /// <summary>
        /// Gets or sets the Y value (the measured value).
        /// </summary>
        public string YValue { get; set; }

        /// <summary>
        /// Gets or sets the unit of the X value.
        /// </summary>
        public string XUnit { get; set; }
    }
}

namespace Brimerel.MIP.Reader.Domain
{
    /// <summary>
    /// Kinds of saved curve.
    /// </summary>
    public enum CurveType
    {
        StandardCurve
    }

    /// <summary>
    /// Measurement technologies.
    /// </summary>
    public enum MeasurementSuperTechnologyType
    {
        None,
        Absorbance,
        Fluorescence,
        FluorescencePolarization,
        TimeResolvedFluorescencePolarization,
        Luminescence,
        Alpha
    }

    /// <summary>
    /// How calculated data numbers are formatted.
    /// </summary>
    public enum CalculatedDataNumberFormatType
    {
        SignificantDigits,
        DecimalNumbers
    }
}
