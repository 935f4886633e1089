using System.Security;
using System.Security.Permissions;

namespace IBM.Data.Prireria
{
#if EXCLUDE_SECURITY_CRITICAL_DECL
#else
    [SecuritySafeCritical]
#endif
    internal struct Sqlocvcbx
    {
        internal byte dng_str0;
        internal byte dng_str1;
        internal byte dng_str2;
        internal byte dng_str3;
        internal byte dng_str4;
        internal byte dng_str5;
        internal byte dng_str6;
        internal byte dng_str7;
        internal unsafe byte *data_out;
        internal uint out_len;
        internal ushort dng_str_len;
        internal ushort out_len_needed;
        internal byte bEBCDICisDBCS;
        internal byte bOutputIncludeBOM;
        internal byte bNoMoreInput;
        internal byte bPreserveSurrogate;
        internal byte bTraceData;
        internal byte bConvertLastChar;
        internal short sInputEndian;
        internal ulong flags;

       	internal static unsafe void Initialize(Sqlocvcbx *pConvCB)
        {
            pConvCB->bEBCDICisDBCS = 0;
            pConvCB->dng_str_len = 0;
            pConvCB->bOutputIncludeBOM = 0;
            pConvCB->bNoMoreInput = 1;
            pConvCB->bPreserveSurrogate = 1;
            pConvCB->bTraceData = 1;
            pConvCB->bConvertLastChar = 0;
            pConvCB->sInputEndian = -1;
            pConvCB->flags = 1;
        }
    };
    
}
