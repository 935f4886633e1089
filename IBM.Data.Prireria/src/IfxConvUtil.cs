using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;

namespace IBM.Data.Prireria
{
    internal class IfxConvUtil
    {
        internal const uint SQL_CP_UTF16BE = 1200;
        internal const uint SQL_CP_13488 = 13488;
        internal const uint SQL_CP_UTF16LE = 1202;
        internal const uint SQL_CP_1208 = 1208;
        private const uint SQLO_CDRA = 0;

#if EXCLUDE_SECURITY_CRITICAL_DECL
#else
        [SecuritySafeCritical]
#endif
        internal static unsafe void CopyAndSwap2(byte *pSource, int iSourceLen, byte *pTarget)
        {
            for(int i=0; i < iSourceLen; i += 2)
            {
                pTarget[i] = pSource[i+1];
                pTarget[i+1] = pSource[i];
            }
        }

#if EXCLUDE_SECURITY_CRITICAL_DECL
#else
        [SecuritySafeCritical]
#endif
        internal static unsafe int ConvertCp(
                byte *pSource,
                byte *pTarget,
                int iSourceBytes,
                int iTargetSize,
                int *piSourceBytesProcessed,
                int *piTargetBytesReturned,
                uint uiSourceCodePage,
                uint uiTargetCodePage,
                Sqlocvcbx *pConvCB)
        {
            Int32 iSqlError = 0; // SQL_SUCCESS

            //
            // UTF-16 big endian to UTF-16 little endian is done by swapping the bytes here.
            //
            if((uiSourceCodePage == IfxConvUtil.SQL_CP_UTF16BE || uiSourceCodePage == IfxConvUtil.SQL_CP_13488) && uiTargetCodePage == IfxConvUtil.SQL_CP_UTF16LE)
            {
                if((iSourceBytes & 0x01) != 0x01 && pConvCB->dng_str_len == 0)
                {
                    if(iSourceBytes > iTargetSize)
                    {
                        if((iTargetSize & 0x01) == 0x01)
                        {
                            iSourceBytes = iTargetSize - 1;
                        }
                        else
                        {
                            iSourceBytes = iTargetSize;
                        }
                        iSqlError = -2029059908;
                    }

                    IfxConvUtil.CopyAndSwap2(pSource, iSourceBytes, pTarget);

                    *piSourceBytesProcessed = iSourceBytes;
                    *piTargetBytesReturned = iSourceBytes;
                }
                else
                {
                    int iSrcLen;
                    int iSourceBytesOrg = iSourceBytes;
                    int iTargetSizeOrg = iTargetSize;

                    *piSourceBytesProcessed = *piTargetBytesReturned = 0;

                    //
                    // Pick up the extra leading character?
                    //
                    if(pConvCB->dng_str_len > 0 && iTargetSize > 1)
                    {
                        *((byte *)(pTarget + 1)) = pConvCB->dng_str0;
                        pConvCB->dng_str_len = 0;
                        *pTarget = *pSource;
                        pTarget += 2;
                        pSource++;
                        iTargetSize -= 2;
                        iSourceBytes--;
                        *piTargetBytesReturned += 2;
                        *piSourceBytesProcessed += 1;
                    }

                    //
					// do the copy and swap now.
					//
					iSrcLen = iSourceBytes;
					if(iSrcLen > iTargetSize)
					{
						iSrcLen = iTargetSize;
						iSqlError = -2029059908;
					}
					if ((iSrcLen & 0x01) == 0x01)
						iSrcLen--;

                    IfxConvUtil.CopyAndSwap2(pSource, iSrcLen, pTarget);

                    //
                    // Should we save the last character?
                    //
                    if(iSrcLen == iSourceBytes || iSqlError != 0)
                    {
                        if(iSqlError == -2029059908)
                            *piSourceBytesProcessed += iSrcLen;
                        else
                            *piSourceBytesProcessed += iSourceBytes;
                    }
                    else
                    {
                        pConvCB->dng_str0 = pSource[iSourceBytes - 1];
                        pConvCB->dng_str_len = 1;
                        *piSourceBytesProcessed += iSourceBytes;
                    }

                    *piTargetBytesReturned += iSrcLen;
                 }

                return iSqlError;
            }

            else
            {
                // Use sqlocpcv function instead
                uint length;
                byte *pInPt = pSource;
                pConvCB->data_out = pTarget;
                pConvCB->out_len = (uint) iTargetSize;

                iSqlError = UnsafeNativeMethods.IfxSys.sqlocpcv(
                        &pInPt,
                        (uint) iSourceBytes,
                        uiSourceCodePage,
                        uiTargetCodePage,
                        SQLO_CDRA,
                        pConvCB,
                        &length);

                if(iSqlError == 0 || iSqlError == -2029059904 || iSqlError == -2029059894)
                {
                    *piSourceBytesProcessed = iSourceBytes;
                }
                else
                {
                    *piSourceBytesProcessed = (int)(pInPt - pSource);
                }

                *piTargetBytesReturned = (int)(pConvCB->data_out - pTarget);

                return iSqlError;                
            }
        }
    
    }
}
