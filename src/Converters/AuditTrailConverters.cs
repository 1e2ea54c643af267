/*
 * WPF value converters that turn audit-trail records into display text, using format strings from
 * the module's Settings resources. Each one tests the bound value's type and returns an empty
 * string when it doesn't match, including for null, so the binding shows a blank instead of
 * throwing. All of them are one-way: ConvertBack returns Binding.DoNothing, which leaves the
 * source unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.SettingsModule.Resources;

namespace Brimerel.MIP.UI.SettingsModule.Converters
{
    /// <summary>
    /// Gives the message text of a login record: whether the login succeeded.
    /// </summary>
    public class AuditTrailLoginMessageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var login = value as AuditTrailLogin;
            if (login == null)
            {
                return string.Empty;
            }
            // Chooses one of two resource texts by IsSuccess; no other field of the record is
            // shown.
            return login.IsSuccess ? Settings.SecurityAuditViewResultLoginSuccess : Settings.SecurityAuditViewResultLoginFailed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Gives the date of a record, which is held in UTC, as local time.
    /// </summary>
    public class AuditTrailLocalDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or any value that isn't a DateTime gives an empty string.
            if (!(value is DateTime))
            {
                return string.Empty;
            }
            // SpecifyKind relabels the value as UTC without shifting it, so ToLocalTime converts
            // even a value whose Kind was Local or Unspecified; for example, 12:00 becomes 14:00
            // in a UTC+2 zone. The binding's culture formats the result.
            return DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc).ToLocalTime().ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Gives the details text of a login record: who logged in from where.
    /// </summary>
    public class AuditTrailLoginDetailsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var login = value as AuditTrailLogin;
            if (login == null)
            {
                return string.Empty;
            }
            // Argument 0 of the format is the user's domain name and argument 1 is the
            // workstation.
            return string.Format(culture, Settings.SecurityAuditViewResultLoginDetailsFormat, login.UserDomainName, login.Workstation);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Gives the details text of a session record or of a signature.
    /// </summary>
    public class AuditTrailRecordDetailsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The signature test comes first, so a value that passes it never reaches the session
            // branch.
            var signature = value as SessionSignature;
            if (signature != null)
            {
                // A null or empty OnBehalfOf chooses the shorter format with the user and the
                // comment; otherwise OnBehalfOf becomes argument 1 and the comment moves to
                // argument 2.
                return string.IsNullOrEmpty(signature.OnBehalfOf)
                    ? string.Format(culture, Settings.SecurityAuditTrailViewSessionSignatureDetails, signature.UserDomainName, signature.Comment)
                    : string.Format(culture, Settings.SecurityAuditTrailViewSessionSignatureWithBehalfDetails, signature.UserDomainName, signature.OnBehalfOf, signature.Comment);
            }

            var session = value as AuditTrailSession;
            if (session != null)
            {
                // Argument 0 is the session name and argument 1 is its message.
                return string.Format(culture, Settings.SecurityAuditTrailViewSessionDetails, session.SessionName, session.Message);
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Gives the details text of a settings record: the items added, changed and deleted.
    /// </summary>
    public class AuditTrailSettingsDetailsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var setting = value as AuditTrailSetting;
            if (setting == null)
            {
                return string.Empty;
            }

            // Parts are gathered in the order added, changed, deleted, and a part is skipped when
            // its text is null or empty. For example, only ChangedItems and DeletedItems set gives
            // "changed; deleted", and none set gives an empty string.
            var parts = new List<string>();
            if (!string.IsNullOrEmpty(setting.AddedItems))
            {
                parts.Add(string.Format(culture, Settings.SecurityAuditViewResultAddedItems, setting.AddedItems));
            }
            if (!string.IsNullOrEmpty(setting.ChangedItems))
            {
                parts.Add(string.Format(culture, Settings.SecurityAuditViewResultChangedItems, setting.ChangedItems));
            }
            if (!string.IsNullOrEmpty(setting.DeletedItems))
            {
                parts.Add(string.Format(culture, Settings.SecurityAuditViewResultDeletedItems, setting.DeletedItems));
            }
            return string.Join("; ", parts);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
