using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CubicOrange.Windows.Forms.ActiveDirectory
{
    /// <summary>
    /// Corresponds to the DSOP_INIT_INFO structure of the Windows SDK.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct DSOP_INIT_INFO
    {
        public uint CbSize;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string PwzTargetComputer;
        public uint CDsScopeInfos;
        public IntPtr ADsScopeInfos;
        public uint FlOptions;
        public uint CAttributesToFetch;
        public IntPtr ApwzAttributeNames;
    }

    /// <summary>
    /// Corresponds to the DSOP_FILTER_FLAGS structure of the Windows SDK: the three uplevel filter
    /// fields (DSOP_UPLEVEL_FILTER_FLAGS) followed by the downlevel filter.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DSOP_FILTER_FLAGS
    {
        public uint FlBothModes;
        public uint FlMixedModeOnly;
        public uint FlNativeModeOnly;
        public uint FlDownlevel;
    }

    /// <summary>
    /// An object picked in the directory object picker.
    /// </summary>
    public class DirectoryObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryObject"/> class.
        /// </summary>
        public DirectoryObject(string name, string path, string schemaClassName, string upn)
        {
            Name = name;
            Path = path;
            SchemaClassName = schemaClassName;
            // A WinNT path reads WinNT://DOMAIN/name; without a principal name the account name is
            // DOMAIN\name.
            var parts = (path ?? string.Empty).Replace("WinNT://", string.Empty).Split('/');
            DomainName = !string.IsNullOrEmpty(upn) ? upn : parts.Length >= 2 ? parts[parts.Length - 2] + "\\" + parts[parts.Length - 1] : name;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the ADSI path.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Gets the schema class, for example user, group or computer.
        /// </summary>
        public string SchemaClassName { get; private set; }

        /// <summary>
        /// Gets the account name.
        /// </summary>
        public string DomainName { get; private set; }
    }

    /// <summary>
    /// Shows Windows' directory object picker and returns the picked objects. Windows only.
    /// </summary>
    public class ADObjectPickerDialogController
    {
        private const uint DsopScopeTypeTargetComputer = 0x1;
        private const uint DsopScopeTypeUplevelJoinedDomain = 0x2;
        private const uint DsopScopeTypeDownlevelJoinedDomain = 0x4;
        private const uint DsopScopeTypeEnterpriseDomain = 0x8;
        private const uint DsopScopeTypeGlobalCatalog = 0x10;
        private const uint DsopScopeTypeExternalDomains = 0x20 | 0x40;
        private const uint DsopScopeTypeWorkgroup = 0x80;
        private const uint DsopScopeTypeUserEntered = 0x100 | 0x200;
        private const uint DsopScopeFlagStartingScope = 0x1;
        private const uint DsopFlagMultiselect = 0x1;
        private const uint TymedHGlobal = 1;

        /// <summary>
        /// Gets or sets the kinds of object that can be picked.
        /// </summary>
        public ObjectTypes AllowedObjectTypes { get; set; }

        /// <summary>
        /// Gets or sets the kinds of object shown at first.
        /// </summary>
        public ObjectTypes DefaultObjectTypes { get; set; }

        /// <summary>
        /// Gets or sets the locations that can be searched.
        /// </summary>
        public Locations AllowedLocations { get; set; }

        /// <summary>
        /// Gets or sets the location searched at first.
        /// </summary>
        public Locations DefaultLocations { get; set; }

        /// <summary>
        /// Gets or sets whether several objects can be picked.
        /// </summary>
        public bool MultiSelect { get; set; }

        /// <summary>
        /// Gets the objects picked in the last dialog.
        /// </summary>
        public DirectoryObject[] SelectedObjects { get; private set; }

        /// <summary>
        /// Shows the picker; true when the user picked objects.
        /// </summary>
        public bool RunDialog(IntPtr ownerHandle)
        {
            var picker = (IDsObjectPicker)new DSObjectPicker();
            var scopes = new[]
            {
                Scope(Locations.LocalComputer, DsopScopeTypeTargetComputer),
                Scope(Locations.JoinedDomain, DsopScopeTypeUplevelJoinedDomain | DsopScopeTypeDownlevelJoinedDomain),
                Scope(Locations.EnterpriseDomain, DsopScopeTypeEnterpriseDomain),
                Scope(Locations.GlobalCatalog, DsopScopeTypeGlobalCatalog),
                Scope(Locations.ExternalDomain, DsopScopeTypeExternalDomains),
                Scope(Locations.Workgroup, DsopScopeTypeWorkgroup),
                Scope(Locations.UserEntered, DsopScopeTypeUserEntered)
            };
            var allowed = new List<DSOP_SCOPE_INIT_INFO>();
            foreach (var scope in scopes)
            {
                if (scope.FlType != 0)
                {
                    allowed.Add(scope);
                }
            }

            var size = Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
            var scopeBuffer = Marshal.AllocHGlobal(size * allowed.Count);
            try
            {
                for (var i = 0; i < allowed.Count; i++)
                {
                    Marshal.StructureToPtr(allowed[i], scopeBuffer + (i * size), false);
                }

                var initInfo = new DSOP_INIT_INFO
                {
                    CbSize = (uint)Marshal.SizeOf(typeof(DSOP_INIT_INFO)),
                    CDsScopeInfos = (uint)allowed.Count,
                    ADsScopeInfos = scopeBuffer,
                    FlOptions = MultiSelect ? DsopFlagMultiselect : 0
                };
                Marshal.ThrowExceptionForHR(picker.Initialize(ref initInfo));

                IDataObject dataObject;
                var hr = picker.InvokeDialog(ownerHandle, out dataObject);
                Marshal.ThrowExceptionForHR(hr);
                if (hr != 0 || dataObject == null)
                {
                    return false;
                }

                SelectedObjects = ReadSelection(dataObject);
                return true;
            }
            finally
            {
                Marshal.FreeHGlobal(scopeBuffer);
                Marshal.ReleaseComObject(picker);
            }
        }

        [DllImport("ole32.dll")]
        private static extern void ReleaseStgMedium(ref STGMEDIUM medium);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr handle);

        private static DirectoryObject[] ReadSelection(IDataObject dataObject)
        {
            var format = new FORMATETC
            {
                CfFormat = System.Windows.Forms.DataFormats.GetFormat(CLIPBOARD_FORMAT.CFSTR_DSOP_DS_SELECTION_LIST).Id,
                DwAspect = (uint)DVASPECT.DVASPECT_CONTENT,
                Lindex = -1,
                Tymed = TymedHGlobal
            };
            var medium = new STGMEDIUM();
            Marshal.ThrowExceptionForHR(dataObject.GetData(ref format, ref medium));
            var list = GlobalLock(medium.HGlobal);
            try
            {
                // DS_SELECTION_LIST: the item count, the fetched attribute count, then the items.
                var count = Marshal.ReadInt32(list);
                var first = list + (2 * sizeof(uint));
                var size = Marshal.SizeOf(typeof(DS_SELECTION));
                var objects = new DirectoryObject[count];
                for (var i = 0; i < count; i++)
                {
                    var selection = (DS_SELECTION)Marshal.PtrToStructure(first + (i * size), typeof(DS_SELECTION));
                    objects[i] = new DirectoryObject(selection.PwzName, selection.PwzADsPath, selection.PwzClass, selection.PwzUPN);
                }
                return objects;
            }
            finally
            {
                GlobalUnlock(medium.HGlobal);
                ReleaseStgMedium(ref medium);
            }
        }

        private DSOP_SCOPE_INIT_INFO Scope(Locations location, uint scopeType)
        {
            var scope = new DSOP_SCOPE_INIT_INFO { CbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO)) };
            if ((AllowedLocations & location) == 0)
            {
                return scope;
            }

            scope.FlType = scopeType;
            scope.FlScope = (DefaultLocations & location) != 0 ? DsopScopeFlagStartingScope : 0;
            scope.FlScope |= ((DefaultObjectTypes & ObjectTypes.Users) != 0 ? 0x40u : 0)
                | ((DefaultObjectTypes & (ObjectTypes.Groups | ObjectTypes.BuiltInGroups)) != 0 ? 0x80u : 0)
                | ((DefaultObjectTypes & ObjectTypes.Computers) != 0 ? 0x100u : 0)
                | ((DefaultObjectTypes & ObjectTypes.Contacts) != 0 ? 0x200u : 0);
            scope.FilterFlags = Filter(AllowedObjectTypes);
            return scope;
        }

        private static DSOP_FILTER_FLAGS Filter(ObjectTypes types)
        {
            var filter = new DSOP_FILTER_FLAGS();
            if ((types & ObjectTypes.Users) != 0)
            {
                filter.FlBothModes |= 0x2;
                filter.FlDownlevel |= 0x80000001;
            }
            if ((types & ObjectTypes.Groups) != 0)
            {
                filter.FlBothModes |= 0x10 | 0x20 | 0x40 | 0x80 | 0x100 | 0x200;
                filter.FlDownlevel |= 0x80000002 | 0x80000004;
            }
            if ((types & ObjectTypes.Computers) != 0)
            {
                filter.FlBothModes |= 0x800;
                filter.FlDownlevel |= 0x80000008;
            }
            if ((types & ObjectTypes.Contacts) != 0)
            {
                filter.FlBothModes |= 0x400;
            }
            if ((types & ObjectTypes.BuiltInGroups) != 0)
            {
                filter.FlBothModes |= 0x4;
                filter.FlDownlevel |= 0x80000002;
            }
            if ((types & ObjectTypes.WellKnownPrincipals) != 0)
            {
                filter.FlBothModes |= 0x8;
                filter.FlDownlevel |= 0x80020000;
            }
            return filter;
        }

        /// <summary>
        /// The directory object picker COM class.
        /// </summary>
        [ComImport, Guid("17D6CCD8-3B7B-11D2-B9E0-00C04FD8DBF7")]
        private class DSObjectPicker
        {
        }
    }
}
