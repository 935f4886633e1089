using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Header of the DD extension block that DDHeader.pExtension points to, read with
  /// Marshal.PtrToStructure. Layout (24 bytes on 64-bit, no tail padding):
  /// +0 pDataArea, +8 keyType, +12 describeCP, +16 reserved, +20 the first entry of the int
  /// extDtaOffset array, one entry per DD value. DB2DataDescriptor reads that array from
  /// pExtension + SizeOf(DDExtHeader) - 4, so extDtaOffset must stay the last field. The driver
  /// reports its own size of this header at initialization and a mismatch stops the provider.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  internal sealed class DDExtHeader
  {
    /// <summary>
    /// Base of the per-entry extension data; each entry's offset is relative to it.
    /// </summary>
    internal IntPtr pDataArea;

    /// <summary>
    /// Zero when the described result has no key information; 2 marks a unique key.
    /// </summary>
    internal uint keyType;

    /// <summary>
    /// Code page of the strings in the data area (names, labels, schemas).
    /// </summary>
    internal uint describeCP;

    internal uint reserved;

    /// <summary>
    /// First element of the offsets array; -1 means the entry has no extension data.
    /// </summary>
    internal int extDtaOffset;
  }
}
