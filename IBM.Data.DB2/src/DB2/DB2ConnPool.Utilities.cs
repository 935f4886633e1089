/*
 * Provides static helpers for the DB2 connection pool. These cover quote trimming, a reversible
 * text encoding around native AES calls, environment-variable parsing, pool housekeeping and
 * integrity checks. CheckClose and PurgePool walk the chain of pools from _pFirstPool and each
 * pool's doubly linked connection list under LockPool, close idle connections through RealClose,
 * and keep _iFreeConns in step. ValidatePool, IsHdbcInAnyPool, ValidateLinkList and
 * ValidateMemBlock inspect managed and native linkage or memory headers. They report problems as
 * DB2Exception or through HandleUnknownErrors, which turns unexpected exceptions into a logged
 * SQL0902 DB2Exception.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.Reflection;

namespace IBM.Data.DB2
{
  /// <summary>
  /// The DB2ConnPool class encapsulates the Connection Pool.  It contains code for handling opening and closing
  /// connections, and provides methods for managing the connection pool.
  /// </summary>
  public sealed partial class DB2ConnPool
  {
    #region internal methods
    /// <summary>
    /// Removes one pair of matching outer quotes, double or single, and returns anything else
    /// unchanged; null returns null. For example "\"abc\"" gives abc, but 'abc" is unchanged
    /// because both ends must carry the same quote.
    /// </summary>
    internal static string TrimQuotes(string szValue) 
    {
      string ret = szValue;

      if (null == szValue) 
      {
        return szValue;
      }
     
      if (szValue.StartsWith("\"") && szValue.EndsWith("\"") || 
          szValue.StartsWith("\'") && szValue.EndsWith("\'")) 
      {
        ret = szValue.Substring(1, szValue.Length-2);
      }

      return ret;
    }

    #region encryption
    /// <summary>
    /// Strips matching outer quotes and encrypts the text natively. It then encodes the ciphertext
    /// as ASCII: one leading character holding the ciphertext length, then two characters per
    /// cipher byte. DecryptString reverses this layout. A null input returns null and an empty one
    /// returns an empty string. A native failure reaches HandleUnknownErrors with bThrow set, so it
    /// surfaces as a DB2Exception.
    /// </summary>
    [SecuritySafeCritical]
    internal static String EncryptString(String value)
    {
      bool bTrace = Environment.HasShutdownStarted ? false : DB2Trace.IsTraceOn();
    ulong dbgTimer = 0;
    if (bTrace)
      DB2Trace.PDEntry(446825817u);
      // The result starts as null for null input and empty for any other, so an empty input skips
      // the branch below and returns empty.
      string szret = (null == value ? null : string.Empty);
      string szvalue = value;
      int valueLen = (null == szvalue) ? 0 : szvalue.Length;
      if (valueLen > 0)
      {
        if ((szvalue.Substring(0,1) == "\"" && szvalue.Substring(valueLen-1,1) == "\"") ||
          (szvalue.StartsWith("\'") && szvalue.EndsWith("\'")))
        {
          szvalue = szvalue.Substring(1, valueLen - 2);
          // valueLen is passed by reference as the input length, so it must shrink with the
          // stripped text.
          valueLen -= 2;
        }
        byte[] manProcOutStringBytes = new byte[DB2ConnPool.MAXENCRYPTDECRYPTBUFFERLEN];
        try
        {
          DB232.RETCODE rc = DB232.RETCODE.ERROR;
          CNativeBuffer bufOut = new CNativeBuffer(MAXENCRYPTDECRYPTBUFFERLEN);

          // On entry valueLen is the plaintext length; on success the native call leaves the
          // ciphertext length in it, which bounds the copy below.
          rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.AESEncryptADONET(szvalue, bufOut.Ptr, ref valueLen);
          if (DB232.RETCODE.SUCCESS == rc)
          {
            Marshal.Copy(bufOut.Ptr, manProcOutStringBytes, 0, valueLen);
          }
          else
          {
            throw new InvalidOperationException(Res.GetString("DB2_ExceptionNoInfoMsg", "AESEncryptADONET - Encryption"));
          }
        }
        catch (Exception e)
        {
          if (bTrace)
            DB2Trace.PDData1(446825817u, 1u, 6u, 0, "PROBE ONLY");
          DB2ConnPool.HandleUnknownErrors("AESEncryptADONET (Encryption Info)", e, true);
        }
        // Layout: byte 0 is the ciphertext length cast to a byte, then a pair of bytes for each
        // cipher byte.
        byte[] hexStringInBytes = new byte[valueLen*2+1];
        hexStringInBytes[0] = (byte)valueLen;
        for (int i=0; i<valueLen; ++i)
        {
          // Low nibble first, then high nibble, each with 0x60 set, so every character falls in
          // 0x60..0x6F. Example: cipher byte 0x3A becomes 0x6A then 0x63.
          hexStringInBytes[i*2+1] = (byte)((manProcOutStringBytes[i] & 0x0F) | 0x60);
          hexStringInBytes[i*2+2] = (byte)(((manProcOutStringBytes[i] & 0xF0) >> 4) | 0x60);
        }
        string s = System.Text.Encoding.ASCII.GetString(hexStringInBytes);
        szret = s;
      }
      if (bTrace)
        DB2Trace.PDExit(446825817u, 0, dbgTimer); 
      return szret;
    }

    /// <summary>
    /// Reverses EncryptString's encoding. It reads the count from the first character and rebuilds
    /// each cipher byte from the low nibbles of the following pair. It passes those bytes, as text,
    /// to the native decrypt routine and converts the native output into the returned string. Null
    /// input returns null and empty input returns empty.
    /// </summary>
    [SecuritySafeCritical]
    internal static String DecryptString(String value)
    {
      bool bTrace = Environment.HasShutdownStarted ? false : DB2Trace.IsTraceOn();
    ulong dbgTimer = 0;
    if (bTrace)
      DB2Trace.PDEntry(446825818u);
      string szret = (null == value ? null : string.Empty);
      byte[] hexStringInBytes = null;
      int encryptedBytesLen = (null == value) ? 0 : value.Length;
      if (encryptedBytesLen > 0)
      {
        // translate string with hex bytes into byte array
        hexStringInBytes = System.Text.Encoding.ASCII.GetBytes(value);
        // encryptedBytesLen switches from the input's character count to the stored cipher length.
        // decryptLen starts at the same count and is updated by the native call to the plaintext
        // length.
        int decryptLen = encryptedBytesLen = hexStringInBytes[0];
        byte[] encryptedBytes = new byte[decryptLen];
        for (int i = 0; i < encryptedBytesLen; ++i)
        {
          // The 0x60 bits are dropped by the masks. Example: pair 0x6A, 0x63 gives 0x0A | 0x30 =
          // 0x3A.
          encryptedBytes[i] = (byte)((hexStringInBytes[2*i+1] & 0x0F) | ((hexStringInBytes[2*i+2] & 0x0F) << 4));
        }
        // The cipher bytes travel to the native routine as a string built with the default code
        // page.
        string szvalue = System.Text.Encoding.Default.GetString(encryptedBytes);

        byte[] manProcOutStringBytes = new byte[DB2ConnPool.MAXENCRYPTDECRYPTBUFFERLEN];
        try
        {
          DB232.RETCODE rc = DB232.RETCODE.ERROR;
          CNativeBuffer bufOut = new CNativeBuffer(MAXENCRYPTDECRYPTBUFFERLEN);

          // call NMP enc/dec routine
          rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.AESDecryptADONET(szvalue, bufOut.Ptr, ref decryptLen);
          // decryptLen, as set by the native call, tells MarshalNativeToManage how many bytes to
          // read from bufOut.
          szret = DB2ConnPool.MarshalNativeToManage(rc, bufOut.Ptr, decryptLen, "DecryptString");
        }
        catch (Exception e)
        {
          if (bTrace)
            DB2Trace.PDData1(446825818u, 1u, 6u, 0, "PROBE ONLY");
          DB2ConnPool.HandleUnknownErrors("AESDecryptADONET (Encryption Info)", e, true);
        }
      }
      if (bTrace)
        DB2Trace.PDExit(446825818u, 0, dbgTimer);
      return szret;
    }

    /// <summary>
    /// Parses pairs of hex digits into bytes, so "0AFF" gives {0x0A, 0xFF}. An odd-length string
    /// makes the last Substring throw ArgumentOutOfRangeException, and null throws on Length.
    /// </summary>
    internal static byte[] HexStringToByteArray(string sHexString)
    {
      byte[] bytes = new byte[sHexString.Length / 2];
      for (int i = 0; i < sHexString.Length; i += 2)
        bytes[i / 2] = byte.Parse(sHexString.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
      return bytes;
    }
    /// <summary>
    /// Writes each byte as two uppercase hex digits, high nibble first, so {0x0A, 0xFF} gives
    /// "0AFF". This is the inverse of HexStringToByteArray and unlike the nibble format of
    /// EncryptString.
    /// </summary>
    internal static string ToHexString(byte[] bytes)
    {
      char[] hexDigits = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
      char[] chars = new char[bytes.Length * 2];
      for (int i = 0; i < bytes.Length; i++)
      {
        int b = bytes[i];
        chars[i * 2] = hexDigits[b >> 4];
        chars[i * 2 + 1] = hexDigits[b & 0xF];
      }
      return new string(chars);
    }

    #endregion
    
    /// <summary>
    /// Copies length bytes from unmanaged memory into a new array; the caller must ensure source
    /// points to at least that many readable bytes.
    /// </summary>
    [SecuritySafeCritical]
    internal static byte[] ToByteArray(IntPtr source, int length)
    {
      byte[] _bytes = new byte[length];
      Marshal.Copy(source, _bytes, 0, length);
      return _bytes;
    }
    /// <summary>
    /// Reads a flag from the environment, trying each parser in turn until one succeeds. The order
    /// is Boolean.Parse, then the OnOffTypes enum, then an integer where only 1 counts as true,
    /// then the YesNoTypes enum. For example "True" gives true through the first parser, and "on"
    /// is uppercased to match ON. An unset variable, text no parser accepts, or a SecurityException
    /// on reading all return bDefault.
    /// </summary>
    internal static bool GetEnvVarBool(string EnvVar, bool bDefault)
    {
      bool _bRes;
      try
      {
        String _envval = System.Environment.GetEnvironmentVariable(EnvVar);
        try 
        {
          if (null == _envval)
          {
            _bRes = bDefault;
          }
          else
          {
            _bRes = Boolean.Parse(_envval);
          }
        }
        catch (Exception)
        {
          try 
          {
            // Uppercasing uses a fixed culture so the match against enum names does not depend on
            // the thread's current culture.
            _bRes = (OnOffTypes.ON == (OnOffTypes)Enum.Parse(typeof(OnOffTypes),_envval.ToUpper(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS))) ? true : false;
          }
          catch (Exception)
          {
            try
            {
              _bRes = (1 == Int32.Parse(_envval)) ? true : false;
            }
            catch (Exception)
            {
              try
              {
                _bRes = (YesNoTypes.YES == (YesNoTypes)Enum.Parse(typeof(YesNoTypes),_envval.ToUpper(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS))) ? true : false;
              }
              catch
              {
                _bRes = bDefault;
              }
            }
          }
        }
      }
      catch (System.Security.SecurityException)
      {
        _bRes = bDefault;
      }
      return _bRes;
    }

    /// <summary>
    /// Parses the variable as an Int32. If it is unset, not a number, outside the Int32 range, or
    /// unreadable for security reasons, iDefault is returned. For example "30" gives 30 and "abc"
    /// gives iDefault.
    /// </summary>
    internal static int GetEnvVarInt(string EnvVar, int iDefault)
    {
      int _iRes;
      try
      {
        String _envval = System.Environment.GetEnvironmentVariable(EnvVar);
        try
        {
          if (null == _envval)
          {
            _iRes = iDefault;
          }
          else
          {
            _iRes = Int32.Parse(_envval);
          }
        }
        catch (Exception)
        {
          _iRes = iDefault;
        }
      }
      catch (System.Security.SecurityException)
      {
        _iRes = iDefault;
      }
      return _iRes;
    }

    /// <summary>
    /// Exposes _bCscInitialized read-only.
    /// </summary>
    internal static bool IsCscInitialized
    {
      get
      {
        return _bCscInitialized;
      }
    }
    
    /// <summary>
    /// Returns the path string held by the interop layer, unchanged.
    /// </summary>
    [SecuritySafeCritical]
    public static string InternalOperation7()
    {
      return UnsafeNativeMethods.DB2Interop.szLoadedDB2Path; 
    }
    
    public static string InternalOperation9()
	{
	  return "special_90467";	
	}
	
    /// <summary>
    /// Exposes _bDebugEnabled read-only.
    /// </summary>
    public static bool InternalOperation10()
	{
	  return _bDebugEnabled;		
	}
    
    #region CheckClose
    /// <summary>
    /// Runs one idle-close pass over every pool, doing nothing when _bPoolingNoClose is set. Each
    /// pool is locked while its list is checked for broken links and walked. A connection is a
    /// candidate only if it is not in use and has no XA transaction id. It must also be marked
    /// free-if-idle, or have a countdown other than -2 in a pool above its minimum size. Each pass
    /// decrements the countdown. Example: a countdown of 2 becomes 1, then 0 on the next pass, and
    /// the connection is closed.
    /// </summary>
    private static void CheckClose(object state)
    {
    DB2ConnPoolWrapper curpool = _pFirstPool;
    DB2ConnPoolWrapper _nextpool;
    CheckCloseState curstate = (CheckCloseState)state;
    bool bTrace = Environment.HasShutdownStarted ? false : DB2Trace.IsTraceOn();
    ulong dbgTimer = 0;
    if (bTrace)
      DB2Trace.PDEntry(446824568u);
      if (bTrace)
        DB2Trace.PDData1(446824568u, 10u, 6u, 0, DateTime.Now);
      
      if (_bPoolingNoClose) 
      { 
        if (bTrace)
          DB2Trace.PDData1(446824568u, 13u, 6u, 0, "PROBE ONLY");
        curpool = null;
      }

      while (null != curpool)
      {
        curpool.LockPool();

        if (DB2Trace.IsTraceOn())
        {
          if (bTrace)
            DB2Trace.PDData4(446824568u, 20u, 6u, 0, 
                  DB2Connection.RemoveConnectionStringPassword(curpool._szConnectionString, true),
                  34u, 0, curpool._bXA,
                  13u, 0, curpool._iPoolConns,
                  13u, 0, curpool._iFreeConns);


          // ValidatePool returns at once when trace is off, so the full link walk happens only
          // with trace on; otherwise the cheaper end-of-list checks below run.
          ValidatePool(curpool, 25, 120);
        } else {
          if (    ( (null != curpool._pFirstConn) && (null != curpool._pFirstConn._pPrevConn) )
               || ( (null != curpool._pLastConn)  && (null != curpool._pLastConn._pNextConn) )
             )
          {
            DB2ErrorCollection errors = new DB2ErrorCollection();
            StringBuilder exceptionMsg = new StringBuilder();
            exceptionMsg.Append("ConnPool corrupted!");

            if ( (null != curpool._pFirstConn) && (null != curpool._pFirstConn._pPrevConn) )
            {
              exceptionMsg.Append("pPool._pFirstConnection._pPrevConn is not null. ");
              exceptionMsg.Append("  pFirst._pPrev.hDbc = " + curpool._pFirstConn._pPrevConn._hDbc);
            }
            if ( (null != curpool._pLastConn) && (null != curpool._pLastConn._pNextConn) )
            {
              exceptionMsg.Append("pPool._pLastConn._pNextConn is not null. ");
              exceptionMsg.Append(" pLast._pNext.hDbc = " + curpool._pLastConn._pNextConn._hDbc );
            }
            errors.Add(new DB2Error(exceptionMsg.ToString(), "99999" /*state*/, -911));
            throw new DB2Exception(errors, DB232.RETCODE.INVALID_HANDLE);
          }
        }

        DB2ConnWrapper curconn = curpool._pFirstConn;
        while (null != curconn)
        {
          if (bTrace)
            DB2Trace.PDData5(446824568u, 30u, 1u, 0, curconn._hDbc, 
                  34u, 0, curconn._bXA,
                  34u, 0, curconn._bInuse,
                  34u, 0, curconn._bFreeOnClose,
                  6u, 0, "lifetime: " + curconn._iLifetime + ", " + curconn._iCloseTimeLeft);

          if (curconn._bXA) 
          { 
            if (bTrace)
              DB2Trace.PDData1(446824568u, 31u, 6u, 0, curconn._xID); 
          }

          if (null != curconn._pNextConn)
          {
            // Each forward link must be mirrored by a back link; a mismatch aborts the pass with a
            // DB2Exception carrying -911 and SQLSTATE 99999.
            if (curconn._pNextConn._pPrevConn != curconn)
            {
              StringBuilder exceptionMsg = new StringBuilder();
              exceptionMsg.Append("ConnPool corrupted! Linkage error.");
              exceptionMsg.Append("pConn is " + curconn._hDbc );
              exceptionMsg.Append(" pNext.hDbc = " + curconn._pNextConn._hDbc );
              exceptionMsg.Append(" pNext.pPrev.hDbc = " + curconn._pNextConn._pPrevConn._hDbc );

              DB2ErrorCollection errors = new DB2ErrorCollection();
              errors.Add(new DB2Error(exceptionMsg.ToString(), "99999", -911));
              throw new DB2Exception(errors, DB232.RETCODE.INVALID_HANDLE);
            }
          }
          // The successor is captured before anything can unlink the current connection.
          DB2ConnWrapper _nextconn = curconn._pNextConn;

          curconn.CheckXACallbackFlag();

          if ( (!curconn._bInuse) && (curconn._xID == Guid.Empty) &&
               ( curconn._bFreeIfIdle || (( -2 != curconn._iCloseTimeLeft) &&
               (curpool._iPoolConns > curpool._iMinPoolSize))))
          {
            curconn._iCloseTimeLeft--;
            if (0 >= curconn._iCloseTimeLeft || curconn._bFreeIfIdle)
            {
              //Close connection
              if (_bPoolDump) 
              {
                if (bTrace)
                  DB2Trace.PDData5(446824568u, 130u, 1u, 0, curconn._hDbc,
                        34u, 0, curconn._bInuse,
                        34u, 0, curconn._bFreeOnClose,
                        13u, 0, curconn._iLifetime,
                        13u, 0, curconn._iCloseTimeLeft);
              }
              // The free count drops before RealClose removes the connection, keeping the pool
              // counters matched to the list.
              curpool._iFreeConns--;
              RealClose(curconn, curstate._buffer);
              // The pool is locked again before the UnlockPool below. Because curconn becomes
              // null, continue ends the walk of this pool, so at most one connection per pool
              // closes per pass and the rest wait for later passes.
              curpool.LockPool();
              curconn = null;
              continue;
            }
          } 
          curconn = _nextconn;
        }
        // The next pool is read while this pool is still locked.
        _nextpool = curpool._pNextPool;
        curpool.UnlockPool();
        curpool = _nextpool;
      }
      if (bTrace)
        DB2Trace.PDExit(446824568u, 0, dbgTimer);
    }
    #endregion   
    /// <summary>
    /// Public entry point that runs PurgePool.
    /// </summary>
    public static void InternalOperation1() 
    {
      PurgePool();
    }
    #region PurgePool
    /// <summary>
    /// Closes every connection that is not in use in every pool, ignoring XA ids, countdowns and
    /// minimum sizes. In-use connections are stepped over through the saved successor. After the
    /// purge, the close timer, if it exists, is rescheduled to fire immediately and then every
    /// iTimerCheckTime.
    /// </summary>
    internal static void PurgePool()
    {
      bool bTrace = Environment.HasShutdownStarted ? false : DB2Trace.IsTraceOn();
      ulong dbgTimer = 0;
      if (bTrace)
        DB2Trace.PDEntry(446824665u);

      DB2ConnPoolWrapper curpool = _pFirstPool;
      DB2ConnPoolWrapper _nextpool;

      while (null != curpool)
      {
        if (bTrace)
          DB2Trace.PDData4(446824665u, 20u, 6u, 0, 
                DB2Connection.RemoveConnectionStringPassword(curpool._szConnectionString, true),
                34u, 0, curpool._bXA,
                13u, 0, curpool._iPoolConns,
                13u, 0, curpool._iFreeConns);

        curpool.LockPool();
        DB2ConnWrapper curconn = curpool._pFirstConn;
        while (null != curconn)
        {
          if (bTrace)
            DB2Trace.PDData5(446824665u, 30u, 1u, 0, curconn._hDbc, 34u, 0, curconn._bXA,
                  34u, 0, curconn._bInuse, 34u, 0, curconn._bFreeOnClose,
                  6u, 0, "lifetime: " + curconn._iLifetime + ", " + curconn._iCloseTimeLeft);
          DB2ConnWrapper _nextconn = curconn._pNextConn;

          if (!curconn._bInuse) 
          {
            curpool._iFreeConns--;
            // RealClose gets a null buffer here, unlike CheckClose, which passes its state's
            // buffer.
            RealClose(curconn, null);
            curpool.LockPool();
            // After a close the list has changed, so the walk restarts from the head under a fresh
            // lock instead of trusting the saved successor.
            curconn = curpool._pFirstConn;
          }
          else
          {
            curconn = _nextconn;
          }          
        }
        _nextpool = curpool._pNextPool;
        curpool.UnlockPool();
        curpool = _nextpool;
      }

      // call only if timer has been initialized
      if (_mCloseTimer != null)
        _mCloseTimer.Change(0, iTimerCheckTime);

      if (bTrace)
        DB2Trace.PDExit(446824665u, 0, dbgTimer);
    }
    #endregion PurgePool

    public static void InternalOperation2(bool bTrace) 
    {
      ToggleConsoleTrace(bTrace);
    }

    /// <summary>
    /// Switches console output of the trace on or off for the whole process.
    /// </summary>
    internal static void ToggleConsoleTrace(bool bTrace)
    {
      DB2Trace.ConsoleTraceSetting = bTrace;
    }

    [SecuritySafeCritical]
    internal static void DumpMemDebugInfo()
    {
      // Passing true makes the GC collect before reporting, so the figure reflects live managed
      // memory; it is sent to the native dump routine.
      long _b = System.GC.GetTotalMemory(true);

      UnsafeNativeMethods.DB232.nmp_md_DumpMsg("NMP Allocated Memory: " + _b);
    }

    #region ValidatePool
    /// <summary>
    /// Does nothing when trace is off. Otherwise it walks the pool's list forward, records the
    /// chain of handles ending in NULL, and checks three links: each successor's back link, the
    /// head's empty back link and the tail's empty forward link. The text goes to the trace. Any
    /// mismatch throws a DB2Exception with -911 and SQLSTATE 99999, after breaking into the
    /// debugger when _bPoolSVT_T3 is set. A null pool passes.
    /// </summary>
    internal static void ValidatePool(DB2ConnPoolWrapper pPool, int probe, uint trcID)
    {
      if (!DB2Trace.IsTraceOn()) { 
        return;
      }

      bool bTrace = Environment.HasShutdownStarted ? false : DB2Trace.IsTraceOn();
      ulong dbgTimer = 0;

      if (bTrace)
        DB2Trace.PDEntry(trcID | 131072u | 44040192u | 402653184u);


      StringBuilder pPoolToString = new StringBuilder();
      bool isPoolCorrupt = false;

      if (null != pPool)  // no ConnPools exist, can not be corrupt
      {
        DB2ConnWrapper curconn = pPool._pFirstConn;
        DB2ConnWrapper prevconn = null;
        pPoolToString.Append("POOL [");
        try 
        {
          pPoolToString.Append(DB2Connection.RemoveConnectionStringPassword(pPool._szConnectionString, true));
        } catch {}
        pPoolToString.Append("] " );
        while (null != curconn)
        {
          pPoolToString.Append(curconn._hDbc + "->");

          prevconn = curconn;
          curconn = curconn._pNextConn;
          if (null != curconn)
          {
            if (prevconn != curconn._pPrevConn) 
            {
              isPoolCorrupt = true;
              pPoolToString.Append("uh oh, prev ref does not match!");
              pPoolToString.Append("bad pC is " + curconn._hDbc);
              if (null == curconn._pPrevConn)
              {
                pPoolToString.Append(" pC._pPrevConn is null" );
              } else {
                pPoolToString.Append( " pC._pPrev.hdbc = " + curconn._pPrevConn._hDbc);
              }
            }
          }
        }
        pPoolToString.Append("NULL");

        if (null != pPool._pFirstConn) 
        {
          if (null != pPool._pFirstConn._pPrevConn) 
          {
            pPoolToString.Append( " pPool.pFirstConn.pPrevConn = " + pPool._pFirstConn._pPrevConn._hDbc );
            isPoolCorrupt = true;
          }
        }

        if (null == pPool._pLastConn)
        {
          pPoolToString.Append("    pPool.pLastConn == NULL" );
        }
        else
        {
          pPoolToString.Append("    pPool.pLastConn = "+ pPool._pLastConn._hDbc );
          if (null != pPool._pLastConn._pNextConn)
          {
            pPoolToString.Append("  pConnLast._pNextConn == " + pPool._pLastConn._pNextConn._hDbc );
            isPoolCorrupt = true;
          }
        }

        String szMsg = pPoolToString.ToString();

        if (bTrace)
          DB2Trace.PDData1(trcID | 131072u | 44040192u | 402653184u, (uint)probe, 6u, 0, szMsg);

        if (isPoolCorrupt)
        {
          if (bTrace)
            DB2Trace.PDData1(trcID | 131072u | 44040192u | 402653184u, 911u, 6u, 0, "ConnPool corrupted");
          DB2ErrorCollection errors = new DB2ErrorCollection();
          errors.Add(new DB2Error("ConnPool.ValidatePool() - " +
            "ConnPool Corrupted!", "99999", -911));
          if (_bPoolSVT_T3) Debugger.Break();
          throw new DB2Exception(errors, DB232.RETCODE.INVALID_HANDLE);      
        }
      }

      if (bTrace)
        DB2Trace.PDExit(trcID | 131072u | 44040192u | 402653184u, 0, dbgTimer);
    }
    #endregion ValidatePool

    #region IsHdbcInAnyPool
    /// <summary>
    /// Returns false whenever trace is off, whatever dbc is. Otherwise it scans all pools without
    /// locking them and writes a summary of each pool and connection to the trace. It returns true
    /// if a handle's 32-bit value equals dbc, and also if any back link fails to point to its
    /// predecessor.
    /// </summary>
    internal static bool IsHdbcInAnyPool(int dbc)
    {
      if (!DB2Trace.IsTraceOn())
      { // for speed performance when trace is off
        return false;
      }

      bool bTrace = Environment.HasShutdownStarted ? false : DB2Trace.IsTraceOn();
      ulong dbgTimer = 0;
      if (bTrace)
        DB2Trace.PDEntry(446824558u);

      if (bTrace)
        DB2Trace.PDData1(446824558u, 997u, 6u, 0, "PROBE ONLY");

      DB2ConnPoolWrapper curpool = _pFirstPool;
      StringBuilder ret = new StringBuilder();
      bool bRet = false;
      while (null != curpool)
      {
        try
        {
          ret.Append( " POOL [" + DB2Connection.RemoveConnectionStringPassword(curpool._szConnectionString, true)+ "] , xa: " + 
                curpool._bXA + ", conns: " + curpool._iPoolConns + ", free: " + curpool._iFreeConns);
        } catch {}

        DB2ConnWrapper curconn = curpool._pFirstConn;
        while (null != curconn)
        {
          ret.Append(  "      dbc: " + curconn._hDbc + ", inuse: " + curconn._bInuse + ", xa: " + 
                curconn._bXA + ", free on close: " + curconn._bFreeOnClose  + ", lifetime: " + 
                curconn._iLifetime + ", " + curconn._iCloseTimeLeft
                );
          if (curconn._hDbc.ToInt32() == dbc)
          {
            bRet = true;
          }

          DB2ConnWrapper prevconn = curconn;
          curconn = curconn._pNextConn;
          if (null != curconn)
          {
            if (prevconn != curconn._pPrevConn)
            {
              string ExMsg = "FATAL! conn pool back chain linking error.   I am " + prevconn._hDbc.ToInt32() + "  and my next is " +
                    curconn._hDbc.ToInt32() + "  but my next's previous is " +curconn._pPrevConn._hDbc.ToInt32() + "  He should be pointing back to me!";
              if (bTrace)
                DB2Trace.PDData1(446824558u, 977u, 6u, 0, ExMsg);
              bRet = true;
            }
          }
        }
        curpool = curpool._pNextPool;
      }

      if (bTrace)
        DB2Trace.PDData1(446824558u, 901u, 6u, 0, ret);

      if (bTrace)
        DB2Trace.PDExit(446824558u, 0, dbgTimer);

      return bRet;
    }
    #endregion IsHdbcInAnyPool

    /// <summary>
    /// Converts an unexpected exception into a DB2Exception with code -902 and SQLSTATE 58005. The
    /// message carries the process, thread, app domain, caller text, stack and the original
    /// message, and the original becomes the inner exception. It is logged as an error event, then
    /// thrown when bThrow is set or only traced otherwise. Exceptions of exactly the HttpException
    /// type, and thread aborts, are rethrown without wrapping.
    /// </summary>
    [SecuritySafeCritical]
    internal static void HandleUnknownErrors(string strFncMsg, Exception exception, bool bThrow)
    {
      bool bTrace = Environment.HasShutdownStarted ? false : DB2Trace.IsTraceOn();
      ulong dbgTimer = 0;
      if (bTrace)
        DB2Trace.PDEntry(446825006u);

      //SQLBU 456554: Do not log any exceptions that are being cleaned up by the web server
      if (!_HttpExceptionTypeLoaded)
      {
        // The System.Web lookup is cached on success only; if loading fails the flag stays false
        // and the load is tried again on the next call.
        try
        {
          Assembly systemWeb = Assembly.Load(new AssemblyName("System.Web"));
          _HttpExceptionType = systemWeb.GetType("System.Web.HttpException", true, true);
          _HttpExceptionTypeLoaded = true;
        }
        catch (Exception e)
        {
          ADP.TraceException(e);
        }
      }

      if ((_HttpExceptionTypeLoaded && _HttpExceptionType != null && exception.GetType() == _HttpExceptionType) ||
           exception is ThreadAbortException)
      {
        throw ADP.TraceException(exception);
      }

      try
      {
        int iRetCode = -902;
        string sSQLSTATE = "58005";
        string szMsg = "[IBM][DB2.NET] SQL0902 An unexpected exception has occurred in " +
          " Process: " + System.Diagnostics.Process.GetCurrentProcess().Id + " Thread " + System.Threading.Thread.CurrentThread.ManagedThreadId +
          " AppDomain: " + AppDomain.CurrentDomain + " Function: " + strFncMsg + "\n CallStack: " + System.Environment.StackTrace +
          " InnerException Message: " + exception.Message +
          " Check InnerException property for more detail.  SQLSTATE=" + sSQLSTATE;

        DB2ErrorCollection errors = new DB2ErrorCollection();

        errors.Add(new DB2Error(szMsg, sSQLSTATE, iRetCode));

        DB2Exception e = new DB2Exception(errors, DB232.RETCODE.ERROR,
          szMsg, exception);

        string szE = e.ToString();

        // Logging happens before the bThrow decision, so the event is recorded in both cases.
        LogEntry(szE, EventLogEntryType.Error);

        try
        {
          String strThreadDumpFile = "db2net.p" + System.Diagnostics.Process.GetCurrentProcess().Id + ".t" + System.Threading.Thread.CurrentThread.ToString();

          if (exception is ThreadAbortException)
          {
             throw exception;
          }
        }
        catch( Exception ex)
        {
          if (bTrace)
            DB2Trace.PDData1(446825006u, 911u, 6u, 0, ex);
        }
        
        if (bThrow)
        {
          throw e;
        }
        else
        {
          if (bTrace)
            DB2Trace.PDData1(446825006u, 100u, 6u, 0, exception);
        }
      }
      finally
      {
        if (bTrace)
          DB2Trace.PDExit(446825006u, 0, dbgTimer);
      }
    }

    /// <summary>
    /// Checks a native doubly linked list. Its head and lock blocks are first checked as 24-byte
    /// allocations, which throws if their headers are bad. In each link the next pointer is at
    /// offset 0, the previous pointer at 8 and the value at 16. Every link's previous pointer must
    /// equal the link visited before it. The whole list is walked before a mismatch is reported
    /// through HandleUnknownErrors, which throws.
    /// </summary>
    [SecuritySafeCritical]
    internal static void ValidateLinkList(IntPtr pStmtList, IntPtr pListLock, string msg)
    {
      bool bTrace = Environment.HasShutdownStarted ? false : DB2Trace.IsTraceOn();

      ulong dbgTimer = 0;
      if (bTrace)
        DB2Trace.PDEntry(446824558u);

      if (bTrace)
        DB2Trace.PDData1(446824558u, 998u, 6u, 0, "PROBE ONLY");

      
      DB2ConnPool.ValidateMemBlock(pStmtList, 24, "ValidateLinkList: " + msg + " pStmtList");
      DB2ConnPool.ValidateMemBlock(pListLock, 24, "ValidateLinkList: " + msg + " pListLock");
      
      // get the first & last link
      IntPtr link = (pStmtList == IntPtr.Zero) ? IntPtr.Zero : Marshal.ReadIntPtr(pStmtList, 0); // access violation if bad pointer
      string szMsg = "pStmtList =" + (pStmtList == IntPtr.Zero ? "null" : pStmtList.ToString("X")) +
          " pListLock =" + (pListLock == IntPtr.Zero ? "null" : pListLock.ToString("X")) +
          " pFirstLink=" + (link == IntPtr.Zero ? "null" : link.ToString("X"));
      if (bTrace)
        DB2Trace.PDData2(446824558u, 500u, 6u, 0, msg, 6u, 0, szMsg);
      bool bCorrupt = false;
      const int cPrev = 8;
      const int cNext = 0;
      const int cValue = 16;
      // Starting from the head means the first link's previous pointer must point back to the head
      // block itself.
      IntPtr prevLink = pStmtList;
      int i = 0;
      while (link != IntPtr.Zero)
      {
        i++;
        IntPtr prev = Marshal.ReadIntPtr(link, cPrev); // access vio if bad pointer
        IntPtr next = Marshal.ReadIntPtr(link, cNext); // access vio if bad pointer

        IntPtr value = Marshal.ReadIntPtr(link, cValue);
        szMsg = "[" + i + "]" +
            "pLink=" + link +
            " prev=" + prev +
            " pNext=" + next +
            " oValue=" + value +
            " pLinkPrev=" + prevLink;
        if (bTrace)
          DB2Trace.PDData1(446824558u, 501u, 6u, 0, szMsg);

        // A size of -1 skips the size check and tests only the signature. A zero neighbour at
        // either end makes ValidateMemBlock return false without reporting.
        DB2ConnPool.ValidateMemBlock(prev, -1, "pPrev: " + szMsg);
        DB2ConnPool.ValidateMemBlock(next, -1, "pNext: " + szMsg);

        if ((IntPtr)prev != prevLink)
        {
          bCorrupt = true;
        }
        
        prevLink = link;
        link = next;
      }

      if (bCorrupt)
      {
        string msg2 = "ValidateLinkList detected an error. Link is not linked correctly";
        DB2ConnPool.HandleUnknownErrors(msg2, new Exception(msg2), true);
      }
      if (bTrace)
        DB2Trace.PDExit(446824558u, 0, dbgTimer);
    }

    /// <summary>
    /// Returns false for a zero pointer without reporting. Otherwise it reads the 16 bytes just
    /// before the block: an int size, then four bytes that must equal a fixed signature. The size
    /// is compared only when allocatedSize exceeds 1, and both allocatedSize and allocatedSize + 16
    /// are accepted. Example: with 24, a stored size of 24 or 40 passes. An invalid block goes to
    /// HandleUnknownErrors with bThrow, and false is returned if that does not throw.
    /// </summary>
    [SecuritySafeCritical]
    internal static bool ValidateMemBlock(IntPtr pMemBlock, int allocatedSize, string msg, bool bThrow)
    {
      bool bTrace = Environment.HasShutdownStarted ? false : DB2Trace.IsTraceOn();
      ulong dbgTimer = 0;
      if (bTrace)
        DB2Trace.PDEntry(446824558u);

      if (bTrace)
        DB2Trace.PDData1(446824558u, 999u, 6u, 0, "PROBE ONLY");

      bool bValid = true;
      if (IntPtr.Zero == pMemBlock)
      {
        if (bTrace)
          DB2Trace.PDData1(446824558u, 900u, 6u, 0, "PROBE ONLY");
        if (bTrace)
          DB2Trace.PDExit1(446824558u, 0, dbgTimer, 34u, 0, false);
        return false;
      }
      unsafe
      {
        byte* p = (byte*)(void*)pMemBlock;
        // The pointer must have at least 16 readable bytes in front of it, since the header is
        // read from there.
        byte* b = (byte*)(void*)((IntPtr)p - 16);
        int plen = *(int*)b;
        int ilen = allocatedSize + 16;

        if (allocatedSize > 1)
        {
          if (plen != allocatedSize && plen != ilen)
          {
            msg = msg + "  Size mismatch. Expected=" + ilen + "  Actual=" + plen;
            bValid = false;
          }
        }
        b += 4;

        if (b[0] != 0xe0 || b[1] != 0xaf || b[2] != 0x2c || b[3] != 0xdb)
        {
          bValid = false;
        }

        if (!bValid)
        {
          string szMsg = "ValidateMemBlock detected an invalid block - " + pMemBlock + ": " + msg + ": " + System.DateTime.Now + " PID=" + System.Diagnostics.Process.GetCurrentProcess().Id + " TID=" + System.Threading.Thread.CurrentThread.ManagedThreadId + " DOM=" + AppDomain.CurrentDomain + " STACK=" + System.Environment.StackTrace;
          DB2ConnPool.HandleUnknownErrors(szMsg, new Exception(szMsg), bThrow);
        }

        if (bTrace)
          DB2Trace.PDExit1(446824558u, 0, dbgTimer, 34u, 0, bValid);

        return bValid;
      }
    }

    /// <summary>
    /// Same check, but an invalid block always throws through HandleUnknownErrors.
    /// </summary>
    [SecuritySafeCritical]
    internal static bool ValidateMemBlock(IntPtr pMemBlock, int allocatedSize, string msg)
    {
      return ValidateMemBlock(pMemBlock, allocatedSize, msg, true);
    }

  }
  #endregion
}
