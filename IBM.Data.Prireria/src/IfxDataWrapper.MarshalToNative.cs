namespace IBM.Data.Prireria 
{
    using System;

    sealed internal partial class IfxDataWrapper
    {
        /// <summary>
        /// Writes the wrapper's (non-null) value into the native buffer of paramInfo in the layout
        /// of paramInfo.cType, which comes from the column's metadata. The provider types are
        /// passed on whole, so decimals, decimal floats and timestamps keep their full precision;
        /// LOB and XML streams are read in first. The buffer grows as needed: these parameters
        /// are never sent at execution.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal void MarshalToNative(ref IfxParamInfo paramInfo) {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

            // traced as a probe of FillParamInfo, the only caller
            if (bTrace) {
                IfxTrace.PDData2(TraceFillParamInfo, 20u, 13, 0, (int)m_dwType, 13, 0, (int)paramInfo.cType);
            }

            object value;
            switch (m_dwType) {
                case DWTypes.IfxDecimal:
                    value = m_IfxDecimalValue;
                    break;
                case DWTypes.IfxDecimalFloat:
                    value = m_IfxDecimalFloatValue;
                    break;
                case DWTypes.IfxDateTime:
                case DWTypes.IfxDateTimeExt:
                    value = m_IfxDateTimeValue;
                    break;
                case DWTypes.IfxDateTimeOffset:
                    value = m_IfxDateTimeOffsetValue;
                    break;
                case DWTypes.IfxReal370:
                    value = m_IfxReal370Value;
                    break;
                case DWTypes.Bytes:
                case DWTypes.RowId:
                case DWTypes.BinaryStream:
                    value = GetBytesValue();
                    break;
                case DWTypes.XmlBytes:
                case DWTypes.XmlStream:
                    value = IfxXmlValue();
                    break;
                default:
                    value = GetValue();
                    break;
            }

            IfxParameter.MarshalValueToNative(value, ref paramInfo);
        }

        private const uint TraceFillParamInfo = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDataWrapper_FillParamInfo;
    }
}
