using System;
using System.Data;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using IBM.Data.DB2Types;
#if _WINDOWS
using DB2OleDbServices;
#endif

namespace IBM.Data.DB2
{
  /// <summary>
  ///  This class is a wrapper around the DB2 DataBuffer.
  /// </summary>
  [SecuritySafeCritical]
  internal sealed class DB2DataBuffer
  {
    delegate void ReadDataSpecific(DB2DataWrapper dataWrapper, DDEntry ddEntry);
    private ReadDataSpecific[] m_ReadMethodList = new ReadDataSpecific[134];
    private const int CLIENT_CONV_SMALL_SCRATCH_SIZE = 256; // Temorarily only used by wide ops for data reads.
    private const int CLIENT_CONV_BIG_SCRATCH_SIZE = 65536; // Currently only used by wide ops for data reads.

    // Update logic in SetTypDefNam() when adding a new const.
    private const uint DRDA_TYPDEFNAM_INTEL = 2;

    // Update logic in SetTypDefNam() when adding a new const.
    private const uint DRDA_TYPDEFNAM_IEEE = 3;

    private DB2FetchScrollParameters m_fetchParams;
    private IntPtr m_hRow;

    private int m_iBytesLeft = 0;
    unsafe private Byte* m_pDataBuffer = null;

    // We should cache the output DD in this class cause the consumer might only
    // want to call Next and not the public DD routine _outputDDMethod.
    internal DB2DataDescriptor m_outputDD = null;
    private DB2DataDescriptor m_insertedRowsDD = null;
    private bool m_bInsertedRowsDDIsComplete = false;

    /// <summary>
    /// Only used for error processing and handling server side warnings.
    /// </summary>
    private DB2Command m_command = null;

    private IntPtr m_hStmt = IntPtr.Zero;
    private DB2Connection m_connection;

    // Scratch, scratch2 and pConvCB needed for wide ops.  Same data is returned for each data read call
    // so we ask for all of it.  Other services (i.e. Update) don't need the first buffer that is returned.
    // Note: These are pointers to the pointers.
    unsafe private Sqlocvcbx* m_pConvCB = null;
    unsafe private Byte* m_pScratchBuffer = null;
    unsafe private Byte* m_pScratch2Buffer = null; // !!!No longer used, new buffer thinking eliminates the need for it !!!
    unsafe private Byte* m_pBigScratchBuffer = null;

    /// <summary>
    /// Contains blob, text and xml data
    /// </summary>
    private DB2GetDataInfo m_getDataInfo = null;

    /// <summary>
    /// Contains blob and text locator information
    /// </summary>
    private DB2LocatorInfo m_locatorInfo = null;

    /// <summary>
    /// Contains the null information for blobs, text and xml
    /// </summary>
    private DB2GetDataColumnMask m_getDataColMask = null;

    /// <summary>
    /// Contains row information
    /// </summary>
    private DB2DataInfoList m_dataInfoList = null;

    private bool m_BOF = true;
    private bool m_EOF = false;
    private bool m_isDeletedRow = false;
    private bool m_isAddedRow = false;
    private string m_cursorName = null;
    private DB2CursorType m_cursorType = DB2CursorType.ForwardOnly;
    private int m_numRowsRead = 0;
    private int m_rowsetSize = 1;
    private bool m_bUseCurrentInvariantCulture = false;
    private char[] decimalSeparator;
    private char m_decimalSeperator;
    private int m_iBlockForNRows = -1;
    internal CS_FitHighPrecisionType _kwFitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;

    internal CS_FitHighPrecisionType eFitHighPrecisionType
    {
      get { return _kwFitHighPrecisionType; }
    }

    internal int BlockForNRows
    {
      get
      {
        bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong traceData = 0;
        if (bTrace)
        {
          DB2Trace.PDEntry(446825940u);
        }
        if (bTrace)
        {
          DB2Trace.PDExit(446825940u, m_iBlockForNRows, traceData);
        }
        return m_iBlockForNRows;
      }
      set
      {
        bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong traceData = 0;
        if (bTrace)
        {
          DB2Trace.PDEntry1(446825941u, 13u, 0, (object)value);
        }
        m_iBlockForNRows = value;
        if (bTrace)
        {
          DB2Trace.PDExit(446825941u, 0, traceData);
        }
      }
    }

    internal DB2DataBuffer(DB2Command command, DB2Connection conn)
    {
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceData = 0;
      if (bTrace)
      {
        DB2Trace.PDEntry(446824672u);
      }
      unsafe
      {
        m_command = command;
        m_hStmt = command.GetStatementHandle();
        m_connection = conn;
        decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray();
        _kwFitHighPrecisionType = (command._kwFitHighPrecisionType == CS_FitHighPrecisionType.UnInitialized && conn != null) ? conn._connSettings._kwFitHighPrecisionType : command._kwFitHighPrecisionType;
        m_decimalSeperator = decimalSeparator[0];
        m_ReadMethodList[0] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[1] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[2] = new ReadDataSpecific(ReadInt32BE);
        m_ReadMethodList[4] = new ReadDataSpecific(ReadInt32LE);
        m_ReadMethodList[6] = new ReadDataSpecific(ReadInt16BE);
        m_ReadMethodList[8] = new ReadDataSpecific(ReadInt16LE);
        m_ReadMethodList[10] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[12] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[14] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[16] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[18] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[20] = new ReadDataSpecific(ReadDouble370);
        m_ReadMethodList[22] = new ReadDataSpecific(ReadDoubleIEEEBE);
        m_ReadMethodList[24] = new ReadDataSpecific(ReadDoubleIEEELE);
        m_ReadMethodList[26] = new ReadDataSpecific(ReadSingle370);
        m_ReadMethodList[28] = new ReadDataSpecific(ReadSingleIEEEBE);
        m_ReadMethodList[30] = new ReadDataSpecific(ReadSingleIEEELE);
        m_ReadMethodList[32] = new ReadDataSpecific(ReadPackedDecimal);
        m_ReadMethodList[116] = new ReadDataSpecific(ReadDecimalFloat);
        m_ReadMethodList[34] = new ReadDataSpecific(ReadZonedDecimal);
        m_ReadMethodList[36] = new ReadDataSpecific(ReadZoned2Decimal);
        m_ReadMethodList[38] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[40] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[42] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[43] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[44] = new ReadDataSpecific(ReadInt64BE);
        m_ReadMethodList[46] = new ReadDataSpecific(ReadInt64LE);
        m_ReadMethodList[48] = new ReadDataSpecific(ReadBlobLocator);
        m_ReadMethodList[50] = new ReadDataSpecific(ReadClobLocator);
        m_ReadMethodList[52] = new ReadDataSpecific(ReadDbClobLocator);
        m_ReadMethodList[54] = new ReadDataSpecific(ReadRowId);
        m_ReadMethodList[56] = new ReadDataSpecific(ReadDate);
        m_ReadMethodList[58] = new ReadDataSpecific(ReadTime);
        m_ReadMethodList[60] = new ReadDataSpecific(ReadTimestamp);
        m_ReadMethodList[62] = new ReadDataSpecific(ReadFixedBinary);
        m_ReadMethodList[64] = new ReadDataSpecific(ReadVarBinary);
        m_ReadMethodList[66] = new ReadDataSpecific(ReadVarBinary);
        m_ReadMethodList[68] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[70] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[72] = new ReadDataSpecific(ReadFixedChar);
        m_ReadMethodList[74] = new ReadDataSpecific(ReadVarChar);
        m_ReadMethodList[76] = new ReadDataSpecific(ReadVarChar);
        m_ReadMethodList[78] = new ReadDataSpecific(ReadFixedGraphic);
        m_ReadMethodList[80] = new ReadDataSpecific(ReadVarGraphic);
        m_ReadMethodList[82] = new ReadDataSpecific(ReadVarGraphic);
        m_ReadMethodList[84] = new ReadDataSpecific(ReadFixedChar);
        m_ReadMethodList[86] = new ReadDataSpecific(ReadVarChar);
        m_ReadMethodList[88] = new ReadDataSpecific(ReadVarChar);
        m_ReadMethodList[90] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[92] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[94] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[96] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[98] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[100] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[102] = new ReadDataSpecific(ReadLobOrXml);
        m_ReadMethodList[104] = new ReadDataSpecific(ReadLobOrXml);
        m_ReadMethodList[106] = new ReadDataSpecific(ReadLobOrXml);
        m_ReadMethodList[108] = new ReadDataSpecific(ReadLobOrXml);
        m_ReadMethodList[110] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[112] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[114] = new ReadDataSpecific(ReadLobOrXml);
        m_ReadMethodList[118] = new ReadDataSpecific(ReadFixedBinary); //IBMXmlExtenderTypes.CXC
        m_ReadMethodList[120] = new ReadDataSpecific(ReadVarBinary); //IBMXmlExtenderTypes.VCXC
        m_ReadMethodList[122] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[124] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[126] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[128] = new ReadDataSpecific(ReadInvalid);
        m_ReadMethodList[130] = new ReadDataSpecific(ReadLobOrXml);
        m_ReadMethodList[132] = new ReadDataSpecific(ReadTimestampWithTimeZone);
      }
      if (bTrace)
      {
        DB2Trace.PDExit(446824672u, 0, traceData);
      }
    }

    /////////////////////////////////////////////////////////////////
    // Public methods and properties
    /////////////////////////////////////////////////////////////////

    internal IntPtr CurrentRowHandle
    {
      get { return m_hRow; }
    }

    internal bool IsBOF()
    {
      return m_BOF;
    }

    /// <summary>
    /// Returns a boolean value indicating whether the DataBuffer contains
    /// any more rows with data or not. This function first calls SQLFetch()
    /// to load the first data buffer returned by the server. After the buffer
    /// is loaded it is read in parts until it is deisplayed completely. After
    /// which another SQLFetch() is called to load the next buffer returned by
    /// the server and the process continues.
    /// </summary>
    /// <returns> false if no more rows are contained in the subsequent
    /// data buffers; else true </returns>
    [SecuritySafeCritical]
    internal bool Fetch()
    {
      bool bMoreRows = false;
      DB232.RETCODE rc;
      unsafe
      {
        CLI_GETDATAINFO* pGetDataInfo = null;
        CLIENT_LOCATOR_INFO* pLocatorInfo = null;
        CLI_COLUMNMASK* pGetDataColMask = null;
        db2UCDataInfoList* pDataInfoList = null;
        IntPtr pStmtInfoOut = IntPtr.Zero;

        // We are calling "current" cause call Fetch is called there is no scroll parameter.
        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFetchADONET(m_hStmt, out pGetDataInfo, out pLocatorInfo, out pGetDataColMask, out pDataInfoList, out m_pConvCB, out m_pScratchBuffer, out m_pBigScratchBuffer, out m_iBytesLeft, out m_pDataBuffer, BlockForNRows);

        if (DB232.RETCODE.SUCCESS == rc)
        {
          bMoreRows = true;
        }
        else if (DB232.RETCODE.SUCCESS_WITH_INFO == rc)
        {
          bMoreRows = true;
          // This processes the warning even if no event handler.
          m_command.Connection.HandleErrorNoThrow(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
        }
        else if (DB232.RETCODE.TOLERATED_ERROR == rc)
        {
          if (null != m_command.Connection.infoMessageEventHandler)
          {
            DB2ErrorCollection errors = DB232.GetDiagErrors(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
            m_command.Connection.OnInfoMessage(new DB2InfoMessageEventArgs(errors));
          }
          rc = DB232.RETCODE.NO_DATA; // To return no data.
        }
        else if (DB232.RETCODE.NO_DATA != rc)
        {
          m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
        }

        if (true == bMoreRows)
        {
          if (null == m_getDataInfo)
          {
            m_getDataInfo = new DB2GetDataInfo(pGetDataInfo);
          }
          else
          {
            m_getDataInfo.GetDataInfoPtr = pGetDataInfo;
          }

          if (null == m_locatorInfo)
          {
            m_locatorInfo = new DB2LocatorInfo(pLocatorInfo);
          }
          else
          {
            m_locatorInfo.LocatorInfoPtr = pLocatorInfo;
          }

          if (null == m_getDataColMask)
          {
            m_getDataColMask = new DB2GetDataColumnMask(pGetDataColMask);
          }
          else
          {
            m_getDataColMask.GetDataColMaskPtr = pGetDataColMask;
          }

          if (null == m_dataInfoList)
          {
            m_dataInfoList = new DB2DataInfoList(m_hStmt, pDataInfoList);
          }
          else
          {
            m_dataInfoList.DataInfoListPtr = pDataInfoList;
          }

          try
          {
            IntPtr pOutputDD = IntPtr.Zero;
            IntPtr pFlowDD = IntPtr.Zero;
            IntPtr pInputDD = IntPtr.Zero;
            IntPtr wcCursorName = IntPtr.Zero;

            // Lock the statement anyone if we fail between here and unlock we will have a deadlock.
            short rc2 = UnsafeNativeMethods.DB232.SQLLatchStmtAndGetDDsADONET(m_hStmt, 1, out pStmtInfoOut, out pOutputDD, out pFlowDD, out pInputDD, out wcCursorName);

            if (pOutputDD != IntPtr.Zero && rc2 == 0)
            {
              if (null == m_outputDD)
              {
                m_outputDD = new DB2DataDescriptor(pOutputDD, m_command.Connection);
              }
              else
              {
                m_outputDD.FillDDInfo(pOutputDD);
              }
            }
            else
            {
              bMoreRows = false;
            }
            if (IntPtr.Zero != wcCursorName)
            {
              m_cursorName = Marshal.PtrToStringAnsi(wcCursorName);
            }
          }
          finally
          {
            if (pStmtInfoOut != IntPtr.Zero)
            {
              UnsafeNativeMethods.DB232.SQLUnlatchStmtADONET(pStmtInfoOut);
            }
          }
        }
        if (m_BOF && bMoreRows)
        {
          m_BOF = false;
        }
      }
      return bMoreRows;
    }

    internal int RowSetSize
    {
      get { return m_rowsetSize; }
      set { m_rowsetSize = value; }
    }

    internal bool EndOfRowset()
    {
      return m_rowsetSize == m_numRowsRead;
    }

    internal bool IsDeletedRow
    {
      get { return m_isDeletedRow; }
      set { m_isDeletedRow = value; }
    }

    internal bool IsAddedRow
    {
      get { return m_isAddedRow; }
    }

    internal DB2DataDescriptor InsertedRowsDD
    {
      get { return m_insertedRowsDD; }
    }

    internal DB2CursorType CursorType
    {
      set { m_cursorType = value; m_fetchParams.fetchInfo.fIsScrollable = (byte)((DB2CursorType.ForwardOnly == m_cursorType) ? 0 : 1); }
    }

    internal string CursorName
    {
      get { return m_cursorName; }
      set { m_cursorName = value; }
    }

    internal bool UseCurrentInvariantCulture
    {
      get { return m_bUseCurrentInvariantCulture; }
      set
      {
        if (value != m_bUseCurrentInvariantCulture)
        {
          m_bUseCurrentInvariantCulture = value;
          decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray();
          if (value)
          {
            m_decimalSeperator = CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator[0];
          }
          else
          {
            m_decimalSeperator = decimalSeparator[0];
          }
        }
      }
    }

    internal bool FetchNext()
    {
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceData = 0;
      if (bTrace)
      {
        DB2Trace.PDEntry(446825176u);
      }
      try
      {
        if (false == m_BOF)
        {
          return FetchScroll(FetchType.Relative, 0, m_rowsetSize);
        }
        else
        {
          return FetchScroll(FetchType.First, 0, m_rowsetSize);
        }
      }
      finally
      {
        if (bTrace)
        {
          DB2Trace.PDExit(446825176u, 0, traceData);
        }
      }
    }

    internal bool FetchPrevious()
    {
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceData = 0;
      if (bTrace)
      {
        DB2Trace.PDEntry(446825177u);
      }
      try
      {
        if (false == m_EOF)
        {
          return FetchScroll(FetchType.Relative, -2 * m_rowsetSize, m_rowsetSize);
        }
        else
        {
          return FetchScroll(FetchType.Relative, (-2 * m_rowsetSize) + 1, m_rowsetSize);
        }
      }
      finally
      {
        if (bTrace)
        {
          DB2Trace.PDExit(446825177u, 0, traceData);
        }
      }
    }

    internal bool FetchRelative(long offset)
    {
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceData = 0;
      if (bTrace)
      {
        DB2Trace.PDEntry(446825178u);
      }
      try
      {
        if (offset < 0)
        {
          if (false == m_EOF)
          {
            return FetchScroll(FetchType.Relative, offset - 1, m_rowsetSize);
          }
          else
          {
            return FetchScroll(FetchType.Relative, offset, m_rowsetSize);
          }
        }
        else
        {
          return FetchScroll(FetchType.Relative, offset - 1, m_rowsetSize);
        }
      }
      finally
      {
        if (bTrace)
        {
          DB2Trace.PDExit(446825178u, 0, traceData);
        }
      }
    }

    unsafe internal void Reset(bool scrollable, bool skipDeleted)
    {
      m_pConvCB = null;
      m_pScratchBuffer = null;
      m_pScratch2Buffer = null;
      m_pBigScratchBuffer = null;
      m_pDataBuffer = null;
      m_iBytesLeft = 0;

      m_outputDD = null;

      m_bInsertedRowsDDIsComplete = false;
      m_insertedRowsDD = null;

      m_fetchParams.fetchInfo.Initialize(scrollable);
      m_fetchParams.iSize = sizeof(DB2FetchScrollParameters);
      m_fetchParams.hStmt = m_hStmt;
      m_fetchParams.bSkipDeleted = (byte)(skipDeleted ? 1 : 0);
    }

    internal bool FetchPage(long offset, int numRows)
    {
      m_rowsetSize = numRows;
      return FetchScroll(FetchType.Absolute, offset - 1, numRows);
    }

    /// <summary>
    /// Returns a boolean value indicating whether the DataBuffer contains
    /// any more rows with data or not. This function first calls SQLFetch()
    /// to load the first data buffer returned by the server. After the buffer
    /// is loaded it is read in parts until it is deisplayed completely. After
    /// which another SQLFetch() is called to load the next buffer returned by
    /// the server and the process continues.
    /// </summary>
    /// <returns> false if no more rows are contained in the subsequent
    /// data buffers; else true </returns>
    [SecuritySafeCritical]
    internal bool FetchScroll(FetchType fetchType, long offset, int numRows)
    {
      bool bMoreRows = false;
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceData = 0;
      DB232.RETCODE rc;

      if (bTrace)
      {
        DB2Trace.PDEntry3(446825180u, 6u, 0, fetchType.ToString(), 6u, 0, offset.ToString(), 13u, 0, (object)numRows);
      }
      try
      {
        m_numRowsRead = 0;
        unsafe
        {
          fixed (DB2FetchScrollParameters* pFetchParams = &m_fetchParams)
          {
            m_fetchParams.sFetchType = (short)fetchType;
            m_fetchParams.lRowsOffset = offset;
            m_fetchParams.iRowsToFetch = numRows;

            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFetchScrollADONET(pFetchParams);
          }

          if (DB232.RETCODE.SUCCESS == rc)
          {
            bMoreRows = true;
          }
          else if (DB232.RETCODE.SUCCESS_WITH_INFO == rc)
          {
            bMoreRows = true;
            // This processes the warning even if no event handler.
            m_command.Connection.HandleErrorNoThrow(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
          }
          else if (DB232.RETCODE.NO_DATA == rc)
          {
            // This means that numRows that is fetched is greater than the result set for scrollable cursors
            if (numRows > 1 && m_fetchParams.fetchInfo.uiRowsObtained >= 1)
            {
              bMoreRows = true;
            }
          }
          else
          {
            m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
          }

          if (true == bMoreRows)
          {
            IntPtr pStmtInfoOut = IntPtr.Zero;

            m_pDataBuffer = m_fetchParams.pDataBuffer;
            m_iBytesLeft = (int)m_fetchParams.iDataBufferSize;

            m_hRow = m_fetchParams.hRow;
            m_isAddedRow = (1 == m_fetchParams.fetchInfo.bfRowStatus);

            try
            {
              DB2GetWorkingDataSetParameters getParm = new DB2GetWorkingDataSetParameters();
              getParm.iSize = sizeof(DB2GetWorkingDataSetParameters);
              getParm.hStmt = m_hStmt;
              getParm.pGetDataInfo = null;
              getParm.pLocatorInfo = null;
              getParm.pGetDataColMask = null;
              getParm.pDataInfoList = null;
              getParm.pOutputDD = IntPtr.Zero;
              getParm.pStmtInfoOut = IntPtr.Zero;
              getParm.pszCursorName = IntPtr.Zero;
              rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetWorkingDataSetADONET(&getParm);

              if (DB232.RETCODE.SUCCESS != rc)
              {
                m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
              }
              if (IntPtr.Zero != getParm.pszCursorName)
              {
                m_cursorName = Marshal.PtrToStringAnsi(getParm.pszCursorName);
              }

              m_pConvCB = getParm.pConvCB;
              m_pScratchBuffer = getParm.pScratchBuffer;
              m_pBigScratchBuffer = getParm.pBigScratchBuffer;
              pStmtInfoOut = getParm.pStmtInfoOut;

              if (null == m_getDataInfo)
              {
                m_getDataInfo = new DB2GetDataInfo(getParm.pGetDataInfo);
              }
              else
              {
                m_getDataInfo.GetDataInfoPtr = getParm.pGetDataInfo;
              }

              if (null == m_locatorInfo)
              {
                m_locatorInfo = new DB2LocatorInfo(getParm.pLocatorInfo);
              }
              else
              {
                m_locatorInfo.LocatorInfoPtr = getParm.pLocatorInfo;
              }

              if (null == m_getDataColMask)
              {
                m_getDataColMask = new DB2GetDataColumnMask(getParm.pGetDataColMask);
              }
              else
              {
                m_getDataColMask.GetDataColMaskPtr = getParm.pGetDataColMask;
              }

              if (null == m_dataInfoList)
              {
                m_dataInfoList = new DB2DataInfoList(m_hStmt, getParm.pDataInfoList);
              }
              else
              {
                m_dataInfoList.DataInfoListPtr = getParm.pDataInfoList;
              }

              if (getParm.pOutputDD != IntPtr.Zero)
              {
                if (null == m_outputDD)
                {
                  m_outputDD = new DB2DataDescriptor(getParm.pOutputDD, m_command.Connection);
                }
                else
                {
                  m_outputDD.FillDDInfo(getParm.pOutputDD);
                }
              }
            }
            finally
            {
              if (pStmtInfoOut != IntPtr.Zero)
              {
                UnsafeNativeMethods.DB232.SQLUnlatchStmtADONET(pStmtInfoOut);
              }
            }

            if (false == m_bInsertedRowsDDIsComplete && m_isAddedRow)
            {
              DDValue[] ddValues = new DDValue[m_outputDD.numVals];
              fixed (DDValue* pDDValues = &ddValues[0])
              {
                rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetFlowDDsADONET(m_hStmt, pDDValues);
                if (DB232.RETCODE.SUCCESS_WITH_INFO == rc)
                {
                  bMoreRows = true;
                  // This processes the warning even if no event handler.
                  m_command.Connection.HandleErrorNoThrow(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                }

                if (null != m_insertedRowsDD)
                {
                  m_bInsertedRowsDDIsComplete = m_insertedRowsDD.UpdateInsertedRowsDD(ddValues);
                }
                else
                {
                  m_bInsertedRowsDDIsComplete = m_outputDD.CreateInsertedRowsDD(ddValues, out m_insertedRowsDD);
                }
              }
            }
            m_BOF = false;
            m_EOF = false;
          }
          else
          {
            if (offset >= 0)
            {
              m_EOF = true;
              m_BOF = false;
            }
            else
            {
              m_BOF = true;
            }
          }
        }
      }
      catch (Exception exc)
      {
        if (bTrace)
          DB2Trace.PDData1(446825180u, 10u, 6u, 0, exc.Message);
        throw exc;
      }
      finally
      {
        if (bTrace)
        {
          DB2Trace.PDData3(446825180u, 40u, 34u, 0, (object)m_isAddedRow, 34u, 0, (object)m_BOF, 34u, 0, (object)m_EOF);
        }
        if (bTrace)
          DB2Trace.PDExit1(446825180u, 0, traceData, 34u, 0, (object)bMoreRows);
      }
      return bMoreRows;
    }

    /// <summary>
    /// This method skips the row data from being read to reach the startRow.
    /// </summary>
    internal bool SkipRowData(int startRow)
    {
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceData = 0;
      if (bTrace)
      {
        DB2Trace.PDEntry(446825523u);
      }

      int count = 1;
      bool bMoreRows = Fetch();
      if (bMoreRows)
      {
        // Reuse buffer to skip data
        while (count != startRow)
        {
          if (m_iBytesLeft == 0)
          {
            if (!GetFirstDataBuffer())
            {
              bMoreRows = false;
              break;
            }
          }

          if ((sbyte)GetSByte() >= 0)
          {
            if (!ParseSqlca())
            {
              bMoreRows = false;
              break;
            }
          }

          sbyte nullCnt = (sbyte)GetSByte();
          if (nullCnt < 0)
          {
            bMoreRows = false;
            break;
          }

          int cols = m_outputDD.numVals;

          for (int i = 0; i < cols; i++)
          {
            DDEntry d = m_outputDD[i];

            ushort ddtype = d.DDtype;
            int size;
            //- check null for each column that is null capable
            if ((ddtype & 1) != 0 && (sbyte)GetSByte() < 0)
            {
              continue;
            }

            switch (d.DDtype & 0xFFFE)
            {
              case (System.Int32)DDTypes.SQLDD_INT4_BE:
              case (System.Int32)DDTypes.SQLDD_INT4_LE: // 2, 4
                size = 4;
                break;
              case (System.Int32)DDTypes.SQLDD_INT2_BE:
              case (System.Int32)DDTypes.SQLDD_INT2_LE: // 6, 8
                size = 2;
                break;
              case (System.Int32)DDTypes.SQLDD_FLT8_370:
              case (System.Int32)DDTypes.SQLDD_FLT8_IEEE_BE:
              case (System.Int32)DDTypes.SQLDD_FLT8_IEEE_LE: // 20, 22, 24
                size = 8;
                break;
              case (System.Int32)DDTypes.SQLDD_FLT4_370:
              case (System.Int32)DDTypes.SQLDD_FLT4_IEEE_BE:
              case (System.Int32)DDTypes.SQLDD_FLT4_IEEE_LE: // 26, 28, 30
                size = 4;
                break;
              case (System.Int32)DDTypes.SQLDD_INT8_BE:
              case (System.Int32)DDTypes.SQLDD_INT8_LE: // 44, 46
                size = 8;
                break;
              case (System.Int32)DDTypes.SQLDD_LOBBLOC:
              case (System.Int32)DDTypes.SQLDD_LOBCLOC:
              case (System.Int32)DDTypes.SQLDD_LOBCDBCSLOC: // 48, 50, 52
                size = 4;
                break;
              case (System.Int32)DDTypes.SQLDD_LOBBYTES:
              case (System.Int32)DDTypes.SQLDD_LOBCSBCS:
              case (System.Int32)DDTypes.SQLDD_LOBCDBCS:
              case (System.Int32)DDTypes.SQLDD_LOBCMIXED:
              case (System.Int32)DDTypes.SQLDD_XMLSTR_EXTENC: // 102, 104, 106, 108, 114
                if (9 == d.DDExtDtaLenSize)
                {
                  // Extended Data - Length greater than maximum of 32K - 1.
                  // We need to get an L8 type field
                  // This takes care of LOB atleast till 2GB
                  // The first byte is always zero according to DRDA spec.
                  byte flag = GetByte();
                  long iDataLength = GetInt64BE();
                  if (iDataLength > System.Int32.MaxValue)
                  {
                    // More than 2GB of data not supported. This is a bug
                    throw ADP.TraceException(new DataException("iDataLength = " + iDataLength));
                  }
                  if (1 == flag)
                  {
                    size = (int)iDataLength;
                  }
                  else if (3 == flag)
                  {
                    size = 8; // NULL or Default
                  }
                  else
                  {
                    size = 0; // EMPTY
                  }
                }
                else
                {
                  size = d.DDExtDtaLenSize;
                }
                break;
              case (System.Int32)DDTypes.SQLDD_DATE: // 56
                // dd/mm/yyyy where / is any non-numeric characterX
                size = 10;
                break;
              case (System.Int32)DDTypes.SQLDD_TIME: // 58
                // hh:mm:ss
                size = 8;
                break;
              case (System.Int32)DDTypes.SQLDD_TIMESTAMP: // 60
                // yyyy-mm-dd-hh.mm.ss.nnnnnnnnn
                if (m_command.Connection != null && m_command.Connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
                {
                  size = 32;
                }
                else
                  size = 26;
                break;
              case (System.Int32)DDTypes.SQLDD_DECIMAL: // 32, 34, 36
              case (System.Int32)DDTypes.SQLDD_ZONED:
              case (System.Int32)DDTypes.SQLDD_ZONED2:
                unsafe
                {
                  // Note that d.DDtype is short
                  fixed (uint* pTemp = &d.DDlen)
                  {
                    byte* pByte = (byte*)pTemp;
                    size = *((byte*)(pByte + 2));
                    if ((d.DDtype & 0xFFFE) == (System.Int32)DDTypes.SQLDD_DECIMAL)
                      size = size / 2 + 1;
                  }
                }
                break;
              case (System.Int32)DDTypes.SQLDD_FBYTES:
              case (System.Int32)DDTypes.SQLDD_FCSBCS:
              case (System.Int32)DDTypes.SQLDD_FCDBCS:
              case (System.Int32)DDTypes.SQLDD_FCMIXED: // 62, 72, 78, 84
                size = (int)d.DDlen;
                break;
              case (System.Int32)DDTypes.SQLDD_ROWID:
              case (System.Int32)DDTypes.SQLDD_VBYTES:
              case (System.Int32)DDTypes.SQLDD_LVBYTES:
              case (System.Int32)DDTypes.SQLDD_VCSBCS:
              case (System.Int32)DDTypes.SQLDD_LVCSBCS:
              case (System.Int32)DDTypes.SQLDD_VCMIXED:
              case (System.Int32)DDTypes.SQLDD_LVCMIXED:
                // Get the 2 byte prefix to determine the length of the string
                size = GetInt16BE();
                break;
              case (System.Int32)DDTypes.SQLDD_VCDBCS:
              case (System.Int32)DDTypes.SQLDD_LVCDBCS: // 82, 80
                size = GetInt16BE() * 2;
                break;
              case (System.Int32)DDTypes.SQLDD_INVALID:
              case (System.Int32)DDTypes.SQLDD_INVALID2:
              case (System.Int32)DDTypes.SQLDD_NINT4_BE:
              case (System.Int32)DDTypes.SQLDD_NINT4_LE:
              case (System.Int32)DDTypes.SQLDD_NINT2_BE:
              case (System.Int32)DDTypes.SQLDD_NINT2_LE:
              case (System.Int32)DDTypes.SQLDD_NINT1_BE:
              case (System.Int32)DDTypes.SQLDD_INT1_LE:
              case (System.Int32)DDTypes.SQLDD_NINT1_LE:
              case (System.Int32)DDTypes.SQLDD_FLT16_370:
              case (System.Int32)DDTypes.SQLDD_NFLT16_370:
              case (System.Int32)DDTypes.SQLDD_FLT16_IEEE_BE:
              case (System.Int32)DDTypes.SQLDD_NFLT16_IEEE_BE:
              case (System.Int32)DDTypes.SQLDD_FLT16_IEEE_LE:
              case (System.Int32)DDTypes.SQLDD_NFLT16_IEEE_LE:
              case (System.Int32)DDTypes.SQLDD_NFLT8_370:
              case (System.Int32)DDTypes.SQLDD_NFLT8_IEEE_BE:
              case (System.Int32)DDTypes.SQLDD_NFLT8_IEEE_LE:
              case (System.Int32)DDTypes.SQLDD_NFLT4_370:
              case (System.Int32)DDTypes.SQLDD_NFLT4_IEEE_BE:
              case (System.Int32)DDTypes.SQLDD_NFLT4_IEEE_LE:
              case (System.Int32)DDTypes.SQLDD_NDECIMAL:
              case (System.Int32)DDTypes.SQLDD_NZONED:
              case (System.Int32)DDTypes.SQLDD_NZONED2:
              case (System.Int32)DDTypes.SQLDD_NNUMCHAR:
              case (System.Int32)DDTypes.SQLDD_RSETLOC_BE:
              case (System.Int32)DDTypes.SQLDD_NRSETLOC_BE:
              case (System.Int32)DDTypes.SQLDD_RSETLOC_LE:
              case (System.Int32)DDTypes.SQLDD_NRSETLOC_LE:
              case (System.Int32)DDTypes.SQLDD_NINT8_BE:
              case (System.Int32)DDTypes.SQLDD_NINT8_LE:
              case (System.Int32)DDTypes.SQLDD_NLOBBLOC:
              case (System.Int32)DDTypes.SQLDD_NLOBCLOC:
              case (System.Int32)DDTypes.SQLDD_NLOBCDBCSLOC:
              case (System.Int32)DDTypes.SQLDD_NROWID:
              case (System.Int32)DDTypes.SQLDD_NDATE:
              case (System.Int32)DDTypes.SQLDD_NTIME:
              case (System.Int32)DDTypes.SQLDD_NTIMESTAMP:
              case (System.Int32)DDTypes.SQLDD_NFBYTES:
              case (System.Int32)DDTypes.SQLDD_NVBYTES:
              case (System.Int32)DDTypes.SQLDD_NLVBYTES:
              case (System.Int32)DDTypes.SQLDD_NNTBYTES:
              case (System.Int32)DDTypes.SQLDD_NTSBCS:
              case (System.Int32)DDTypes.SQLDD_NNTSBCS:
              case (System.Int32)DDTypes.SQLDD_NFCSBCS:
              case (System.Int32)DDTypes.SQLDD_NVCSBCS:
              case (System.Int32)DDTypes.SQLDD_NLVCSBCS:
              case (System.Int32)DDTypes.SQLDD_NFCDBCS:
              case (System.Int32)DDTypes.SQLDD_NVCDBCS:
              case (System.Int32)DDTypes.SQLDD_NLVCDBCS:
              case (System.Int32)DDTypes.SQLDD_NFCMIXED:
              case (System.Int32)DDTypes.SQLDD_NVCMIXED:
              case (System.Int32)DDTypes.SQLDD_NLVCMIXED:
              case (System.Int32)DDTypes.SQLDD_NNTMIXED:
              case (System.Int32)DDTypes.SQLDD_PASLSBYTES:
              case (System.Int32)DDTypes.SQLDD_NPASLSBYTES:
              case (System.Int32)DDTypes.SQLDD_PASLSSBCS:
              case (System.Int32)DDTypes.SQLDD_NPASLSSBCS:
              case (System.Int32)DDTypes.SQLDD_PASLSMIXED:
              case (System.Int32)DDTypes.SQLDD_NPASLSMIXED:
              case (System.Int32)DDTypes.SQLDD_SBCSDLINK:
              case (System.Int32)DDTypes.SQLDD_NSBCSDLINK:
              case (System.Int32)DDTypes.SQLDD_MIXEDDLINK:
              case (System.Int32)DDTypes.SQLDD_NMIXEDDLINK:
              case (System.Int32)DDTypes.SQLDD_NLOBBYTES:
              case (System.Int32)DDTypes.SQLDD_NLOBCSBCS:
              case (System.Int32)DDTypes.SQLDD_NLOBCDBCS:
              case (System.Int32)DDTypes.SQLDD_NLOBCMIXED:
              case (System.Int32)DDTypes.SQLDD_NBOOL:
              case (System.Int32)DDTypes.SQLDD_XMLSTR_INTENC:
              case (System.Int32)DDTypes.SQLDD_NXMLSTR_INTENC:
              default:
                throw ODC.UnknownDB2Type(DB2DataDescriptor.DDTypeToDB2Type(d.DDtype));
            }
            // Reuse buffer to skip data
            if (m_iBytesLeft >= size)
            {
              IncrementDataBuffer(size);
            }
            else
            {
              bool bColumnRead = false;

              while (false == bColumnRead)
              {
                if (m_iBytesLeft < size)
                {
                  size -= m_iBytesLeft;
                  IncrementDataBuffer(m_iBytesLeft);
                  GetNextDataBuffer();
                }
                else
                {
                  IncrementDataBuffer(size);
                  bColumnRead = true;
                }
              }
            }
          }
          count++;
        }
      }
      if (bTrace)
      {
        DB2Trace.PDExit1(446825523u, 0, traceData, 34u, 0, (object)bMoreRows);
      }

      return bMoreRows;
    }

    /////////////////////////////////////////////////////////////////
    // Private methods
    /////////////////////////////////////////////////////////////////
    unsafe private void IncrementDataBuffer(int uiBytes)
    {
      m_pDataBuffer += uiBytes;
      m_iBytesLeft -= uiBytes;
    }

    [SecuritySafeCritical]
    unsafe private bool GetFirstDataBuffer()
    {
      bool bMoreData = true;

      // Make sure all pointers are null to avoid data corruption
      m_pDataBuffer = null;
      m_iBytesLeft = 0;

      DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetNextDataBufferADONET(m_hStmt, m_numRowsRead, out m_iBytesLeft, out m_pDataBuffer, m_dataInfoList.RowSetEXTDTACount);

      if (DB232.RETCODE.TOLERATED_ERROR == rc)
      {
        if (null != m_command.Connection.infoMessageEventHandler)
        {
          DB2ErrorCollection errors = DB232.GetDiagErrors(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
          m_command.Connection.OnInfoMessage(new DB2InfoMessageEventArgs(errors));
        }
        rc = DB232.RETCODE.NO_DATA; // To return no data.
      }


      if (DB232.RETCODE.NO_DATA == rc)
      {
        bMoreData = false;
      }
      else if (DB232.RETCODE.SUCCESS != rc)
      {
        m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
      }
      return bMoreData;
    }

    [SecuritySafeCritical]
    unsafe private void GetNextDataBuffer()
    {
      // Make sure all pointers are null to avoid data corruption
      m_pDataBuffer = null;
      m_iBytesLeft = 0;

      DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetNextDataBufferADONET(m_hStmt, m_numRowsRead, out m_iBytesLeft, out m_pDataBuffer, m_dataInfoList.RowSetEXTDTACount);

      if (DB232.RETCODE.TOLERATED_ERROR == rc)
      {
        if (null != m_command.Connection.infoMessageEventHandler)
        {
          DB2ErrorCollection errors = DB232.GetDiagErrors(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
          m_command.Connection.OnInfoMessage(new DB2InfoMessageEventArgs(errors));
        }
        rc = DB232.RETCODE.NO_DATA; // To return no data.
      }

      if (DB232.RETCODE.SUCCESS != rc)
      {
        m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
      }
    }

    [SecuritySafeCritical]
    unsafe private bool ParseSqlca()
    {
      bool bMoreData = true;

      DB232.RETCODE rc = (DB232.RETCODE)
        UnsafeNativeMethods.DB232.SQLParseSqlcaADONET(m_hStmt,
        ref m_iBytesLeft, ref m_pDataBuffer, m_dataInfoList.RowSetEXTDTACount, m_fetchParams.IsEOF);

      if (DB232.RETCODE.NO_DATA == rc)
      {
        bMoreData = false;
      }
      else if (DB232.RETCODE.SUCCESS != rc)
      {
        m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
      }
      return bMoreData;
    }

    unsafe private void ReadBytesSpanBuffers(byte* pTargetBuffer, int iCopyLength)
    {
      bool bDLCopied = false;

      if (null == pTargetBuffer)
        ADP.TraceException(new Exception("null == pTargetBuffer"));

      for (; false == bDLCopied; )
      {
        if (m_iBytesLeft < iCopyLength)
        {
          for (int j = 0; j < m_iBytesLeft; j++)
            pTargetBuffer[j] = m_pDataBuffer[j];

          iCopyLength -= m_iBytesLeft;
          pTargetBuffer += m_iBytesLeft;
          IncrementDataBuffer(m_iBytesLeft);
          GetNextDataBuffer();
        }
        else
        {
          for (int j = 0; j < iCopyLength; j++)
            pTargetBuffer[j] = m_pDataBuffer[j];

          IncrementDataBuffer(iCopyLength);
          bDLCopied = true;
        }
      }
    }

    unsafe private sbyte GetSByte()
    {
      sbyte bData = 0;
      if (m_iBytesLeft >= 1)
      {
        bData = (sbyte)*m_pDataBuffer;
        IncrementDataBuffer(1);
      }
      else
      {
        GetNextDataBuffer();
        bData = (sbyte)*m_pDataBuffer;
        IncrementDataBuffer(1);
      }
      return bData;
    }

    unsafe private byte GetByte()
    {
      byte bData = 0;
      if (m_iBytesLeft >= 1)
      {
        bData = (byte)*m_pDataBuffer;
        IncrementDataBuffer(1);
      }
      else
      {
        GetNextDataBuffer();
        bData = (byte)*m_pDataBuffer;
        IncrementDataBuffer(1);
      }
      return bData;
    }

    unsafe private long GetInt64BE()
    {
      long i64BE;
      byte* pDest = (byte*)&i64BE;

      if (m_iBytesLeft >= 8)
      {
        *(pDest + 7) = *(m_pDataBuffer + 0);
        *(pDest + 6) = *(m_pDataBuffer + 1);
        *(pDest + 5) = *(m_pDataBuffer + 2);
        *(pDest + 4) = *(m_pDataBuffer + 3);
        *(pDest + 3) = *(m_pDataBuffer + 4);
        *(pDest + 2) = *(m_pDataBuffer + 5);
        *(pDest + 1) = *(m_pDataBuffer + 6);
        *(pDest + 0) = *(m_pDataBuffer + 7);

        IncrementDataBuffer(8);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 8);

        *(pDest + 7) = *(m_pScratchBuffer + 0);
        *(pDest + 6) = *(m_pScratchBuffer + 1);
        *(pDest + 5) = *(m_pScratchBuffer + 2);
        *(pDest + 4) = *(m_pScratchBuffer + 3);
        *(pDest + 3) = *(m_pScratchBuffer + 4);
        *(pDest + 2) = *(m_pScratchBuffer + 5);
        *(pDest + 1) = *(m_pScratchBuffer + 6);
        *(pDest + 0) = *(m_pScratchBuffer + 7);
      }

      return i64BE;
    }

    unsafe private int GetInt32BE()
    {
      int i32BE;

      if (m_iBytesLeft >= 4)
      {
        i32BE = (*(m_pDataBuffer) << 24) | (*(m_pDataBuffer + 1) << 16) | (*(m_pDataBuffer + 2) << 8) | *(m_pDataBuffer + 3);
        IncrementDataBuffer(4);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        i32BE = (*(m_pScratchBuffer) << 24) | (*(m_pScratchBuffer + 1) << 16) | (*(m_pScratchBuffer + 2) << 8) | *(m_pScratchBuffer + 3);
      }

      return i32BE;
    }

    unsafe private short GetInt16BE()
    {
      short i16BE;

      if (m_iBytesLeft >= 2)
      {
        i16BE = (short)((*m_pDataBuffer << 8) | *(m_pDataBuffer + 1));
        IncrementDataBuffer(2);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 2);
        i16BE = (short)((*m_pScratchBuffer << 8) | *(m_pScratchBuffer + 1));
      }

      return i16BE;
    }

    unsafe private void ReadInt16BE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      if (m_iBytesLeft >= 2)
      {
        dataWrapper.Int16Value = (short)((*m_pDataBuffer << 8) | *(m_pDataBuffer + 1));
        IncrementDataBuffer(2);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 2);
        dataWrapper.Int16Value = (short)((*m_pScratchBuffer << 8) | *(m_pScratchBuffer + 1));
      }
    }

    unsafe private void ReadInt16LE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      if (m_iBytesLeft >= 2)
      {
        dataWrapper.Int16Value = (short)((*(m_pDataBuffer + 1) << 8) | *m_pDataBuffer);
        IncrementDataBuffer(2);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 2);
        dataWrapper.Int16Value = (short)((*(m_pScratchBuffer + 1) << 8) | *m_pScratchBuffer);
      }
    }

    unsafe private void ReadInt32BE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      if (m_iBytesLeft >= 4)
      {
        dataWrapper.Int32Value = (*(m_pDataBuffer) << 24) | (*(m_pDataBuffer + 1) << 16) | (*(m_pDataBuffer + 2) << 8) | *(m_pDataBuffer + 3);
        IncrementDataBuffer(4);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        dataWrapper.Int32Value = (*(m_pScratchBuffer) << 24) | (*(m_pScratchBuffer + 1) << 16) | (*(m_pScratchBuffer + 2) << 8) | *(m_pScratchBuffer + 3);
      }
    }

    unsafe private void ReadInt32LE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      if (m_iBytesLeft >= 4)
      {
        dataWrapper.Int32Value = (*(m_pDataBuffer + 3) << 24) | (*(m_pDataBuffer + 2) << 16) | (*(m_pDataBuffer + 1) << 8) | *(m_pDataBuffer);
        IncrementDataBuffer(4);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        dataWrapper.Int32Value = (*(m_pScratchBuffer + 3) << 24) | (*(m_pScratchBuffer + 2) << 16) | (*(m_pScratchBuffer + 1) << 8) | *(m_pScratchBuffer);
      }
    }

    unsafe private void ReadInt64BE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      long i64BE;
      byte* pDest = (byte*)&i64BE;

      if (m_iBytesLeft >= 8)
      {
        *(pDest + 7) = *(m_pDataBuffer + 0);
        *(pDest + 6) = *(m_pDataBuffer + 1);
        *(pDest + 5) = *(m_pDataBuffer + 2);
        *(pDest + 4) = *(m_pDataBuffer + 3);
        *(pDest + 3) = *(m_pDataBuffer + 4);
        *(pDest + 2) = *(m_pDataBuffer + 5);
        *(pDest + 1) = *(m_pDataBuffer + 6);
        *(pDest + 0) = *(m_pDataBuffer + 7);

        IncrementDataBuffer(8);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 8);

        *(pDest + 7) = *(m_pScratchBuffer + 0);
        *(pDest + 6) = *(m_pScratchBuffer + 1);
        *(pDest + 5) = *(m_pScratchBuffer + 2);
        *(pDest + 4) = *(m_pScratchBuffer + 3);
        *(pDest + 3) = *(m_pScratchBuffer + 4);
        *(pDest + 2) = *(m_pScratchBuffer + 5);
        *(pDest + 1) = *(m_pScratchBuffer + 6);
        *(pDest + 0) = *(m_pScratchBuffer + 7);
      }
      dataWrapper.Int64Value = i64BE;
    }

    unsafe private void ReadInt64LE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      long i64LE;
      byte* pDest = (byte*)&i64LE;

      if (m_iBytesLeft >= 8)
      {
        *(pDest + 0) = *(m_pDataBuffer + 0);
        *(pDest + 1) = *(m_pDataBuffer + 1);
        *(pDest + 2) = *(m_pDataBuffer + 2);
        *(pDest + 3) = *(m_pDataBuffer + 3);
        *(pDest + 4) = *(m_pDataBuffer + 4);
        *(pDest + 5) = *(m_pDataBuffer + 5);
        *(pDest + 6) = *(m_pDataBuffer + 6);
        *(pDest + 7) = *(m_pDataBuffer + 7);

        IncrementDataBuffer(8);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 8);

        *(pDest + 0) = *(m_pScratchBuffer + 0);
        *(pDest + 1) = *(m_pScratchBuffer + 1);
        *(pDest + 2) = *(m_pScratchBuffer + 2);
        *(pDest + 3) = *(m_pScratchBuffer + 3);
        *(pDest + 4) = *(m_pScratchBuffer + 4);
        *(pDest + 5) = *(m_pScratchBuffer + 5);
        *(pDest + 6) = *(m_pScratchBuffer + 6);
        *(pDest + 7) = *(m_pScratchBuffer + 7);
      }
      dataWrapper.Int64Value = i64LE;
    }

    unsafe private void ReadSingle370(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      byte* pLocalBuffer;

      if (m_iBytesLeft >= 4)
      {
        pLocalBuffer = m_pDataBuffer;
        IncrementDataBuffer(4);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        pLocalBuffer = m_pScratchBuffer;
      }

      byte* pdata = stackalloc byte[8];

      for (int i = 0; i < 4; ++i)
      {
        pdata[i] = pLocalBuffer[i];
      }

      for (int i = 4; i < 8; ++i)
      {
        pdata[i] = 0;
      }
      double num = DB2DataBuffer.GetDoubleFromFloat370(pdata, 8);
      dataWrapper.DB2Real370Value = new DB2Real370(num);
    }

    unsafe private void ReadSingleIEEEBE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      float singleBE;
      byte* pDest = (byte*)&singleBE;

      if (m_iBytesLeft >= 4)
      {
        *(pDest + 3) = *(m_pDataBuffer + 0);
        *(pDest + 2) = *(m_pDataBuffer + 1);
        *(pDest + 1) = *(m_pDataBuffer + 2);
        *(pDest + 0) = *(m_pDataBuffer + 3);

        IncrementDataBuffer(4);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);

        *(pDest + 3) = *(m_pScratchBuffer + 0);
        *(pDest + 2) = *(m_pScratchBuffer + 1);
        *(pDest + 1) = *(m_pScratchBuffer + 2);
        *(pDest + 0) = *(m_pScratchBuffer + 3);
      }
      dataWrapper.SingleValue = singleBE;
    }

    unsafe private void ReadSingleIEEELE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      float singleLE;
      byte* pDest = (byte*)&singleLE;

      if (m_iBytesLeft >= 4)
      {
        *(pDest + 0) = *(m_pDataBuffer + 0);
        *(pDest + 1) = *(m_pDataBuffer + 1);
        *(pDest + 2) = *(m_pDataBuffer + 2);
        *(pDest + 3) = *(m_pDataBuffer + 3);

        IncrementDataBuffer(4);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);

        *(pDest + 0) = *(m_pScratchBuffer + 0);
        *(pDest + 1) = *(m_pScratchBuffer + 1);
        *(pDest + 2) = *(m_pScratchBuffer + 2);
        *(pDest + 3) = *(m_pScratchBuffer + 3);
      }

      dataWrapper.SingleValue = singleLE;
    }

    unsafe private void ReadDouble370(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      byte* pLocalBuffer;

      if (m_iBytesLeft >= 8)
      {
        pLocalBuffer = m_pDataBuffer;
        IncrementDataBuffer(8);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 8);
        pLocalBuffer = m_pScratchBuffer;
      }
      dataWrapper.DoubleValue = DB2DataBuffer.GetDoubleFromFloat370(pLocalBuffer, 8);
    }

    unsafe private void ReadDoubleIEEEBE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      double doubleBE;
      byte* pDest = (byte*)&doubleBE;

      if (m_iBytesLeft >= 8)
      {
        *(pDest + 7) = *(m_pDataBuffer + 0);
        *(pDest + 6) = *(m_pDataBuffer + 1);
        *(pDest + 5) = *(m_pDataBuffer + 2);
        *(pDest + 4) = *(m_pDataBuffer + 3);
        *(pDest + 3) = *(m_pDataBuffer + 4);
        *(pDest + 2) = *(m_pDataBuffer + 5);
        *(pDest + 1) = *(m_pDataBuffer + 6);
        *(pDest + 0) = *(m_pDataBuffer + 7);

        IncrementDataBuffer(8);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 8);

        *(pDest + 7) = *(m_pScratchBuffer + 0);
        *(pDest + 6) = *(m_pScratchBuffer + 1);
        *(pDest + 5) = *(m_pScratchBuffer + 2);
        *(pDest + 4) = *(m_pScratchBuffer + 3);
        *(pDest + 3) = *(m_pScratchBuffer + 4);
        *(pDest + 2) = *(m_pScratchBuffer + 5);
        *(pDest + 1) = *(m_pScratchBuffer + 6);
        *(pDest + 0) = *(m_pScratchBuffer + 7);
      }

      dataWrapper.DoubleValue = doubleBE;
    }

    unsafe private void ReadDoubleIEEELE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      double doubleLE;
      byte* pDest = (byte*)&doubleLE;

      if (m_iBytesLeft >= 8)
      {
        *(pDest + 0) = *(m_pDataBuffer + 0);
        *(pDest + 1) = *(m_pDataBuffer + 1);
        *(pDest + 2) = *(m_pDataBuffer + 2);
        *(pDest + 3) = *(m_pDataBuffer + 3);
        *(pDest + 4) = *(m_pDataBuffer + 4);
        *(pDest + 5) = *(m_pDataBuffer + 5);
        *(pDest + 6) = *(m_pDataBuffer + 6);
        *(pDest + 7) = *(m_pDataBuffer + 7);

        IncrementDataBuffer(8);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 8);

        *(pDest + 0) = *(m_pScratchBuffer + 0);
        *(pDest + 1) = *(m_pScratchBuffer + 1);
        *(pDest + 2) = *(m_pScratchBuffer + 2);
        *(pDest + 3) = *(m_pScratchBuffer + 3);
        *(pDest + 4) = *(m_pScratchBuffer + 4);
        *(pDest + 5) = *(m_pScratchBuffer + 5);
        *(pDest + 6) = *(m_pScratchBuffer + 6);
        *(pDest + 7) = *(m_pScratchBuffer + 7);
      }

      dataWrapper.DoubleValue = doubleLE;
    }

    private void ReadFixedChar(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      ReadString(dataWrapper, ddEntry, (int)ddEntry.DDlen);
    }

    private void ReadVarChar(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      ReadString(dataWrapper, ddEntry, GetInt16BE());
    }

    private void ReadFixedGraphic(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      ReadString(dataWrapper, ddEntry, ((int)ddEntry.DDlen) * 2);
    }

    private void ReadVarGraphic(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      ReadString(dataWrapper, ddEntry, GetInt16BE() * 2);
    }

    private void ReadFixedBinary(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      dataWrapper.BytesValue = GetBytes((int)ddEntry.DDlen);
    }

    private void ReadVarBinary(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      dataWrapper.BytesValue = GetBytes(GetInt16BE());
    }

    private void ReadRowId(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      dataWrapper.BytesValue = GetBytes(GetInt16BE());
      dataWrapper.DWType = DWTypes.RowId;
    }

    unsafe private byte[] GetBytes(int iSourceBytes)
    {
      byte[] bSrcBytes = new byte[iSourceBytes];

      if (m_iBytesLeft >= iSourceBytes)
      {
        for (int i = 0; i < iSourceBytes; i++)
          bSrcBytes[i] = m_pDataBuffer[i];

        IncrementDataBuffer(iSourceBytes);
      }
      else
      {
        fixed (byte* p = &bSrcBytes[0])
          ReadBytesSpanBuffers(p, iSourceBytes);
      }

      return bSrcBytes;
    }

    unsafe private void ReadLobOrXml(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      Byte flag = 2;
      int iDataLength = 0;
      int iQueryDataLength = 0;
      DB2Type db2Type = DB2DataDescriptor.DDTypeToDB2Type(ddEntry.DDtype);

      // Discard previously held blobs
      dataWrapper.DisposeLob();

      if (9 == ddEntry.DDExtDtaLenSize)
      {
        // The first byte is always zero according to DRDA spec.
        flag = (byte)GetByte();
        long iDataLen = GetInt64BE();
        if (iDataLen > System.Int32.MaxValue)
        {
          // More than 2GB of data not supported. This is a bug
          throw ADP.TraceException(new DataException("iDataLength = " + iDataLen));
        }
        iDataLength = (int)iDataLen;
      }
      else if (4 == ddEntry.DDExtDtaLenSize)
      {
        iDataLength = GetInt32BE();
      }
      else if (2 == ddEntry.DDExtDtaLenSize)
      {
        iDataLength = GetInt16BE();
      }
      else if (8 == ddEntry.DDExtDtaLenSize)
      {
        long iDataLen = GetInt64BE();
        if (iDataLen > System.Int32.MaxValue)
        {
          // More than 2GB of data not supported. This is a bug
          throw ADP.TraceException(new DataException("iDataLength = " + iDataLen));
        }
        iDataLength = (int)iDataLen;
      }
      else
      {
        throw ADP.TraceException(new DataException("DDExtDtaLenSize = " + ddEntry.DDExtDtaLenSize));
      }

      // Even for Clob and Dbclob, iDataLength represents bytes, not characters.
      if (DB2Type.DbClob == db2Type)
      {
        iQueryDataLength = iDataLength * 2;
      }
      else
      {
        iQueryDataLength = iDataLength;
      }

      byte* pQDataBuf;

      m_dataInfoList.Add(dataWrapper.m_iCol, flag, iQueryDataLength, out pQDataBuf);

      if (0 == iQueryDataLength)
      {
        if (DB2Type.Xml == db2Type)
        {
          dataWrapper.XmlBytesValue = new Byte[0];
        }
        else if (DB2Type.Blob == db2Type || DB2Type.Byte == db2Type)
        {
          dataWrapper.LobBytesValue = new Byte[0];
        }
        else
        {
          if (DB2Type.Clob != db2Type && DB2Type.DbClob != db2Type && DB2Type.Text != db2Type)
          {
            ADP.TraceException(new Exception("Unexpected db2Type: " + db2Type));
          }
          dataWrapper.LobStringValue = String.Empty;
        }
      }
      else if (1 == flag)
      {
        if (DB2Type.Xml == db2Type)
        {
          dataWrapper.XmlBytesValue = GetBytes(iQueryDataLength);
        }
        else if (DB2Type.Blob == db2Type || DB2Type.Byte == db2Type)
        {
          dataWrapper.LobBytesValue = GetBytes(iQueryDataLength);
        }
        else
        {
          if (DB2Type.Clob != db2Type && DB2Type.DbClob != db2Type && DB2Type.Text != db2Type)
          {
            ADP.TraceException(new Exception("Unexpected db2Type: " + db2Type));
          }
          ReadLobString(dataWrapper, ddEntry, iQueryDataLength);
        }
      }
      else
      {
        if (DB2Type.Xml == db2Type)
        {
          dataWrapper.XmlStreamLength = iQueryDataLength;
        }
        else if (DB2Type.Blob == db2Type || DB2Type.Byte == db2Type)
        {
          dataWrapper.BinaryStreamLength = iQueryDataLength;
        }
        else
        {
          if (DB2Type.Clob != db2Type && DB2Type.DbClob != db2Type && DB2Type.Text != db2Type)
          {
            ADP.TraceException(new Exception("Unexpected db2Type: " + db2Type));
          }
          dataWrapper.CharacterStreamLength = iQueryDataLength;
        }

        if (3 == flag)
        {
          dataWrapper.m_testFlag = 1;
          // EXTD data is not in databuffer.
          if (m_iBytesLeft >= 8)
          {
            for (int i = 0; i < 8; i++)
              pQDataBuf[i] = m_pDataBuffer[i];
            IncrementDataBuffer(8);
          }
          else
          {
            ReadBytesSpanBuffers(pQDataBuf, 8);
          }
        }
      }
    }

    unsafe private void ReadDate(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      byte* pLocalBuffer;

      if (m_iBytesLeft >= 10)
      {
        pLocalBuffer = m_pDataBuffer;
        IncrementDataBuffer(10);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 10);
        pLocalBuffer = m_pScratchBuffer;
      }
      DateTime dt;
      if (m_outputDD.typDefNam == DRDA_TYPDEFNAM_IEEE ||  // PC client.
          m_outputDD.typDefNam == DRDA_TYPDEFNAM_INTEL || // PC server.
          ddEntry.DDcodepage == DB2ConvUtil.SQL_CP_1208 ||   // UNIX (UTF-8 code page).
          ddEntry.DDcodepage == DB2ConvUtil.SQL_CP_UTF16BE)   // UNIX (unicode code page).
      {
        if (*(pLocalBuffer + 2) == '/')
          dt = new DateTime(((*(pLocalBuffer + 6)) - 48) * 1000 + ((*(pLocalBuffer + 7)) - 48) * 100 + ((*(pLocalBuffer + 8)) - 48) * 10 + (*(pLocalBuffer + 9) - 48),
                          ((*pLocalBuffer) - 48) * 10 + (*(pLocalBuffer + 1) - 48),
                          ((*(pLocalBuffer + 3)) - 48) * 10 + (*(pLocalBuffer + 4) - 48));
        else if (*(pLocalBuffer + 2) == '.')
          dt = new DateTime(((*(pLocalBuffer + 6)) - 48) * 1000 + ((*(pLocalBuffer + 7)) - 48) * 100 + ((*(pLocalBuffer + 8)) - 48) * 10 + (*(pLocalBuffer + 9) - 48),
                           ((*(pLocalBuffer + 3)) - 48) * 10 + (*(pLocalBuffer + 4) - 48),
                           ((*pLocalBuffer) - 48) * 10 + (*(pLocalBuffer + 1) - 48));
        else
          dt = new DateTime(((*pLocalBuffer) - 48) * 1000 + ((*(pLocalBuffer + 1)) - 48) * 100 + ((*(pLocalBuffer + 2)) - 48) * 10 + (*(pLocalBuffer + 3) - 48),
                           ((*(pLocalBuffer + 5)) - 48) * 10 + (*(pLocalBuffer + 6) - 48),
                           ((*(pLocalBuffer + 8)) - 48) * 10 + (*(pLocalBuffer + 9) - 48));

        dataWrapper.DB2TimeStampValue = new DB2TimeStamp(pLocalBuffer, dt, false);
        dataWrapper.DWType = DWTypes.DateTime;
      }
      else
      {
        Sqlocvcbx.Initialize(m_pConvCB);
        int cLen, cLenO;
        int rc = DB2ConvUtil.ConvertCp(pLocalBuffer, m_pBigScratchBuffer, 10, CLIENT_CONV_BIG_SCRATCH_SIZE,
                                         &cLen, &cLenO,
                                        ddEntry.DDcodepage, // Source code page.
                                        DB2ConvUtil.SQL_CP_1208, // Target code page (UTF-8).
                                        m_pConvCB);
        if (rc == 0)
        {
          if (*(m_pBigScratchBuffer + 2) == '/')
            dt = new DateTime(((*(m_pBigScratchBuffer + 6)) - 48) * 1000 + ((*(m_pBigScratchBuffer + 7)) - 48) * 100 + ((*(m_pBigScratchBuffer + 8)) - 48) * 10 + (*(m_pBigScratchBuffer + 9) - 48),
                            ((*m_pBigScratchBuffer) - 48) * 10 + (*(m_pBigScratchBuffer + 1) - 48),
                            ((*(m_pBigScratchBuffer + 3)) - 48) * 10 + (*(m_pBigScratchBuffer + 4) - 48));
          else if (*(m_pBigScratchBuffer + 2) == '.')
            dt = new DateTime(((*(m_pBigScratchBuffer + 6)) - 48) * 1000 + ((*(m_pBigScratchBuffer + 7)) - 48) * 100 + ((*(m_pBigScratchBuffer + 8)) - 48) * 10 + (*(m_pBigScratchBuffer + 9) - 48),
                             ((*(m_pBigScratchBuffer + 3)) - 48) * 10 + (*(m_pBigScratchBuffer + 4) - 48),
                             ((*m_pBigScratchBuffer) - 48) * 10 + (*(m_pBigScratchBuffer + 1) - 48));
          else
            dt = new DateTime(((*m_pBigScratchBuffer) - 48) * 1000 + ((*(m_pBigScratchBuffer + 1)) - 48) * 100 + ((*(m_pBigScratchBuffer + 2)) - 48) * 10 + (*(m_pBigScratchBuffer + 3) - 48),
                             ((*(m_pBigScratchBuffer + 5)) - 48) * 10 + (*(m_pBigScratchBuffer + 6) - 48),
                             ((*(m_pBigScratchBuffer + 8)) - 48) * 10 + (*(m_pBigScratchBuffer + 9) - 48));
          dataWrapper.DB2TimeStampValue = new DB2TimeStamp(m_pBigScratchBuffer, dt, false);
          dataWrapper.DWType = DWTypes.DateTime;
        }
        else
        {
          throw ADP.TraceException(new DataException("rc = " + rc));
        }
      }
    }

    unsafe private void ReadTime(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      byte* pLocalBuffer;

      if (m_iBytesLeft >= 8)
      {
        pLocalBuffer = m_pDataBuffer;
        IncrementDataBuffer(8);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 8);
        pLocalBuffer = m_pScratchBuffer;
      }

      if (m_outputDD.typDefNam == DRDA_TYPDEFNAM_IEEE ||  // PC client.
          m_outputDD.typDefNam == DRDA_TYPDEFNAM_INTEL || // PC server.
          ddEntry.DDcodepage == DB2ConvUtil.SQL_CP_1208 ||   // UNIX (UTF-8 code page).
          ddEntry.DDcodepage == DB2ConvUtil.SQL_CP_UTF16BE)   // UNIX (unicode code page).
      {
        TimeSpan ts = new TimeSpan(((*pLocalBuffer) - 48) * 10 + (*(pLocalBuffer + 1) - 48), ((*(pLocalBuffer + 3)) - 48) * 10 + (*(pLocalBuffer + 4) - 48), ((*(pLocalBuffer + 6)) - 48) * 10 + (*(pLocalBuffer + 7) - 48));
        dataWrapper.TimeSpanValue = ts;
      }
      else
      {
        Sqlocvcbx.Initialize(m_pConvCB);
        int cLen, cLenO;
        int rc = DB2ConvUtil.ConvertCp(pLocalBuffer, m_pBigScratchBuffer, 8, CLIENT_CONV_BIG_SCRATCH_SIZE,
                                        &cLen, &cLenO,
                                        ddEntry.DDcodepage, // Source code page.
                                        DB2ConvUtil.SQL_CP_1208, // Target code page (UTF-8).
                                        m_pConvCB);
        if (rc == 0)
        {
          TimeSpan ts = new TimeSpan(((*m_pBigScratchBuffer) - 48) * 10 + (*(m_pBigScratchBuffer + 1) - 48), ((*(m_pBigScratchBuffer + 3)) - 48) * 10 + (*(m_pBigScratchBuffer + 4) - 48), ((*(m_pBigScratchBuffer + 6)) - 48) * 10 + (*(m_pBigScratchBuffer + 7) - 48));
          dataWrapper.TimeSpanValue = ts;
        }
        else
        {
          throw ADP.TraceException(new DataException("rc = " + rc));
        }
      }
    }

    unsafe private void ReadTimestamp(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      byte* pLocalBuffer;

      if (m_iBytesLeft >= ddEntry.DDlen)
      {
        pLocalBuffer = m_pDataBuffer;
        IncrementDataBuffer((int)ddEntry.DDlen);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, (int)ddEntry.DDlen);
        pLocalBuffer = m_pScratchBuffer;
      }
      int numFractionDigits = (int)ddEntry.DDlen - 20;
      if (numFractionDigits < 1)
      {
        numFractionDigits = 0;
      }

      if (m_outputDD.typDefNam == DRDA_TYPDEFNAM_IEEE ||  // PC client.
          m_outputDD.typDefNam == DRDA_TYPDEFNAM_INTEL || // PC server.
          ddEntry.DDcodepage == DB2ConvUtil.SQL_CP_1208 ||   // UNIX (UTF-8 code page).
          ddEntry.DDcodepage == DB2ConvUtil.SQL_CP_UTF16BE)   // UNIX (unicode code page).
      {
        dataWrapper.DB2TimeStampValue = TimeStampReadBufferData_2_DB2TimeStamp(pLocalBuffer, (int)ddEntry.DDlen, numFractionDigits);
      }
      else
      {
        Sqlocvcbx.Initialize(m_pConvCB);
        int cLen, cLenO;
        int rc = DB2ConvUtil.ConvertCp(pLocalBuffer, m_pBigScratchBuffer, (int)ddEntry.DDlen, CLIENT_CONV_BIG_SCRATCH_SIZE,
                                         &cLen, &cLenO,
                                        ddEntry.DDcodepage, // Source code page.
                                        DB2ConvUtil.SQL_CP_1208, // Target code page (UTF-8).
                                        m_pConvCB);
        if (rc == 0)
        {
          dataWrapper.DB2TimeStampValue = TimeStampReadBufferData_2_DB2TimeStamp(m_pBigScratchBuffer, (int)ddEntry.DDlen, numFractionDigits);
        }
        else
        {
          throw ADP.TraceException(new DataException("rc = " + rc));
        }
      }
    }

    unsafe private DB2TimeStamp TimeStampReadBufferData_2_DB2TimeStamp(byte* DataBuffer, int DDlen, int numFractionDigits)
    {
      long fraction = 0;
      int year = ((*DataBuffer) - 48) * 1000 + ((*(DataBuffer + 1)) - 48) * 100 + ((*(DataBuffer + 2)) - 48) * 10 + (*(DataBuffer + 3) - 48);
      int month = ((*(DataBuffer + 5)) - 48) * 10 + (*(DataBuffer + 6) - 48);
      int day = ((*(DataBuffer + 8)) - 48) * 10 + (*(DataBuffer + 9) - 48);
      int hour = ((*(DataBuffer + 11)) - 48) * 10 + (*(DataBuffer + 12) - 48);
      int minute = ((*(DataBuffer + 14)) - 48) * 10 + (*(DataBuffer + 15) - 48);
      int second = ((*(DataBuffer + 17)) - 48) * 10 + (*(DataBuffer + 18) - 48);

      int l = numFractionDigits;
      while (l > 0)
      {
        fraction += (DataBuffer[DDlen - l] - 48) * ((long)(Math.Pow((double)10, (l - 1))));
        l--;
      }
      // Special handling of earliest possible datetime values
      if (0 == year)
      {
        year = 1;
      }
      if (0 == month)
      {
        month = 1;
      }
      if (0 == day)
      {
        day = 1;
      }
      DB2TimeStamp ts = new DB2TimeStamp(year, month, day, hour, minute, second, fraction, numFractionDigits, false, eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate);
      return ts;
    }

    unsafe private TimeSpan TimeZoneReadBufferData_2_TimeSpan(byte* DataBuffer, int numFractionDigits)
    {
      int zoneIndex = 19 + numFractionDigits + ((0 == numFractionDigits) ? 0 : 1);
      int sign = 1;

      if (DataBuffer[zoneIndex] == '-')
      {
        sign = -1;
      }
      else if (DataBuffer[zoneIndex] != '+')
      {
        ADP.TraceException(new DataException("Unknown Sign symbol in offset part of Timestamp with Time Zone"));
      }

      int TimeZoneHour = ((DataBuffer[zoneIndex + 1] - 48) * 10) + (DataBuffer[zoneIndex + 2] - 48);
      int TimeZoneMinute = ((DataBuffer[zoneIndex + 4] - 48) * 10) + (DataBuffer[zoneIndex + 5] - 48);
      TimeSpan ts = new TimeSpan(TimeZoneHour * (sign), TimeZoneMinute * (sign), 0);
      return ts;
    }

    unsafe private void ReadTimestampWithTimeZone(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      byte* pLocalBuffer;

      int numFractionDigits = 0;
      int DDLen;
      if (147 == (int)ddEntry.DDlen)
      {
        numFractionDigits = 0;
        DDLen = 27;
      }
      else
      {
        numFractionDigits = ((int)ddEntry.DDlen) - 148;
        DDLen = (20 + numFractionDigits + 6 + 2);
      }


      if (m_iBytesLeft >= DDLen)
      {
        pLocalBuffer = m_pDataBuffer;
        IncrementDataBuffer(DDLen);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, DDLen);
        pLocalBuffer = m_pScratchBuffer;
      }

      pLocalBuffer += 2;
      DDLen -= 2;

      if (numFractionDigits < 1)
      {
        numFractionDigits = 0;
      }

      if (m_outputDD.typDefNam == DRDA_TYPDEFNAM_IEEE ||  // PC client.
          m_outputDD.typDefNam == DRDA_TYPDEFNAM_INTEL || // PC server.
          ddEntry.DDcodepage == DB2ConvUtil.SQL_CP_1208 ||   // UNIX (UTF-8 code page).
          ddEntry.DDcodepage == DB2ConvUtil.SQL_CP_UTF16BE)   // UNIX (unicode code page).
      {
        DB2TimeStamp ts = TimeStampReadBufferData_2_DB2TimeStamp(pLocalBuffer, DDLen - (1 + 2 + 1 + 2), numFractionDigits);
        TimeSpan tz = TimeZoneReadBufferData_2_TimeSpan(pLocalBuffer, numFractionDigits);
        dataWrapper.DB2TimeStampOffsetValue = new DB2TimeStampOffset(ts, tz);
      }
      else
      {
        Sqlocvcbx.Initialize(m_pConvCB);
        int cLen, cLenO;
        int rc = DB2ConvUtil.ConvertCp(pLocalBuffer, m_pBigScratchBuffer, DDLen, CLIENT_CONV_BIG_SCRATCH_SIZE,
                                         &cLen, &cLenO,
                                        ddEntry.DDcodepage, // Source code page.
                                        DB2ConvUtil.SQL_CP_1208, // Target code page (UTF-8).
                                        m_pConvCB);
        if (rc == 0)
        {
          DB2TimeStamp ts = TimeStampReadBufferData_2_DB2TimeStamp(m_pBigScratchBuffer, DDLen - (1 + 2 + 1 + 2), numFractionDigits);
          TimeSpan tz = TimeZoneReadBufferData_2_TimeSpan(m_pBigScratchBuffer, numFractionDigits);
          dataWrapper.DB2TimeStampOffsetValue = new DB2TimeStampOffset(ts, tz);
        }
        else
        {
          throw ADP.TraceException(new DataException("rc = " + rc));
        }
      }
    }

    unsafe private void ReadPackedDecimal(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      int len, scale;
      {
        fixed (uint* pTemp = &ddEntry.DDlen)
        {
          byte* pByte = (byte*)pTemp;
          len = *((byte*)(pByte + 2));
          scale = *((byte*)(pByte + 3));
        }
      }
      int buffLen = (int)(len / 2 + 1);
      int j = 0;
      byte* pLocalBuffer;

      if (m_iBytesLeft >= buffLen)
      {
        pLocalBuffer = m_pDataBuffer;
        IncrementDataBuffer(buffLen);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, buffLen);
        pLocalBuffer = m_pScratchBuffer;
      }
      int iLength = (int)((len / 2) * 2 + 1);

      char[] charValue = new char[iLength + 3];
      int counter = 2;

      if ((*(pLocalBuffer + buffLen - 1) & 15) == 13)
      {
        charValue[0] = '-';
      }
      else
      {
        charValue[0] = '+';
      }
      charValue[1] = '0';
      while (j < buffLen - 1)
      {
        charValue[counter++] = (char)(((int)(pLocalBuffer[j] & 240) >> 4) + 48);
        charValue[counter++] = (char)((int)(pLocalBuffer[j] & 15) + 48);
        j++;
      }
      charValue[counter++] = (char)(((int)(pLocalBuffer[j] & 240) >> 4) + 48);

      for (int i = scale; i > 0; i--)
      {
        charValue[counter] = charValue[counter - 1];
        counter--;
      }
      charValue[counter] = m_decimalSeperator;

      dataWrapper.DB2DecimalValue = new DB2Decimal(charValue, scale, eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate);
    }

    unsafe private void ReadDecimalFloat(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      DecimalNumber decimalFloat;
      if (m_iBytesLeft >= ddEntry.DDlen)
      {
        decimalFloat = new DecimalNumber(m_pDataBuffer, 0, (ushort)ddEntry.DDlen);
        IncrementDataBuffer((int)ddEntry.DDlen);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, (int)ddEntry.DDlen);
        decimalFloat = new DecimalNumber(m_pScratchBuffer, 0, (ushort)ddEntry.DDlen);
      }
      DecimalContext context = new DecimalContext((byte) ddEntry.DDlen);
      dataWrapper.DB2DecimalFloatValue = new DB2DecimalFloat(decimalFloat, context, eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate);
    }

    unsafe private void ReadClobLocator(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      int iDataLength;

      if (m_iBytesLeft >= 4)
      {
        iDataLength = (*(m_pDataBuffer + 3) << 24) | (*(m_pDataBuffer + 2) << 16) | (*(m_pDataBuffer + 1) << 8) | *(m_pDataBuffer);
        IncrementDataBuffer(4);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        iDataLength = (*(m_pScratchBuffer + 3) << 24) | (*(m_pScratchBuffer + 2) << 16) | (*(m_pScratchBuffer + 1) << 8) | *(m_pScratchBuffer);
      }

      dataWrapper.DisposeLob();

      dataWrapper.CharacterStreamLength = -1;
      m_locatorInfo.AddClobLocator(iDataLength);
    }

    unsafe private void ReadBlobLocator(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      int iDataLength;

      if (m_iBytesLeft >= 4)
      {
        iDataLength = (*(m_pDataBuffer + 3) << 24) | (*(m_pDataBuffer + 2) << 16) | (*(m_pDataBuffer + 1) << 8) | *(m_pDataBuffer);
        IncrementDataBuffer(4);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        iDataLength = (*(m_pScratchBuffer + 3) << 24) | (*(m_pScratchBuffer + 2) << 16) | (*(m_pScratchBuffer + 1) << 8) | *(m_pScratchBuffer);
      }

      dataWrapper.DisposeLob();

      dataWrapper.BinaryStreamLength = -1;
      m_locatorInfo.AddBlobLocator(iDataLength);
    }

    unsafe private void ReadDbClobLocator(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      int iDataLength;

      if (m_iBytesLeft >= 4)
      {
        iDataLength = (*(m_pDataBuffer + 3) << 24) | (*(m_pDataBuffer + 2) << 16) | (*(m_pDataBuffer + 1) << 8) | *(m_pDataBuffer);
        IncrementDataBuffer(4);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        iDataLength = (*(m_pScratchBuffer + 3) << 24) | (*(m_pScratchBuffer + 2) << 16) | (*(m_pScratchBuffer + 1) << 8) | *(m_pScratchBuffer);
      }

      dataWrapper.DisposeLob();

      dataWrapper.CharacterStreamLength = -1;
      m_locatorInfo.AddDbClobLocator(iDataLength);
    }

    unsafe private void ReadZonedDecimal(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      int len, scale;
      {
        fixed (uint* pTemp = &ddEntry.DDlen)
        {
          byte* pByte = (byte*)pTemp;
          len = *((byte*)(pByte + 2));
          scale = *((byte*)(pByte + 3));
        }
      }
      int buffLen = (int)len;
      int j = 0;
      byte* pLocalBuffer;

      if (m_iBytesLeft >= buffLen)
      {
        pLocalBuffer = m_pDataBuffer;
        IncrementDataBuffer(buffLen);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, buffLen);
        pLocalBuffer = m_pScratchBuffer;
      }

      int i;
      for (i = 0; i < len - 1; i++)
      {
        if (pLocalBuffer[i] < 0xF0 || pLocalBuffer[i] > 0xF9)
        {
          throw ADP.InvalidCast();
        }
      }

      if ((pLocalBuffer[i] & 0xF0) < 0xA0 || (pLocalBuffer[i] & 0x0F) > 0x09)
        throw ADP.InvalidCast();

      char[] charValue = new char[len + 3];
      int counter = 2;

      if ((pLocalBuffer[i] & 0xF0) == 0xB0 || (pLocalBuffer[i] & 0xF0) == 0xD0)
        charValue[0] = '-';
      else
        charValue[0] = '+';

      charValue[1] = '0';

      while (j < buffLen)
      {
        charValue[counter++] = (char)((pLocalBuffer[j++] & 15) + 48);
      }
      for (i = scale; i > 0; i--)
      {
        charValue[counter] = charValue[counter - 1];
        counter--;
      }
      charValue[counter] = m_decimalSeperator;

      dataWrapper.DB2DecimalValue = new DB2Decimal(charValue, scale, eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate);
    }

    unsafe private void ReadZoned2Decimal(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      int len, scale;
      {
        fixed (uint* pTemp = &ddEntry.DDlen)
        {
          byte* pByte = (byte*)pTemp;
          len = *((byte*)(pByte + 2));
          scale = *((byte*)(pByte + 3));
        }
      }
      int buffLen = (int)len;
      int j = 0;
      byte* pLocalBuffer;

      if (m_iBytesLeft >= buffLen)
      {
        pLocalBuffer = m_pDataBuffer;
        IncrementDataBuffer(buffLen);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, buffLen);
        pLocalBuffer = m_pScratchBuffer;
      }

      for (int i = 0; i < len - 1; i++)
      {
        if (pLocalBuffer[i] < 0x30 || pLocalBuffer[i] > 0x39)
          throw ADP.InvalidCast();
      }

      if ((pLocalBuffer[len - 1] & 0x0F) > 0x09)
        throw ADP.InvalidCast();

      char[] charValue = new char[len + 3];
      int counter = 2;

      if ((pLocalBuffer[len - 1] & 0x40) == 0x40)
        charValue[0] = '-';
      else
        charValue[0] = '+';

      charValue[1] = '0';

      while (j < buffLen)
      {
        charValue[counter++] = (char)((pLocalBuffer[j++] & 15) + 48);
      }
      for (int l = scale; l > 0; l--)
      {
        charValue[counter] = charValue[counter - 1];
        counter--;
      }
      charValue[counter] = m_decimalSeperator;

      dataWrapper.DB2DecimalValue = new DB2Decimal(charValue, scale, eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate);
    }

    void ReadInvalid(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      throw ODC.UnknownDB2Type(DB2DataDescriptor.DDTypeToDB2Type(ddEntry.DDtype));
    }

    void ReadData(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      m_ReadMethodList[(int)(ddEntry.DDtype & 0xFFFE)](dataWrapper, ddEntry);
    }

    /////////////////////////////////////////////////////////////////
    // Public Methods
    /////////////////////////////////////////////////////////////////

    [SecuritySafeCritical]
    internal bool GetRowData(DB2DataWrapperCollection dataWrappers, DB2DataDescriptor outputDD)
    {
      // These cache values are used for a getdata
      m_getDataInfo.Reset();
      DB232.RETCODE rc = m_locatorInfo.Reset(m_hStmt); // This does not reset the driver buffer..
      m_getDataColMask.Reset();
      m_dataInfoList.Reset();

      // Only get a new data buffer when the current one is used up.
      if (0 == m_iBytesLeft)
      {
        if (false == GetFirstDataBuffer())
          return false;
      }

      sbyte flag;
      flag = (sbyte)GetSByte();

      if (flag >= 0)
      {
        // parse sqlca
        if (false == ParseSqlca())
          return false;
      }

      // Get null indicator value for all columns.
      flag = (sbyte)GetSByte();

      if (flag < 0)
      {
        if (DB2CursorType.Keyset != m_cursorType)
        {
          // Not having Keyset cursor and italso got deleted row is unexpected case
          throw ADP.DataReaderNoData();
        }
        // deleted row in KEYSET-DRIVEN and SCROLL-SENSITIVE cursors
        m_isDeletedRow = true;
        return true;
      }

      int count = outputDD.numVals;
      for (int i = 0; i < count; i++)
      {
        DDEntry d = outputDD[i];
        ushort ddtype = d.DDtype;
        //- check null here for each column that is null capable
        if ((ddtype & 1) != 0)
        {
          flag = (sbyte)GetSByte();

          if (flag < 0)
          {
            dataWrappers[i].DBNullValue = true;
            // We need to reset the hard null flags.
            if (DB2DataDescriptor.GetDDTypeInfo(ddtype).IsLobOrXml())
            {
              dataWrappers[i].DisposeLob();
              m_dataInfoList.AddNullValue(i);
            }
            else if (DB2DataDescriptor.GetDDTypeInfo(ddtype).IsLocator())
            {
              dataWrappers[i].DisposeLob();
              m_locatorInfo.AddNullLocator();
            }
            continue;
          }
        }
        // strip off the NULLABLE indication bit first..
        ReadData(dataWrappers[i], d);
      } // end of the for() loop

      // Here we will call SQLFetchLobs() to get the value for the columns which are of LOB and XML types
      if (m_dataInfoList.RowSetEXTDTACount != 0)
      {
        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFetchLobsADONET(m_hStmt, m_dataInfoList.RowSetEXTDTACount);

        if (DB232.RETCODE.SUCCESS != rc)
        {
          m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
        }
      }
      m_numRowsRead++;

      return true;
    }

    ////////////////////////////////////////////////////////////////
    // Conversion Routines
    ////////////////////////////////////////////////////////////////
    unsafe private int ConvertCpSplit(byte* pTarget, int iSourceBytes, int iTargetSize, int* piSourceBytesProcessed, int* piTargetBytesReturned,
                                       uint uiSourceCodePage, uint uiTargetCodePage, Sqlocvcbx* pConvCB)
    {
      int iRetValue = 0;
      bool END_OF_SRC = false;

      int iSourceBytesInThisPass;
      int BytesRead;
      int iTargetBytesReturned = 0;
      int iTargetBytesProcessed = 0;
      int totalSourceBytesProcessed = 0;

      for (; false == END_OF_SRC; )
      {
        if ((iSourceBytes - totalSourceBytesProcessed) < m_iBytesLeft)
        {
          iSourceBytesInThisPass = iSourceBytes - totalSourceBytesProcessed;
          pConvCB->bNoMoreInput = 1;
        }
        else
        {
          iSourceBytesInThisPass = m_iBytesLeft;
          pConvCB->bNoMoreInput = 0;
        }

        iRetValue = DB2ConvUtil.ConvertCp(m_pDataBuffer, pTarget, iSourceBytesInThisPass, iTargetSize, &BytesRead, &iTargetBytesReturned, uiSourceCodePage, uiTargetCodePage, pConvCB);

        if ((0 == iRetValue) ||
            (pConvCB->bNoMoreInput == 0 &&
              (iRetValue == -2029059904 ||
              iRetValue == -2029059894)))
        {
          totalSourceBytesProcessed += BytesRead;
          iTargetBytesProcessed += iTargetBytesReturned;

          pTarget += iTargetBytesReturned;
          iTargetSize -= (int)iTargetBytesReturned;
        }
        else
        {
          throw ADP.TraceException(new DataException("rc = " + iRetValue));
        }

        IncrementDataBuffer(BytesRead);

        if (iSourceBytes == totalSourceBytesProcessed)
        {
          END_OF_SRC = true;
        }
        else if (m_iBytesLeft == 0)
        {
          GetNextDataBuffer();
        }
      }

      if (!(iSourceBytes == totalSourceBytesProcessed))
        ADP.TraceException(new Exception("iSourceBytes != iTotalProcessed"));

      *piSourceBytesProcessed = totalSourceBytesProcessed;
      *piTargetBytesReturned = iTargetBytesProcessed;

      return iRetValue;
    }

    [SecuritySafeCritical]
    unsafe private void ReadString(DB2DataWrapper dataWrapper, DDEntry ddEntry, int iSourceBytes)
    {
      int iRetValue = 0;
      int cLen;
      int cLenO;
      IntPtr pConvBufferStart = (IntPtr)m_pBigScratchBuffer;
      int iConvBufferLen = CLIENT_CONV_BIG_SCRATCH_SIZE;

      Sqlocvcbx.Initialize(m_pConvCB);
      if (iSourceBytes > 32768)
      {
        iConvBufferLen = 131072;

        while (iConvBufferLen < iSourceBytes * 2)
        {
          iConvBufferLen *= 2;
        }
        if (null == m_command.Connection._convBuffer)
        {
          m_command.Connection._convBuffer = new CNativeBuffer(iConvBufferLen);
        }
        else
          m_command.Connection._convBuffer.EnsureAlloc(iConvBufferLen);

        pConvBufferStart = m_command.Connection._convBuffer.Ptr;
      }

      if ((m_iBytesLeft >= iSourceBytes))
      {
        iRetValue = DB2ConvUtil.ConvertCp(
                    m_pDataBuffer,
                    (byte*)pConvBufferStart,
                    iSourceBytes,
                    iConvBufferLen, // Target size in bytes
                    &cLen, // Number of bytes processed (BytesRead)
                    &cLenO, // Number of bytes returned
                    ddEntry.DDcodepage,
                    DB2ConvUtil.SQL_CP_UTF16LE, // UTF-16LE
                    m_pConvCB);

        IncrementDataBuffer(iSourceBytes);
      }
      else
      {
        iRetValue = ConvertCpSplit((byte*)pConvBufferStart, iSourceBytes, iConvBufferLen,
                      &cLen, &cLenO, ddEntry.DDcodepage, DB2ConvUtil.SQL_CP_UTF16LE, m_pConvCB);
      }

      // Set string in the data wrapper
      if (0 == iRetValue || -2029059904 == iRetValue)
      {
        dataWrapper.StringValue = Marshal.PtrToStringUni(pConvBufferStart, (int)(cLenO / 2));
      }
      else
      {
        dataWrapper.StringValue = null;
      }
    }

    [SecuritySafeCritical]
    unsafe private void ReadLobString(DB2DataWrapper dataWrapper, DDEntry ddEntry, int iSourceBytes)
    {
      int iRetValue = 0;
      int cLen;
      int cLenO;
      IntPtr pConvBufferStart = (IntPtr)m_pBigScratchBuffer;
      int iConvBufferLen = CLIENT_CONV_BIG_SCRATCH_SIZE;

      Sqlocvcbx.Initialize(m_pConvCB);
      if (iSourceBytes > 32768)
      {
        iConvBufferLen = 131072;

        while (iConvBufferLen < iSourceBytes * 2)
        {
          iConvBufferLen *= 2;
        }
        if (null == m_command.Connection._convBuffer)
        {
          m_command.Connection._convBuffer = new CNativeBuffer(iConvBufferLen);
        }
        else
          m_command.Connection._convBuffer.EnsureAlloc(iConvBufferLen);

        pConvBufferStart = m_command.Connection._convBuffer.Ptr;
      }

      if ((m_iBytesLeft >= iSourceBytes))
      {
        iRetValue = DB2ConvUtil.ConvertCp(
                    m_pDataBuffer,
                    (byte*)pConvBufferStart,
                    iSourceBytes,
                    iConvBufferLen, // Target size in bytes
                    &cLen, // Number of bytes processed (BytesRead)
                    &cLenO, // Number of bytes returned
                    ddEntry.DDcodepage,
                    DB2ConvUtil.SQL_CP_UTF16LE, // UTF-16LE
                    m_pConvCB);

        IncrementDataBuffer(iSourceBytes);
      }
      else
      {
        iRetValue = ConvertCpSplit((byte*)pConvBufferStart, iSourceBytes, iConvBufferLen,
                      &cLen, &cLenO, ddEntry.DDcodepage, DB2ConvUtil.SQL_CP_UTF16LE, m_pConvCB);
      }

      // Set string in the data wrapper
      if (0 == iRetValue || -2029059904 == iRetValue)
      {
        dataWrapper.LobStringValue = Marshal.PtrToStringUni(pConvBufferStart, (int)(cLenO / 2));
      }
      else
      {
        dataWrapper.LobStringValue = null;
      }
    }

    unsafe static double GetDoubleFromFloat370(Byte* pSourceBuffer, int iSourceBufferLength)
    {
      double retValD = (double)0;
      Byte* pRetVal = (Byte*)&retValD;
      bool lFlag = true;
      int i;
      const int DIGIT_WIDTH = 4;
      const int BYTE_WIDTH = 8;
      int iFirstNzNibble;
      int bitsToTheRight;
      int bitsToTheLeft;
      Byte* pTempBuffer = stackalloc Byte[8];

      for (i = 1; i < iSourceBufferLength; i++)
      {
        if (0 != *(pSourceBuffer + i))
        {
          lFlag = false;
          break;
        }
      }
      if (true == lFlag)
      {
        return retValD;
      }

      int lExponent = (4 * ((int)(*pSourceBuffer & 127))) + 767;

      for (iFirstNzNibble = 1; (int)((*(pSourceBuffer + i)) << (iFirstNzNibble - 1)) < 128; iFirstNzNibble++)
      {
        ;
      }
      lExponent -= ((BYTE_WIDTH * (i - 1)) + (iFirstNzNibble));

      int j = 1;

      if (iFirstNzNibble < DIGIT_WIDTH)
      {
        bitsToTheRight = DIGIT_WIDTH + iFirstNzNibble;
        bitsToTheLeft = DIGIT_WIDTH - iFirstNzNibble;
        *(pTempBuffer + j) = 0;

        for (; i < iSourceBufferLength - 1; i++)
        {
          *(pTempBuffer + j) |= (byte)(*(pSourceBuffer + i) >> bitsToTheLeft);
          *(pTempBuffer + ++j) = (byte)(*(pSourceBuffer + i) << bitsToTheRight);
        }

        *(pTempBuffer + j) |= (byte)(*(pSourceBuffer + i) >> bitsToTheLeft);
      }
      else
      {
        if (iFirstNzNibble == DIGIT_WIDTH)
        {
          *(pTempBuffer + j) = 0;
          for (; i < iSourceBufferLength; i++)
          {
            *(pTempBuffer + (j++)) = *(pSourceBuffer + i);
          }
        }
        else
        {
          bitsToTheRight = iFirstNzNibble - DIGIT_WIDTH;
          bitsToTheLeft = BYTE_WIDTH - bitsToTheRight;
          *(pTempBuffer + j) = 0;
          for (; i < iSourceBufferLength - 1; i++)
          {
            *(pTempBuffer + j) = (byte)(*(pSourceBuffer + i) << bitsToTheRight);
            *(pTempBuffer + (j++)) |= (byte)(*(pSourceBuffer + i + 1) >> bitsToTheLeft);
          }

          *(pTempBuffer + j) = (byte)(*(pSourceBuffer + i) << bitsToTheRight);
        }
      }

      *(pTempBuffer + 1) &= (byte)0x0F;
      *(pTempBuffer) = (byte)(lExponent >> 4);
      *(pTempBuffer + 1) |= (byte)((lExponent & 15) << 4);
      *(pTempBuffer) |= (byte)(*pSourceBuffer & 128);

      *(pRetVal + 0) = *(pTempBuffer + 7);
      *(pRetVal + 1) = *(pTempBuffer + 6);
      *(pRetVal + 2) = *(pTempBuffer + 5);
      *(pRetVal + 3) = *(pTempBuffer + 4);
      *(pRetVal + 4) = *(pTempBuffer + 3);
      *(pRetVal + 5) = *(pTempBuffer + 2);
      *(pRetVal + 6) = *(pTempBuffer + 1);
      *(pRetVal + 7) = *(pTempBuffer + 0);

      return retValD;
    }
  }
}
