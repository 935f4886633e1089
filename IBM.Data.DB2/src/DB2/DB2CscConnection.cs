/*
 * Bridges a database connection and its commands to a native monitoring library through P/Invoke
 * calls. DB2CscConnection runs a pre-connect step that fills native buffers with profile, target
 * and push-down strings and gets back a token and status, then a post-connect step that reports
 * server and connection details to the same library. The status in cscConnInfo is rewritten by the
 * later timer calls and drives IsMonitoringEnabled. DB2CscStmt times single statements and, at the
 * end of an application-level call outside explicit and XA transactions, also ends the transaction
 * timer. A non-success native return code is handed to the owning connection's error handlers.
 */
using System;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security;
using System.Xml.XPath;
using IBM.Data.DB2;
using System.EnterpriseServices;
using System.Transactions;
using System.Windows.Forms;
using System.Data.Common;
namespace IBM.Data.DB2
{
    [System.Security.SecuritySafeCritical]
    internal class DB2CscConnection
    {
        internal DB2Connection conn = null;
        /// <summary>
        /// Holds the native token and status plus the strings copied out of the pre-connect
        /// buffers.
        /// </summary>
        internal DB2CscConnInfo cscConnInfo;
        internal DB2CscPreConnDataADONET cscPreConnData;
        internal DB2CscPostConnDataADONET cscPostConnData;
        /// <summary>
        /// Cached text sent as connection properties; DoPreConnProcessing fills it once,
        /// DoPostConnProcessing always overwrites it.
        /// </summary>
        private String connectionProperties = null;
        private String connectionIdentifier = null;

        /// <summary>
        /// Status 0 and token -1 mark a fresh object; the -1 token is what lets DoPreConnProcessing
        /// make its native call.
        /// </summary>
        internal DB2CscConnection(DB2Connection _conn)
        {
            conn = _conn;
            cscConnInfo.status = 0;
            cscConnInfo.token = -1;
        }


        /// <summary>
        /// Must run before DoPostConnProcessing, which reuses the profile-name pointer and DSN name
        /// stored in cscPreConnData.
        /// </summary>
        internal void DoPreConnProcessing(String connectionStr)
        {
            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
            CNativeBuffer profileName = null;
            CNativeBuffer targetDb = null;
            CNativeBuffer targetHost = null;
            CNativeBuffer propPushDownStr = null;
            // Output buffers for the native call; their lengths are cast to short below, and 128,
            // 255 and 1024 all fit.
            profileName = new CNativeBuffer(128);
            targetDb = new CNativeBuffer(255);
            targetHost = new CNativeBuffer(255);
            propPushDownStr = new CNativeBuffer(1024);

            // A token other than -1 means the native pre-connect step already handed out a token
            // for this object, so it is not repeated.
            if (cscConnInfo.token != -1)
                return;

            // Both the caller's string and the driver's extra settings pass through
            // RemoveConnectionStringPassword before being joined.
            if (connectionProperties == null)
            {
                connectionProperties = DB2Connection.RemoveConnectionStringPassword(connectionStr, true);
                connectionProperties += DB2Connection.RemoveConnectionStringPassword(conn.dsdriverConnString.ToString(), true);
            }
            cscPreConnData.dataSourceCSCProperties = connectionProperties;
            if (connectionIdentifier == null)
            {
                // The builder parses the combined string, and its ConnectionString form becomes
                // the cached identifier.
                DB2ConnectionStringBuilder connStrBuilder = new DB2ConnectionStringBuilder(connectionStr + conn.dsdriverConnString.ToString());
                connectionIdentifier = connStrBuilder.ConnectionString;
            }
            cscPreConnData.connectionIdetifier = connectionIdentifier;

            cscPreConnData.profileName = profileName.Ptr;
            cscPreConnData.profileNameLen = (short)profileName.Length;
            cscPreConnData.targetDb = targetDb.Ptr;
            cscPreConnData.targetDbLen = (short)targetDb.Length;
            cscPreConnData.targetHost = targetHost.Ptr;
            cscPreConnData.targetHostLen = (short)targetHost.Length;
            cscPreConnData.propPushDownStr = propPushDownStr.Ptr;
            cscPreConnData.propPushDownStrlen = (short)propPushDownStr.Length;
            IntPtr henv = DB2ConnPool._hEnv;
            // Each flag is 1 only when cscValidateEIInfo exists and has the matching bool set; a
            // null cscValidateEIInfo gives 0 for both.
            Int16 bValidateEIForTestconn = (short)((conn.cscValidateEIInfo != null && conn.cscValidateEIInfo.bValidateEIForTestconn) ? 1 : 0);
            Int16 bDoConnect = (short)((conn.cscValidateEIInfo != null && conn.cscValidateEIInfo.bDoConnect) ? 1 : 0);
            // The native call writes token and status straight into cscConnInfo, fills the four
            // buffers and sets fields of cscPreConnData such as throwError and targetPort.
            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCDoPreConnectADONET(henv, bValidateEIForTestconn,
                                                                          bDoConnect,
                                                                          out cscConnInfo.token,
                                                                          out cscConnInfo.status,
                                                                          ref cscPreConnData);
            if (retcode != DB232.RETCODE.SUCCESS)
            {
                // The native side chooses through throwError whether a failure goes to HandleError
                // or to HandleErrorNoThrow.
                if (cscPreConnData.throwError == 1)
                {
                    conn.HandleError(DB2ConnPool._hEnv, DB232.SQL_HANDLE.ENV, retcode);
                }
                else
                {
                    conn.HandleErrorNoThrow(DB2ConnPool._hEnv, DB232.SQL_HANDLE.ENV, retcode);
                }
            }
            // Buffer contents are copied out as ANSI strings whenever the error path has not
            // thrown, including after a failed call.
            cscConnInfo.profileName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(profileName.Ptr);
            cscConnInfo.targetDb = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(targetDb.Ptr);
            cscConnInfo.targetHost = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(targetHost.Ptr);
            cscConnInfo.targetPort = cscPreConnData.targetPort;
            cscConnInfo.pushDownStr = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(propPushDownStr.Ptr);
        }

        /// <summary>
        /// Reports server type, version and connection details after the connection is open, using
        /// the handle in conn._dbcWrapper.
        /// </summary>
        internal void DoPostConnProcessing()
        {
            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
            Int32 num = DB2ConnPool._bCscIsOPMEIControllerSpecified ? 1 : 0;

            cscPostConnData.databaseProductName = conn.ServerType;
            cscPostConnData.databaseProductVersion = conn.ServerVersion;
            cscPostConnData.driverName = "IBM.Data.DB2.dll";
            cscPostConnData.driverVer = "11.5.9000.424999";

            // Unlike the pre-connect step this recomputes the properties and identifier from the
            // connection's current string every time, replacing the cached values.
            connectionProperties = DB2Connection.RemoveConnectionStringPassword(conn.connectionString, true);
            connectionProperties += DB2Connection.RemoveConnectionStringPassword(conn.dsdriverConnString.ToString(), true);
            cscPostConnData.connectionProperties = connectionProperties;
            DB2ConnectionStringBuilder connStrBuilder = new DB2ConnectionStringBuilder(conn.ConnectionString + conn.dsdriverConnString.ToString());
            connectionIdentifier = connStrBuilder.ConnectionString;
            cscPostConnData.connectionIdetifier = connectionIdentifier;

            cscPostConnData.partialRuntimeProperties = ".NET CLR version " + Environment.Version.ToString();

            IntPtr hdbc = conn._dbcWrapper._dbc;
            // Pointer and name left in cscPreConnData by DoPreConnProcessing.
            IntPtr profileName = cscPreConnData.profileName;
            String dsnName = cscPreConnData.dsnName;
            Int16 bValidateEIForTestconn = (short)((conn.cscValidateEIInfo != null && conn.cscValidateEIInfo.bValidateEIForTestconn) ? 1 : 0);
            Int16 bDoConnect = (short)((conn.cscValidateEIInfo != null && conn.cscValidateEIInfo.bDoConnect) ? 1 : 0);
            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCDoPostConnectADONET(hdbc,
                                                                          profileName,
                                                                          dsnName,
                                                                          bValidateEIForTestconn,
                                                                          bDoConnect,
                                                                          out cscConnInfo.status,
                                                                          out num,
                                                                          out cscConnInfo.token,
                                                                          ref cscPostConnData,
                                                                           cscConnInfo.pushDownErrorsStr);

            // The flag is a static on DB2ConnPool, so the value returned here changes
            // IsMonitoringEnabled for every connection.
            DB2ConnPool._bCscIsOPMEIControllerSpecified = (num == 1) ? true : false;

            // Failures here always go to HandleError with the connection handle; there is no
            // throwError choice as in the pre-connect step.
            if (retcode != DB232.RETCODE.SUCCESS)
            {
                conn.HandleError(conn._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
            }
        }

       internal bool IsMonitoringEnabled
       {
           get
           {
               // Push-down alone enables monitoring; otherwise, with the controller flag set only
               // status -1 disables it, and without it only status 1 enables it, so status 0 gives
               // true in the first case and false in the second.
               return DB2ConnPool._bCscIsPushDownEnabled ||
                   (DB2ConnPool._bCscIsOPMEIControllerSpecified ?
                   !(this.cscConnInfo.status == -1) :
                   (this.cscConnInfo.status == 1));
           }
        }

        /// <summary>
        /// Both transaction timer calls write the returned status into the connection wrapper's
        /// cscConn, which IsMonitoringEnabled then reads.
        /// </summary>
        internal void StartTxnTimer()
        {
            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCStartTxnTimerADONET(conn._dbcWrapper._dbc, out conn._dbcWrapper.cscConn.cscConnInfo.status);
            if (retcode != DB232.RETCODE.SUCCESS)
            {
                conn.HandleError(conn._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
            }
        }

        internal void EndTxnTimer()
        {
            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCEndTxnTimerADONET(conn._dbcWrapper._dbc, out conn._dbcWrapper.cscConn.cscConnInfo.status);
            if (retcode != DB232.RETCODE.SUCCESS)
            {
                conn.HandleError(conn._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
            }
        }

        /// <summary>
        /// Static and tied to no connection; its return code is ignored.
        /// </summary>
        internal static void SendLogStatistics()
        {
            UnsafeNativeMethods.DB232.CSCSendLogStatisticsADONET();
        }

    }

    /// <summary>
    /// Times one command's statement handle and records the status on the command's connection.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal class DB2CscStmt
    {
        DB2Command cmd = null;

        internal DB2CscStmt(DB2Command _cmd)
        {
            cmd = _cmd;
        }

        internal void StartTimer(bool bApplStart)
        {
            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
            // bApplStart goes through as 1 or 0 and the third argument is fixed at 0; StartTimer
            // does not check IsMonitoringEnabled.
            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCStartStmtTimerADONET(cmd._cmdWrapper._stmt,
                                                                                        (short)(bApplStart? 1: 0),
                                                                                        0,
                                                                                        out cmd._connection._dbcWrapper.cscConn.cscConnInfo.status);
            if (retcode != DB232.RETCODE.SUCCESS)
            {
                cmd._connection.HandleError(cmd._cmdWrapper._stmt, DB232.SQL_HANDLE.STMT, retcode);
            }
            else
            {
                // Set only on success; EndTimer clears it after a successful end call.
                cmd.cscIsStartTimerCalled = true;
            }
        }

        internal void EndTimer(bool bAppEnd)
        {
            // Ends the timer with no extra rows counted.
            EndTimer(bAppEnd, 0);
        }

        internal void EndTimer(bool bApplEnd, int incrementRowCount)
        {
            // Returns quietly when the command or any object on the path to the connection's
            // cscConn is gone.
            if (cmd == null
                || cmd._cmdWrapper == null
                || cmd._cmdWrapper._stmt == IntPtr.Zero
                || cmd._connection == null
                || cmd._connection._dbcWrapper == null
                || cmd._connection._dbcWrapper._pConn == null
                || cmd._connection._dbcWrapper.cscConn == null)
            {
                return; //cmd is already disposed
            }
            // With monitoring off no native call is made, so cscIsStartTimerCalled keeps its
            // value.
            if (!cmd._connection._dbcWrapper.cscConn.IsMonitoringEnabled)
            {
                return;
            }

            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
            // incrementRowCount is passed through to the native timer and the fourth argument is
            // fixed at 0.
            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCEndStmtTimerADONET(cmd._cmdWrapper._stmt, (short)(bApplEnd ? 1 : 0), incrementRowCount, 0, out cmd._connection._dbcWrapper.cscConn.cscConnInfo.status);
            if (retcode != DB232.RETCODE.SUCCESS)
            {
                cmd._connection.HandleError(cmd._cmdWrapper._stmt, DB232.SQL_HANDLE.STMT, retcode);
            }
            else
            {
                cmd.cscIsStartTimerCalled = false;
            }

            // Only at the end of an application-level call on a command with no Transaction and a
            // connection that is not XA is the transaction timer ended here as well.
            if (bApplEnd && cmd.Transaction == null &&
                !DB2ConnPool.IsXAConnection(cmd._connection._dbcWrapper._pConn))
            {
                retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCEndTxnTimerADONET(cmd._connection._dbcWrapper._dbc, out cmd._connection._dbcWrapper.cscConn.cscConnInfo.status);
                if (retcode != DB232.RETCODE.SUCCESS)
                {
                    cmd._connection.HandleError(cmd._cmdWrapper._stmt, DB232.SQL_HANDLE.STMT, retcode);
                }
            }
        }
    }
}
