/*
 * Holds a byte-buffer pointer with its size and running byte counts, locator position values,
 * code-page and conversion settings, and an XML declaration pointer. A nested split struct is
 * embedded by value. Every field is a primitive, a pointer or that nested struct, so both structs
 * are blittable and can be addressed by pointer.
 */
namespace IBM.Data.DB2
{
  [System.Security.SecuritySafeCritical]
  unsafe internal struct CLI_GETDATAINFO
  {
    internal int fState;
    internal byte* pszBuffer;
    internal long iBufferSize;
    internal long iTotalBytes;
    internal long iTotalBytesOut;
    internal long iBytesProcessed;
    internal long iBytesReturned;
    /// <summary>
    /// Eight separate byte fields form an inline 8-byte area without a managed array, which keeps
    /// the struct blittable; iDanglingBytes follows them.
    /// </summary>
    internal byte szDanglingBytes1;
    internal byte szDanglingBytes2;
    internal byte szDanglingBytes3;
    internal byte szDanglingBytes4;
    internal byte szDanglingBytes5;
    internal byte szDanglingBytes6;
    internal byte szDanglingBytes7;
    internal byte szDanglingBytes8;
    internal short iDanglingBytes;
    internal int iLocatorValue;
    internal int iLocatorLength;
    internal int iLocatorStart;
    internal int iLocatorRange;
    internal short fCTypeLocator;
    internal long iRowGetData;
    internal long iColGetData;
    internal int uiXMLDeclByteLen;
    internal byte* pszXMLDecl;
    internal short fCTypeGetData;
    internal int iSourceCodePage;
    internal int iTargetCodePage;
    internal int cbNullTerminate;
    internal byte fConvFile;
    internal byte fCPConv;
    internal byte fHexConv;
    internal byte fNoTotal;
    internal double dConvFactor;
    /// <summary>
    /// Embedded by value, so its six bytes and two longs count toward this struct's size and field
    /// offsets.
    /// </summary>
    private CLI_GETDATA_NOTOTAL_SPLIT NoTotalDangling;
  }

  [System.Security.SecuritySafeCritical]
  internal struct CLI_GETDATA_NOTOTAL_SPLIT
  {
    internal byte szSplitString1;
    internal byte szSplitString2;
    internal byte szSplitString3;
    internal byte szSplitString4;
    internal byte szSplitString5;
    internal byte szSplitString6;
    private long iSplitStringSize;
    private long iAlreadyWrittenSize;
  }
}
