/*
 * Describes client information as seven length/pointer pairs plus a bitMask. A matching enum gives
 * one distinct bit per pair, in the same order as the pairs.
 */
using System;
using System.Runtime.Versioning;

namespace IBM.Data.DB2
{
  [System.Security.SecuritySafeCritical]
  internal struct DB2NmpSetiInfo
  {
    internal int bitMask;
    internal int ClientUserLen;
    internal IntPtr ClientUser;
    internal int WkstnNameLen;
    internal IntPtr WkstnName;
    internal int AccStrLen;
    internal IntPtr AccStr;
    internal int ApplNameLen;
    internal IntPtr ApplName;
    internal int PrgNameLen;
    internal IntPtr PrgName;
    internal int PrgIdLen;
    internal IntPtr PrgId;
    internal int ClientCorrelationTokenLen;
    internal IntPtr ClientCorrelationToken;
  }

  /// <summary>
  /// Not marked [Flags], yet each setting is a distinct bit, so settings still combine by OR; e.g.
  /// CLIENTUSER|APPLNAME = 9.
  /// </summary>
  internal enum DB2NmpSetiInfoSettings
  {
    NO_SETIINFO = 0,
    CLIENTUSER = 1,
    WRKSTNNAME = 2,
    ACCTSTR = 4,
    APPLNAME = 8,
    PRGNAME = 16,
    PRGID = 32,
    CLIENT_CORR_TOKEN = 64,
  }
}
