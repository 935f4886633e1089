using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// The execute workers of IfxCommand: they bind the parameters, run the statement through the
  /// native driver and hand back a reader or the number of rows affected. The native calls follow
  /// the contract written at the top of stubs/db2app/db2app.h.
  /// </summary>
  public sealed partial class IfxCommand
  {
    #region Optimistic locking columns

    /// <summary>
    /// DDEntry.OptLock of the row-id column added by RequestOptLockColumns.
    /// </summary>
    internal const byte IDS_OPTLOCK_ROWID = IfxDataDescriptor.SQLDDEXT_OPT_LCK_RID;

    /// <summary>
    /// DDEntry.OptLock of the row-version column added by RequestOptLockColumns.
    /// </summary>
    internal const byte IDS_OPTLOCK_ROWVERSION = IfxDataDescriptor.SQLDDEXT_OPT_LCK_TOKEN;

    #endregion

    #region Trace IDs of the workers

    private const uint TraceExecuteReaderObject = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxCommand_ExecuteReaderObjectUci;
    private const uint TraceExecuteNonQueryObject = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxCommand_ExecuteNonQueryObject;
    private const uint TraceGetEnableExtendedIndicators = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_EnableExtendedIndicators_get;
    private const uint TraceSetEnableExtendedIndicators = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_EnableExtendedIndicators_set;

    #endregion

    #region Extended indicators

    private bool _bEnableExtendedIndicators = false;
    private bool _bEnableExtendedIndicatorsSet = false;

    /// <summary>
    /// Lets parameters carry the DEFAULT and UNASSIGNED indicators (IfxParameter.Unassigned).
    /// Only true can be set, and only before the command is prepared; a connection to a server
    /// that does not support extended indicators refuses it.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EnableExtendedIndicators
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(TraceGetEnableExtendedIndicators);
        }
        bool retVal = _bEnableExtendedIndicators;
        if (useTrace)
        {
          IfxTrace.PDExit1(TraceGetEnableExtendedIndicators, 0, connectionId, IfxTraceValueType.Boolean, 0, retVal);
        }
        return retVal;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(TraceSetEnableExtendedIndicators, IfxTraceValueType.Boolean, 0, value);
        }
        if ((null != _connection) && _connection.IsOpen &&
            !_connection.ServerSupports(IfxServerFeatures.EXTENDED_INDICATORS))
        {
          throw ADP.NotSupported("EnableExtendedIndicators");
        }
        if (!value)
        {
          throw ADP.Argument("EnableExtendedIndicators");
        }
        if (Prepared)
        {
          throw ADP.InvalidOperation("EnableExtendedIndicators");
        }
        _bEnableExtendedIndicators = value;
        _bEnableExtendedIndicatorsSet = true;
        if (useTrace)
        {
          IfxTrace.PDExit(TraceSetEnableExtendedIndicators, 0, connectionId);
        }
      }
    }

    internal bool EnableExtendedIndicatorsSet
    {
      get { return _bEnableExtendedIndicatorsSet; }
    }

    #endregion

    #region Execute workers

    /// <summary>
    /// Runs the command and returns a reader on its first row-returning result. The checks of
    /// text, connection and transaction (and the connection latch) are skipped when the caller
    /// has done them already (skipInitialValidation). maxRows 0 means no limit.
    /// </summary>
    [SecuritySafeCritical]
    internal IfxDataReader ExecuteReaderObject(CommandBehavior behavior, string method, IfxCursorType reqCursorType,
                                               bool abortOnOptValueChg, bool skipDeleted, bool isResultSet, int maxRows,
                                               bool skipInitialValidation)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry4(TraceExecuteReaderObject, IfxTraceValueType.String, 0, behavior, IfxTraceValueType.String, 0, method,
                          IfxTraceValueType.String, 0, reqCursorType, IfxTraceValueType.Int32, 0, maxRows);
      }

      IfxDataReader reader = null;
      bool bGotLatched = false;
      bool bSucceeded = false;
      IfxCmdProperty savedProperties = _cmdProperty;

      try
      {
        if (!skipInitialValidation)
        {
          if (string.IsNullOrEmpty(_cmdText))
          {
            _isPrepared = false;
            throw ADP.CommandTextRequired(method);
          }
          if (null == _connection)
          {
            throw ADP.ConnectionRequired(method);
          }
          _connection.GetLatchIfConfigured(@"IfxCommand.ExecuteReaderObject");
          bGotLatched = true;
          ValidateConnectionAndTransaction(method);
        }

        _cmdProperty |= IfxCmdProperty.ExecReader;
        if (abortOnOptValueChg)
        {
          _cmdProperty |= IfxCmdProperty.AbortOnOptValueChg;
        }

        IntPtr stmt = GetStatementHandle();
        IntPtr keyinfostmt = IntPtr.Zero;
        if (0 != (behavior & CommandBehavior.KeyInfo))
        {
          keyinfostmt = GetKeyInfoStatementHandle();
        }

        int iRowsAffected;
        int iCursorType;
        int bfFlags;
        ExecuteStatement(stmt, behavior, reqCursorType, maxRows, false, out iRowsAffected, out iCursorType, out bfFlags);

        reader = new IfxDataReader(stmt, keyinfostmt, this, behavior, _cmdWrapper, (IfxCursorType)iCursorType, skipDeleted, isResultSet);
        reader.MaxRows = maxRows;
        // through the property, so the data buffer knows the cursor type too (a keyset cursor's
        // deleted rows)
        reader.CursorType = (IfxCursorType)iCursorType;
        reader.Updatable = (0 != (bfFlags & 2));
        // Any result after this one is left to NextResult, also when the reader is disposed.
        reader.MoreResults = true;
        if (iRowsAffected >= 0)
        {
          reader.UpdateRecordsAffected(iRowsAffected);
        }
        if (null != OverrideColumnReturnTypes)
        {
          reader.OverrideColumnReturnTypes = OverrideColumnReturnTypes;
        }
        if ((null != RowsToSkipAndLimit) && (RowsToSkipAndLimit.Length >= 2))
        {
          int iSkip;
          int iLimit;
          if (int.TryParse(RowsToSkipAndLimit[0], out iSkip) && iSkip >= 0)
          {
            reader.m_rowsToSkip = iSkip;
          }
          if (int.TryParse(RowsToSkipAndLimit[1], out iLimit) && iLimit >= 0)
          {
            reader.m_rowsToLimit = iLimit;
          }
        }

        // The command is busy until the reader closes (CloseFromDataReader).
        weakDataReaderReference = new WeakReference(reader);
        cmdState = ConnectionState.Fetching;
        DataReaderOpen = true;

        // Steps past results without columns (an UPDATE before a SELECT in a batch).
        reader.FirstResult();
        if (null != reader.ColumnDDInfo)
        {
          ReaderColumnDDInfo = reader.ColumnDDInfo;
        }

        bSucceeded = true;
        return reader;
      }
      finally
      {
        _cmdProperty = savedProperties;
        if (!bSucceeded)
        {
          if (null != reader)
          {
            // Closing the reader closes the cursor and gives the command back.
            reader.Dispose();
          }
          else
          {
            ResetExecutingState();
          }
        }
        if (bGotLatched)
        {
          _connection.ReleaseLatchIfConfigured(@"IfxCommand.ExecuteReaderObject");
        }
        if (useTrace)
        {
          IfxTrace.PDExit1(TraceExecuteReaderObject, 0, connectionId, IfxTraceValueType.String, 0, reader);
        }
      }
    }

    /// <summary>
    /// Runs the command, every statement of a batch included, and returns the rows affected
    /// (-1 when no statement reported a count).
    /// </summary>
    [SecuritySafeCritical]
    private int ExecuteNonQueryObject(bool skipInitialValidation)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry1(TraceExecuteNonQueryObject, IfxTraceValueType.Boolean, 0, skipInitialValidation);
      }

      int iTotalRowsAffected = -1;
      bool bGotLatched = false;
      const string method = @"ExecuteNonQuery";

      try
      {
        if (!skipInitialValidation)
        {
          if (string.IsNullOrEmpty(_cmdText))
          {
            _isPrepared = false;
            throw ADP.CommandTextRequired(method);
          }
          if (null == _connection)
          {
            throw ADP.ConnectionRequired(method);
          }
          _connection.GetLatchIfConfigured(@"IfxCommand.ExecuteNonQueryObject");
          bGotLatched = true;
          ValidateConnectionAndTransaction(method);
        }

        IntPtr stmt = GetStatementHandle();
        int iRowsAffected;
        int iCursorType;
        int bfFlags;
        Ifx32.RETCODE retcode = ExecuteStatement(stmt, CommandBehavior.Default, IfxCursorType.ForwardOnly, 0, true,
                                                 out iRowsAffected, out iCursorType, out bfFlags);
        AddRowsAffected(ref iTotalRowsAffected, iRowsAffected);

        // The remaining statements of a batch; streamed input already drained them.
        if (Ifx32.RETCODE.NO_DATA != retcode)
        {
          DrainResults(stmt, ref iTotalRowsAffected);
        }

        try
        {
          UnsafeNativeMethods.Ifx32.SQLFreeStmt(stmt, (short)Ifx32.STMT.CLOSE);
        }
        catch (Exception ex)
        {
          IfxConnPool.HandleUnknownErrors("ExecuteNonQueryObject SQLFreeStmt(CLOSE)", ex, true);
        }

        m_iRowsAffected = iTotalRowsAffected;
        return iTotalRowsAffected;
      }
      finally
      {
        ResetExecutingState();
        if (bGotLatched)
        {
          _connection.ReleaseLatchIfConfigured(@"IfxCommand.ExecuteNonQueryObject");
        }
        if (useTrace)
        {
          IfxTrace.PDExit1(TraceExecuteNonQueryObject, 0, connectionId, IfxTraceValueType.Int32, 0, iTotalRowsAffected);
        }
      }
    }

    /// <summary>
    /// Puts the command and the connection back to idle, unless a reader holds them.
    /// </summary>
    private void ResetExecutingState()
    {
      if ((ConnectionState.Closed != cmdState) && (ConnectionState.Fetching != cmdState))
      {
        cmdState = ConnectionState.Closed;
        if (null != _connection)
        {
          _connection.SetStateExecutingFalse();
        }
      }
    }

    private static void AddRowsAffected(ref int iTotalRowsAffected, int iRowsAffected)
    {
      // A negative count means "no count" (a query, DDL); the first real count replaces -1.
      if (iRowsAffected >= 0)
      {
        if (iTotalRowsAffected >= 0)
        {
          iTotalRowsAffected += iRowsAffected;
        }
        else
        {
          iTotalRowsAffected = iRowsAffected;
        }
      }
    }

    /// <summary>
    /// Steps through the statements left in a batch, adding their row counts, until the driver
    /// reports none is left.
    /// </summary>
    [SecuritySafeCritical]
    private void DrainResults(IntPtr stmt, ref int iTotalRowsAffected)
    {
      Ifx32.RETCODE retcode;
      do
      {
        int iRowsAffected = -1;
        int iCursorType = 0;
        int bfFlags = 0;
        retcode = Ifx32.RETCODE.ERROR;
        try
        {
          retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLMoreResultsADONET(stmt, (int)CommandBehavior.Default, 0,
                                                       out iRowsAffected, out iCursorType, out bfFlags);
        }
        catch (Exception ex)
        {
          if ((ex is ThreadAbortException) && (null != _cmdWrapper))
          {
            _cmdWrapper._bThreadAborted = true;
          }
          IfxConnPool.HandleUnknownErrors("SQLMoreResultsADONET (ExecuteNonQuery)", ex, true);
        }

        if ((Ifx32.RETCODE.SUCCESS == retcode) || (Ifx32.RETCODE.SUCCESS_WITH_INFO == retcode))
        {
          if (Ifx32.RETCODE.SUCCESS_WITH_INFO == retcode)
          {
            _connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, retcode);
          }
          AddRowsAffected(ref iTotalRowsAffected, iRowsAffected);
        }
        else if (Ifx32.RETCODE.SQL_NEED_DATA == retcode)
        {
          // the next statement takes streamed values; this drains the rest of the batch too
          StreamInputParameters(CommandBehavior.Default, true, true, ref iTotalRowsAffected, ref iCursorType, ref bfFlags);
          break;
        }
        else if (Ifx32.RETCODE.NO_DATA != retcode)
        {
          _connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, retcode);
        }
      }
      while ((Ifx32.RETCODE.SUCCESS == retcode) || (Ifx32.RETCODE.SUCCESS_WITH_INFO == retcode));
    }

    /// <summary>
    /// Binds the parameters and runs the command's text (or the text prepared on the handle),
    /// streaming data-at-execution values when the driver asks for them. Returns the driver's
    /// final return code (SUCCESS, SUCCESS_WITH_INFO or NO_DATA); errors are thrown. Output
    /// parameters are read back when the statement has completed.
    /// </summary>
    [SecuritySafeCritical]
    private unsafe Ifx32.RETCODE ExecuteStatement(IntPtr stmt, CommandBehavior behavior, IfxCursorType reqCursorType, int maxRows,
                                                  bool bIsExecNonQuery, out int iRowsAffected, out int iCursorType, out int bfFlags)
    {
      Ifx32.RETCODE retcode = Ifx32.RETCODE.ERROR;
      iRowsAffected = -1;
      iCursorType = (int)IfxCursorType.ForwardOnly;
      bfFlags = 0;

      // The scan sets _namedParamList and _bRetValForSP, so it runs before the parameters are
      // gathered.
      string cmdText = AdjustedCommandText;

      IfxParamInfo[] rgParamInfo = null;
      int iNumParams = 0;
      int iDataAtExecParams = 0;
      List<string> namedParamList = _namedParamList;
      if ((null != _parameterCollection) && (0 < _parameterCollection.Count))
      {
        _parameterCollection._bDataAtExecParams = false;
        if (null != namedParamList)
        {
          rgParamInfo = _parameterCollection.GetParamInfoList(namedParamList);
          iNumParams = namedParamList.Count;
        }
        else
        {
          rgParamInfo = _parameterCollection.GetParamInfoList();
          iNumParams = _parameterCollection.Count;
        }
        _parameterCollection.CollectionIsBound = true;
        _parameterCollection.BindingIsValid = true;
        if (_bEnableExtendedIndicators)
        {
          // a value of IfxParameter.Unassigned leaves its column out
          for (int i = 0; i < iNumParams; i++)
          {
            IfxParameter parameter = (null != namedParamList)
              ? _parameterCollection.GetIfxParameter(namedParamList[i])
              : _parameterCollection.GetIfxParameter(i);
            if (parameter.IsUnassigned && (0 == rgParamInfo[i].iCardinality))
            {
              rgParamInfo[i].iIndicator = Ifx32.SQL_UNASSIGNED;
            }
          }
        }
        if (_parameterCollection._bDataAtExecParams)
        {
          iDataAtExecParams = CountDataAtExecValues(rgParamInfo, iNumParams);
        }
      }

      bool bUsePrepared = _isPrepared && (CommandType.TableDirect != CommandType);

      if (bUsePrepared && (0 == iNumParams))
      {
        // prepared text, nothing to bind
        try
        {
          retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLExecuteADONET(stmt, out iRowsAffected);
        }
        catch (Exception ex)
        {
          if ((ex is ThreadAbortException) && (null != _cmdWrapper))
          {
            _cmdWrapper._bThreadAborted = true;
          }
          IfxConnPool.HandleUnknownErrors("SQLExecuteADONET", ex, true);
        }
        if ((Ifx32.RETCODE.SUCCESS != retcode) && (Ifx32.RETCODE.NO_DATA != retcode))
        {
          _connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, retcode);
        }
        return retcode;
      }

      IfxExecDirectParameters execParams = new IfxExecDirectParameters();
      execParams.iSize = sizeof(IfxExecDirectParameters);
      execParams.hStmt = stmt;
      execParams.iNumParams = iNumParams;
      execParams.bfCommandBehavior = (int)behavior | GetPrepareProperties();
      execParams.cursorType = (int)reqCursorType;
      execParams.bfCmdProperties = (int)GetCommandProperties();
      execParams.commandTimeoutValue = CommandTimeout;
      execParams.iMaxRows = maxRows;
      execParams.iRowsAffected = -1;
      execParams.bfFlags = 0;
      execParams.iChainingOn = _connection._bChainStarted ? 1 : 0;
      execParams.iDataAtExecParams = iDataAtExecParams;
      execParams.iNumCursorOutputParams = 0;
      execParams.iBlockForNRows = BlockForNRows;
      execParams.iArrayBindCount = _iArrayBindCount;
      execParams.iCommitOnEOF = CommitOnEOF ? 1 : 0;
      execParams.iRetValForSP = (_bRetValForSP || ((IfxStmtType.Call == _stmtType) && _bRetValFound)) ? 1 : 0;

      // The record array stays pinned through the data-at-execution loop, whose tokens point
      // into the records' native buffers.
      fixed (IfxParamInfo* pParamInfo = rgParamInfo)
      fixed (char* pszText = (bUsePrepared ? null : cmdText))
      {
        execParams.pszStatementText = pszText;
        execParams.pParamInfo = (0 == iNumParams) ? null : pParamInfo;

        try
        {
          retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLExecDirectADONET(&execParams);
        }
        catch (Exception ex)
        {
          if ((ex is ThreadAbortException) && (null != _cmdWrapper))
          {
            _cmdWrapper._bThreadAborted = true;
          }
          IfxConnPool.HandleUnknownErrors("SQLExecDirectADONET (Params)", ex, true);
        }

        if (Ifx32.RETCODE.SQL_NEED_DATA == retcode)
        {
          int iTotalRowsAffected = -1;
          iCursorType = execParams.cursorType;
          bfFlags = execParams.bfFlags;
          StreamInputParameters(behavior, bIsExecNonQuery, bIsExecNonQuery, ref iTotalRowsAffected, ref iCursorType, ref bfFlags);
          iRowsAffected = iTotalRowsAffected;
          // the batch has been drained when this is a non-query
          retcode = bIsExecNonQuery ? Ifx32.RETCODE.NO_DATA : Ifx32.RETCODE.SUCCESS;
        }
        else
        {
          if ((Ifx32.RETCODE.SUCCESS != retcode) && (Ifx32.RETCODE.NO_DATA != retcode))
          {
            // throws on errors; warnings are reported and execution goes on
            _connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, retcode);
          }
          iRowsAffected = execParams.iRowsAffected;
          iCursorType = execParams.cursorType;
          bfFlags = execParams.bfFlags;
          if (Ifx32.RETCODE.NO_DATA == retcode)
          {
            // executed, nothing to report: carry on as after SUCCESS
            retcode = Ifx32.RETCODE.SUCCESS;
          }
        }
      }

      // the driver has taken the concentrator setting sent with this execution
      if ((0 != (execParams.bfCmdProperties & (int)IfxCmdProperty.StatementConcentrator_OFF)) ||
          (0 != (execParams.bfCmdProperties & (int)IfxCmdProperty.StatementConcentrator_LITERALS)))
      {
        _szStatementConcentratorCLI = StatementConcentrator;
      }

      if (!Enum.IsDefined(typeof(IfxCursorType), iCursorType))
      {
        iCursorType = (int)IfxCursorType.ForwardOnly;
      }

      if (0 < iNumParams)
      {
        if (null != namedParamList)
        {
          _parameterCollection.GetOutputValues(namedParamList);
        }
        else
        {
          _parameterCollection.GetOutputValues();
        }
      }

      return retcode;
    }

    /// <summary>
    /// Counts the values sent at execution: one per scalar record, one per array element whose
    /// indicator asks for it.
    /// </summary>
    [SecuritySafeCritical]
    private static unsafe int CountDataAtExecValues(IfxParamInfo[] rgParamInfo, int iNumParams)
    {
      int count = 0;
      for (int i = 0; i < iNumParams; i++)
      {
        if (IntPtr.Zero == rgParamInfo[i].piIndicator)
        {
          continue;
        }
        int iRows = (rgParamInfo[i].iCardinality > 0) ? rgParamInfo[i].iCardinality : 1;
        int* piIndicator = (int*)rgParamInfo[i].piIndicator;
        for (int j = 0; j < iRows; j++)
        {
          if (Ifx32.SQL_DATA_AT_EXEC == piIndicator[j])
          {
            count++;
          }
        }
      }
      return count;
    }

    /// <summary>
    /// The IfxPrepareProperty bits sent with the command behavior.
    /// </summary>
    private int GetPrepareProperties()
    {
      int fOptions = 0;
      if (RequestOptLockColumns)
      {
        fOptions |= (int)IfxPrepareProperty.RequestOptLockColumns;
      }
      if (_bEnableExtendedIndicators)
      {
        fOptions |= (int)IfxPrepareProperty.EnableExtendedIndicators;
      }
      return fOptions;
    }

    /// <summary>
    /// The IfxCmdProperty bits describing this execution.
    /// </summary>
    private IfxCmdProperty GetCommandProperties()
    {
      IfxCmdProperty properties = _cmdProperty;
      if (_isPrepared)
      {
        properties |= IfxCmdProperty.Prepared;
      }
      if (_bDisableCursorHold)
      {
        properties |= IfxCmdProperty.DisableCursorHold;
      }
      // A concentrator setting is sent only when it differs from what the driver has already.
      string szConcentrator = StatementConcentrator;
      if (szConcentrator.Equals("off") && !_szStatementConcentratorCLI.Equals("off"))
      {
        properties |= IfxCmdProperty.StatementConcentrator_OFF;
      }
      else if (szConcentrator.Equals("literals") && !_szStatementConcentratorCLI.Equals("literals"))
      {
        properties |= IfxCmdProperty.StatementConcentrator_LITERALS;
      }
      if (_bRetrieveXmlInBinaryFormat)
      {
        properties |= IfxCmdProperty.RetrieveXmlInBinaryFormat;
      }
      if (_bEnableExtendedIndicators)
      {
        properties |= IfxCmdProperty.EnableExtendedIndicators;
      }
      if (BlockForNRowsOff != BlockForNRows)
      {
        properties |= IfxCmdProperty.BlockForNRows;
      }
      if (_bAtomicArrayInput && (_iArrayBindCount >= _iMultiRowArrayInputThresholdMin))
      {
        properties |= IfxCmdProperty.EnableAtomicArrayInput;
      }
      if (CommitOnEOF)
      {
        properties |= IfxCmdProperty.CommitOnEOF;
      }
      if (RequestOptLockColumns)
      {
        properties |= IfxCmdProperty.RequestOptLockColumns;
      }
      return properties;
    }

    #endregion
  }
}
