/*
 * These are three 48-byte structs with explicit layouts for native code-page data. db2_cs_cdpg
 * holds three int code pages at offsets 0 to 8. db2_mvs_cdpg holds seven ints at offsets 0 to 24.
 * db_cdpg overlays both at offset 0 as a union, so the same native block can be read through
 * either view.
 */
using System.Data.Common;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;

#pragma warning disable 1591, 1570

namespace IBM.Data.DB2
{
  [StructLayout(LayoutKind.Explicit, Size=48)]
  [SecuritySafeCritical]
  public struct db2_cs_cdpg
  {
    // for Code page scheme
    [FieldOffset(0)] public int sbcs;
    [FieldOffset(4)] public int dbcs;
    [FieldOffset(8)] public int comp;
    [FieldOffset(12)] public byte dummy;
  }

  [StructLayout(LayoutKind.Explicit, Size=48)]
  [SecuritySafeCritical]
  public struct db2_mvs_cdpg
  {
    // for EBCDIC MVS scheme
    [FieldOffset(0)] public int ascii_sbcs;
    [FieldOffset(4)] public int ascii_dbcs;
    [FieldOffset(8)] public int ascii_mixed;
    [FieldOffset(12)] public int ebcdic_sbcd;
    [FieldOffset(16)] public int ebcdic_dbcs;
    [FieldOffset(20)] public int ebcdic_mixed;
    [FieldOffset(24)] public int encoding_scheme;
    [FieldOffset(28)] public byte reserved;
  }

  // Union type
  [StructLayout(LayoutKind.Explicit, Size = 48)]
  [SecuritySafeCritical]
  public struct db_cdpg
  {
    /// <summary>
    /// Both members start at offset 0, so writing one changes what the other reads. For example,
    /// cdpg_cs.comp and cdpg_mvs.ascii_mixed share bytes 8 to 11.
    /// </summary>
    [FieldOffset(0)] public db2_cs_cdpg cdpg_cs;
    [FieldOffset(0)] public db2_mvs_cdpg cdpg_mvs;
  }
} //end of namespace IBM.Data.DB2
