/*
 * Sorts audit trail records by date, by message text or by details text. The date comparer uses
 * the details comparer to break ties when two dates are equal. The message and details comparers
 * first turn each record into a string, chosen by its AuditType and built by value converters
 * under the current UI culture. They then compare those strings ordinally. Each class also
 * implements non-generic IComparer by casting with as, so an object that is not a record arrives
 * as null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.SettingsModule.Converters;
using System.Globalization;

namespace Brimerel.MIP.UI.SettingsModule.Comparers
{
    public class AuditDateComparer : IComparer<IAuditTrailRecord>, IComparer
    {
        public static int PureCompare(IAuditTrailRecord x, IAuditTrailRecord y)
        {
            return x.Date.CompareTo(y.Date);
        }

        public int Compare(IAuditTrailRecord x, IAuditTrailRecord y)
        {
            /* 
             * First compare the dates
            */
            int result = PureCompare(x, y);
            // A non-zero result means the dates differ, and the dates alone decide the order. Only
            // when the dates compare equal does the details text decide. For example, two records
            // with equal Date and details "Added" and "Removed" give a negative result, because
            // 'A' comes before 'R'.
            if (result != 0)
            {
                return result;
            }

            /* 
             * Second, if the date are the same, compare the audit trail details
             * Used for better experience when grouping by date.
            */
            return AuditDetailsComparer.PureCompare(x, y);
        }

        /// <summary>
        /// Any argument that is not an IAuditTrailRecord becomes null before it is compared.
        /// </summary>
        public int Compare(object x, object y)
        {
            return Compare(x as IAuditTrailRecord, y as IAuditTrailRecord);
        }
    }

    public class AuditMessageComparer : IComparer<IAuditTrailRecord>, IComparer
    {
        public static int PureCompare(IAuditTrailRecord x, IAuditTrailRecord y)
        {
            // Nulls sort first. Two nulls are equal, a null x sorts before any record, and a null
            // y sorts after. GetMessage is therefore only reached with non-null records.
            if (x == null && y == null)
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // The ordinal comparison is case-sensitive and ignores culture. "Zeta" sorts before
            // "alpha" because 'Z' is 0x5A and 'a' is 0x61. A null message sorts before any string.
            return String.CompareOrdinal(GetMessage(x), GetMessage(y));
        }

        public int Compare(IAuditTrailRecord x, IAuditTrailRecord y)
        {
            return PureCompare(x, y);
        }

        public int Compare(object x, object y)
        {
            return Compare(x as IAuditTrailRecord, y as IAuditTrailRecord);
        }

        /// <summary>
        /// Security audits use the login message converter. Audit records use Message only when the
        /// record is an AuditTrailSession. Setting audits and unknown types yield an empty string,
        /// so all of those compare equal to each other.
        /// </summary>
        private static string GetMessage(IAuditTrailRecord record)
        {
            if (record == null)
            {
                return String.Empty;
            }

            switch (record.AuditType)
            {
                case AuditTrailRecordType.SecurityAudit:
                    AuditTrailLoginMessageConverter msgConverter = new AuditTrailLoginMessageConverter();
                    return msgConverter.Convert(record, typeof(string), null, CultureInfo.CurrentUICulture) as string;
                
                case AuditTrailRecordType.Audit:
                    AuditTrailSession session = record as AuditTrailSession;
                    if (session == null)
                    {
                        return String.Empty;
                    }
                    return session.Message;

                case AuditTrailRecordType.SettingAudit:
                default:
                    return String.Empty;
            }
        }
    }

    public class AuditDetailsComparer : IComparer<IAuditTrailRecord>, IComparer
    {
        public static int PureCompare(IAuditTrailRecord x, IAuditTrailRecord y)
        {
            if (x == null && y == null)
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            return String.CompareOrdinal(GetDetails(x), GetDetails(y));
        }

        public int Compare(IAuditTrailRecord x, IAuditTrailRecord y)
        {
            return PureCompare(x, y);
        }

        public int Compare(object x, object y)
        {
            return Compare(x as IAuditTrailRecord, y as IAuditTrailRecord);
        }

        /// <summary>
        /// Each of the three known types has its own details converter, called with target type
        /// string, no parameter and the current UI culture, so the order can change with the UI
        /// language. The as string cast turns a non-string result into null. Any other AuditType
        /// yields an empty string.
        /// </summary>
        private static string GetDetails(IAuditTrailRecord record)
        {
            if (record == null)
            {
                return String.Empty;
            }

            switch (record.AuditType)
            {
                case AuditTrailRecordType.SecurityAudit:
                    AuditTrailLoginDetailsConverter securityConverter = new AuditTrailLoginDetailsConverter();
                    return securityConverter.Convert(record, typeof(string), null, CultureInfo.CurrentUICulture) as string;

                case AuditTrailRecordType.Audit:
                    AuditTrailRecordDetailsConverter converter = new AuditTrailRecordDetailsConverter();
                    return converter.Convert(record, typeof(string), null, CultureInfo.CurrentUICulture) as string;

                case AuditTrailRecordType.SettingAudit:
                    AuditTrailSettingsDetailsConverter csettingsConverter = new AuditTrailSettingsDetailsConverter();
                    return csettingsConverter.Convert(record, typeof(string), null, CultureInfo.CurrentUICulture) as string;

                default:
                    return String.Empty;
            }
        }
    }
}
