/*
 * Sorts User objects by DomainName with an ordinal, case-sensitive comparison and puts null users
 * first. The non-generic Compare casts with as, so an object that is not a User counts as null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.SettingsModule.Comparers
{
    public class UserComparer : IComparer<User>, IComparer
    {
        public static int PureCompare(User x, User y)
        {
            if (x == null && y == null)
            {
                return 0;
            }

            if (x == null)
                return -1;


            if (y == null)
                return 1;

            // A null DomainName sorts before any non-null one.
            return String.CompareOrdinal(x.DomainName, y.DomainName);
        }

        public int Compare(User x, User y)
        {
            return PureCompare(x, y);
        }

        public int Compare(object x, object y)
        {
            return Compare(x as User, y as User);
        }
    }
}
