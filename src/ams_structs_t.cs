/*
 * Declares value types that map fixed native memory layouts for marshalling, alongside plain
 * managed structs with no layout attributes. Layout-bearing structs use sequential order with
 * explicit packing and fixed-size strings and arrays, so each field lands at a fixed byte offset.
 * Each of the three structs that declares an explicit Size matches the sum of its fields. Nested
 * structs are embedded by value, so their sizes feed the outer totals: the route head inside the
 * system entry, the address strings inside the adapter info, and SYSTEMTIME inside the time-zone
 * info.
 */
using System;
using System.Runtime.InteropServices;

namespace AccessFiles.Ams
{
    /// <summary>
    /// Size 148 equals the field total: 32 + 24 + 80 bytes of fixed strings plus three 4-byte ints.
    /// A string longer than its buffer is cut off when marshalled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 148)]
    public struct ST_AmsRouteEntry
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string sNetID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string sAddress;

        [MarshalAs(UnmanagedType.I4)]
        public int eTransport;

        [MarshalAs(UnmanagedType.I4)]
        public int tTimeout;

        [MarshalAs(UnmanagedType.I4)]
        public int dwFlags;
    }

    /// <summary>
    /// This struct has no StructLayout attribute, so the default sequential layout applies. Its
    /// fields add up to 44 bytes: 6 + 2 + 4 + 4 + 16 + 4 + 4 + 4.
    /// </summary>
    public struct ST_AmsRouteEntryHead
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] netId;

        [MarshalAs(UnmanagedType.I2)]
        public short nTransType;

        [MarshalAs(UnmanagedType.I4)]
        public int dwFlags;

        [MarshalAs(UnmanagedType.I4)]
        public uint nTimeout;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] reserved;

        [MarshalAs(UnmanagedType.I4)]
        public uint cbAddress;

        [MarshalAs(UnmanagedType.I4)]
        public uint cbName;

        [MarshalAs(UnmanagedType.I4)]
        public uint cbAddNetIds;
    }

    /// <summary>
    /// Size 2092 is the 44-byte head plus the 2048-byte data array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 2092)]
    public struct ST_AmsRouteSystemEntry
    {
        /// <summary>
        /// The head is private, so code outside this struct cannot read or set it directly; only
        /// arrData is exposed.
        /// </summary>
        private ST_AmsRouteEntryHead head;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
        public byte[] arrData;
    }

    /// <summary>
    /// Carries no layout attributes, and each attribute is an independent bool.
    /// </summary>
    public struct ST_FileAttributes
    {
        public bool bReadOnly;
        public bool bHidden;
        public bool bSystem;
        public bool bDirectory;
        public bool bArchive;
        public bool bDevice;
        public bool bNormal;
        public bool bTemporary;
        public bool bSparseFile;
        public bool bReparsePoint;
        public bool bCompressed;
        public bool bOffline;
        public bool bNotContentIndexed;
        public bool bEncrypted;
    }

    /// <summary>
    /// With Pack 4 and the default one-byte ANSI characters, the three times sit at offsets 8, 16
    /// and 24, and sFileName sits at 48. nReserved2 sits at 304 and sAlternateFileName at 308.
    /// nReserved3 follows one padding byte at 322, for 324 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct ST_FileSystemEntry
    {
        public ushort hFile;
        public ushort reserved;
        public int dwFileAttributes;
        public long creationTime;
        public long lastAccessTime;
        public long lastWriteTime;
        public uint nFileSizeHigh;
        public uint nFileSizeLow;
        public uint nReserved0;
        public uint nReserved1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string sFileName;
        public uint nReserved2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
        public string sAlternateFileName;
        public ushort nReserved3;
    }

    /// <summary>
    /// Unlike ST_FileSystemEntry, this struct stores the times as DateTime, the size as one long
    /// and the attributes as the bool struct.
    /// </summary>
    public struct ST_FindFileEntry
    {
        public string sFileName;
        public string sAlternateFileName;
        public ST_FileAttributes fileAttributes;
        public long fileSize;
        public DateTime creationTime;
        public DateTime lastAccessTime;
        public DateTime lastWriteTime;
    }

    /// <summary>
    /// Occupies 12 bytes with no padding: a 4-byte length followed by 8 fixed bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ST_IPAdapterHwAddr
    {
        public int length;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] b;
    }

    /// <summary>
    /// The bools are marshalled as I1, one byte each, and Pack 1 leaves no padding. As a result the
    /// following fields sit at odd offsets; for example, sAdapterName begins at offset 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ST_IPAdapterInfo
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool bDefault;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string sAdapterName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
        public string sDescription;

        public ST_IPAdapterHwAddr physAddr;

        [MarshalAs(UnmanagedType.I4)]
        public int dwIndex;

        /// <summary>
        /// The enum is written as a 4-byte int.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public E_MIB_IF_Type eType;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string sIpAddr;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string sSubNet;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string sDefGateway;

        [MarshalAs(UnmanagedType.I1)]
        public bool bDhcpEnabled;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string sDhcpSrv;

        [MarshalAs(UnmanagedType.I1)]
        public bool bHaveWins;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string sPrimWinsSrv;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string sSecWinsSrv;

        [MarshalAs(UnmanagedType.I4)]
        public int tLeaseObt;

        [MarshalAs(UnmanagedType.I4)]
        public int tLeaseExp;
    }

    /// <summary>
    /// Size 640 is the exact sum. The fields up to pCurrIpAddr take 428 bytes, the five embedded
    /// 40-byte ST_IP_ADDR_STRING records take 200, and three 4-byte ints take the last 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 640)]
    public struct ST_IP_ADAPTER_INFO
    {
        /// <summary>
        /// The pointer-named fields here are held as 4-byte ints, and the 640 total depends on that
        /// width.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int pNext;

        [MarshalAs(UnmanagedType.I4)]
        public int dwComboIndex;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string sAdapterName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
        public string sDescription;

        [MarshalAs(UnmanagedType.I4)]
        public int uiAddrLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] arrAddr;

        [MarshalAs(UnmanagedType.I4)]
        public int dwIndex;

        [MarshalAs(UnmanagedType.I4)]
        public int uiType;

        [MarshalAs(UnmanagedType.I4)]
        public int uiDhcpEnabled;

        [MarshalAs(UnmanagedType.I4)]
        public int pCurrIpAddr;

        /// <summary>
        /// Each address record is embedded by value, adding 40 bytes inline rather than a
        /// reference.
        /// </summary>
        public ST_IP_ADDR_STRING stIpAddrList;

        public ST_IP_ADDR_STRING stGatewayList;

        public ST_IP_ADDR_STRING stDhcpServer;

        [MarshalAs(UnmanagedType.I4)]
        public int iHaveWins;

        public ST_IP_ADDR_STRING stPrimWinsSrv;

        public ST_IP_ADDR_STRING stSecWinsSrv;

        [MarshalAs(UnmanagedType.I4)]
        public int tLeaseObt;

        [MarshalAs(UnmanagedType.I4)]
        public int tLeaseExp;
    }

    /// <summary>
    /// Packed to 40 bytes: a 4-byte pNext, two 16-byte ANSI buffers and a 4-byte context. A 16-byte
    /// buffer holds at most 15 characters plus the terminator.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ST_IP_ADDR_STRING
    {
        [MarshalAs(UnmanagedType.I4)]
        public int pNext;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string sIpAddr;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string sIpMask;

        [MarshalAs(UnmanagedType.I4)]
        public int dwContext;
    }

    /// <summary>
    /// A plain managed string holder with no marshalling attributes.
    /// </summary>
    public struct ST_RouteEntry
    {
        public string sHostName;
        public string sNetID;
        public string sIP;
    }

    public struct ST_TargetInfo
    {
        public string Version;
        public string Revision;
        public string Build;
        public string NetID;
        public string OsName;
        public string OsVersion;
    }

    /// <summary>
    /// With Pack 1 and a 16-byte SYSTEMTIME, the struct takes 4 + 32 + 16 + 4 + 32 + 16 + 4 = 108
    /// bytes. Each name is 32 one-byte characters under the default ANSI marshalling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ST_TimeZoneInformation
    {
        public int bias;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string standardName;

        public SYSTEMTIME standardDate;

        public int standardBias;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string daylightName;

        public SYSTEMTIME daylightDate;

        public int daylightBias;
    }

    /// <summary>
    /// Eight ushorts in declared order take 16 bytes; there is no padding, since every field is 2
    /// bytes wide.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SYSTEMTIME
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }
}
