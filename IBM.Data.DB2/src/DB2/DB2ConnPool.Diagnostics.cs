/*
 * Diagnostic and administrative helpers for the connection pool. They trace a stamped validation
 * message and dump every pool and its connections either to the trace or into a returned string.
 * They compare transaction info, run the shared connection-string regexes under locks, create
 * packages, create or drop databases, and map isolation levels between ADO.NET and CLI codes. They
 * can also read a remote-debug connection string from a named shared-memory section signalled by a
 * named event. The public InternalOperationN methods only forward to the internal methods or set
 * static fields. The admin operations share one sequence: build an unpooled connection string,
 * open, make one native call, turn a failing return code into an exception, close.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.EnterpriseServices;
using System.Threading;
using System.Runtime.InteropServices;
using System.Data;
using System.Text;
using IBM.Data.DB2Types;
using System.Security.Permissions;
using System.Security.AccessControl;
using System.Security;
using System.Security.Principal;

namespace IBM.Data.DB2
{
  public sealed partial class DB2ConnPool
  {
    /// <summary>
    /// Stamps msg with local time, process id, managed thread id and app domain, then traces it.
    /// Only when doit is true is the stamped text also handed to the native validation call, so
    /// with doit false this is purely a trace probe.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static void md_ValidateAll(string msg, bool doit)
    {
      // Tracing is skipped once runtime shutdown has begun, so no trace calls run during teardown;
      // the same guard opens every traced method in this class.
      bool trace_on = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      // rid is never changed and is passed to PDExit as zero.
      ulong rid = (ulong)0;
      if (trace_on)
      {
        DB2Trace.PDEntry(446824558u);
      }
      if (trace_on)
      {
        DB2Trace.PDData1(446824558u, 996, 6, 0, "PROBE ONLY");
      }
      // For example, msg "close" becomes "<local time> PID=1234 TID=7 DOM=<domain name> : close";
      // the DateTime and AppDomain parts use their default ToString output.
      string nmsg = System.DateTime.Now + " PID=" + Process.GetCurrentProcess().Id + " TID=" + System.Threading.Thread.CurrentThread.ManagedThreadId + " DOM=" + System.AppDomain.CurrentDomain + " : " + msg;
      if (trace_on)
      {
        DB2Trace.PDData1(446824558u, 10, 6, 0, nmsg);
      }
      if (doit)
      {
        // The native call receives the stamped text, not the raw msg.
        UnsafeNativeMethods.DB232.SQLValidateAllMemADONET(nmsg);
      }
      if (trace_on)
      {
        DB2Trace.PDExit(446824558u, 0, rid);
      }
    }

    // overload when doit is false
    internal static void md_ValidateAll(string msg)
    {
      // Forwards with doit false, so callers of this overload only get tracing.
      md_ValidateAll(msg, false);
    }

    /// <summary>
    /// Goes DumpPoolE, then DumpPool(null), then DumpPool(null, null, true): every field is written
    /// to the trace and no XA buffer is used.
    /// </summary>
    public static void InternalOperation3()
    {
            DumpPoolE();
    }

    /// <summary>
    /// traceList holds the field-name keys to print, such as "_bXA"; a null list prints them all.
    /// </summary>
    public static void InternalOperation3(System.Collections.ArrayList traceList)
    {
            DumpPool(null, traceList);
    }

    /// <summary>
    /// With trace_dump_flag false nothing is written through FncData_nc, and the accumulated text
    /// is returned instead.
    /// </summary>
    public static string InternalOperation3(System.Collections.ArrayList traceList, bool trace_dump_flag)
    {
            return DumpPool(null, traceList, trace_dump_flag);
    }

    /// <summary>
    /// Wraps the raw bytes in a DB2Xml, passing true as the constructor's second argument.
    /// </summary>
    public static DB2Xml InternalOperation4(byte[] baXml)
    {
            return new DB2Xml(baXml, true);
    }

    public static void InternalOperation5()
    {
        // Sets the static flag; nothing in this class clears it again.
        _bForceCTC = true;
    }

    public static void InternalOperation8(bool value)
    {
            // Stores the value directly, with no other change to pool state here.
            _bPoolingNoXA = value;
    }

    internal static void DumpPoolE()
    {
      DumpPool(null);
    }

    internal static void DumpPool(CNativeBuffer buffer)
    {
      DumpPool(buffer, null);
    }

    internal static void DumpPool(CNativeBuffer buffer, ArrayList traceList)
    {
      DumpPool(buffer, traceList, true);
    }

    /// <summary>
    /// Walks the static chain of pools from _pFirstPool through _pNextPool and, inside each pool,
    /// its connections from _pFirstConn through _pNextConn. A field is printed only if traceList is
    /// null or contains its exact key. In dump mode (trace_dump_flag true), each pool block and
    /// each connection block is written separately and null is returned. Otherwise the buffer is
    /// never cleared, so all blocks accumulate into one string that is returned.
    /// </summary>
    internal static string DumpPool(CNativeBuffer buffer, ArrayList traceList, bool trace_dump_flag)
    {
      DB2ConnPoolWrapper pool = _pFirstPool;
      // 200 is only an initial capacity; the builder grows as needed.
      StringBuilder sbuf = new StringBuilder(200);
      bool trace_on = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong rid = (ulong)0;
      if (trace_on)
      {
        DB2Trace.PDEntry(446824558u);
      }
      if (trace_on)
      {
        DB2Trace.PDData1(446824558u, 994, 6, 0, "PROBE ONLY");
      }
      if (trace_dump_flag)
      {
        // The pooling header is written only in dump mode, so it never appears in the returned
        // string.
        DB2Trace.FncData_nc(110, 10, " POOL DUMP - pooling: " + _bPooling + ", disabled: " + _bPoolingDisable);
      }
      if (trace_on)
      {
        DB2Trace.PDData2(446824558u, 10, 34, 0, _bPooling, 34, 0, _bPoolingDisable);
      }
      while (pool != null)
      {
        if (trace_dump_flag)
        {
          // Clearing happens only in dump mode; in string mode this pool's text is appended after
          // everything printed before it.
          sbuf.Length = 0;
        }
        if (traceList == null || traceList.Contains("_szConnectionString"))
        {
          // The password is stripped before the string is printed. Any exception from the
          // stripping is swallowed, so the connection string is simply left out and the dump goes
          // on.
          try
          {
          sbuf.Append("\n\t_szConnectionString:" + DB2Connection.RemoveConnectionStringPassword(pool._szConnectionString, true));
        }
        catch { }
        }
        if (traceList == null || traceList.Contains("_bXA"))
        {
          sbuf.Append("\n\txa: " + pool._bXA);
        }
        if (traceList == null || traceList.Contains("_iPoolConns"))
        {
          sbuf.Append("\n\tconns: " + pool._iPoolConns);
        }
        if (traceList == null || traceList.Contains("_iFreeConns"))
        {
          sbuf.Append("\n\tfree: " + pool._iFreeConns);
        }
        if (trace_dump_flag)
        {
          DB2Trace.FncData_nc(110, 20, sbuf.ToString());
        }
        if (trace_on)
        {
          DB2Trace.PDData1(446824558u, 20, 6, 0, sbuf);
        }
        // np remembers the connection just printed so the next node's back link can be checked
        // against it.
        DB2ConnWrapper np = null;
        DB2ConnWrapper conn = pool._pFirstConn;
        while (conn != null)
        {
          if (trace_dump_flag)
          {
            sbuf.Length = 0;
          }
          // ArrayList.Contains uses string equality, so the key must be exactly "_hdbc", even
          // though the field it prints is _hDbc.
          if (traceList == null || traceList.Contains("_hdbc"))
          {
            sbuf.Append("\n\t\tdbc: " + conn._hDbc);
          }
          if (traceList == null || traceList.Contains("_bInuse"))
          {
            sbuf.Append("\n\t\tinuse: " + conn._bInuse);
          }
          if (traceList == null || traceList.Contains("_bXA"))
          {
            sbuf.Append("\n\t\txa: " + conn._bXA);
          }
          if (traceList == null || traceList.Contains("_xID"))
          {
            sbuf.Append("\n\t\txID: " + conn._xID);
          }
          if (traceList == null || traceList.Contains("_bFreeOnClose"))
          {
            sbuf.Append("\n\t\tfree on close: " + conn._bFreeOnClose);
          }
          if (traceList == null || traceList.Contains("_iLifetime"))
          {
            // One key prints two values: the lifetime and the close time left, separated by a
            // comma.
            sbuf.Append("\n\t\tlifetime: " + conn._iLifetime + ", " + conn._iCloseTimeLeft);
          }
          if (trace_dump_flag)
          {
            DB2Trace.FncData_nc(110, 30, sbuf.ToString());
          }
          if (trace_on)
          {
            DB2Trace.PDData1(446824558u, 30, 6, 0, sbuf);
          }
          // The XA id is also passed with the native buffer, but only for XA connections when a
          // buffer was supplied. The InternalOperation3 overloads all pass null, so they never
          // reach this.
          if ((conn._bXA) && (buffer != null))
          {
            if (trace_dump_flag)
            {
              DB2Trace.FncData_nc(110, 31, conn._xID, buffer);
            }
            if (trace_on)
            {
              DB2Trace.PDData1(446824558u, 31, 6, 0, conn._xID);
            }
          }
          np = conn;
          conn = conn._pNextConn;
          if (conn != null)
          {
            // Each next node's _pPrevConn must point back to the node before it. A mismatch is
            // reported, but the walk keeps following _pNextConn.
            if (conn._pPrevConn != np)
            {
              if (trace_dump_flag)
              {
                DB2Trace.FncData_nc(110, 99, "conn pool back chain linking error");
              }
              if (trace_on)
              {
                DB2Trace.PDData1(446824558u, 99, 6, 0, "conn pool back chain linking error");
              }
            }
          }
        }
        pool = pool._pNextPool;
      }
      if (trace_on)
      {
        DB2Trace.PDExit(446824558u, 0, rid);
      }
      // In string mode, an empty pool chain returns an empty string.
      return (trace_dump_flag) ? null : sbuf.ToString();
    }


    //**************************************************************
    // Name         :   CompareXInfo
    // Parameters   :   XACTTRANSINFO
    // Returns      :   none
    //**************************************************************
    // Description  :   check if XACTTRANSINFO are same, excluding root
    //**************************************************************
    internal static bool CompareXInfo(XACTTRANSINFO x1, XACTTRANSINFO x2)
    {
      // The result is true only when isoLevel matches and every byte of x1.uow.rgb equals the byte
      // at the same index in x2. The loop count is x1's array length. For example, equal isoLevel
      // with the first bytes differing gives false after one comparison.
      bool same = false;
      if (x1.isoLevel == x2.isoLevel)
      {
        same = true;
        int len = x1.uow.rgb.Length;
        for (int i = 0; i < len; i++)
        {
          if (x1.uow.rgb[i] != x2.uow.rgb[i])
          {
            same = false;
            break;
          }
        }
      }
      return same;
    }

    //**************************************************************
    // Name         :   MatchConnStr
    // Parameters   :   string
    // Returns      :   Match object
    //**************************************************************
    // Description  :   apply regex pattern
    //**************************************************************
    internal static Match MatchConnStr(string value)
    {
      Match match = null;
      //match on entire connection string if Pwd is not in it.
      //e.g.,
      //Connect Timeout=30;User ID=db2inst1;Min Pool Size=0;Initial Catalog=sample; Server="server1:50000";Max Pool Size=100; Password=db2inst1
      lock (_parserConnectionString)
      {
        // Returns only the first match; callers step through the rest with NextMatchConnStr.
        match = _parserConnectionString.Match(value);
      }
      return match;
    }

    //**************************************************************
    // Name         :   MatchConnStrPwd
    // Parameters   :   string
    // Returns      :   Match object
    //**************************************************************
    // Description  :   apply regex pattern
    //**************************************************************
    internal static Match MatchConnStrPwd(string value)
    {
      Match match = null;
      //extended string path, ::value<quotedstring>::value<tokens>, last value piece is arbitrary length and preceding quotedstring tells length
      lock (_parserConnectionStringPwd)
      {
        match = _parserConnectionStringPwd.Match(value);
      }
      return match;
    }

    //**************************************************************
    // Name         :   MatchConnStrPassword
    // Parameters   :   string
    // Returns      :   Match object
    //**************************************************************
    // Description  :   apply regex pattern
    //**************************************************************
    internal static Match MatchConnStrPassword(string value)
    {
      Match match = null;
      //match on entire connection string if Password is not it.
      //e.g.,
      //Connect Timeout=30;User ID=db2inst1;Min Pool Size=0;Initial Catalog=sample; Server="server1:50000";Max Pool Size=100; Pwd=db2inst1
      lock (_parserConnectionStringPassword)
      {
        match = _parserConnectionStringPassword.Match(value);
      }
      return match;
    }

    //**************************************************************
    // Name         :   NextMatch
    // Parameters   :   Match
    // Returns      :   Match object
    //**************************************************************
    // Description  :   apply regex pattern
    //**************************************************************
    internal static Match NextMatchConnStr(Match match)
    {
      // Continues scanning from where the given match ended. No lock is taken, because it works on
      // the Match already returned.
      return match.NextMatch();
    }

    //**************************************************************
    // Name         :   ReplaceConnStrPwd
    // Parameters   :   string
    // Returns      :   string
    //**************************************************************
    // Description  :   apply regex pattern
    //**************************************************************
    internal static string ReplaceConnStrPwd(string value, string newvalue, bool onlyPwd)
    {
      string match = null;
      // onlyPwd chooses between two separate regexes, each guarded by its own lock. Regex.Replace
      // substitutes newvalue for every match and returns the input unchanged when nothing matches.
      if (onlyPwd)
      {
        lock (_parserConnectionStringPwd)
        {
          match = _parserConnectionStringPwd.Replace(value, newvalue);
        }
      }
      else
      {
        lock (_parserConnectionStringPwd2)
        {
          match = _parserConnectionStringPwd2.Replace(value, newvalue);
        }
      }
      return match;
    }

    //**************************************************************
    // Name         :   ReplaceConnStrPassword
    // Parameters   :   string
    // Returns      :   string
    //**************************************************************
    // Description  :   apply regex pattern
    //**************************************************************
    internal static string ReplaceConnStrPassword(string value, string newvalue, bool onlyPassword)
    {
      string match = null;
      // Same selection as ReplaceConnStrPwd, using the Password regex pair instead of the Pwd
      // pair.
      if (onlyPassword)
      {
        lock (_parserConnectionStringPassword)
        {
          match = _parserConnectionStringPassword.Replace(value, newvalue);
        }
      }
      else
      {
        lock (_parserConnectionStringPassword2)
        {
          match = _parserConnectionStringPassword2.Replace(value, newvalue);
        }
      }
      return match;
    }


    //**************************************************************
    // Name         :   bind
    // Parameters   :   string, string, string, string, string, string
    // Returns      :   none
    //**************************************************************
    // Description  :   bind db2
    //**************************************************************
    public static void InternalOperation16(string strDBName,
      string strFile,
      string strServer,
      string strService,
      string strUID,
      string strPWD)
    {
      // Forwards with null options, so BindDatabase passes a zero length for them.
      BindDatabase(strDBName, strFile, strServer, strService, strUID, strPWD, null);
    }

    public static void InternalOperation28(string strDBName,
      string strFile,
      string strServer,
      string strService,
      string strUID,
      string strPWD,
      string strOptions)
    {
      BindDatabase(strDBName, strFile, strServer, strService, strUID, strPWD, strOptions);
    }

    [System.Security.SecuritySafeCritical]
    internal static void BindDatabase(string strDBName,
      string strFile,
      string strServer,
      string strService,
      string strUID,
      string strPWD,
      string strOptions)
    {
      DB2ConnPool conn_pool = new DB2ConnPool();
      bool trace_on = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong rid = (ulong)0;
      if (trace_on)
      {
        DB2Trace.PDEntry(446825814u);
      }
      // Given server "h", a null service, uid "u", pwd "p" and database "d", the string becomes
      // "POOLING=false;SERVER=h:50000;UID=u;PWD=p;DATABASE=d;". A service given without a server
      // is ignored.
      try
      {
        // Pooling is switched off so this one-off connection is not handed back to a pool.
        string szConn = "POOLING=false;";
        if (null != strServer && null != strService)
        {
          szConn += "SERVER=" + strServer + ":" + strService + ";";
        }
        else if (null != strServer && null == strService)
        {
          szConn += "SERVER=" + strServer + ":50000;";
        }

        if (null != strUID)
        {
          szConn += "UID=" + strUID + ";";
        }
        if (null != strPWD)
        {
          szConn += "PWD=" + strPWD + ";";
        }
        if (null != strDBName)
        {
          szConn += "DATABASE=" + strDBName + ";";
        }
        DB2Connection conn = new DB2Connection();
        conn.ConnectionString = szConn;
        // Any failure to open propagates straight out; the finally block below still writes the
        // trace exit.
        conn.Open();
        DB232.RETCODE rc = DB232.RETCODE.ERROR;
        try
        {
          int iLength = 0;
          if (null != strFile)
          {
            // strFile is taken as a file name inside the bnd folder under the loaded install path,
            // and the length passed on is that of the full path. A null file goes on as null with
            // length 0.
            strFile = UnsafeNativeMethods.DB2Interop.szLoadedDB2Path + "\\bnd\\" + strFile;
            iLength = strFile.Length;
          }
          int iLengthOptions = 0;
          if (null != strOptions)
          {
            iLengthOptions = strOptions.Length;
          }
          // rc starts as ERROR. If the native call throws and HandleUnknownErrors returns, rc
          // stays ERROR and the error handling below still runs.
          rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLCreatePkg(conn._dbcWrapper._dbc, strFile, iLength, strOptions, iLengthOptions);
        }
        catch (Exception e)
        {
          HandleUnknownErrors("Create Package", e, true);
        }
        if (DB232.RETCODE.SUCCESS != rc)
        {
          // Builds an exception from the connection handle's diagnostics. The connection is closed
          // before that exception is thrown; if no exception is returned, the method goes on to
          // the normal close.
          Exception e = conn.HandleErrorNoThrow(conn._dbcWrapper._dbc,
            DB232.SQL_HANDLE.DBC,
            rc);
          if (null != e)
          {
            if (conn.IsOpen)
            {
              conn.Close();
            }
            throw e;
          }
        }
        conn.Close();
      }
      finally
      {
        // Runs on both success and failure, so every traced entry gets a matching exit.
        if (trace_on)
        {
          DB2Trace.PDExit(446825814u, 0, rid);
        }
      }
    }

    //**************************************************************
    // Name         :   CreateDatabase
    // Parameters   :   string, string, string, string, string, string
    // Returns      :   none
    //**************************************************************
    // Description  :   create database
    //**************************************************************
    public static void InternalOperation17(string strDBName,
      string strServer,
      string strService,
      string strUID,
      string strPWD,
      string strMode)
    {
      // Forwards unchanged to CreateDatabase.
      CreateDatabase(strDBName, strServer, strService, strUID, strPWD, strMode);
    }
    [System.Security.SecuritySafeCritical]
    internal static void CreateDatabase(string strDBName,
      string strServer,
      string strService,
      string strUID,
      string strPWD,
      string strMode)
    {
      DB2ConnPool conn_pool = new DB2ConnPool();
      bool trace_on = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong rid = (ulong)0;
      if (trace_on)
      {
        DB2Trace.PDEntry(446825815u);
      }
      try
      {
        // Built like the bind string, except that no DATABASE key is added here because the target
        // database is passed to the native call instead.
        string szConn = "POOLING=false;";
        if (null != strServer && null != strService)
        {
          szConn += "SERVER=" + strServer + ":" + strService + ";";
        }
        else if (null != strServer && null == strService)
        {
          szConn += "SERVER=" + strServer + ":50000;";
        }
        if (null != strUID)
        {
          szConn += "UID=" + strUID + ";";
        }
        if (null != strPWD)
        {
          szConn += "PWD=" + strPWD + ";";
        }
        bool sysmaster = false;
        DB2Connection conn = new DB2Connection();
        // The first attempt opens with Attach set. Only an open failure whose message contains
        // "function not supported by the server" triggers the fallback; any other error is
        // rethrown.
        conn.Attach = true;
        conn.ConnectionString = szConn;
        try
        {
          conn.Open();
        }
        catch (Exception e)
        {
          if (-1 != e.Message.IndexOf("function not supported by the server"))
          {
            sysmaster = true;
          }
          else
          {
            throw e;
          }
        }
        if (sysmaster)
        {
          conn.Attach = false;
          // For the fallback, Attach is cleared and the string is prefixed, for example
          // "POOLING=false;SERVER=h:50000;" becomes
          // "DATABASE=sysmaster;POOLING=false;SERVER=h:50000;". A failure on this second open
          // propagates.
          szConn = "DATABASE=sysmaster;" + szConn;
          conn.ConnectionString = szConn;
          conn.Open();
        }
        DB232.RETCODE rc = DB232.RETCODE.ERROR;
        try
        {
          int iLength = 0;
          if (null != strDBName)
          {
            iLength = strDBName.Length;
          }
          int iLengthMode = 0;
          if (null != strMode)
          {
            iLengthMode = strMode.Length;
          }
          // Passes the name and mode with their lengths, and null with 0 for the argument between
          // them; null strings go on with length 0.
          rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLCreateDb(conn._dbcWrapper._dbc, strDBName, iLength, null, 0, strMode, iLengthMode);
        }
        catch (Exception e)
        {
          HandleUnknownErrors("Create Database", e, true);
        }
        if (DB232.RETCODE.SUCCESS != rc)
        {
          Exception e = conn.HandleErrorNoThrow(conn._dbcWrapper._dbc,
            DB232.SQL_HANDLE.DBC,
            rc);
          if (null != e)
          {
            if (conn.IsOpen)
            {
              conn.Close();
            }
            throw e;
          }
        }
        conn.Close();
      }
      finally
      {
        if (trace_on)
        {
          DB2Trace.PDExit(446825815u, 0, rid);
        }
      }
    }
    //**************************************************************
    // Name         :   DropDatabase
    // Parameters   :   string, string, string, string, string
    // Returns      :   none
    //**************************************************************
    // Description  :   drop database
    //**************************************************************
    public static void InternalOperation18(string strDBName,
      string strServer,
      string strService,
      string strUID,
      string strPWD)
    {
      // Forwards unchanged to DropDatabase.
      DropDatabase(strDBName, strServer, strService, strUID, strPWD);
    }
    [System.Security.SecuritySafeCritical]
    internal static void DropDatabase(string strDBName,
      string strServer,
      string strService,
      string strUID,
      string strPWD)
    {
      DB2ConnPool conn_pool = new DB2ConnPool();
      bool trace_on = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong rid = (ulong)0;
      if (trace_on)
      {
        DB2Trace.PDEntry(446825816u);
      }
      try
      {
        string szConn = "POOLING=false;";
        if (null != strServer && null != strService)
        {
          szConn += "SERVER=" + strServer + ":" + strService + ";";
        }
        else if (null != strServer && null == strService)
        {
          szConn += "SERVER=" + strServer + ":50000;";
        }
        if (null != strUID)
        {
          szConn += "UID=" + strUID + ";";
        }
        if (null != strPWD)
        {
          szConn += "PWD=" + strPWD + ";";
        }

        bool sysmaster = false;
        DB2Connection conn = new DB2Connection();
        // Uses the same attach-then-sysmaster fallback as CreateDatabase, keyed on the same
        // message text.
        conn.Attach = true;
        conn.ConnectionString = szConn;
        try
        {
          conn.Open();
        }
        catch (Exception e)
        {
          if (-1 != e.Message.IndexOf("function not supported by the server"))
          {
            sysmaster = true;
          }
          else
          {
            throw e;
          }
        }

        if (sysmaster)
        {
          conn.Attach = false;
          szConn = "DATABASE=sysmaster;" + szConn;
          conn.ConnectionString = szConn;
          conn.Open();
        }

        DB232.RETCODE rc = DB232.RETCODE.ERROR;
        try
        {
          int iLength = 0;
          if (null != strDBName)
          {
            iLength = strDBName.Length;
          }
          // Only the database name and its length go to the native drop call.
          rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLDropDb(conn._dbcWrapper._dbc, strDBName, iLength);
        }
        catch (Exception e)
        {
          HandleUnknownErrors("Drop Database", e, true);
        }
        if (DB232.RETCODE.SUCCESS != rc)
        {
          Exception e = conn.HandleErrorNoThrow(conn._dbcWrapper._dbc,
            DB232.SQL_HANDLE.DBC,
            rc);
          if (null != e)
          {
            if (conn.IsOpen)
            {
              conn.Close();
            }
            throw e;
          }
        }
        conn.Close();
      }
      finally
      {
        if (trace_on)
        {
          DB2Trace.PDExit(446825816u, 0, rid);
        }
      }
    }

    public static void InternalOperation19(bool forceInitFailure)
    {
      // Stores the flag as given; nothing here resets it.
      bForceInitFailed = forceInitFailure;
    }

    //********************************************************************
    // Name         :   CLI_CheckLicense
    // Parameters   :   pLicenseFile
    //********************************************************************
    // Description  :   check license
    //********************************************************************
    [System.Security.SecuritySafeCritical]
    public unsafe bool InternalOperation23(string szLicenseFileName)
    {
      // Passes IntPtr.Zero as the second argument. Only a SUCCESS return code gives true; every
      // other code gives false.
      DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.CLI_CheckLicense(szLicenseFileName, IntPtr.Zero);
      if (DB232.RETCODE.SUCCESS == rc)
      {
        return true;
      }
        return false;
    }

    //********************************************************************
    // Name         :   SetQuoteIgnore
    // Parameters   :   iIgnore(0:no, 1:yes)
    //********************************************************************
    // Description  :   configure how quoted string should be ignored for stored proc
    //********************************************************************
    public static void SetQuoteIgnore(int iIgnore)
    {
      // Stores the value without checking that it is 0 or 1.
      _iQuoteBehavior = iIgnore;
    }


    public static DB2_PROV_FUNC GetProvFunc()
    {
      return _eProviderFunction;
    }
    /// <summary>
    /// Maps exactly five ADO.NET levels; Chaos maps to NOCOMMIT. Any other value, such as
    /// Unspecified or Snapshot, throws. The CLI enum value is returned as an int.
    /// </summary>
    internal static int ConvertIsolevelNET2CLI(IsolationLevel isolevel)
    {
      DB232.SQL_ISOLATION rc = new DB232.SQL_ISOLATION();
      switch (isolevel)
      {
        case IsolationLevel.ReadUncommitted:
          rc = DB232.SQL_ISOLATION.READ_UNCOMMITTED;
          break;
        case IsolationLevel.ReadCommitted:
          rc = DB232.SQL_ISOLATION.READ_COMMITTED;
          break;
        case IsolationLevel.RepeatableRead:
          rc = DB232.SQL_ISOLATION.REPEATABLE_READ;
          break;
        case IsolationLevel.Serializable:
          rc = DB232.SQL_ISOLATION.SERIALIZABLE;
          break;
        // http://technet.microsoft.com/en-us/library/system.data.isolationlevel.aspx
        // IsolationLevel.Chaos - The pending changes from more highly isolated transactions cannot be overwritten.
        // PR # 63006 - allow NOCOMMIT, although outside ADO.NET spec.
        case IsolationLevel.Chaos:
          rc = DB232.SQL_ISOLATION.NOCOMMIT;
          break;
        default:
          throw ODC.UnsupportedIsolationLevel(isolevel);
      }
      return (int)rc;
    }
    internal static IsolationLevel ConvertIsolevelCLI2NET(int cliIsolevel)
    {
      // Zero or negative input is traced and then reported as an unsupported Unspecified level.
      if (!(cliIsolevel > 0))
      {
        // NOTE: since this is an unexpected error, the special case won't be hit. It is our overhead to test this, however.
        ADP.TraceException(new Exception("cliIsolevel must be > 0. It is " + cliIsolevel));
        throw ODC.UnsupportedIsolationLevel(IsolationLevel.Unspecified);
      }
      // Positive values are cast and mapped back, so NOCOMMIT returns Chaos. Any code outside the
      // five cases throws with the CLI value.
      DB232.SQL_ISOLATION rc = (DB232.SQL_ISOLATION)cliIsolevel;
      IsolationLevel isolevel;
      switch (rc)
      {
        case DB232.SQL_ISOLATION.READ_UNCOMMITTED:
          isolevel = IsolationLevel.ReadUncommitted;
          break;
        case DB232.SQL_ISOLATION.READ_COMMITTED:
          isolevel = IsolationLevel.ReadCommitted;
          break;
        case DB232.SQL_ISOLATION.REPEATABLE_READ:
          isolevel = IsolationLevel.RepeatableRead;
          break;
        case DB232.SQL_ISOLATION.SERIALIZABLE:
          isolevel = IsolationLevel.Serializable;
          break;
        // PR # 63006 - allow NOCOMMIT, although outside ADO.NET spec.
        case DB232.SQL_ISOLATION.NOCOMMIT:
          isolevel = IsolationLevel.Chaos; // http://technet.microsoft.com/en-us/library/system.data.isolationlevel.aspx
          break;
        default:
          throw ODC.UnsupportedIsolationLevel(rc);
      }
      return isolevel;
    }

    public static int InternalOperation11(string debugInfo, int iCommandTimeout)
    {
      // Returns whatever code SetRemoteDebugInfo produces.
      return SetRemoteDebugInfo(debugInfo, iCommandTimeout);
    }

    public static string InternalOperation12()
    {
      // Returns the stored debugger input info as is.
      return _DebuggerSupportInputInfo;
    }

    public static string InternalOperation13()
    {
      return _DebuggerSupportHostName;
    }

    public static int InternalOperation14()
    {
      return _DebuggerSupportProcessId;
    }

    public static int InternalOperation15(ref string szConn)
    {
        // Returns the WaitRemoteConnectionString code; szConn changes only when that code is 0.
        return WaitRemoteConnectionString(ref szConn);
    }

    public static void InternalOperation20(string szCodebase)
    {
      // Stores the codebase string without validation.
      _szCodebase = szCodebase;
    }

    [System.Security.SecuritySafeCritical]
    public static string InternalOperation21()
    {
      // Init is called before reading the path so the static value is set up; it is called on
      // every call.
      UnsafeNativeMethods.DB2Interop.Init();
      return UnsafeNativeMethods.DB2Interop.szLoadedDB2Path;
    }

    [System.Security.SecuritySafeCritical]
    public static string InternalOperation22()
    {
      // Same as InternalOperation21, but returns the loaded application value.
      UnsafeNativeMethods.DB2Interop.Init();
      return UnsafeNativeMethods.DB2Interop.szLoadedDB2APP;
    }

    /// <summary>
    /// Return codes are -1 when no remote debug info was set and 0 when szConn was filled. The
    /// failures are 5 when the event was newly created here, 4 when the 15-second wait timed out, 2
    /// when the mapping could not be opened, 1 when the view could not be mapped, and 3 when no
    /// handle was obtained. Any exception except the length security violation is swallowed, and
    /// the code held at that moment is returned.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static int WaitRemoteConnectionString(ref string szConn)
    {
      EventWaitHandle handle = null;
      int rc = 0;
      bool newHandle = false;
      bool trace_on = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong rid = (ulong)0;
      if (trace_on)
      {
        DB2Trace.PDEntry(446825796u);
      }
      // With no debug info set, the method exits with -1 before touching the event or shared
      // memory.
      if (!_DebuggerRemoteDebugInfoSet)
      {
        rc = -1;
        if (trace_on)
        {
          DB2Trace.PDExit1(446825796u, 0, rid, 13, 0, rc);
        }
        return rc;
      }
      try
      {

        // The event security is built once from the SDDL string and cached in a static field for
        // later calls.
        if (_DebuggerEventSecurity == null)
        {
          _DebuggerEventSecurity = new EventWaitHandleSecurity();
          _DebuggerEventSecurity.SetSecurityDescriptorSddlForm(_DebuggerSecurityDescriptorSddlForm);
        }

        // Try to setup/get the handle for the event
        handle = new EventWaitHandle(false, EventResetMode.AutoReset, _szDebugPost, out newHandle, _DebuggerEventSecurity);
        if (handle != null)
        {
          IntPtr hMap = IntPtr.Zero;
          IntPtr mView = IntPtr.Zero; 
          try
          {
            // newHandle true means this call created the named event, so no other process had set
            // it up. The method gives 5 without waiting.
            if (!newHandle)
            {
              if (trace_on)
              {
                DB2Trace.PDData1(446825796u, 10, 6, 0, "PROBE ONLY");
              }
              // Blocks for up to 15000 ms. Because the event auto-resets, each Set releases only
              // one waiter.
              bool request = handle.WaitOne(15000, false);
              if (request)
              {
                // Setup R/W for the memory 
                hMap = SafeNativeMethods.OpenFileMapping(983045u, false, _szDebugFPost);
                // A zero handle means the named mapping could not be opened, giving 2.
                if (hMap != IntPtr.Zero)
                {
                  // Get a view of the information
                  mView = SafeNativeMethods.MapViewOfFile(hMap, 983045u, 0, 0, 0);
                  if (mView != IntPtr.Zero)
                  {
                    // Get the stored length
                    int iLength = Marshal.ReadInt32(mView);
                    // The first four bytes hold the string length, read as an Int32. Values above
                    // 1024 throw.
                    if (iLength > 1024)
                    {
                      throw ADP.InitializationFailed(9, "Security violation: connection string lengh: " + iLength.ToString(), "max length: " + 1024.ToString());
                    }

                    // Get to the string
                    IntPtr iStrPtr = IntPtr.Add(mView, 4);
                    // PtrToStringAuto reads iLength characters starting right after the 4-byte
                    // length; for example, a header of 20 yields 20 characters from offset 4.
                    szConn = Marshal.PtrToStringAuto(iStrPtr, iLength);
                  }
                  else
                  {
                    if (trace_on)
                    {
                      DB2Trace.PDData1(446825796u, 100, 6, 0, "PROBE ONLY");
                    }
                    rc = 1;
                  }
                }
                else
                {
                  if (trace_on)
                  {
                    DB2Trace.PDData1(446825796u, 110, 6, 0, "PROBE ONLY");
                  }
                  rc = 2;
                }
              }
              else
              {
                if (trace_on)
                {
                  DB2Trace.PDData1(446825796u, 120, 6, 0, "PROBE ONLY");
                }
                rc = 4;
              }
            }
            else
            {
              rc = 5;
            }
          }
          finally
          {
            // Clean up the mapping
            if (mView != IntPtr.Zero)
            {
              // The view is unmapped before the mapping handle is closed, and the event is closed
              // in every case, including the throw for an oversized length.
              SafeNativeMethods.UnmapViewOfFile(mView);
            }
            // Close the memory
            if (hMap != IntPtr.Zero)
            {
              SafeNativeMethods.CloseHandle(hMap);
            }
            // Close the event handle
            if (handle != null)
            {
              handle.Close();
              handle = null;
            }
          }
        }
        else
        {
          rc = 3;
        }
      }
      catch (Exception e)
      {
        if (trace_on)
        {
          DB2Trace.PDData1(446825796u, 130, 6, 0, "PROBE ONLY");
        }
        // Every exception is traced. Only an InvalidOperationException of exactly that type whose
        // message contains "Security violation" is rethrown. If, for example, creating the event
        // throws, rc is still 0 and szConn is unchanged.
        ADP.TraceException(e);
        if (e.GetType() == typeof(System.InvalidOperationException))
        {
          if (e.Message.IndexOf("Security violation") >= 0)
          {
            throw;
          }
        }
      }
      if (trace_on)
      {
        DB2Trace.PDExit1(446825796u, 0, rid, 13, 0, rc);
      }
      // Every exit path, including -1 and swallowed exceptions, goes through a matching trace exit
      // before returning.
      return rc;
    }
  }
}
