using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

namespace IBM.Data.DB2
{
  /// <summary>
  /// The execute workers of DB2Command: they bind the parameters, run the statement through the
  /// native driver and hand back a reader or the number of rows affected. The native calls follow
  /// the contract written at the top of stubs/db2app/db2app.h.
  /// </summary>
  public sealed partial class DB2Command
  {
    #region Trace IDs of the workers

    private const uint TraceExecuteReaderObject = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Command_ExecuteReaderObjectUci;
    private const uint TraceExecuteNonQueryObject = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Command_ExecuteNonQueryObject;

    #endregion

    #region Execute workers

    /// <summary>
    /// Runs the command and returns a reader on its first row-returning result. The checks of
    /// text, connection and transaction (and the connection latch) are skipped when the caller
    /// has done them already (skipInitialValidation). maxRows 0 means no limit.
    /// </summary>
    [SecuritySafeCritical]
    internal DB2DataReader ExecuteReaderObject(CommandBehavior behavior, string method, DB2CursorType reqCursorType,
                                               bool abortOnOptValueChg, bool skipDeleted, bool isResultSet, int maxRows,
                                               bool skipInitialValidation)
    {
      bool useTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        DB2Trace.PDEntry4(TraceExecuteReaderObject, 6u, 0, behavior, 6u, 0, method,
                          6u, 0, reqCursorType, 13u, 0, maxRows);
      }

      DB2DataReader reader = null;
      bool bGotLatched = false;
      bool bSucceeded = false;
      DB2CmdProperty savedProperties = _cmdProperty;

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
          _connection.GetLatchIfConfigured(@"DB2Command.ExecuteReaderObject");
          bGotLatched = true;
          ValidateConnectionAndTransaction(method);
        }

        _cmdProperty |= DB2CmdProperty.ExecReader;
        if (abortOnOptValueChg)
        {
          _cmdProperty |= DB2CmdProperty.AbortOnOptValueChg;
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

        reader = (ConnectionState.Fetching == cmdState) ? (DB2DataReader)weakDataReaderReference.Target
               : new DB2DataReader(stmt, keyinfostmt, this, behavior, _cmdWrapper, (DB2CursorType)iCursorType, skipDeleted, isResultSet);
        reader.MaxRows = maxRows;
        // through the property, so the data buffer knows the cursor type too (a keyset cursor's
        // deleted rows)
        reader.CursorType = (DB2CursorType)iCursorType;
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
          _connection.ReleaseLatchIfConfigured(@"DB2Command.ExecuteReaderObject");
        }
        if (useTrace)
        {
          DB2Trace.PDExit1(TraceExecuteReaderObject, 0, connectionId, 6u, 0, reader);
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
      bool useTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        DB2Trace.PDEntry1(TraceExecuteNonQueryObject, 34u, 0, skipInitialValidation);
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
          _connection.GetLatchIfConfigured(@"DB2Command.ExecuteNonQueryObject");
          bGotLatched = true;
          ValidateConnectionAndTransaction(method);
        }

        IntPtr stmt = GetStatementHandle();
        int iRowsAffected;
        int iCursorType;
        int bfFlags;
        DB232.RETCODE retcode = ExecuteStatement(stmt, CommandBehavior.Default, DB2CursorType.ForwardOnly, 0, true,
                                                 out iRowsAffected, out iCursorType, out bfFlags);
        AddRowsAffected(ref iTotalRowsAffected, iRowsAffected);

        // The remaining statements of a batch; streamed input already drained them.
        if (DB232.RETCODE.NO_DATA != retcode)
        {
          DrainResults(stmt, ref iTotalRowsAffected);
        }

        try
        {
          UnsafeNativeMethods.DB232.SQLFreeStmt(stmt, (short)DB232.STMT.CLOSE);
        }
        catch (Exception ex)
        {
          DB2ConnPool.HandleUnknownErrors("ExecuteNonQueryObject SQLFreeStmt(CLOSE)", ex, true);
        }

        m_iRowsAffected = iTotalRowsAffected;
        return iTotalRowsAffected;
      }
      finally
      {
        ResetExecutingState();
        if (bGotLatched)
        {
          _connection.ReleaseLatchIfConfigured(@"DB2Command.ExecuteNonQueryObject");
        }
        if (useTrace)
        {
          DB2Trace.PDExit1(TraceExecuteNonQueryObject, 0, connectionId, 13u, 0, iTotalRowsAffected);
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
      DB232.RETCODE retcode;
      do
      {
        int iRowsAffected = -1;
        int iCursorType = 0;
        int bfFlags = 0;
        retcode = DB232.RETCODE.ERROR;
        try
        {
          retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLMoreResultsADONET(stmt, (int)CommandBehavior.Default, 0,
                                                       out iRowsAffected, out iCursorType, out bfFlags);
        }
        catch (Exception ex)
        {
          if ((ex is ThreadAbortException) && (null != _cmdWrapper))
          {
            _cmdWrapper._bThreadAborted = true;
          }
          DB2ConnPool.HandleUnknownErrors("SQLMoreResultsADONET (ExecuteNonQuery)", ex, true);
        }

        if ((DB232.RETCODE.SUCCESS == retcode) || (DB232.RETCODE.SUCCESS_WITH_INFO == retcode))
        {
          if (DB232.RETCODE.SUCCESS_WITH_INFO == retcode)
          {
            _connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, retcode);
          }
          AddRowsAffected(ref iTotalRowsAffected, iRowsAffected);
        }
        else if (DB232.RETCODE.SQL_NEED_DATA == retcode)
        {
          // the next statement takes streamed values; this drains the rest of the batch too
          StreamInputParameters(CommandBehavior.Default, true, true, ref iTotalRowsAffected, ref iCursorType, ref bfFlags);
          break;
        }
        else if (DB232.RETCODE.NO_DATA != retcode)
        {
          _connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, retcode);
        }
      }
      while ((DB232.RETCODE.SUCCESS == retcode) || (DB232.RETCODE.SUCCESS_WITH_INFO == retcode));
    }

    /// <summary>
    /// Binds the parameters and runs the command's text (or the text prepared on the handle),
    /// streaming data-at-execution values when the driver asks for them. Returns the driver's
    /// final return code (SUCCESS, SUCCESS_WITH_INFO or NO_DATA); errors are thrown. Output
    /// parameters are read back when the statement has completed.
    /// </summary>
    [SecuritySafeCritical]
    private unsafe DB232.RETCODE ExecuteStatement(IntPtr stmt, CommandBehavior behavior, DB2CursorType reqCursorType, int maxRows,
                                                  bool bIsExecNonQuery, out int iRowsAffected, out int iCursorType, out int bfFlags)
    {
      DB232.RETCODE retcode = DB232.RETCODE.ERROR;
      iRowsAffected = -1;
      iCursorType = (int)DB2CursorType.ForwardOnly;
      bfFlags = 0;

      // The scan sets _namedParamList and _bRetValForSP, so it runs before the parameters are
      // gathered.
      string cmdText = AdjustedCommandText;

      DB2ParamInfo[] rgParamInfo = null;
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
        // DB2Parameter.GetParamInfo has already set the DEFAULT and UNASSIGNED indicators.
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
          retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecuteADONET(stmt, out iRowsAffected);
        }
        catch (Exception ex)
        {
          if ((ex is ThreadAbortException) && (null != _cmdWrapper))
          {
            _cmdWrapper._bThreadAborted = true;
          }
          DB2ConnPool.HandleUnknownErrors("SQLExecuteADONET", ex, true);
        }
        if ((DB232.RETCODE.SUCCESS != retcode) && (DB232.RETCODE.NO_DATA != retcode))
        {
          _connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, retcode);
        }
        return retcode;
      }

      DB2ExecDirectParameters execParams = new DB2ExecDirectParameters();
      execParams.iSize = sizeof(DB2ExecDirectParameters);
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
      for (int i = 0; i < iNumParams; i++)
      {
        // the cursor output records (DB2Type.Cursor, Output); the driver answers how many it opened
        if ((CLI.SQL_PARAM_OUTPUT == rgParamInfo[i].iDirection) && ((byte)CTypes.CLI_C_CURSORHANDLE == rgParamInfo[i].cType))
        {
          execParams.iNumCursorOutputParams++;
        }
      }
      execParams.iBlockForNRows = BlockForNRows;
      execParams.iArrayBindCount = _iArrayBindCount;
      execParams.iCommitOnEOF = CommitOnEOF ? 1 : 0;
      execParams.iRetValForSP = (_bRetValForSP || ((DB2StmtType.Call == _stmtType) && _bRetValFound)) ? 1 : 0;

      // The record array stays pinned through the data-at-execution loop, whose tokens point
      // into the records' native buffers.
      fixed (DB2ParamInfo* pParamInfo = rgParamInfo)
      fixed (char* pszText = (bUsePrepared ? null : cmdText))
      {
        execParams.pszStatementText = pszText;
        execParams.pParamInfo = (0 == iNumParams) ? null : pParamInfo;

        try
        {
          retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecDirectADONET(&execParams);
        }
        catch (Exception ex)
        {
          if ((ex is ThreadAbortException) && (null != _cmdWrapper))
          {
            _cmdWrapper._bThreadAborted = true;
          }
          DB2ConnPool.HandleUnknownErrors("SQLExecDirectADONET (Params)", ex, true);
        }

        if (DB232.RETCODE.SQL_NEED_DATA == retcode)
        {
          int iTotalRowsAffected = -1;
          iCursorType = execParams.cursorType;
          bfFlags = execParams.bfFlags;
          StreamInputParameters(behavior, bIsExecNonQuery, bIsExecNonQuery, ref iTotalRowsAffected, ref iCursorType, ref bfFlags);
          iRowsAffected = iTotalRowsAffected;
          // the batch has been drained when this is a non-query
          retcode = bIsExecNonQuery ? DB232.RETCODE.NO_DATA : DB232.RETCODE.SUCCESS;
        }
        else
        {
          if ((DB232.RETCODE.SUCCESS != retcode) && (DB232.RETCODE.NO_DATA != retcode))
          {
            // throws on errors; warnings are reported and execution goes on
            _connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, retcode);
          }
          iRowsAffected = execParams.iRowsAffected;
          iCursorType = execParams.cursorType;
          bfFlags = execParams.bfFlags;
          if (DB232.RETCODE.NO_DATA == retcode)
          {
            // executed, nothing to report: carry on as after SUCCESS
            retcode = DB232.RETCODE.SUCCESS;
          }
        }
      }

      // the driver has taken the concentrator setting sent with this execution
      if ((0 != (execParams.bfCmdProperties & (int)DB2CmdProperty.StatementConcentrator_OFF)) ||
          (0 != (execParams.bfCmdProperties & (int)DB2CmdProperty.StatementConcentrator_LITERALS)))
      {
        _szStatementConcentratorCLI = StatementConcentrator;
      }

      if (!Enum.IsDefined(typeof(DB2CursorType), iCursorType))
      {
        iCursorType = (int)DB2CursorType.ForwardOnly;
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
        // ExecuteReader hands the opened cursors to their parameters, the first one as its reader.
        if (!bIsExecNonQuery && (0 < execParams.iNumCursorOutputParams))
        {
          ProcessCursorOutputParams(execParams.iNumCursorOutputParams);
        }
      }

      return retcode;
    }

    /// <summary>
    /// Counts the values sent at execution: one per scalar record, one per array element whose
    /// indicator asks for it.
    /// </summary>
    [SecuritySafeCritical]
    private static unsafe int CountDataAtExecValues(DB2ParamInfo[] rgParamInfo, int iNumParams)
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
          if (DB232.SQL_DATA_AT_EXEC == piIndicator[j])
          {
            count++;
          }
        }
      }
      return count;
    }

    /// <summary>
    /// The DB2PrepareProperty bits sent with the command behavior.
    /// </summary>
    private int GetPrepareProperties()
    {
      int fOptions = 0;
      if (RequestOptLockColumns)
      {
        fOptions |= (int)DB2PrepareProperty.RequestOptLockColumns;
      }
      if (EnableExtendedIndicators)
      {
        fOptions |= (int)DB2PrepareProperty.EnableExtendedIndicators;
      }
      return fOptions;
    }

    /// <summary>
    /// The DB2CmdProperty bits describing this execution.
    /// </summary>
    private DB2CmdProperty GetCommandProperties()
    {
      DB2CmdProperty properties = _cmdProperty;
      if (_isPrepared)
      {
        properties |= DB2CmdProperty.Prepared;
      }
      if (_bDisableCursorHold)
      {
        properties |= DB2CmdProperty.DisableCursorHold;
      }
      // A concentrator setting is sent only when it differs from what the driver has already.
      string szConcentrator = StatementConcentrator;
      if (szConcentrator.Equals("off") && !_szStatementConcentratorCLI.Equals("off"))
      {
        properties |= DB2CmdProperty.StatementConcentrator_OFF;
      }
      else if (szConcentrator.Equals("literals") && !_szStatementConcentratorCLI.Equals("literals"))
      {
        properties |= DB2CmdProperty.StatementConcentrator_LITERALS;
      }
      if (_bRetrieveXmlInBinaryFormat)
      {
        properties |= DB2CmdProperty.RetrieveXmlInBinaryFormat;
      }
      if (EnableExtendedIndicators)
      {
        properties |= DB2CmdProperty.EnableExtendedIndicators;
      }
      if (BlockForNRowsOff != BlockForNRows)
      {
        properties |= DB2CmdProperty.BlockForNRows;
      }
      if (_bAtomicArrayInput && (_iArrayBindCount >= _iMultiRowArrayInputThresholdMin))
      {
        properties |= DB2CmdProperty.EnableAtomicArrayInput;
      }
      if (CommitOnEOF)
      {
        properties |= DB2CmdProperty.CommitOnEOF;
      }
      if (RequestOptLockColumns)
      {
        properties |= DB2CmdProperty.RequestOptLockColumns;
      }
      return properties;
    }

    #endregion
  }
}
