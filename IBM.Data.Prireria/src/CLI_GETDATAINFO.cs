/*
 * Carries the state of a piecewise data read in one plain struct: a raw output buffer with its
 * size and byte counters, locator value, length, start and range, the row and column being read,
 * source and target code pages with conversion switches and a factor, an optional XML declaration
 * pointer, and a nested split-string record. It has no methods; other code fills and reads the
 * fields, and a pointer to it travels in the working-data-set block.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct CLI_GETDATAINFO
  {
    internal int fState;
    internal unsafe byte* pszBuffer;
    internal int iBufferSize;
    internal int iTotalBytes;
    internal int iTotalBytesOut;
    internal int iBytesProcessed;
    internal int iBytesReturned;
    /// <summary>
    /// Leftover bytes sit in eight separate byte fields rather than an array, which keeps the
    /// struct free of managed references so it can be used through a pointer.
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
    internal int iRowGetData;
    internal int iColGetData;
    internal int uiXMLDeclByteLen;
    internal unsafe byte* pszXMLDecl;
    internal short fCTypeGetData;
    internal int iSourceCodePage;
    internal int iTargetCodePage;
    internal int cbNullTerminate;
    internal byte fConvFile;
    internal byte fCPConv;
    internal byte fHexConv;
    internal byte fNoTotal;
    internal double dConvFactor;
    private CLI_GETDATA_NOTOTAL_SPLIT NoTotalDangling;
  }
}
