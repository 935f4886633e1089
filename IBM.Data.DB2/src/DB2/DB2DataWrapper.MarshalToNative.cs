namespace IBM.Data.DB2
{
  using System;

  internal sealed partial class DB2DataWrapper
  {
    /// <summary>
    /// Writes the wrapper's (non-null) value into the native buffer of paramInfo in the layout
    /// of paramInfo.cType, which comes from the column's metadata. The provider types are
    /// passed on whole, so decimals, decimal floats and timestamps keep their full precision;
    /// LOB and XML streams are read in first. The buffer grows as needed: these parameters
    /// are never sent at execution.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal void MarshalToNative(ref DB2ParamInfo paramInfo)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();

      // traced as a probe of FillParamInfo, the only caller
      if (traceOn)
        DB2Trace.PDData2(TraceFillParamInfo, 20u, 13u, 0, (int)m_dwType, 13u, 0, (int)paramInfo.cType);

      object value;
      switch (m_dwType)
      {
        case DWTypes.DB2Decimal:
          value = m_DB2DecimalValue;
          break;
        case DWTypes.DB2DecimalFloat:
          value = m_DB2DecimalFloatValue;
          break;
        case DWTypes.DB2TimeStamp:
        case DWTypes.DB2TimeStampExt:
          value = m_DB2TimeStampValue;
          break;
        case DWTypes.DB2TimeStampOffset:
          value = m_DB2TimeStampOffsetValue;
          break;
        case DWTypes.DB2Real370:
          value = m_DB2Real370Value;
          break;
        case DWTypes.Bytes:
        case DWTypes.RowId:
        case DWTypes.BinaryStream:
          value = GetBytesValue();
          break;
        case DWTypes.XmlBytes:
        case DWTypes.XmlStream:
          value = DB2XmlValue();
          break;
        default:
          value = GetValue();
          break;
      }

      DB2Parameter.MarshalValueToNative(value, ref paramInfo);
    }

    private const uint TraceFillParamInfo = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataWrapper_FillParamInfo;
  }
}
