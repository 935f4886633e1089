using System;
using System.Security;
using System.Security.Permissions;

namespace IBM.Data.Prireria
{
    #region Class IfxCsmLobPosnInfo
#if EXCLUDE_SECURITY_CRITICAL_DECL
#else
    [SecuritySafeCritical]
#endif
    internal sealed class IfxCsmLobPosnInfo
    {
        UInt32 m_uiNumNonNullLobs = 0;
        const UInt32 IfxUC_CCB_LOBPOSN_BUFFER_CSM = 0x00000001;
        const UInt32 IfxUC_CCB_LOBPOSN_PROCESSED = 0x00000002;
        const UInt32 IfxUC_CCB_LOBPOSN_ZERO_LENGTH = 0x00000004;

        internal unsafe CSM_LOBPOSN *m_pCsmLobPosn = null;

        internal unsafe IfxCsmLobPosnInfo(CSM_LOBPOSN *pCsmLobPosn)
        {
			bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
	        ulong activityId_mn = 0;
			if (bInternalTrace){IfxTrace.PDEntry(0x1AA2029A /*IfxCsmLobPosnInfoTrace*/);}

            CsmLobPosnInfoPtr = pCsmLobPosn;

	        if (bInternalTrace){IfxTrace.PDExit(0x1AA2029A /*IfxCsmLobPosnInfoTrace*/, 0, activityId_mn);}
        }

        internal unsafe CSM_LOBPOSN *CsmLobPosnInfoPtr
        {
            get        
            {
                return m_pCsmLobPosn;
            }
            set
            {
                m_pCsmLobPosn = value;        
            }
        }

        int m_iUsed = 0;

        internal void Reset()
        {
            m_iUsed = 0;
            m_uiNumNonNullLobs = 0;
        }

        internal UInt32 NumLobs
        {
            get
            {
				bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
				ulong activityId_mn = 0;
				if (bInternalTrace){IfxTrace.PDEntry1(0x1AA2029E, 3, 0, m_uiNumNonNullLobs);}
				if (bInternalTrace){IfxTrace.PDExit(0x1AA2029E, 0, activityId_mn);}

                return m_uiNumNonNullLobs;
            }
        }

        internal unsafe void AddXml(int column)
        {
			bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
	        ulong activityId_mn = 0;
			if (bInternalTrace){IfxTrace.PDEntry1(0x1AA2029B /*IfxCsmLobPosnInfoAddXmlTrace*/, 13, 0, column);}

            m_pCsmLobPosn[m_iUsed].iRow = 1;
            m_pCsmLobPosn[m_iUsed].iColumn = (UInt32) (column + 1);
            m_pCsmLobPosn[m_iUsed].bfFlags = IfxUC_CCB_LOBPOSN_BUFFER_CSM;
            m_uiNumNonNullLobs++;
            m_iUsed++;

	        if (bInternalTrace){IfxTrace.PDExit1(0x1AA2029B /*IfxCsmLobPosnInfoAddXmlTrace*/, 0, activityId_mn, 13, 0, m_iUsed);}
        }

        internal unsafe void AddZeroLenXml(int column)
        {
			bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			ulong activityId_mn = 0;
			if (bInternalTrace){IfxTrace.PDEntry1(0x1AA2029C /*IfxCsmLobPosnInfoAddZeroLenXmlTrace*/, 13, 0, column);}

            m_pCsmLobPosn[m_iUsed].iRow = 1;
            m_pCsmLobPosn[m_iUsed].iColumn = (UInt32) (column + 1);
            m_pCsmLobPosn[m_iUsed].bfFlags = IfxUC_CCB_LOBPOSN_BUFFER_CSM | IfxUC_CCB_LOBPOSN_ZERO_LENGTH;                         
            m_uiNumNonNullLobs++;
            m_iUsed++;

	        if (bInternalTrace){IfxTrace.PDExit1(0x1AA2029C /*IfxCsmLobPosnInfoAddZeroLenXmlTrace*/, 0, activityId_mn, 13, 0, m_iUsed);}
        }

        internal unsafe void AddNullXml(int column)
        {
			bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			ulong activityId_mn = 0;
			if (bInternalTrace){IfxTrace.PDEntry1(0x1AA2029D /*IfxCsmLobPosnInfoAddNullXmlTrace*/, 13, 0, column);}

            m_pCsmLobPosn[m_iUsed].iRow = 1;
            m_pCsmLobPosn[m_iUsed].iColumn = (UInt32) (column + 1);
            m_pCsmLobPosn[m_iUsed].bfFlags = 0;
            m_iUsed++;

	        if (bInternalTrace){IfxTrace.PDExit1(0x1AA2029D /*IfxCsmLobPosnInfoAddNullXmlTrace*/, 0, activityId_mn, 13, 0, m_iUsed);}
		}
    }
    #endregion 
}
