/*
 * Diagnostic and administrative helpers for the connection pool. They walk the static chain of
 * pool wrappers that starts at _pFirstPool, and each pool's doubly linked chain of connection
 * wrappers, to trace their state and to check that every node's previous link points back to the
 * node before it. ValidateLinkList and ValidateMemBlock do a similar check on unmanaged lists:
 * they read raw pointers and a 16-byte header in front of each block, and any failure goes through
 * HandleUnknownErrors, which wraps the problem in an IfxException, logs it and throws when asked.
 * Other members serialize regex work on connection strings, compare transaction info, and open an
 * unpooled connection to bind a package or to create or drop a database through native calls. The
 * public InternalOperation methods forward to these helpers or set static flags.
 */
namespace IBM.Data.Prireria
{
	using System;
	using System.Diagnostics;
	using System.Collections;
	using System.Threading;
	using System.Data.Common;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	using System.Security;
	using System.Reflection;
	using System.EnterpriseServices;


	// IfxConnPool is used to hold and track our IBM.Data.Prireria.IfxConnection resource 
	// adapters. It matches each adapter with the database connection handle (hdbc).
	// The pool implementation is as a linked list, so once a hdbc has been used, it is
	// placed in the linked list.
	public sealed partial class IfxConnPool
	{
		/// <summary>
		/// Walks every pool and every connection in it, builds one trace string, and reports
		/// whether any connection's handle equals dbc. It also returns true when a back link is
		/// broken, so true means either a match or a damaged chain. Because of the early return,
		/// the answer is always false while tracing is off, whatever the pools hold.
		/// </summary>
		internal static bool IsHdbcInAnyPool(int dbc)
		{
			if (!IfxTrace.IsTraceOn())
				return false;

			bool bRet = false;
			// Probes fire only when the runtime is not shutting down and tracing is on. Each
			// method in this class recomputes the flag the same way.
			bool duppedTraceProbeOnly = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong pdOutArg = 0;

			if (duppedTraceProbeOnly)
				IfxTrace.PDEntry(446824556u);

			if (duppedTraceProbeOnly)
				IfxTrace.PDData1(446824556u, 997, 6, 0, "PROBE ONLY");
			
			IfxConnPoolWrapper oPoolWrapper;
			oPoolWrapper  = _pFirstPool;
			StringBuilder userTraceStringPoolWrapper = new StringBuilder();
			
			while(oPoolWrapper != null)
			{
				// RemoveConnectionStringPassword keeps the password out of the trace text. Any
				// exception it raises is swallowed, which drops only that pool's header from the
				// string.
				try { userTraceStringPoolWrapper.Append(" POOL [" + 
					IfxConnection.RemoveConnectionStringPassword(oPoolWrapper._szConnectionString, true) +
					"] , xa: " + oPoolWrapper._bXA + ", conns: " + oPoolWrapper._iPoolConns + ", free: " + oPoolWrapper._iFreeConns + ""); } catch {}

				IfxConnWrapper oLastDBCWrapper;
				IfxConnWrapper oConnWrapper;
				oConnWrapper = oPoolWrapper._pFirstConn;
				
				while (oConnWrapper != null)
				{
					userTraceStringPoolWrapper.Append("      dbc: " + oConnWrapper._hDbc + ", inuse: " + oConnWrapper._bInuse + ", xa: " + oConnWrapper._bXA + ", free on close: " + oConnWrapper._bFreeOnClose + ", lifetime: " + oConnWrapper._iLifetime + ", " + oConnWrapper._iCloseTimeLeft + "");
					
					// The handle is converted to int so it can be compared with the int parameter.
					// The walk does not stop on a match, so the full chain is still traced.
					if (oConnWrapper._hDbc.ToInt32() == dbc) 
					{
						bRet = true; 
					}

					oLastDBCWrapper = oConnWrapper;
					oConnWrapper = oConnWrapper._pNextConn;

					// Stops at the last node before the back-link check, because there is no next
					// node to inspect.
					if (oConnWrapper == null)
						break;
			
					// The chain invariant is that the next node's _pPrevConn points back to the
					// node just left. Example: in a chain A→B, B._pPrevConn must be A; if it were
					// C, the message names A, B and C by handle.
					if (oConnWrapper._pPrevConn != oLastDBCWrapper) 
					{
						string szMsg = "FATAL! conn pool back chain linking error.   I am " + oLastDBCWrapper._hDbc.ToInt32() +
							"  and my next is " + oConnWrapper._hDbc.ToInt32() +
							"  but my next's previous is " + oConnWrapper._pPrevConn._hDbc.ToInt32() +
							"  He should be pointing back to me!";					
						if (duppedTraceProbeOnly)
							IfxTrace.PDData1(446824556u, 977, 6, 0, szMsg);
						bRet = true; 
					}
				}

				oPoolWrapper = oPoolWrapper._pNextPool;
			}

			// The accumulated text for all pools is traced once, after the whole walk.
			if (duppedTraceProbeOnly)
				IfxTrace.PDData1(446824556u, 901, 6, 0, userTraceStringPoolWrapper);

			if (duppedTraceProbeOnly)
				IfxTrace.PDExit(446824556u, 0, pdOutArg);

			return bRet;
		}

		[SecuritySafeCritical]
		internal static void HandleUnknownErrors(string strFncMsg, Exception exception, bool bThrow)
		{
			bool duppedTraceProbeOnly = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong pdOutArg = 0;

			if (duppedTraceProbeOnly)
				IfxTrace.PDEntry(446825004u);

			// The flag is set once System.Web has been loaded and the type found.
			// Any load failure is traced and then ignored.
			if ( ! _HttpExceptionTypeLoaded )
			{
				// A failed load leaves _HttpExceptionTypeLoaded false, so the load is tried again
				// on every later call.
				try
				{
					System.Reflection.Assembly systemWeb = System.Reflection.Assembly.Load(new AssemblyName("System.Web"));
					// With throwOnError true and ignoreCase true, a missing type raises an
					// exception into the catch instead of returning null.
					_HttpExceptionType = systemWeb.GetType("System.Web.HttpException", true, true);
					_HttpExceptionTypeLoaded = true;
				}
				catch (Exception cLoadEx)
				{
					ADP.TraceException(cLoadEx);
				}
			}

			// The HttpException test is an exact type match (GetType ==), so subclasses fall
			// through and get wrapped. ThreadAbortException uses 'is'.
			if (
				((_HttpExceptionTypeLoaded)
				 && (_HttpExceptionType != null)
				 && (exception.GetType() == _HttpExceptionType))
				|| (exception is System.Threading.ThreadAbortException)
				)
			{
				// HttpException and ThreadAbortException are part of the
				// normal end of an ASP.NET request, so they are passed on
				// unchanged.

				throw ADP.TraceException(exception);
			}

			try
			{
				Exception eSQLException;
				// Every other exception becomes an IfxException that holds a single IfxError with
				// native code -902 and SQLSTATE 58005. The original exception is kept as the inner
				// exception.
				int nMI = -902;
				string strSQLSTATE = "58005";
				// The message gathers the process id, thread id, app domain, caller text and
				// current stack, so an event log entry can be matched to a run.
				string strErrMsg = "[IBM][Ifx.NET] SQL0902 An unexpected exception has occurred in " + 
					" Process: " + Process.GetCurrentProcess().Id +
					" Thread " + Thread.CurrentThread.ManagedThreadId +
					" AppDomain: " + AppDomain.CurrentDomain +
					" Function: " + strFncMsg + 
					"\n CallStack: " + System.Environment.StackTrace +
					" InnerException Message: " + exception.Message +
					" Check InnerException property for more detail.  SQLSTATE="
					+ strSQLSTATE;

				IfxErrorCollection oErrors = new IfxErrorCollection();
				oErrors.Add(new IfxError(strErrMsg, strSQLSTATE, nMI));
				eSQLException = new IfxException(oErrors, Ifx32.RETCODE.ERROR, strErrMsg, exception);

				string eStr = eSQLException.ToString();

				// The log entry is written before the throw decision, so it appears whether or not
				// bThrow is set.
				LogEntry(eStr, EventLogEntryType.Error);

				if (bThrow)
				{
					throw eSQLException;
				}
				else
				{
					// When not throwing, the caller carries on and only the trace records the
					// original exception.
					if (duppedTraceProbeOnly)
						IfxTrace.PDData1(446825004u, 100, 6, 0, exception);
				}
			}//try
			finally
			{
				// The exit probe runs from finally, so it fires even when eSQLException is thrown.
				if (duppedTraceProbeOnly)
					IfxTrace.PDExit(446825004u, 0, pdOutArg);
			}//finally

		}//HandleUnknownErrors

		[SecuritySafeCritical]
		internal static void ValidateLinkList(IntPtr pStmtList, IntPtr pListLock, string msg)
		{
			bool duppedTraceProbeOnly = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong pdOutArg = 0;

			if (duppedTraceProbeOnly)
				IfxTrace.PDEntry(446824556u);

			if (duppedTraceProbeOnly)
				IfxTrace.PDData1(446824556u, 998, 6, 0, "PROBE ONLY");

			ValidateMemBlock(pStmtList, 24, "ValidateLinkList: "+msg+" pStmtList");
			ValidateMemBlock(pListLock, 24, "ValidateLinkList: "+msg+" pListLock");

			// A null list pointer is treated as empty, so the loop below does not run.
			IntPtr pFirstLink = pStmtList==IntPtr.Zero ?
				IntPtr.Zero : Marshal.ReadIntPtr(pStmtList,0);

			string szData = "pStmtList ="+ (pStmtList==IntPtr.Zero ? "null" : pStmtList.ToString("X")) +
				" pListLock =" + (pListLock==IntPtr.Zero ? "null" : pListLock.ToString("X"))+
				" pFirstLink=" + (pFirstLink==IntPtr.Zero ? "null" : pFirstLink.ToString("X"));
			
			if (duppedTraceProbeOnly)
				IfxTrace.PDData2(446824556u, 500, 6, 0, msg, 6, 0, szData);
			
			bool isBad = false;
			IntPtr pLink, pPrev, pNext;
			// The walk starts from the list block itself, so the first node's prev must equal
			// pStmtList rather than null.
			IntPtr pLinkPrev=pStmtList;
			int nStmts = 0;
			for (pLink=pFirstLink; pLink!=IntPtr.Zero; pLink=pNext)
			{
				nStmts++;
				pPrev = Marshal.ReadIntPtr(pLink,8);
				pNext = Marshal.ReadIntPtr(pLink,0);
				IntPtr pValue = Marshal.ReadIntPtr(pLink,16);
				
				szData = "["+nStmts+"]"+ "pLink=" + pLink + " prev=" + pPrev + " pNext=" + pNext + " oValue=" + pValue + " pLinkPrev=" + pLinkPrev + ""; 
				if (duppedTraceProbeOnly)
					IfxTrace.PDData1(446824556u, 501, 6, 0, szData);

				// A size of -1 skips the size test but still checks the header signature. A null
				// pPrev or pNext, such as the last node's next, returns false without raising an
				// error.
				ValidateMemBlock(pPrev, -1, "pPrev: "+szData);
				ValidateMemBlock(pNext, -1, "pNext: "+szData);
				
				// A mismatch marks the list bad, but the walk continues so that every node is
				// traced. Example: with nodes A then B, B.prev must be A; if B.prev is pStmtList,
				// the list is flagged.
				if (pPrev!=pLinkPrev) {
					isBad=true;
				}

				pLinkPrev=pLink;
			}//for


			if (isBad) 
			{
				string msgBad = "ValidateLinkList detected an error. Link is not linked correctly";
				// HandleUnknownErrors is called with bThrow true, so it always throws here and the
				// exit probe below is skipped for a bad list.
				HandleUnknownErrors(msgBad, new Exception(msgBad), true);
			}

			if (duppedTraceProbeOnly)
				IfxTrace.PDExit(446824556u, 0, pdOutArg);
		}//ValidateLinkList


		[SecuritySafeCritical]
		internal unsafe static bool ValidateMemBlock(IntPtr pMemBlock, int allocatedSize, string msg, bool bThrow)
		{
			bool duppedTraceProbeOnly = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong pdOutArg = 0;

			if (duppedTraceProbeOnly)
				IfxTrace.PDEntry(446824556u);

			if (duppedTraceProbeOnly)
				IfxTrace.PDData1(446824556u, 999, 6, 0, "PROBE ONLY");

			bool bRet=true;

			if (pMemBlock==IntPtr.Zero)
			{
				if (duppedTraceProbeOnly)
					IfxTrace.PDData1(446824556u, 900, 6, 0, "PROBE ONLY");

				if (duppedTraceProbeOnly)
					IfxTrace.PDExit1(446824556u, 0, pdOutArg, 34, 0, false);

				return false;
			}

			byte* ptr = (byte*)(void*)(pMemBlock);
			
			// The header is read through raw pointers, so pMemBlock must point at least 16
			// readable bytes into a block.
			byte* pHDR = (byte*)(void*)((IntPtr)ptr-16);
			int mySizeHDR = *(int*)(pHDR);
			// Two header sizes are accepted: allocatedSize itself, or allocatedSize plus 16.
			// Example: allocatedSize 24 accepts 24 or 40; a header of 32 gives "Size mismatch.
			// Expected=40 Actual=32".
			int mySize = allocatedSize + 16;

			// Vista Token Aware Sharing Heaps
			// When allocating memory from a heap,
			// the app is able to increase the size of thie block.
			// For example, if a block of 114 is allocated, the app could legally
			// read or write into the data up to 127, because 127 bytes are allocated
			// but the app is required to use the same size later when freeing the data.
			// Since the actual size allocated internally can vary based on factors including
			// checked or free version, NT version, and so forth, I will only test for
			// exact equality when multiple to protect against someone using a single
			// byte as a variable on the heap, which I did notice in our PoolMgr.
			if (allocatedSize > 1)
			{
				if (
					(mySizeHDR == allocatedSize
					 || mySizeHDR == mySize
					 )
					)
				{
					// do nothing - mem passed checkin test.
				}else{
					msg += "  Size mismatch. Expected=" + mySize + "  Actual=" + mySizeHDR;
					bRet=false; // size mismatch
				}
			} // allocatedSize > 1
			
			// Moves past the 4-byte size field. The signature is then compared byte by byte in
			// memory order, and this check runs even when the size test was skipped.
			pHDR += 4;
			if (*pHDR==0xE0 &&
					*(pHDR+1)==0xAF &&
					*(pHDR+2)==0x2C &&
					*(pHDR+3)==0xDB )
			{
			}else{
				bRet=false;
				// 0xE0AF2CDB is not there. Wrong mem block or < 16 bytes?
			}

			if ( ! (bRet))
			{
				string szErrMsg =
					"ValidateMemBlock detected an invalid block - " + pMemBlock + ": " + msg + ": " + DateTime.Now + " PID=" + Process.GetCurrentProcess().Id + " TID=" + Thread.CurrentThread.ManagedThreadId + " DOM=" + AppDomain.CurrentDomain + " STACK=" + System.Environment.StackTrace;
				HandleUnknownErrors(szErrMsg, new Exception(szErrMsg), bThrow);
			} // !bRet
			
			if (duppedTraceProbeOnly)
				IfxTrace.PDExit1(446824556u, 0, pdOutArg, 34, 0, bRet);

			return bRet;
		}//ValidateMemBlock

		[SecuritySafeCritical]
		internal static bool ValidateMemBlock(IntPtr pMemBlock, int allocatedSize, string msg)
		{
			// This overload always throws on a bad block.
			return ValidateMemBlock(pMemBlock, allocatedSize, msg, true);
		}

		[SecuritySafeCritical]
		internal static void md_ValidateAll(string msg, bool doit)
		{
			bool duppedTraceProbeOnly = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong pdOutArg = 0;

			if (duppedTraceProbeOnly)
				IfxTrace.PDEntry(446824556u);

			if (duppedTraceProbeOnly)
				IfxTrace.PDData1(446824556u, 996, 6, 0, "PROBE ONLY");

			string szData = DateTime.Now + " PID=" + Process.GetCurrentProcess().Id +
				" TID=" + Thread.CurrentThread.ManagedThreadId +
				" DOM=" + AppDomain.CurrentDomain + " : " + msg;

			if (duppedTraceProbeOnly)
				IfxTrace.PDData1(446824556u, 10, 6, 0, szData);

			if (doit)
			{
				UnsafeNativeMethods.Ifx32.SQLValidateAllMemADONET(szData);
			}

			if (duppedTraceProbeOnly)
				IfxTrace.PDExit(446824556u, 0, pdOutArg);
		}//md_ValidateAll

		internal static void md_ValidateAll(string msg)
		{
			// Passes false, so this overload only traces and never makes the native call.
			md_ValidateAll(msg, false);
		}

		public static void InternalOperation3()
		{
			DumpPoolE();
		}

		public static void InternalOperation3(ArrayList traceList)
		{
			DumpPool(null, traceList);
		}

		/// <summary>
		/// Returns the dump text only when trace_dump_flag is false; otherwise it returns null and
		/// the text goes to the trace.
		/// </summary>
		public static string InternalOperation3(ArrayList traceList, bool trace_dump_flag)
		{
			return DumpPool(null, traceList, trace_dump_flag);
		}

		internal static IfxXml InternalOperation4(byte[] baXml)
		{
			return new IfxXml(baXml, true);
		}

		public static void InternalOperation5()
		{
			// Only sets the static flag; any effect depends on code that reads _bForceCTC.
			_bForceCTC = true;
		}

		public static void InternalOperation8(bool value)
		{
			_bPoolingNoXA = value;
		}

		/// <summary>
		/// Overload chain: null buffer, then null traceList (meaning every field), then
		/// trace_dump_flag true.
		/// </summary>
		internal static void DumpPoolE()
		{
			DumpPool((CNativeBuffer)null);
		}

		internal static void DumpPool(CNativeBuffer buffer)
		{
			DumpPool(buffer, (ArrayList)null);
		}

		internal static void DumpPool(CNativeBuffer buffer, ArrayList traceList)
		{
			DumpPool(buffer, traceList, true);
		}

		/// <summary>
		/// Walks the same chains as IsHdbcInAnyPool and emits the fields named in traceList. With
		/// trace_dump_flag true, each pool and connection section is cleared, filled and written to
		/// the trace on its own, and null is returned. With false, nothing goes through FncData_nc
		/// and the builder is never cleared, so it gathers every section and the full text is
		/// returned.
		/// </summary>
		internal static string DumpPool(CNativeBuffer buffer, ArrayList traceList, bool trace_dump_flag)
		{
			IfxConnPoolWrapper oPoolWrapper = _pFirstPool;
			StringBuilder sbDump = new StringBuilder(200);
			bool duppedTraceProbeOnly = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong pdOutArg = 0;

			if (duppedTraceProbeOnly)
				IfxTrace.PDEntry(446824556u);

			if (duppedTraceProbeOnly)
				IfxTrace.PDData1(446824556u, 994, 6, 0, "PROBE ONLY");

			if (trace_dump_flag)
				IfxTrace.FncData_nc(108, 10, " POOL DUMP - pooling: " + _bPooling + ", disabled: " + _bPoolingDisable);

			if (duppedTraceProbeOnly)
				IfxTrace.PDData2(446824556u, 10, 34, 0, _bPooling, 34, 0, _bPoolingDisable);

			while (oPoolWrapper != null)
			{
				if (trace_dump_flag)
					sbDump.Length = 0;

				// Field names are matched as exact strings through ArrayList.Contains, for example
				// "_hdbc" for the handle line. Names not listed are skipped.
				if (traceList == null || traceList.Contains("_szConnectionString"))
				{
					try { sbDump.Append("\n\t_szConnectionString:" + IfxConnection.RemoveConnectionStringPassword(oPoolWrapper._szConnectionString, true)); } catch {}
				}
				if (traceList == null || traceList.Contains("_bXA"))
					sbDump.Append("\n\txa: " + oPoolWrapper._bXA);
				if (traceList == null || traceList.Contains("_iPoolConns"))
					sbDump.Append("\n\tconns: " + oPoolWrapper._iPoolConns);
				if (traceList == null || traceList.Contains("_iFreeConns"))
					sbDump.Append("\n\tfree: " + oPoolWrapper._iFreeConns);

				if (trace_dump_flag)
					IfxTrace.FncData_nc(108, 20, sbDump.ToString());
				if (duppedTraceProbeOnly)
					IfxTrace.PDData1(446824556u, 20, 6, 0, sbDump);

				IfxConnWrapper oLastConnWrapper;
				IfxConnWrapper oConnWrapper = oPoolWrapper._pFirstConn;

				while (oConnWrapper != null)
				{
					if (trace_dump_flag)
						sbDump.Length = 0;

					if (traceList == null || traceList.Contains("_hdbc"))
						sbDump.Append("\n\t\tdbc: " + oConnWrapper._hDbc);
					if (traceList == null || traceList.Contains("_bInuse"))
						sbDump.Append("\n\t\tinuse: " + oConnWrapper._bInuse);
					if (traceList == null || traceList.Contains("_bXA"))
						sbDump.Append("\n\t\txa: " + oConnWrapper._bXA);
					if (traceList == null || traceList.Contains("_xID"))
						sbDump.Append("\n\t\txID: " + oConnWrapper._xID);
					if (traceList == null || traceList.Contains("_bFreeOnClose"))
						sbDump.Append("\n\t\tfree on close: " + oConnWrapper._bFreeOnClose);
					if (traceList == null || traceList.Contains("_iLifetime"))
						sbDump.Append("\n\t\tlifetime: " + oConnWrapper._iLifetime + ", " + oConnWrapper._iCloseTimeLeft);

					if (trace_dump_flag)
						IfxTrace.FncData_nc(108, 30, sbDump.ToString());
					if (duppedTraceProbeOnly)
						IfxTrace.PDData1(446824556u, 30, 6, 0, sbDump);

					// The XA transaction id also goes through the buffer, but only for XA
					// connections and only when a buffer is given. DumpPoolE passes null, so this
					// never happens there.
					if (oConnWrapper._bXA && buffer != null)
					{
						if (trace_dump_flag)
							IfxTrace.FncData_nc(108, 31, oConnWrapper._xID, buffer);
						if (duppedTraceProbeOnly)
							IfxTrace.PDData1(446824556u, 31, 6, 0, oConnWrapper._xID);
					}

					oLastConnWrapper = oConnWrapper;
					oConnWrapper = oConnWrapper._pNextConn;

					if (oConnWrapper == null)
						break;

					// This is the same back-link check as IsHdbcInAnyPool, but here it is only
					// traced and does not change the result or stop the walk.
					if (oConnWrapper._pPrevConn != oLastConnWrapper)
					{
						if (trace_dump_flag)
							IfxTrace.FncData_nc(108, 99, "conn pool back chain linking error");
						if (duppedTraceProbeOnly)
							IfxTrace.PDData1(446824556u, 99, 6, 0, "conn pool back chain linking error");
					}
				}

				oPoolWrapper = oPoolWrapper._pNextPool;
			}

			if (duppedTraceProbeOnly)
				IfxTrace.PDExit(446824556u, 0, pdOutArg);

			return trace_dump_flag ? null : sbDump.ToString();
		}//DumpPool

		internal static bool CompareXInfo(XACTTRANSINFO x1, XACTTRANSINFO x2)
		{
			bool bSame = false;
			if (x1.isoLevel == x2.isoLevel)
			{
				bSame = true;
				int nLen = x1.uow.rgb.Length;
				for (int idx = 0; idx < nLen; idx++)
				{
					if (x1.uow.rgb[idx] != x2.uow.rgb[idx])
					{
						bSame = false;
						break;
					}
				}
			}
			return bSame;
		}

		internal static Match MatchConnStr(string value)
		{
			// Each Match call holds a lock on that regex instance, so callers that share one
			// parser are serialized. The returned Match is used after the lock is released.
			Match oMatch = null;
			lock (_parserConnectionString)
			{
				oMatch = _parserConnectionString.Match(value);
			}
			return oMatch;
		}

		internal static Match MatchConnStrPwd(string value)
		{
			Match oMatch = null;
			lock (_parserConnectionStringPwd)
			{
				oMatch = _parserConnectionStringPwd.Match(value);
			}
			return oMatch;
		}

		internal static Match MatchConnStrPassword(string value)
		{
			Match oMatch = null;
			lock (_parserConnectionStringPassword)
			{
				oMatch = _parserConnectionStringPassword.Match(value);
			}
			return oMatch;
		}

		internal static Match NextMatchConnStr(Match match)
		{
			// Unlike the Match helpers, this call takes no lock.
			return match.NextMatch();
		}

		internal static string ReplaceConnStrPwd(string value, string newvalue, bool onlyPwd)
		{
			// onlyPwd picks between _parserConnectionStringPwd and _parserConnectionStringPwd2.
			// Each text the chosen regex matches is replaced by newvalue, under a lock on that
			// regex.
			string szResult = null;
			if (onlyPwd)
			{
				lock (_parserConnectionStringPwd)
				{
					szResult = _parserConnectionStringPwd.Replace(value, newvalue);
				}
			}
			else
			{
				lock (_parserConnectionStringPwd2)
				{
					szResult = _parserConnectionStringPwd2.Replace(value, newvalue);
				}
			}
			return szResult;
		}

		internal static string ReplaceConnStrPassword(string value, string newvalue, bool onlyPassword)
		{
			// Same pattern for the Password parsers: onlyPassword picks the regex, and the replace
			// runs under its lock.
			string szResult = null;
			if (onlyPassword)
			{
				lock (_parserConnectionStringPassword)
				{
					szResult = _parserConnectionStringPassword.Replace(value, newvalue);
				}
			}
			else
			{
				lock (_parserConnectionStringPassword2)
				{
					szResult = _parserConnectionStringPassword2.Replace(value, newvalue);
				}
			}
			return szResult;
		}

		public static void InternalOperation16(string strDBName, string strFile, string strServer, string strService, string strUID, string strPWD)
		{
			// Same as InternalOperation28 with no options.
			BindDatabase(strDBName, strFile, strServer, strService, strUID, strPWD, null);
		}

		public static void InternalOperation28(string strDBName, string strFile, string strServer, string strService, string strUID, string strPWD, string strOptions)
		{
			BindDatabase(strDBName, strFile, strServer, strService, strUID, strPWD, strOptions);
		}

		[SecuritySafeCritical]
		internal static void BindDatabase(string strDBName, string strFile, string strServer, string strService, string strUID, string strPWD, string strOptions)
		{
			bool duppedTraceProbeOnly = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong pdOutArg = 0;

			if (duppedTraceProbeOnly)
				IfxTrace.PDEntry(446825812u);

			try
			{
				// POOLING=false keeps this administrative connection out of the pool.
				string szConnStr = "POOLING=false;";

				// A server with no service gets the fixed port 50000. With no server, no SERVER
				// key is added at all.
				if (strServer != null && strService != null)
					szConnStr = szConnStr + "SERVER=" + strServer + ":" + strService + ";";
				else if (strServer != null && strService == null)
					szConnStr = szConnStr + "SERVER=" + strServer + ":50000;";

				if (strUID != null)
					szConnStr = szConnStr + "UID=" + strUID + ";";
				if (strPWD != null)
					szConnStr = szConnStr + "PWD=" + strPWD + ";";
				if (strDBName != null)
					szConnStr = szConnStr + "DATABASE=" + strDBName + ";";

				IfxConnection oConn = new IfxConnection();
				oConn.ConnectionString = szConnStr;
				oConn.Open();

				// rc starts as ERROR. The catch always ends in a throw, because
				// HandleUnknownErrors gets bThrow true.
				Ifx32.RETCODE rc = Ifx32.RETCODE.ERROR;
				try
				{
					int nFileLen = 0;
					if (strFile != null)
					{
						// A non-null file name is resolved under a bnd folder in the loaded path.
						// The lengths passed are character counts, and 0 for null.
						strFile = UnsafeNativeMethods.IfxInterop.szLoadedIfxPath + "\\bnd\\" + strFile;
						nFileLen = strFile.Length;
					}
					int nOptionsLen = 0;
					if (strOptions != null)
						nOptionsLen = strOptions.Length;

					rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLCreatePkg(oConn._dbcWrapper._dbc, strFile, nFileLen, strOptions, nOptionsLen);
				}
				catch (Exception eCreate)
				{
					HandleUnknownErrors("Create Package", eCreate, true);
				}

				if (rc != Ifx32.RETCODE.SUCCESS)
				{
					// If HandleErrorNoThrow returns null, execution falls through to the normal
					// Close. Otherwise the connection is closed before the error is thrown.
					Exception eError = oConn.HandleErrorNoThrow(oConn._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, rc);
					if (eError != null)
					{
						if (oConn.IsOpen)
							oConn.Close();
						throw eError;
					}
				}
				oConn.Close();
			}
			finally
			{
				if (duppedTraceProbeOnly)
					IfxTrace.PDExit(446825812u, 0, pdOutArg);
			}
		}//BindDatabase

		public static void InternalOperation17(string strDBName, string strServer, string strService, string strUID, string strPWD, string strMode)
		{
			CreateDatabase(strDBName, strServer, strService, strUID, strPWD, strMode);
		}

		[SecuritySafeCritical]
		internal static void CreateDatabase(string strDBName, string strServer, string strService, string strUID, string strPWD, string strMode)
		{
			bool duppedTraceProbeOnly = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong pdOutArg = 0;

			if (duppedTraceProbeOnly)
				IfxTrace.PDEntry(446825813u);

			try
			{
				string szConnStr = "POOLING=false;";

				if (strServer != null && strService != null)
					szConnStr = szConnStr + "SERVER=" + strServer + ":" + strService + ";";
				else if (strServer != null && strService == null)
					szConnStr = szConnStr + "SERVER=" + strServer + ":50000;";

				if (strUID != null)
					szConnStr = szConnStr + "UID=" + strUID + ";";
				if (strPWD != null)
					szConnStr = szConnStr + "PWD=" + strPWD + ";";

				bool bUseSysmaster = false;
				IfxConnection oConn = new IfxConnection();
				oConn.Attach = true;
				oConn.ConnectionString = szConnStr;
				try
				{
					oConn.Open();
				}
				catch (Exception eOpen)
				{
					if (eOpen.Message.IndexOf("function not supported by the server") != -1)
						bUseSysmaster = true;
					else
						throw eOpen;
				}

				if (bUseSysmaster)
				{
					oConn.Attach = false;
					// Prepending keeps the server, UID and PWD keys built above unchanged.
					szConnStr = "DATABASE=sysmaster;" + szConnStr;
					oConn.ConnectionString = szConnStr;
					oConn.Open();
				}

				Ifx32.RETCODE rc = Ifx32.RETCODE.ERROR;
				try
				{
					int nDBNameLen = 0;
					if (strDBName != null)
						nDBNameLen = strDBName.Length;
					int nModeLen = 0;
					if (strMode != null)
						nModeLen = strMode.Length;

					// Null name or mode is passed with length 0. A failed rc is handled as in
					// BindDatabase.
					rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLCreateDb(oConn._dbcWrapper._dbc, strDBName, nDBNameLen, null, 0, strMode, nModeLen);
				}
				catch (Exception eCreate)
				{
					HandleUnknownErrors("Create Database", eCreate, true);
				}

				if (rc != Ifx32.RETCODE.SUCCESS)
				{
					Exception eError = oConn.HandleErrorNoThrow(oConn._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, rc);
					if (eError != null)
					{
						if (oConn.IsOpen)
							oConn.Close();
						throw eError;
					}
				}
				oConn.Close();
			}
			finally
			{
				if (duppedTraceProbeOnly)
					IfxTrace.PDExit(446825813u, 0, pdOutArg);
			}
		}//CreateDatabase

		public static void InternalOperation18(string strDBName, string strServer, string strService, string strUID, string strPWD)
		{
			DropDatabase(strDBName, strServer, strService, strUID, strPWD);
		}

		[SecuritySafeCritical]
		internal static void DropDatabase(string strDBName, string strServer, string strService, string strUID, string strPWD)
		{
			bool duppedTraceProbeOnly = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong pdOutArg = 0;

			if (duppedTraceProbeOnly)
				IfxTrace.PDEntry(446825814u);

			try
			{
				string szConnStr = "POOLING=false;";

				if (strServer != null && strService != null)
					szConnStr = szConnStr + "SERVER=" + strServer + ":" + strService + ";";
				else if (strServer != null && strService == null)
					szConnStr = szConnStr + "SERVER=" + strServer + ":50000;";

				if (strUID != null)
					szConnStr = szConnStr + "UID=" + strUID + ";";
				if (strPWD != null)
					szConnStr = szConnStr + "PWD=" + strPWD + ";";

				bool bUseSysmaster = false;
				IfxConnection oConn = new IfxConnection();
				oConn.Attach = true;
				oConn.ConnectionString = szConnStr;
				try
				{
					oConn.Open();
				}
				catch (Exception eOpen)
				{
					if (eOpen.Message.IndexOf("function not supported by the server") != -1)
						bUseSysmaster = true;
					else
						throw eOpen;
				}

				if (bUseSysmaster)
				{
					oConn.Attach = false;
					szConnStr = "DATABASE=sysmaster;" + szConnStr;
					oConn.ConnectionString = szConnStr;
					oConn.Open();
				}

				Ifx32.RETCODE rc = Ifx32.RETCODE.ERROR;
				try
				{
					int nDBNameLen = 0;
					if (strDBName != null)
						nDBNameLen = strDBName.Length;

					rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLDropDb(oConn._dbcWrapper._dbc, strDBName, nDBNameLen);
				}
				catch (Exception eDrop)
				{
					HandleUnknownErrors("Drop Database", eDrop, true);
				}

				if (rc != Ifx32.RETCODE.SUCCESS)
				{
					Exception eError = oConn.HandleErrorNoThrow(oConn._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, rc);
					if (eError != null)
					{
						if (oConn.IsOpen)
							oConn.Close();
						throw eError;
					}
				}
				oConn.Close();
			}
			finally
			{
				if (duppedTraceProbeOnly)
					IfxTrace.PDExit(446825814u, 0, pdOutArg);
			}
		}//DropDatabase

		public static void InternalOperation19(bool forceInitFailure)
		{
			// Stores the flag as given; only code that reads bForceInitFailed acts on it.
			bForceInitFailed = forceInitFailure;
		}

		[SecuritySafeCritical]
		public bool InternalOperation23(string szLicenseFileName)
		{
			Ifx32.RETCODE rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.CLI_CheckLicense(szLicenseFileName, IntPtr.Zero);
			return rc == Ifx32.RETCODE.SUCCESS;
		}

		public static void SetQuoteIgnore(int iIgnore)
		{
			// Stores the value unchanged in the static _iQuoteBehavior, shared by every caller.
			_iQuoteBehavior = iIgnore;
		}
	}
}
