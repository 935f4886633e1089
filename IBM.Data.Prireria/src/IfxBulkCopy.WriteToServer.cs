/*
 * Copies the rows of a prepared source into the destination table through native bulk-insert
 * calls. It first reads the destination's column metadata with a schema-only SELECT and turns each
 * mapped column into a quoted name, a "?" marker and a typed parameter for one INSERT. Optional
 * DELETE and LOCK TABLE statements run next, then each row from ReadSource and GetParameters goes
 * to a native call: the first row also carries the INSERT text and timeout settings. The fields
 * m_command, m_hStmt, m_bAborting and m_causeOfAbort link the row loop with the abort timer and
 * the RowsCopied handler. The finally block disarms the timer, ends the native copy if it began,
 * and releases the insert statement.
 */
using System;
using System.Data;
using System.Security;
using System.Text;
using System.Threading;

namespace IBM.Data.Prireria
{
    public sealed partial class IfxBulkCopy
    {
        /// <summary>
        /// Event ID passed to every trace call in WriteToServer.
        /// </summary>
        private const uint EID_IfxBulkCopy_WriteToServer = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_WriteToServer;

        /// <summary>
        /// Copies the rows of the source set up by the public WriteToServer overloads into
        /// DestinationTableName: maps the source columns to the destination's, builds one INSERT
        /// with a parameter per mapped column, and sends the rows through the native bulk calls
        /// (SQLBulkCopyFirstRowADONET, SQLBulkCopyOneRowADONET, SQLStopBulkCopyADONET; see
        /// stubs/db2app/db2app.h). BulkCopyTimeout arms a timer that cancels the copy; NotifyAfter
        /// raises IfxRowsCopied, whose Abort stops it.
        /// </summary>
        [SecuritySafeCritical]
        private unsafe void WriteToServer()
        {
            // Tracing is skipped once runtime shutdown has started; bScopeAuto gates each trace
            // call, including the exit trace in finally.
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            // Stays 0 here and is only reported by the exit trace.
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry1(EID_IfxBulkCopy_WriteToServer, PD_IDData.FID_IfxBulkCopy, 0, m_destinationTableName);

            // These locals sit outside the try so the finally block can see how far the copy got.
            int rowsCopied = 0;
            bool bStarted = false;
            bool bSucceeded = false;
            int iOrgCommandTimeout = 0;
            IfxCommand insertCommand = null;

            try
            {
                if(String.IsNullOrEmpty(m_destinationTableName)) throw ADP.ArgumentNull("DestinationTableName");

                // Clears abort state left by an earlier call, which would otherwise end this copy
                // before its first row.
                m_bAborting = false;
                m_causeOfAbort = IfxBulkCopyAbortTypes.NoAbort;

                // The copy runs in the connection's current transaction, if it has one.
                m_transaction = null;
                // The connection holds its transaction weakly; if Target is null the copy runs
                // with no transaction and is committed in finally.
                if(m_connection.weakTransaction != null)
                {
                    m_transaction = (IfxTransaction)m_connection.weakTransaction.Target;
                }

                // Used only to read the destination schema and later for the Truncate and
                // TableLock statements.
                m_command = new IfxCommand("SELECT * FROM " + m_destinationTableName, m_connection, m_transaction);

                int[] listOfSrcOrdinalsToCopy;
                int numColsToCopy;
                // The list is indexed by destination ordinal, with -1 for an unmapped destination
                // column; numColsToCopy counts the mapped ones.
                BuildInternalColumnMapping(out listOfSrcOrdinalsToCopy, out numColsToCopy);
                if(numColsToCopy == 0) throw ADP.IfxBulkCopy_SourceNotExist("null");

                // The INSERT names the mapped destination columns in destination order; parameter
                // i takes source column compressedList[i].
                StringBuilder columns = new StringBuilder();
                StringBuilder markers = new StringBuilder();
                IfxParameter[] parameters = new IfxParameter[numColsToCopy];
                IfxDataReader schemaReader = m_command.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo);
                try
                {
                    schemaReader.QuerySchemaForKeyInfo = false;
                    MetaData[] destMetaData = schemaReader.MetaData;
                    int iParam = 0;
                    // Example: destination columns A, B, C with list [2, -1, 0] give columns "A",
                    // "C", markers "?, ?" and two parameters, for A and for C.
                    for(int j = 0; j < listOfSrcOrdinalsToCopy.Length; j++)
                    {
                        if(listOfSrcOrdinalsToCopy[j] == -1) continue;

                        // Falls back to the reader's column name when the metadata has no base
                        // name.
                        string columnName = destMetaData[j].baseColumnName;
                        if(String.IsNullOrEmpty(columnName)) columnName = schemaReader.GetName(j);
                        if(iParam > 0)
                        {
                            columns.Append(", ");
                            markers.Append(", ");
                        }
                        // Quoted through the command builder so the name is sent as an identifier.
                        columns.Append(m_commandBuilder.QuoteIdentifier(columnName));
                        markers.Append("?");

                        // The destination type drives the conversion of the source values.
                        IfxParameter parameter = new IfxParameter();
                        parameter.IfxType = destMetaData[j].typemap._db2Type;
                        // Precision and scale are set only when the metadata reports a positive
                        // value.
                        if(destMetaData[j].precision > 0) parameter.Precision = (byte)destMetaData[j].precision;
                        if(destMetaData[j].scale > 0) parameter.Scale = (byte)destMetaData[j].scale;
                        parameters[iParam++] = parameter;
                    }
                }
                finally
                {
                    // Closed even if reading the metadata throws, so the connection is free for
                    // the statements that follow.
                    schemaReader.Close();
                }

                int[] compressedList = CompressInternalColumnMapping(listOfSrcOrdinalsToCopy, numColsToCopy);
                string insertText = "INSERT INTO " + m_destinationTableName + " (" + columns.ToString() + ") VALUES (" + markers.ToString() + ")";
                if(bScopeAuto) IfxTrace.PDData1(EID_IfxBulkCopy_WriteToServer, 10, PD_IDData.FID_WString, 0, insertText);

                // Both statements run in the same transaction as the copy, before any row is sent.
                if((m_copyOptions & IfxBulkCopyOptions.Truncate) == IfxBulkCopyOptions.Truncate)
                {
                    m_command.CommandText = "DELETE FROM " + m_destinationTableName;
                    m_command.ExecuteNonQuery();
                }
                if((m_copyOptions & IfxBulkCopyOptions.TableLock) == IfxBulkCopyOptions.TableLock)
                {
                    m_command.CommandText = "LOCK TABLE " + m_destinationTableName + " IN EXCLUSIVE MODE";
                    m_command.ExecuteNonQuery();
                }

                insertCommand = new IfxCommand(insertText, m_connection, m_transaction);
                insertCommand.Parameters.AddRange(parameters);
                // Cancel (the abort timer) works on the statement the rows go through.
                m_command = insertCommand;
                // The native row calls and the stop call in finally all use this handle.
                m_hStmt = insertCommand.GetStatementHandle();
                // Saved so the native calls can restore the statement timeout when the copy ends.
                iOrgCommandTimeout = insertCommand.CommandTimeout;

                // Armed only after setup; the finally block disarms it.
                SetAbortTimer();

                // Stops when the source is exhausted, an abort is flagged, or GetParameters
                // returns null.
                while(!m_bAborting && ReadSource())
                {
                    IfxParamInfo[] paramInfos = GetParameters(insertCommand.Parameters, compressedList, numColsToCopy);
                    // A null result ends the loop without error, so the copy counts as succeeded
                    // unless an abort was flagged.
                    if(paramInfos == null) break;

                    Ifx32.RETCODE rc = Ifx32.RETCODE.ERROR;
                    // Pins the array so the native call gets a fixed pointer to it.
                    fixed(IfxParamInfo* pParamInfos = paramInfos)
                    {
                        try
                        {
                            if(!bStarted)
                            {
                                fixed(char* pInsertStmt = insertText)
                                {
                                    IfxBulkCopyFirstRowParameters firstRow = new IfxBulkCopyFirstRowParameters();
                                    firstRow.iSize = sizeof(IfxBulkCopyFirstRowParameters);
                                    // the abort timer replaces the statement timeout
                                    firstRow.bDisableTimeout = (m_bulkCopyTimeout != 0) ? 1 : 0;
                                    firstRow.iOrgCommandTimeout = iOrgCommandTimeout;
                                    firstRow.iNumParams = numColsToCopy;
                                    firstRow.hStmt = m_hStmt;
                                    firstRow.pInsertStmt = pInsertStmt;
                                    firstRow.prgParamInfo = pParamInfos;
                                    rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLBulkCopyFirstRowADONET(&firstRow);
                                }
                                // Set even when the call fails, so the finally block still calls
                                // SQLStopBulkCopyADONET.
                                bStarted = true;
                            }
                            else
                            {
                                IfxBulkCopyOneRowParameters oneRow = new IfxBulkCopyOneRowParameters();
                                oneRow.iSize = sizeof(IfxBulkCopyOneRowParameters);
                                oneRow.iNumParams = numColsToCopy;
                                oneRow.hStmt = m_hStmt;
                                oneRow.prgParamInfo = pParamInfos;
                                rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLBulkCopyOneRowADONET(&oneRow);
                            }
                        }
                        catch(Exception e)
                        {
                            // An exception from the native call goes to HandleUnknownErrors; rc is
                            // still ERROR if that returns.
                            IfxConnPool.HandleUnknownErrors("SQLBulkCopyRowADONET", e, true);
                        }
                    }

                    // Warnings are added to m_errors and the row still counts as copied.
                    if(rc == Ifx32.RETCODE.SUCCESS_WITH_INFO)
                    {
                        m_errors = Ifx32.GetDiagErrors(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc, m_errors);
                    }
                    else if(rc != Ifx32.RETCODE.SUCCESS)
                    {
                        // When an abort is already flagged, a failed row ends the loop, and the
                        // throw below reports the abort cause instead of the native error.
                        if(m_bAborting) break;
                        m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                    }

                    rowsCopied++;
                    // Example: NotifyAfter = 100 raises the event at rows 100, 200, …; zero or
                    // less never raises it.
                    if(m_notifyAfter > 0 && (rowsCopied % m_notifyAfter) == 0)
                    {
                        IfxRowsCopiedEventArgs args = new IfxRowsCopiedEventArgs(rowsCopied);
                        OnRowsCopied(args);
                        if(args.Abort)
                        {
                            // The loop condition checks m_bAborting before reading another row.
                            m_bAborting = true;
                            m_causeOfAbort = IfxBulkCopyAbortTypes.UserAbort;
                        }
                    }
                }

                if(m_bAborting)
                {
                    if(bScopeAuto) IfxTrace.PDData1(EID_IfxBulkCopy_WriteToServer, 20, PD_IDData.FID_Int4, 0, (int)m_causeOfAbort);
                    // Example message: "IfxBulkCopy: UserAbort after 200 rows"; bSucceeded stays
                    // false, so nothing is committed.
                    throw ADP.InvalidOperation("IfxBulkCopy: " + m_causeOfAbort.ToString() + " after " + rowsCopied + " rows");
                }
                bSucceeded = true;
            }
            finally
            {
                if(m_abortTimer != null)
                {
                    // Disarmed first so the timer cannot fire against a statement that is being
                    // stopped and cleared.
                    m_abortTimer.Change(Timeout.Infinite, Timeout.Infinite);
                }
                if(bStarted)
                {
                    // Commits the copied rows unless the copy failed or was aborted; inside a
                    // user transaction the transaction decides.
                    int bWantCommit = (bSucceeded && m_transaction == null) ? 1 : 0;
                    // When the copy already failed, a stop error is not raised, so the original
                    // exception propagates.
                    Ifx32.RETCODE rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLStopBulkCopyADONET(m_hStmt, iOrgCommandTimeout, bWantCommit);
                    if(rc == Ifx32.RETCODE.SUCCESS_WITH_INFO)
                    {
                        m_errors = Ifx32.GetDiagErrors(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc, m_errors);
                    }
                    else if(rc != Ifx32.RETCODE.SUCCESS && bSucceeded)
                    {
                        m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                    }
                }
                if(insertCommand != null)
                {
                    insertCommand.Dispose();
                }
                // Cleared so these fields no longer refer to the disposed insert statement.
                m_command = null;
                m_hStmt = IntPtr.Zero;
                // The exit trace reports the number of rows sent, including those sent before an
                // abort.
                if(bScopeAuto) IfxTrace.PDExit1(EID_IfxBulkCopy_WriteToServer, 0, codePath, PD_IDData.FID_Int4, 0, rowsCopied);
            }
        }
    }
}
