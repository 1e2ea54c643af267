using System.Runtime.InteropServices;

namespace CubicOrange.Windows.Forms.ActiveDirectory
{
    /// <summary>
    /// Values match the native DVASPECT constants, so they must not be renumbered.
    /// </summary>
    internal enum DVASPECT
    {
        DVASPECT_CONTENT = 1, 
        DVASPECT_THUMBNAIL = 2, 
        DVASPECT_ICON = 4, 
        DVASPECT_DOCPRINT = 8
    }

    /// <summary>
    /// Unmanged comm structure. See, http://msdn2.microsoft.com/en-us/library/ms221276.aspx
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct STGMEDIUM
    {
        public uint Tymed;
        public System.IntPtr HGlobal;
        public object PUnkForRelease;
    }

    /// <summary>
    /// Unmanged comm structure. See, http://msdn2.microsoft.com/en-us/library/ms221276.aspx
    /// </summary>
    internal struct FORMATETC
    {
	    public int		CfFormat;
	    public System.IntPtr	Ptd;
	    public uint		DwAspect;
	    public int		Lindex;
	    public uint		Tymed;
    }    

    /// <summary>
    /// From the System.System.Runtime.Com.IDataObject.idl file.
    /// </summary>
    [ComImport,
    InterfaceType( ComInterfaceType.InterfaceIsIUnknown ),
    Guid( "0000010e-0000-0000-C000-000000000046" )]
    internal interface IDataObject
    {
        /// <summary>
        /// Update to match IDataObject.idl raw method.
        /// </summary>
        /// <param name="pFormatEtc"></param>
        /// <returns></returns>
        [PreserveSig]
        int GetData( ref FORMATETC pFormatEtc, ref STGMEDIUM b );

        /// <summary>
        /// Update to match IDataObject.idl raw method.
        /// </summary>
        /// <param name="pFormatEtc"></param>
        /// <param name="b"></param>
        void GetDataHere( ref FORMATETC pFormatEtc, ref STGMEDIUM b );

        /// <summary>
        /// Update to match IDataObject.idl raw method.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [PreserveSig]
        int QueryGetData( System.IntPtr a );

        /// <summary>
        /// Update to match IDataObject.idl raw method.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        [PreserveSig]
        int GetCanonicalFormatEtc( System.IntPtr a, System.IntPtr b );

        /// <summary>
        /// Update to match IDataObject.idl raw method.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        [PreserveSig]
        int SetData( System.IntPtr a, System.IntPtr b, int c );

        /// <summary>
        /// Update to match IDataObject.idl raw method.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        [PreserveSig]
        int EnumFormatEtc( uint a, System.IntPtr b );

        /// <summary>
        /// Update to match IDataObject.idl raw method.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        [PreserveSig]
        int DAdvise( System.IntPtr a, uint b, System.IntPtr c, ref uint d );

        /// <summary>
        /// Update to match IDataObject.idl raw method.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [PreserveSig]
        int DUnadvise( uint a );

        /// <summary>
        /// Update to match IDataObject.idl raw method.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [PreserveSig]
        int EnumDAdvise( System.IntPtr a );
    }
 
    /// <summary>
    /// Corresponds to the DSOP_SCOPE_INIT_INFO structure. See, http://msdn2.microsoft.com/en-us/library/ms680747.aspx
    /// </summary>
    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct DSOP_SCOPE_INIT_INFO
    {
        /// <summary>
        /// Size in bytes of the current instance. Used for versioning the structure.
        /// </summary>
        public uint CbSize;

        /// <summary>
        /// Specifies the scope type. This member is a combination of one or more of 
        /// the following Microsoft® Win32® constants – see http://msdn2.microsoft.com/en-us/library/ms680747.aspx
        /// </summary>
        public uint FlType;

        /// <summary>
        /// Specifies the scope location. This member is a combination of zero 
        /// or more of the following bits – see http://msdn2.microsoft.com/en-us/library/ms680747.aspx
        /// </summary>
        public uint FlScope;

        /// <summary>
        /// Defines a structure that contains flags used when filtering objects 
        /// in query results that span multiple domains. These bits are valid if the 
        /// corresponding scope is set, in DSOP_SCOPE_INIT_INFO.flScope,
        /// for all domains. – see http://msdn2.microsoft.com/en-us/library/ms680747.aspx
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public DSOP_FILTER_FLAGS FilterFlags;

        /// <summary>
        /// Pointer to a constant, null-terminated Unicode-format string, containing 
        /// the name of the domain controller the client will use to access the scope.
        /// You can set this parameter to NULL for the local computer - 
        /// see info in http://msdn2.microsoft.com/en-us/library/ms680747.aspx
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string PwzDcName;

        /// <summary>
        /// Pointer to a constant, null-terminated Unicode-format string containing 
        /// the ADSI path to an object in a domain to be searched. To search an entire domain, 
        /// specify the ADSI pointer to the root of the domain you want. 
        /// To search a global catalog, use the scope paths given. 
        /// You can search a specified location only if the DSOP_SCOPE_FLAG_STARTING_SCOPE bit is set.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string PwzADsPath;

        /// <summary>
        /// Result of processing the structure. This member receives an HRESULT indicating 
        /// whether the structure was processed successfully and the type of error 
        /// if the procedure was not successful.
        /// </summary>
        public uint Hr;
    }

    /// <summary>
    /// Corresponds to the DS_SELECTION structure. See, http://msdn2.microsoft.com/en-us/library/ms687257(VS.85).aspx
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct DS_SELECTION
    {
        /// <summary>
        /// A Unicode-format string that receives the directory object's name.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string PwzName;

        /// <summary>
        /// A Unicode-format string that receives the ADSI path for binding to the object.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string PwzADsPath;

        /// <summary>
        /// A Unicode-format string that receives the object's schema class name.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string PwzClass;

        /// <summary>
        /// A Unicode-format string that receives the object's user principal name, or UPN. 
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string PwzUPN;

        /// <summary>
        /// Pointer to a DS_SELECTION_ATTR structure. See http://msdn2.microsoft.com/en-us/library/ms687255(VS.85).aspx
        /// </summary>
        public System.IntPtr PvarFetchedAttributes;

        /// <summary>
        /// Flag that indicates the scope from which the object was selected. Also see DS_SCOPE_TYPE_INIT_INFO.FlScope.
        /// See, http://msdn2.microsoft.com/en-us/library/ms687214(VS.85).aspx for list of values.
        /// </summary>
        public uint FlScopeType;
     }

    /// <summary>
    /// From the ActiveDS.idl file.
    /// </summary>
    [ComImport, InterfaceType( ComInterfaceType.InterfaceIsIUnknown ),
    Guid( "0C87E64E-3B7A-11D2-B9E0-00C04FD8DBF7" )]
    internal interface IDsObjectPicker
    {
        /// <summary>
        /// Update to match ActiveDS.idl raw method.
        /// </summary>
        /// <param name="pInitInfo"></param>
        /// <returns></returns>
        [PreserveSig]
        int Initialize( ref DSOP_INIT_INFO pInitInfo );

        /// <summary>
        /// Update to match ActiveDS.idl raw method.
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="lpDataObject"></param>
        /// <returns></returns>
        [PreserveSig]
        int InvokeDialog( System.IntPtr hwnd, out IDataObject lpDataObject );
    }

    /// <summary>
    /// Enumerations used for LDAP locations used when looking up AD objects.
    /// See, http://msdn2.microsoft.com/en-us/library/ms680747.aspx
    /// </summary>
    [System.Flags]
    public enum Locations : int
    {
        /// <summary>
        /// Not Used
        /// </summary>
        None                = 0,
        LocalComputer     = 0x1,
        JoinedDomain      = 0x2,
        EnterpriseDomain  = 0x4,
        GlobalCatalog     = 0x8,
        ExternalDomain    = 0x10,
        Workgroup        = 0x20,
        UserEntered      = 0x40,
        All                = LocalComputer | JoinedDomain |  
                                   EnterpriseDomain | GlobalCatalog |  
                                   ExternalDomain | Workgroup | UserEntered
    }

    /// <summary>
    /// Enumerations used for object types (window users, groups etc) when looking up AD objects.
    /// </summary>
    [System.Flags]
    public enum ObjectTypes : int
    {
        /// <summary>
        /// Not Used
        /// </summary>
        None                       = 0,
        Users                      = 0x1,
        Groups                     = 0x2,
        Computers                  = 0x4,
        Contacts                   = 0x8,
        BuiltInGroups              = 0x10,
        WellKnownPrincipals        = 0x20,
        All                        = Users | Groups | Computers | Contacts | BuiltInGroups | 
                                     WellKnownPrincipals
    }    
}
