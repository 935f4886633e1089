namespace IBM.Data.DB2
{
  using System;
  using System.Data;
  using IBM.Data.DB2Types;
  using System.Text;

#if !WINDOWS_CE
  using System.Transactions;
#else
  using System.Data.Common;
#endif
  internal sealed partial class DB2DataWrapper
  {
    internal DB2DataWrapper(DB2DataWrapperCollection parent, int iCol)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong outTrace = 0;

      if (traceOn)
        DB2Trace.PDEntry1(446824674u, 13u, 0, iCol);

      m_parent = parent;
      m_iCol = iCol;
      m_connection = m_parent.m_typeConn;

      if (traceOn)
        DB2Trace.PDExit(446824674u, 0, outTrace);
    }

    private DB2DataWrapperCollection m_parent;
    private DB2DataWrapper m_originalValue;
    private short m_Int16Value;
    private int m_Int32Value;
    private long m_Int64Value;
    private float m_SingleValue;
    private double m_DoubleValue;
    private TimeSpan m_TimeSpanValue;
    private int m_XmlStreamLength;
    private DB2Decimal m_DB2DecimalValue;
    private DB2DecimalFloat m_DB2DecimalFloatValue;
    private DB2TimeStamp m_DB2TimeStampValue;
    private DB2TimeStampOffset m_DB2TimeStampOffsetValue;
    private DB2Real370 m_DB2Real370Value;
    private IBM.Data.DB2Types.DB2Clob m_DB2Clob = null;
    private IBM.Data.DB2Types.DB2Blob m_DB2Blob = null;
    private IBM.Data.DB2Types.DB2Xml m_DB2Xml = null;
    private DB2Connection m_connection = null;
    private bool m_bDBNull;
    private bool m_bDefault;
    private bool m_bDirty;
    private bool m_bKeepOriginal;
    private DWTypes m_dwType;
    internal int m_iCol;
    internal short m_testFlag = 0;

    internal bool IsSetAsDefault()
    {
      return m_bDefault;
    }

    internal void SetDefault()
    {
      if (!m_bDefault)
      {
        m_bDefault = true;
        m_bDirty = true;
        m_bDBNull = true;
      }
    }

    internal void DisposeLob()
    {
      m_DB2Clob = null;
      m_DB2Blob = null;
      m_DB2Xml = null;
    }

    internal bool CacheData
    {
      get
      {
        return m_parent.CacheData;
      }
    }

    internal DB2Command Command
    {
      get
      {
        return m_parent.Command;
      }
    }

    internal bool IsStream
    {
      get
      {
        return ((m_dwType == DWTypes.CharacterStream) ||
                (m_dwType == DWTypes.BinaryStream) ||
                (m_dwType == DWTypes.XmlStream));
      }
    }

    internal void MaterializeStream()
    {
      if (!m_bDBNull && (IsStream))
      {
        object obj = this.GetDB2Value();
      }
    }

    internal bool KeepOriginal
    {
      get
      {
        return m_bKeepOriginal;
      }
      set
      {
        m_bKeepOriginal = value;
      }
    }

    internal DB2DataWrapper OriginalValue
    {
      get
      {
        return m_originalValue;
      }
    }

    internal bool DBNull
    {
      get
      {
        return m_bDBNull;
      }
      set
      {
        m_bDBNull = value;

        // Every time someone sets this to false, m_bDefault should also be 
        // set to false b/c Param is no more set to default value, there is 
        // a customer value overwritten anyway. While if Param is already 
        // set to default value , m_bDefault should always be false.
        m_bDefault = false;

        m_bDirty = true;
      }
    }

    internal bool DBNullValue
    {
      set
      {
        m_bDBNull = value;
      }
    }

    internal bool Dirty
    {
      get
      {
        return m_bDirty;
      }
      set
      {
        m_bDirty = value;
      }
    }

    internal bool IsXml
    {
      get
      {
        if ((m_dwType == DWTypes.XmlStream) || (m_dwType == DWTypes.XmlBytes))
          return true;
        else
          return false;
      }
    }

    internal Int16 Int16Value
    {
      get
      {
        if ((m_dwType != DWTypes.Int16) || m_bDBNull)
          throw ADP.InvalidCast();

        return m_Int16Value;
      }
      set
      {
        this.m_dwType = DWTypes.Int16;
        m_Int16Value = value;
        m_bDBNull = false;
      }
    }

    internal Int32 Int32Value
    {
      get
      {
        if ((m_dwType != DWTypes.Int32) || m_bDBNull)
          throw ADP.InvalidCast();

        return m_Int32Value;
      }
      set
      {
        this.m_dwType = DWTypes.Int32;
        m_Int32Value = value;
        m_bDBNull = false;
      }
    }

    internal Int64 Int64Value
    {
      get
      {
        if ((m_dwType != DWTypes.Int64) || m_bDBNull)
          throw ADP.InvalidCast();

        return m_Int64Value;
      }
      set
      {
        this.m_dwType = DWTypes.Int64;
        m_Int64Value = value;
        m_bDBNull = false;
      }
    }

    internal Single SingleValue
    {
      get
      {
        if ((m_dwType != DWTypes.Single) || m_bDBNull)
          throw ADP.InvalidCast();

        if (m_dwType == DWTypes.Single)
          return m_SingleValue;
        else
          return (Single)(double)m_DB2Real370Value;
      }
      set
      {
        this.m_dwType = DWTypes.Single;
        m_SingleValue = value;
        m_bDBNull = false;
      }
    }

    internal double DoubleValue
    {
      get
      {
        if (((m_dwType != DWTypes.Double) && (m_dwType != DWTypes.DB2Real370) && (m_dwType != DWTypes.DB2DecimalFloat)) || m_bDBNull)
          throw ADP.InvalidCast();

        if (m_dwType == DWTypes.Double)
          return m_DoubleValue;
        else if (m_dwType == DWTypes.DB2Real370)
          return m_DB2Real370Value.Value;
        else
          return (Double)(double)m_DB2DecimalFloatValue;
      }
      set
      {
        if (m_dwType == DWTypes.DB2Real370)
        {
          this.DB2Real370Value = (DB2Real370)((Double)value);
          return;
        }
        this.m_dwType = DWTypes.Double;

        m_DoubleValue = value;
        m_bDBNull = false;
      }
    }

    internal DB2Real370 DB2Real370Value
    {
      get
      {
        if ((m_dwType != DWTypes.DB2Real370) || m_bDBNull)
          throw ADP.InvalidCast();

        return m_DB2Real370Value;
      }
      set
      {
        this.m_dwType = DWTypes.DB2Real370;
        m_DB2Real370Value = value;
        m_bDBNull = false;
      }
    }

    internal DateTime DateTimeValue
    {
      get
      {
        if (((this.m_dwType != DWTypes.DateTime) && (this.m_dwType != DWTypes.DB2TimeStamp) && (this.m_dwType != DWTypes.DB2TimeStampExt) && (this.m_dwType != DWTypes.TimeSpan)) || this.m_bDBNull)
          throw ADP.InvalidCast();

        if (this.m_dwType == DWTypes.TimeSpan)
          this.m_DB2TimeStampValue = new DB2TimeStamp(1200, 1, 1, this.m_TimeSpanValue.Hours, this.m_TimeSpanValue.Minutes, this.m_TimeSpanValue.Seconds, 0);
        return (DateTime)this.m_DB2TimeStampValue;
      }
    }

    internal DateTimeOffset DateTimeOffsetValue
    {
      get
      {
        if (((this.m_dwType != DWTypes.DateTimeOffset) && (this.m_dwType != DWTypes.DB2TimeStampOffset)) || this.m_bDBNull)
          throw ADP.InvalidCast();

        return (DateTimeOffset)this.m_DB2TimeStampOffsetValue;
      }
    }

    internal TimeSpan TimeSpanValue
    {
      get
      {
        if ((m_dwType != DWTypes.TimeSpan) || m_bDBNull)
          throw ADP.InvalidCast();

        return m_TimeSpanValue;
      }
      set
      {
        this.m_dwType = DWTypes.TimeSpan;
        m_TimeSpanValue = value;
        m_bDBNull = false;
      }
    }

    internal String GetStringValue(String calledFrom)
    {
      string retVal = null;
      if (!m_bDBNull)
      {
        if (m_dwType == DWTypes.String)
          retVal = m_DB2Clob.Value;
        else if (m_dwType == DWTypes.CharacterStream)
          retVal = DB2ClobValue().Value;
        else if (m_dwType == DWTypes.Int16)
          retVal = m_Int16Value.ToString();
        else if (m_dwType == DWTypes.Int32)
          retVal = m_Int32Value.ToString();
        else if (m_dwType == DWTypes.Int64)
          retVal = m_Int64Value.ToString();
        else if (m_dwType == DWTypes.Single)
          retVal = m_SingleValue.ToString();
        else if (m_dwType == DWTypes.Double)
          retVal = m_DoubleValue.ToString();
        else if (m_dwType == DWTypes.DateTime)
        {
          // call from GetDB2String requires DB2DateTime while other calls requires DateTime						
          if (this.Command.Connection.eServerType == DB2ServerTypes.DB2_IDS)
          {
            if (calledFrom == "GetDB2String")
              retVal = ((DB2DateTime)m_DB2TimeStampValue).ToString();
            else
              retVal = m_DB2TimeStampValue.Value.ToString();
          }
          else
            retVal = m_DB2TimeStampValue.ToString();
        }
        else if (m_dwType == DWTypes.DB2TimeStamp || m_dwType == DWTypes.DB2TimeStampExt)
        {
          if (calledFrom == "GetDB2String")
            retVal = m_DB2TimeStampValue.ToString();
          else
            retVal = m_DB2TimeStampValue.DB2TimeStamp_GetStringValue;
        }
        else if (m_dwType == DWTypes.DB2TimeStampOffset)
        {
          if (calledFrom == "GetDB2String")
            retVal = m_DB2TimeStampOffsetValue.ToString();
          else
            retVal = m_DB2TimeStampOffsetValue.DB2TimeStampOffset_GetStringValue;
        }
        else if (m_dwType == DWTypes.TimeSpan)
        {
          if (calledFrom == "GetDB2String")
            retVal = new DB2Time(m_TimeSpanValue).ToString();
          else
            retVal = m_TimeSpanValue.ToString();
        }
        else if ((m_dwType == DWTypes.Bytes) || m_dwType == DWTypes.RowId)
          retVal = m_DB2Blob.ToString();
        else if (m_dwType == DWTypes.BinaryStream)
          retVal = DB2BlobValue().ToString();
        else if ((m_dwType == DWTypes.XmlBytes) || m_dwType == DWTypes.XmlStream)
          retVal = DB2XmlValue().GetString();
        else if (m_dwType == DWTypes.DB2Decimal)
          retVal = m_DB2DecimalValue.ToString();
        else if (m_dwType == DWTypes.DB2DecimalFloat)
          retVal = m_DB2DecimalFloatValue.ToString();
        else if (m_dwType == DWTypes.DB2Real370)
          retVal = m_DB2Real370Value.ToString();
        else
          throw ADP.InvalidCast();
      }
      else
        throw ADP.InvalidCast();

      return retVal;
    }

    internal String StringValue
    {
      set
      {
        m_dwType = DWTypes.String;
        m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(value, true);  // One copy in memory...
        m_bDBNull = false;
      }
    }

    internal String LobStringValue
    {
      set
      {
        m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(value, CacheData);  // Place in memory or on disk...
        m_bDBNull = false;
      }
    }

    internal Char GetCharValue()
    {
      if (!m_bDBNull)
      {
        string value;
        if (m_dwType == DWTypes.String)
          value = m_DB2Clob.Value;
        else if (m_dwType == DWTypes.CharacterStream)
          value = DB2ClobValue().Value;
        else
          value = null;

        if ((value != null) && (value.Length == 1))
          return value[0];
      }

      throw ADP.InvalidCast();
    }

    internal byte[] GetBytesValue()
    {
      if (!m_bDBNull)
      {
        if ((m_dwType == DWTypes.Bytes) || (m_dwType == DWTypes.RowId))
          return m_DB2Blob.InternalBytes;
        else if (m_dwType == DWTypes.BinaryStream)
          return DB2BlobValue().Value;
      }

      throw ADP.InvalidCast();
    }

    internal byte[] BytesValue
    {
      set
      {
        m_dwType = DWTypes.Bytes;
        m_DB2Blob = new IBM.Data.DB2Types.DB2Blob();
        m_DB2Blob.Attach(value, true);  // One copy only...
        m_bDBNull = false;
      }
    }

    internal byte[] LobBytesValue
    {
      set
      {
        m_DB2Blob = new IBM.Data.DB2Types.DB2Blob();
        m_DB2Blob.Attach(value, CacheData); // Can be over 1G...
        m_bDBNull = false;
      }
    }

    internal byte[] XmlBytesValue
    {
      set
      {
        m_dwType = DWTypes.XmlBytes;
        m_DB2Xml = new IBM.Data.DB2Types.DB2Xml((byte[])null);
        m_DB2Xml.Attach(value, CacheData);
        m_bDBNull = false;
      }
    }

    internal int CharacterStreamLength
    {
      set
      {
        m_dwType = DWTypes.CharacterStream;
        m_bDBNull = false;
      }
    }

    internal int BinaryStreamLength
    {
      set
      {
        m_dwType = DWTypes.BinaryStream;
        m_bDBNull = false;
      }
    }

    internal int XmlStreamLength
    {
      set
      {
        m_dwType = DWTypes.XmlStream;
        m_XmlStreamLength = value;
        m_bDBNull = false;
      }
    }

    internal DB2Decimal DB2DecimalValue
    {
      get
      {
        if (((m_dwType != DWTypes.DB2Decimal) && (m_dwType != DWTypes.DB2DecimalFloat)) || m_bDBNull)
          throw ADP.InvalidCast();

        if (m_dwType == DWTypes.DB2Decimal)
          return m_DB2DecimalValue;
        else
          return (DB2Decimal)m_DB2DecimalFloatValue.Value;
      }
      set
      {
        m_dwType = DWTypes.DB2Decimal;
        m_DB2DecimalValue = value;
        m_bDBNull = value.IsNull;
      }
    }

    internal DB2DecimalFloat DB2DecimalFloatValue
    {
      get
      {
        if (m_dwType != DWTypes.DB2DecimalFloat)
          throw ADP.InvalidCast();

        return m_DB2DecimalFloatValue;
      }
      set
      {
        m_dwType = DWTypes.DB2DecimalFloat;
        m_DB2DecimalFloatValue = value;
        m_bDBNull = value.IsNull;
      }
    }

    internal DB2Date DB2DateValue
    {
      get
      {
        if ((m_dwType != DWTypes.DateTime) || m_bDBNull)
          throw ADP.InvalidCast();

        return new DB2Date(m_DB2TimeStampValue.Value);
      }
    }

    internal DB2TimeStamp DB2TimeStampValue
    {
      get
      {
        if (((m_dwType != DWTypes.DB2TimeStamp) && (this.m_dwType != DWTypes.DB2TimeStampExt) && (m_dwType != DWTypes.DB2TimeStampOffset)) || m_bDBNull)
          throw ADP.InvalidCast();

        if (m_dwType == DWTypes.TimeSpan)
        {
          if (m_DB2TimeStampValue.IsNull)
            m_DB2TimeStampValue = new DB2TimeStamp(1200, 1, 1, m_TimeSpanValue.Hours, m_TimeSpanValue.Minutes, m_TimeSpanValue.Seconds, 0);
        }
        else if (this.m_dwType == DWTypes.DB2TimeStampOffset)
            return m_DB2TimeStampOffsetValue.IntenalDB2TimeStamp;
        return m_DB2TimeStampValue;
      }
      set
      {
        // Variable length timestamps are used when the server supports them
        if (this.m_parent !=null && this.m_parent.Command != null && this.m_connection != null &&
          m_connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
          m_dwType = DWTypes.DB2TimeStampExt;
        else
          m_dwType = DWTypes.DB2TimeStamp;
        m_DB2TimeStampValue = value;
        m_bDBNull = value.IsNull;
      }
    }

    internal DB2DateTime DB2DateTimeValue
    {
      get
      {
        if (this.Command.Connection.eServerType != DB2ServerTypes.DB2_IDS)
          throw ADP.NotSupported();
        if (((m_dwType != DWTypes.DB2TimeStamp) && (m_dwType != DWTypes.DateTime) && (m_dwType != DWTypes.TimeSpan)) || m_bDBNull)
          throw ADP.InvalidCast();

        if (m_dwType == DWTypes.TimeSpan)
        {
          m_DB2TimeStampValue = new DB2TimeStamp(1200, 1, 1, m_TimeSpanValue.Hours, m_TimeSpanValue.Minutes, m_TimeSpanValue.Seconds, 0);
        }

        return (DB2DateTime)m_DB2TimeStampValue;
      }
      set
      {
        if (this.Command.Connection.eServerType != DB2ServerTypes.DB2_IDS)
          throw ADP.NotSupported();
        m_dwType = DWTypes.DB2TimeStamp;
        m_DB2TimeStampValue = (DB2TimeStamp)value;
        m_bDBNull = value.IsNull;
      }
    }

    internal DB2TimeStampOffset DB2TimeStampOffsetValue
    {
      get
      {
        if ((m_dwType != DWTypes.DB2TimeStampOffset) || m_bDBNull)
          throw ADP.InvalidCast();

        return m_DB2TimeStampOffsetValue;
      }
      set
      {
        m_dwType = DWTypes.DB2TimeStampOffset;
        m_DB2TimeStampOffsetValue = value;
        m_bDBNull = value.IsNull;
      }
    }

    internal DB2Blob DB2BlobValue()
    {
      if (m_dwType == DWTypes.BinaryStream)
      {
        if (m_DB2Blob == null)
        {
          if (!m_bDBNull)
            m_DB2Blob = new IBM.Data.DB2Types.DB2Blob(new DB2BinaryStream(m_iCol,
                                                               this.Command),
                                                               CacheData);
          else
            m_DB2Blob = IBM.Data.DB2Types.DB2Blob.Null;
        }
      }
      else if (m_dwType == DWTypes.Bytes || m_dwType == DWTypes.RowId)
      {
        if (m_bDBNull)
          m_DB2Blob = IBM.Data.DB2Types.DB2Blob.Null;  // We do not create data here because we already have the "null" blob
      }
      else
        throw ADP.InvalidCast();

      return m_DB2Blob;
    }

    internal DB2Clob DB2ClobValue()
    {
      if (m_dwType == DWTypes.CharacterStream)
      {
        if (m_DB2Clob == null)
        {
          if (!m_bDBNull)
            m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(new DB2CharacterStream(m_iCol,
                                                                 this.Command),
                                                                 CacheData);
          else
            m_DB2Clob = IBM.Data.DB2Types.DB2Clob.Null;
        }
      }
      else if (m_dwType == DWTypes.String)
      {
        if (m_bDBNull)
          m_DB2Clob = IBM.Data.DB2Types.DB2Clob.Null;  // We do not create data here because we already have the "null" clob
      }
      else
        throw ADP.InvalidCast();

      return m_DB2Clob;
    }

    internal DB2Xml DB2XmlValue()
    {
      if (m_dwType == DWTypes.XmlStream)
      {
        if (m_DB2Xml == null)
        {
          if (!m_bDBNull)
          {
            if (this.Command._bRetrieveXmlInBinaryFormat == true)
              m_DB2Xml = new IBM.Data.DB2Types.DB2Xml(new DB2BinaryStream(m_iCol,
                                                               (ushort)131,
                                                               this.Command),
                                                                 CacheData);

            else
              m_DB2Xml = new IBM.Data.DB2Types.DB2Xml(new DB2BinaryStream(m_iCol,
                                                               (ushort)114,
                                                               this.Command),
                                                                 CacheData);

          }
          else
            m_DB2Xml = IBM.Data.DB2Types.DB2Xml.Null;
        }
      }
      else if (m_dwType == DWTypes.XmlBytes)
      {
        if (m_bDBNull)
          m_DB2Xml = IBM.Data.DB2Types.DB2Xml.Null;  // We do not create data here because we already have the "null" xml
      }
      else
        throw ADP.InvalidCast();

      return m_DB2Xml;
    }

    internal DWTypes DWType
    {
      get
      {
        return m_dwType;
      }

      set
      {
        m_dwType = value;
      }
    }

    internal Object GetValue()
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong outTrace = 0;

      if (traceOn)
        DB2Trace.PDEntry2(446825222u, 13u, 0, (int)m_dwType,
                          34u, 0, CacheData);

      try
      {

        if (m_bDBNull)
        {
          return System.DBNull.Value;
        }

        switch (m_dwType)
        {
          case DWTypes.Int16:
            return m_Int16Value;
          case DWTypes.Int32:
            return m_Int32Value;
          case DWTypes.Int64:
            return m_Int64Value;
          case DWTypes.Double:
            return m_DoubleValue;
          case DWTypes.DB2Real370:
            return (double)m_DB2Real370Value;
          case DWTypes.Single:
            return m_SingleValue;
          case DWTypes.DB2Decimal:
            return m_DB2DecimalValue.ValueApproximate;
          case DWTypes.DB2DecimalFloat:
            return m_DB2DecimalFloatValue.Value;
          case DWTypes.DateTime:
            return (DateTime)m_DB2TimeStampValue;
          case DWTypes.DB2TimeStamp:
          case DWTypes.DB2TimeStampExt:
            return (DateTime)m_DB2TimeStampValue;
          case DWTypes.DB2TimeStampOffset:
            return (DateTimeOffset)m_DB2TimeStampOffsetValue;
          case DWTypes.TimeSpan:
            return m_TimeSpanValue;
          case DWTypes.String:
            return m_DB2Clob.Value;
          case DWTypes.Bytes:
          case DWTypes.RowId:
            return m_DB2Blob.Value;
          case DWTypes.CharacterStream:
            DB2Clob tmpDB2Clob = DB2ClobValue();
            return m_DB2Clob.Value;
          case DWTypes.BinaryStream:
            DB2Blob tmpDB2Blob = DB2BlobValue();
            return m_DB2Blob.Value;
          case DWTypes.XmlBytes:
            return m_DB2Xml.GetString();
          case DWTypes.XmlStream:
            DB2Xml tmpDB2Xml = DB2XmlValue();
            return tmpDB2Xml.GetString();
          default:
            throw ADP.InvalidCast();
        }
      }
      finally
      {
        if (traceOn)
          DB2Trace.PDExit(446825222u, 0, outTrace);
      }
    }

    internal Object GetDB2Value()
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong outTrace = 0;

      if (traceOn)
        DB2Trace.PDEntry(446825554u);
      try
      {
        switch (m_dwType)
        {
          case DWTypes.Int16:
            if (!m_bDBNull)
            {
              return new DB2Int16(m_Int16Value);
            }
            else
            {
              return DB2Int16.Null;
            }

          case DWTypes.Int32:
            if (!m_bDBNull)
            {
              return new DB2Int32(m_Int32Value);
            }
            else
            {
              return DB2Int32.Null;
            }

          case DWTypes.Int64:
            if (!m_bDBNull)
            {
              return new DB2Int64(m_Int64Value);
            }
            else
            {
              return DB2Int64.Null;
            }

          case DWTypes.Double:
            if (!m_bDBNull)
            {
              return new DB2Double(m_DoubleValue);
            }
            else
            {
              return DB2Double.Null;
            }
          case DWTypes.DB2Real370:
            if (!m_bDBNull)
            {
              return m_DB2Real370Value;
            }
            else
            {
              return DB2Real370.Null;
            }


          case DWTypes.Single:
            if (!m_bDBNull)
            {
              return new DB2Real(m_SingleValue);
            }
            else
            {
              return DB2Real.Null;
            }

          case DWTypes.DB2Decimal:
            if (!m_bDBNull)
            {
              return m_DB2DecimalValue;
            }
            else
            {
              return DB2Decimal.Null;
            }


          case DWTypes.DB2DecimalFloat:
            if (!m_bDBNull)
            {
              return m_DB2DecimalFloatValue;
            }
            else
            {
              return DB2DecimalFloat.Null;
            }

          case DWTypes.DateTime:
            if (!m_bDBNull)
            {
              return new DB2Date(m_DB2TimeStampValue.Value);
            }
            else
            {
              return DB2Date.Null;
            }


          case DWTypes.DB2TimeStamp:
          case DWTypes.DB2TimeStampExt:
            if (!m_bDBNull)
            {
              return m_DB2TimeStampValue;
            }
            else
            {
              return DB2TimeStamp.Null;
            }

          case DWTypes.DB2TimeStampOffset:
            if (!m_bDBNull)
            {
              return m_DB2TimeStampOffsetValue;
            }
            else
            {
              return DB2TimeStampOffset.Null;
            }

          case DWTypes.TimeSpan:
            if (!m_bDBNull)
            {
              return new DB2Time(m_TimeSpanValue);
            }
            else
            {
              return DB2Time.Null;
            }


          case DWTypes.Bytes:
            if (!m_bDBNull)
            {
              return m_DB2Blob.ToDB2Binary();
            }
            else
            {
              return DB2Binary.Null;
            }


          case DWTypes.RowId:
            if (!m_bDBNull)
            {
              return m_DB2Blob.ToDB2RowId();
            }
            else
            {
              return DB2RowId.Null;
            }


          case DWTypes.String:
            if (!m_bDBNull)
            {
              return new DB2String(m_DB2Clob.Value);
            }
            else
            {
              return DB2String.Null;
            }


          case DWTypes.XmlBytes:
            if (!m_bDBNull)
            {
              return m_DB2Xml;
            }
            else
            {
              return DB2Xml.Null;
            }


          case DWTypes.XmlStream:
            if (!m_bDBNull)
            {
              return DB2XmlValue();
            }
            else
            {
              return DB2Xml.Null;
            }


          case DWTypes.CharacterStream:
            if (!m_bDBNull)
            {
              return DB2ClobValue();
            }
            else
            {
              return DB2Clob.Null;
            }


          case DWTypes.BinaryStream:
            if (!m_bDBNull)
            {
              return DB2BlobValue();
            }
            else
            {
              return DB2Blob.Null;
            }


          default:
            return null;
        }
      }
      finally
      {
        if (traceOn)
          DB2Trace.PDExit(446825554u, 0, outTrace);
      }
    }

    internal void SetValue(Object inValue)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong outTrace = 0;

      if (traceOn)
        DB2Trace.PDEntry1(446825224u, 13u, 0, (int)m_dwType);

      try
      {
        //this does work with DataRow classes all INullable should always retrun DBNull.Value
        bool isNullableDB2 = inValue is INullable;
        if (inValue == null ||
            (isNullableDB2 && ((INullable)inValue).IsNull) ||
            inValue is System.DBNull)
          m_bDBNull = true;
        else
        {
          m_bDBNull = false;

          switch (m_dwType)
          {
            case DWTypes.Int16:
              if (inValue.GetType() == typeof(DB2Int16))
                m_Int16Value = (Int16)((DB2Int16)inValue);
              else if (inValue.GetType() == typeof(Int16))
                m_Int16Value = (Int16)inValue;
              else
                throw ADP.InvalidCast();
              break;
            case DWTypes.Int32:
              if (inValue.GetType() == typeof(DB2Int32))
                m_Int32Value = (Int32)((DB2Int32)inValue);
              else if (inValue.GetType() == typeof(Int32))
                m_Int32Value = (Int32)inValue;
              else
                throw ADP.InvalidCast();
              break;
            case DWTypes.Double:
              if (inValue.GetType() == typeof(DB2Double))
                m_DoubleValue = (Double)((DB2Double)inValue);
              else if (inValue.GetType() == typeof(Double))
                m_DoubleValue = (Double)inValue;
              else
                throw ADP.InvalidCast();
              break;
            case DWTypes.DB2Real370:
              if (inValue.GetType() == typeof(DB2Real370))
                m_DB2Real370Value = (DB2Real370)inValue;
              else if (inValue.GetType() == typeof(Double))
                m_DB2Real370Value = new DB2Real370((double)inValue);
              else
                throw ADP.InvalidCast();
              break;
            case DWTypes.Single:
              if (inValue.GetType() == typeof(DB2Real))
                m_SingleValue = (float)((DB2Real)inValue);
              else if (inValue.GetType() == typeof(Single))
                m_SingleValue = (Single)inValue;
              else
                throw ADP.InvalidCast();
              break;
            case DWTypes.DB2Decimal:
              if (inValue.GetType() == typeof(DB2Decimal))
                m_DB2DecimalValue = (DB2Decimal)inValue;
              else if (inValue.GetType() == typeof(Decimal))
                m_DB2DecimalValue = new DB2Decimal((decimal)inValue);
              else
                throw ADP.InvalidCast();
              break;
            case DWTypes.Int64:
              if (inValue.GetType() == typeof(DB2Int64))
                m_Int64Value = (Int64)((DB2Int64)inValue);
              else if (inValue.GetType() == typeof(Int64))
                m_Int64Value = (Int64)inValue;
              else
                throw ADP.InvalidCast();
              break;
            case DWTypes.DateTime:
              if (inValue.GetType() == typeof(DB2Date))
                m_DB2TimeStampValue = new DB2TimeStamp((DateTime)((DB2Date)inValue));
              else if (inValue.GetType() == typeof(DateTime))
                m_DB2TimeStampValue = new DB2TimeStamp((System.DateTime)inValue);
              else
                throw ADP.InvalidCast();
              break;
            case DWTypes.DB2TimeStamp:
            case DWTypes.DB2TimeStampExt:
              if (inValue.GetType() == typeof(DB2TimeStamp))
                m_DB2TimeStampValue = (DB2TimeStamp)inValue;
              else if (inValue.GetType() == typeof(DateTime))
                m_DB2TimeStampValue = new DB2TimeStamp((DateTime)inValue);
              else if ((inValue.GetType() == typeof(DB2DateTime)) && ((Command != null) && (Command.Connection != null) && (Command.Connection.eServerType == DB2ServerTypes.DB2_IDS || Command.Connection.eServerType == DB2ServerTypes.DB2_UNDEFINED) || (Command == null) || (Command.Connection == null)))
                m_DB2TimeStampValue = (DB2TimeStamp)((DB2DateTime)inValue);
              else
                throw ADP.InvalidCast();
              break;
            case DWTypes.TimeSpan:
              if (inValue.GetType() == typeof(DB2Time))
                m_TimeSpanValue = (TimeSpan)((DB2Time)inValue);
              else if (inValue.GetType() == typeof(TimeSpan))
                m_TimeSpanValue = (TimeSpan)inValue;
              else
                throw ADP.InvalidCast();
              break;
            case DWTypes.String:
            case DWTypes.CharacterStream:
              if (inValue.GetType() == typeof(DB2String))
                m_DB2Clob = new IBM.Data.DB2Types.DB2Clob((DB2String)inValue);
              else if (inValue.GetType() == typeof(String))
                m_DB2Clob = new IBM.Data.DB2Types.DB2Clob((String)inValue);
              else if (inValue.GetType() == typeof(Char[]))
              {
                m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(new String((Char[])inValue));
              }
              else if (inValue.GetType() == typeof(DB2Clob))
                m_DB2Clob = (IBM.Data.DB2Types.DB2Clob)inValue;
              else if (inValue.GetType() == typeof(char))
                m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(inValue.ToString());
              else
                throw ADP.InvalidCast();
              break;
            case DWTypes.Bytes:
            case DWTypes.BinaryStream:
              if (inValue.GetType() == typeof(DB2Binary))
                m_DB2Blob = new IBM.Data.DB2Types.DB2Blob((DB2Binary)inValue);
              else if (inValue.GetType() == typeof(Byte[]))
                m_DB2Blob = new IBM.Data.DB2Types.DB2Blob((Byte[])inValue);
              else if (inValue.GetType() == typeof(DB2Blob))
                m_DB2Blob = (IBM.Data.DB2Types.DB2Blob)inValue;
              else
                throw ADP.InvalidCast();
              break;
            case DWTypes.XmlBytes:
            case DWTypes.XmlStream:
              if (inValue.GetType() == typeof(DB2Xml))
                m_DB2Xml = (IBM.Data.DB2Types.DB2Xml)inValue;
              else if (inValue.GetType() == typeof(Byte[]))
                m_DB2Xml = new IBM.Data.DB2Types.DB2Xml((Byte[])inValue);
              else
                throw ADP.InvalidCast();
              break;
            default:
              throw ADP.InvalidOperation("SetValue");
          }
        }
        m_bDefault = false;
        m_bDirty = true;
      }
      finally
      {
        if (traceOn)
          DB2Trace.PDExit(446825224u, 0, outTrace);
      }
    }

    internal void SetInt16ValueChecked(Int16 inValue)
    {
      if (m_dwType != DWTypes.Int16)
        throw ADP.InvalidCast();

      m_Int16Value = inValue;
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2Int16ValueChecked(DB2Int16 inValue)
    {
      if (m_dwType != DWTypes.Int16)
        throw ADP.InvalidCast();

      if (!inValue.IsNull)
        m_Int16Value = inValue.Value;

      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetInt32ValueChecked(Int32 inValue)
    {
      if (m_dwType != DWTypes.Int32)
        throw ADP.InvalidCast();

      m_Int32Value = inValue;
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2Int32ValueChecked(DB2Int32 inValue)
    {
      if (m_dwType != DWTypes.Int32)
        throw ADP.InvalidCast();

      if (!inValue.IsNull)
        m_Int32Value = inValue.Value;

      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetInt64ValueChecked(Int64 inValue)
    {
      if (m_dwType != DWTypes.Int64)
        throw ADP.InvalidCast();

      m_Int64Value = inValue;
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2Int64ValueChecked(DB2Int64 inValue)
    {
      if (m_dwType != DWTypes.Int64)
        throw ADP.InvalidCast();

      if (!inValue.IsNull)
        m_Int64Value = inValue.Value;

      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDecimalValueChecked(Decimal inValue)
    {
      if (m_dwType != DWTypes.DB2Decimal && m_dwType != DWTypes.DB2DecimalFloat)
        throw ADP.InvalidCast();

      switch (m_dwType)
      {
        case DWTypes.DB2DecimalFloat:
          m_DB2DecimalFloatValue = (DB2DecimalFloat)inValue;
          break;
        default:
        case DWTypes.DB2Decimal:
          m_DB2DecimalValue = (DB2Decimal)inValue;
          break;
      }

      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2DecimalValueChecked(DB2Decimal inValue)
    {
      if (m_dwType != DWTypes.DB2Decimal)
        throw ADP.InvalidCast();

      m_DB2DecimalValue = inValue;

      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2DecimalFloatValueChecked(DB2DecimalFloat inValue)
    {
      if (m_dwType != DWTypes.DB2DecimalFloat)
        throw ADP.InvalidCast();

      m_DB2DecimalFloatValue = inValue;

      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetSingleValueChecked(Single inValue)
    {
      if (m_dwType == DWTypes.Single)
      {
        m_SingleValue = inValue;
      }
      else
        throw ADP.InvalidCast();

      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2RealValueChecked(DB2Real inValue)
    {
      if (m_dwType != DWTypes.Single)
        throw ADP.InvalidCast();

      if (inValue.IsNull)
      {
        m_bDBNull = true;
      }
      else
      {
        m_SingleValue = (Single)inValue;
        m_bDBNull = false;
      }

      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2Real370ValueChecked(DB2Real370 inValue)
    {
      if (m_dwType != DWTypes.DB2Real370)
        throw ADP.InvalidCast();

      m_DB2Real370Value = inValue;

      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDoubleValueChecked(Double inValue)
    {
      switch (m_dwType)
      {
        default:
          throw ADP.InvalidCast();

        case DWTypes.Double:
          m_DoubleValue = inValue;
          break;

        case DWTypes.DB2DecimalFloat:
          m_DB2DecimalFloatValue = (DB2DecimalFloat)inValue;
          break;
        case DWTypes.DB2Real370:
          m_DB2Real370Value = (DB2Real370)inValue;
          break;
      }

      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2DoubleValueChecked(DB2Double inValue)
    {
      if (m_dwType != DWTypes.Double)
        throw ADP.InvalidCast();

      if (!inValue.IsNull)
        m_DoubleValue = inValue.Value;

      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetStringValueChecked(String inValue)
    {
      if ((m_dwType != DWTypes.String) && (m_dwType != DWTypes.CharacterStream))
        throw ADP.InvalidCast();

      m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(inValue);

      m_bDBNull = m_DB2Clob.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2StringValueChecked(DB2String inValue)
    {
      if ((m_dwType != DWTypes.String) && (m_dwType != DWTypes.CharacterStream))
        throw ADP.InvalidCast();

      m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(inValue);

      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetCharValueChecked(Char inValue)
    {
      if ((m_dwType != DWTypes.String) && (m_dwType != DWTypes.CharacterStream))
        throw ADP.InvalidCast();

      m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(inValue.ToString());
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetCharsValueChecked(Char[] inValue)
    {
      if ((m_dwType != DWTypes.String) && (m_dwType != DWTypes.CharacterStream))
        throw ADP.InvalidCast();

      if (inValue != null)
      {
        m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(new String(inValue));
        m_bDBNull = false;
      }
      else
      {
        m_DB2Blob = Data.DB2Types.DB2Blob.Null;
        m_bDBNull = true;
      }

      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetBytesValueChecked(Byte[] inValue)
    {
      if ((m_dwType != DWTypes.Bytes) && (m_dwType != DWTypes.BinaryStream))
        throw ADP.InvalidCast();

      m_DB2Blob = new IBM.Data.DB2Types.DB2Blob(inValue);
      m_bDBNull = m_DB2Blob.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2BinaryValueChecked(DB2Binary inValue)
    {
      if (m_dwType != DWTypes.Bytes)
        throw ADP.InvalidCast();

      m_DB2Blob = new IBM.Data.DB2Types.DB2Blob(inValue);
      m_bDBNull = m_DB2Blob.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDateTimeValueChecked(System.DateTime inValue)
    {
      if (m_dwType != DWTypes.DateTime && m_dwType != DWTypes.DB2TimeStamp &&
          m_dwType != DWTypes.DB2TimeStampExt)
        throw ADP.InvalidCast();

      m_DB2TimeStampValue = new IBM.Data.DB2Types.DB2TimeStamp(inValue);
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDateTimeOffsetValueChecked(System.DateTimeOffset inValue)
    {
      if ((this.m_dwType != DWTypes.DateTimeOffset) && (this.m_dwType != DWTypes.DB2TimeStampOffset))
        throw ADP.InvalidCast();

      this.m_DB2TimeStampOffsetValue = new DB2TimeStampOffset(inValue);
      this.m_bDBNull = false;
      this.m_bDefault = false;
      this.m_bDirty = true;
    }

    internal void SetDB2DateValueChecked(DB2Date inValue)
    {
      if (m_dwType != DWTypes.DateTime)
        throw ADP.InvalidCast();

      if (!inValue.IsNull)
        m_DB2TimeStampValue = new IBM.Data.DB2Types.DB2TimeStamp((DateTime)inValue);

      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetTimeSpanValueChecked(TimeSpan inValue)
    {
      if ((m_dwType != DWTypes.TimeSpan))
        throw ADP.InvalidCast();

      m_TimeSpanValue = inValue;
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2TimeValueChecked(DB2Time inValue)
    {
      if (m_dwType != DWTypes.TimeSpan)
        throw ADP.InvalidCast();

      if (!inValue.IsNull)
        m_TimeSpanValue = (TimeSpan)inValue;

      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2TimeStampValueChecked(DB2TimeStamp inValue)
    {
      if (m_dwType != DWTypes.DB2TimeStamp && m_dwType != DWTypes.DB2TimeStampExt)
        throw ADP.InvalidCast();

      m_DB2TimeStampValue = inValue;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2DateTimeValueChecked(DB2DateTime inValue)
    {
      if (this.Command.Connection.eServerType != DB2ServerTypes.DB2_IDS)
        throw ADP.NotSupported();

      if (m_dwType != DWTypes.DB2TimeStamp && m_dwType != DWTypes.DB2TimeStampExt)
        throw ADP.InvalidCast();

      m_DB2TimeStampValue = (DB2TimeStamp)inValue;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2TimeStampOffsetValueChecked(DB2TimeStampOffset inValue)
    {
      if (m_dwType != DWTypes.DB2TimeStampOffset)
        throw ADP.InvalidCast();

      m_DB2TimeStampOffsetValue = inValue;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2XmlValueChecked(DB2Xml inValue)
    {
      if ((m_dwType != DWTypes.XmlBytes) && (m_dwType != DWTypes.XmlStream))
        throw ADP.InvalidCast();

      m_DB2Xml = inValue;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void InitForResultSet()
    {
      m_bDefault = false;
      m_bDirty = false;
      m_originalValue = null;
    }

    internal void InitForResultSetDynCursor()
    {
      m_bDefault = false;
      m_bDirty = false;
      SaveOriginal();
    }

    internal void SaveOriginal()
    {
      if (m_bKeepOriginal)
      {
        m_originalValue = (DB2DataWrapper)this.MemberwiseClone();
      }
      else
      {
        m_originalValue = null;
      }
    }

    internal static void FillParamInfo(DB2DataWrapper dataWrapper,
                                       MetaData metaData,
                                       ref DB2ParamInfo paramInfo)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong outTrace = 0;

      if (traceOn)
        DB2Trace.PDEntry(TraceFillParamInfo);

      try
      {
        paramInfo.ddType = (byte)metaData.typemap._ddType;
        if (paramInfo.ddType / 2 == 58)
        {
          TypeMap tmpTypeMap = null;
          int iPrecision = 0;
          tmpTypeMap = TypeMap.FromValue(dataWrapper.m_DB2DecimalFloatValue, ref iPrecision, null);
          paramInfo.cType = (byte)tmpTypeMap._cType;
          paramInfo.iPrecision = (byte)dataWrapper.m_DB2DecimalFloatValue.m_context.m_digits;
          paramInfo.iSize = paramInfo.iPrecision;
        }
        else
        {
          paramInfo.cType = (byte)metaData.typemap._cType;
          paramInfo.iSize = metaData.size;
          paramInfo.iPrecision = (byte)metaData.precision;
        }

        paramInfo.iScale = (byte)metaData.scale;
        paramInfo.iDirection = (int)DB2ParamDirection.ptInput;

        if (dataWrapper.DBNull)
          paramInfo.iIndicator = (short)SQLDBConst.SQL_NULL_DATA;
        else
        {
          paramInfo.iIndicator = 0;
          dataWrapper.MarshalToNative(ref paramInfo);
        }
        if (traceOn)
        {
          DB2Trace.PDData2(TraceFillParamInfo, 10u,
                           13u, 0, (int)paramInfo.cType,
                           13u, 0, (int)paramInfo.ddType);
          DB2Trace.PDData2(TraceFillParamInfo, 30u,
                           13u, 0, paramInfo.iSize,
                           13u, 0, (int)paramInfo.iPrecision);
          DB2Trace.PDData2(TraceFillParamInfo, 50u,
                           13u, 0, (int)paramInfo.iScale,
                           13u, 0, (int)dataWrapper.DWType);
        }
      }
      catch (Exception e)
      {
        throw ADP.TraceException(e);
      }
      finally
      {
        if (traceOn)
          DB2Trace.PDExit(TraceFillParamInfo, 0, outTrace);
      }
    }
  }
}
