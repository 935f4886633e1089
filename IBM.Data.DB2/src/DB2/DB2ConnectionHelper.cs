/*
 * Declares status codes and three data shapes used around connection setup. DB2CscConnInfo is a
 * managed summary with plain strings. The pre-connect struct mixes marshaled input strings with
 * raw pointer/length pairs, and the post-connect struct holds only marshaled strings. When passed
 * through the interop marshaler, each LPStr field is copied into its own null-terminated ANSI
 * buffer.
 */
using System;

using System.Data.Common;
using System.Runtime.InteropServices;

using System.Resources;
using System.Transactions;
using System.Transactions.Configuration;
using System.Data.SqlTypes;
using System.EnterpriseServices;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Unspecified is 0, so a default or zeroed status reads as Unspecified rather than Off or
  /// ForeverOff.
  /// </summary>
  internal enum DB2CscStatus
  {
    ForeverOff = -1,
    Unspecified = 0,
    On = 1,
    Off = 2,
  }

  internal struct DB2CscConnInfo
  {
    internal int status;
    internal int token;
    internal string profileName;
    internal string targetDb;
    internal string targetHost;
    internal int targetPort;
    internal string pushDownStr;
    internal string pushDownErrorsStr;
  }

  internal struct DB2CscPreConnDataADONET
  {
    [MarshalAs(UnmanagedType.LPStr)]
    internal string connectionIdetifier;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string dsnName;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string dbName;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string host;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string port;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string dataSourceCSCProperties;
    /// <summary>
    /// The marshaler does not convert these IntPtr/short pairs: pointer and length pass as raw
    /// values, unlike the LPStr fields above. Their names mirror the target fields of
    /// DB2CscConnInfo.
    /// </summary>
    internal IntPtr profileName;
    internal short profileNameLen;
    internal IntPtr targetDb;
    internal short targetDbLen;
    internal IntPtr targetHost;
    internal short targetHostLen;
    internal int targetPort;
    internal IntPtr propPushDownStr;
    internal short propPushDownStrlen;
    internal short throwError;
  }

  internal struct DB2CscPostConnDataADONET
  {
    [MarshalAs(UnmanagedType.LPStr)]
    internal string databaseProductName;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string databaseProductVersion;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string driverName;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string driverVer;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string connectionProperties;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string connectionIdetifier;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string partialRuntimeProperties;
  }
}
