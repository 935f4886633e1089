/*
 * Lets an external debugger follow database connections by sharing a debug string through the
 * driver, named shared memory and named events. SetDebugInfo parses the caller's string, pulls out
 * the host (",I") and process (",P") parts and activates support. After each open,
 * HandleDebuggerSupportAfterOpen adds thread and counter parts and passes the result to
 * SendDebugInfoToServer, which picks a delivery path from the server version and type.
 * SetRemoteDebugInfo publishes the command timeout and debug string in named mappings and events
 * that HandleDebuggerSupportAfterOpen later writes to and signals, all through static fields of
 * the partial class. The file also has text dumps for arrays and tables, XML declaration encoding
 * strippers, and design-time loading of a tools assembly.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;

using IBM.Data.DB2;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Acts as a representation for the native Connection Pool.
  /// </summary>  
  public sealed partial class DB2ConnPool
  {
    // trace data types
    private const uint TraceDataGeneral = 6;
    private const uint TraceDataInt = 13;

    // trace function ids
    private const uint TraceIdSetRemoteDebugInfo = 446825746;
    private const uint TraceIdSetRemoteDebugInfoProbe = 446824534;
    private const uint TraceIdSetDebugInfo = 446890641;
    private const uint TraceIdHandleDebuggerSupportAfterOpen = 446825106;
    private const uint TraceIdSendDebugInfoToServer = 446825107;
    private const uint TraceIdStripUTF8EncAttrib = 446825537;
    private const uint TraceIdStripAllEncAttrib = 446825539;
    private const uint TraceIdInternalOperation25 = 446825882;
    private const uint TraceIdLoadToolsAssembly = 446825883;
    private const uint TraceIdGetVsToolsFilter = 446825884;

    /// <summary>
    /// Writes the timeout and debug string into the first named 2048-byte mapping and, on first
    /// use, creates the second mapping and both named events. Return codes: 0 success, 1 no valid
    /// first mapping, 2 view failed, 3 or 4 an event already existed, 5 or 6 a reused mapping lacks
    /// an event. Any exception other than an InvalidOperationException whose message contains
    /// "Security violation" is only traced, and the current code is returned.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static int SetRemoteDebugInfo( string debugInfo, int iCommandTimeout )
    {
      IntPtr shareMem = IntPtr.Zero;
      int iRetVal = 0;
      bool useExistingSharedMemory = false;

      bool isTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceMask = 0;

      if (isTracingEnabled)
      {
        DB2Trace.PDEntry1(TraceIdSetRemoteDebugInfo, TraceDataGeneral, 0, debugInfo);
      }

      //we write to shared memory the CommandTimeout property, the length of debugInfo and its characters
      char[] chArray = debugInfo.ToCharArray();

      // Size in bytes of each mapping and of the view mapped onto the first one.
      uint IMAP_PAGE =  ((uint)2048);

      // The descriptor is not inheritable, and its pointer is filled from the SDDL string just
      // below.
      SafeNativeMethods.SECURITY_ATTRIBUTES sec = new SafeNativeMethods.SECURITY_ATTRIBUTES();
      sec.nLength = (uint)Marshal.SizeOf(typeof(SafeNativeMethods.SECURITY_ATTRIBUTES));
      sec.lpSecurityDescriptor = IntPtr.Zero;
      sec.bInheritHandle = 0;

      bool success;
      unsafe
      {
        try
        {

          InitializeSecurityDescriptorSDDLForm();
          ulong cSD = 0;
          // Revision 1 is the standard SDDL revision. The native descriptor this allocates is
          // released with LocalFree in the finally block.
          SafeNativeMethods.ConvertStringSecurityDescriptorToSecurityDescriptor(_DebuggerSecurityDescriptorSddlForm, 1, out sec.lpSecurityDescriptor, out cSD);


          // Only the first call creates the mapping. Later calls reuse the handle cached in the
          // static field and just rewrite its contents, skipping the event setup.
          if (_DebuggerSupportDebugStrMemory == IntPtr.Zero)
          {
            // A handle of -1 asks for a mapping backed by the paging file rather than a disk file,
            // named so another process can open it.
            _DebuggerSupportDebugStrMemory = SafeNativeMethods.CreateFileMapping(new IntPtr(-1), new IntPtr(&sec), SafeNativeMethods.PageProtection.ReadWrite, 0, IMAP_PAGE, DB2ConnPool._szDebugFile);

            // If the name already existed, the returned handle points at an object whose
            // descriptor was not set here. The handle is closed and the cache cleared before
            // throwing, so nothing is written into it.
            int tmpError = Marshal.GetLastWin32Error();
            if (tmpError == SafeNativeMethods.ERROR_ALREADY_EXISTS)
            {
              IntPtr existingMapping = _DebuggerSupportDebugStrMemory;
              SafeNativeMethods.CloseHandle(existingMapping);
              _DebuggerSupportDebugStrMemory = IntPtr.Zero;
              throw ADP.InitializationFailed(9, "Security violation: shared memory object already exists","filemapping object: " + existingMapping.ToString());
            }
          }
          else
          {
              useExistingSharedMemory = true;
          }

          if (_DebuggerSupportDebugStrMemory != (IntPtr)SafeNativeMethods.INVALID_HANDLE_VALUE && _DebuggerSupportDebugStrMemory != IntPtr.Zero)
          {
            if (!useExistingSharedMemory)
            {
              // Invalid or zero handles are normalized to zero, so the next check closes only a
              // real handle left from an earlier run.
              if (_DebuggerSupportConnectMemory == (IntPtr)SafeNativeMethods.INVALID_HANDLE_VALUE || _DebuggerSupportConnectMemory == IntPtr.Zero)
              {
                _DebuggerSupportConnectMemory = IntPtr.Zero;
              }

              if (_DebuggerSupportConnectMemory != IntPtr.Zero)
              {
                SafeNativeMethods.CloseHandle(_DebuggerSupportConnectMemory);
                _DebuggerSupportConnectMemory = IntPtr.Zero;
              }

              // This second mapping is the one HandleDebuggerSupportAfterOpen later opens by name
              // to post the full connection information.
              _DebuggerSupportConnectMemory = SafeNativeMethods.CreateFileMapping(new IntPtr(-1), new IntPtr(&sec), SafeNativeMethods.PageProtection.ReadWrite, 0, IMAP_PAGE, DB2ConnPool._szDebugFPost);

              int tmpError = Marshal.GetLastWin32Error();
              if (tmpError == SafeNativeMethods.ERROR_ALREADY_EXISTS)
              {
                throw ADP.InitializationFailed(9, "Security violation: shared memory object already exists", "filemapping object: " + _DebuggerSupportDebugStrMemory.ToString());
              }
            }

            // A failed second mapping is stored as zero and not reported. Writing the first block
            // still goes ahead.
            if (_DebuggerSupportConnectMemory == (IntPtr)SafeNativeMethods.INVALID_HANDLE_VALUE || _DebuggerSupportConnectMemory == IntPtr.Zero)
            {
              _DebuggerSupportConnectMemory = IntPtr.Zero;
            }

            shareMem = SafeNativeMethods.MapViewOfFile(_DebuggerSupportDebugStrMemory, SafeNativeMethods.FILE_MAP_ALL_ACCESS, 0, 0, IMAP_PAGE);

            if (shareMem != IntPtr.Zero)
            {
              Marshal.WriteInt32(shareMem, iCommandTimeout);
              IntPtr szDebugStrLenWhere = new IntPtr(shareMem.ToInt64() + 4);
              // With a 2048-byte view at most (2048 - 8) / 2 = 1020 characters fit. A
              // 1500-character string is cut to its first 1020 characters, and 1020 is the count
              // stored at offset 4.
              int charCount = Math.Min(chArray.Length, ((int)IMAP_PAGE - 8) / 2);
              Marshal.WriteInt32(szDebugStrLenWhere, charCount);

              IntPtr szDebugStrWhere = new IntPtr(shareMem.ToInt64() + 8);
              // The first block is laid out as a 4-byte command timeout, a 4-byte character count,
              // then the UTF-16 characters from offset 8. A string of 5 chars fills bytes 8 to 17.
              // The character count is limited so that 8 + 2 * length stays within the 2048-byte view.
              Marshal.Copy(chArray, 0, szDebugStrWhere, charCount);

              // Make the next two calls just once for the lifetime of this process.
              if (!useExistingSharedMemory)
              {
                // The event security object is built once from the same SDDL string, and
                // HandleDebuggerSupportAfterOpen reuses it.
                if (_DebuggerEventSecurity == null)
                {
                    _DebuggerEventSecurity = new EventWaitHandleSecurity();
                    _DebuggerEventSecurity.SetSecurityDescriptorSddlForm(_DebuggerSecurityDescriptorSddlForm);
                }
                // The out flag is true only when this call created the event. If the name was
                // already taken, code 4 is returned and the handle field is cleared.
                _DebuggerSupportConnEvent = new EventWaitHandle(false, EventResetMode.AutoReset, _szDebugPost, out success, _DebuggerEventSecurity);

                if (success)
                {
                  _DebuggerSupportRemoteEvent = new EventWaitHandle(false, EventResetMode.AutoReset, _szDebugEvent, out success, _DebuggerEventSecurity);
                  if (!success)
                  {
                    iRetVal = 3;
                    _DebuggerSupportRemoteEvent = null;
                  }
                  else
                  {
                    // The remote-debug flag is set only when both named events were newly created
                    // by this process.
                    _DebuggerRemoteDebugInfoSet = true;
                  }
                }
                else
                {
                  iRetVal = 4;
                    _DebuggerSupportConnEvent = null;
                }
              }
              else
              {
                // On reuse, both events should already be cached from the first call. Code 5 marks
                // a missing remote event and 6 a missing connection event.
                if (_DebuggerSupportConnEvent != null)
                {
                  if (_DebuggerSupportRemoteEvent == null)
                  {
                    iRetVal = 5;
                  }
                }
                else
                {
                  iRetVal = 6;
                }
              }

            }
            else
            {
              iRetVal = 2;
            }
          }
          else
          {
            _DebuggerSupportDebugStrMemory = IntPtr.Zero;
            iRetVal = 1;
          }
        }
        catch (Exception e)
        {
          // Every exception leaves a probe in the trace, even when it is then swallowed.
          if (isTracingEnabled)
          {
            DB2Trace.PDData1(TraceIdSetRemoteDebugInfoProbe, 999, TraceDataGeneral, 0, "PROBE ONLY");
          }

          if (e.GetType() == typeof(InvalidOperationException))
          {
            if (e.Message.IndexOf("Security violation") >= 0)
              throw;
          }
        }
        finally
        {
          // Only the view is unmapped. The mapping handles stay open in the static fields so the
          // named objects stay alive for a reader in another process.
          if (shareMem != IntPtr.Zero)
          {
            SafeNativeMethods.UnmapViewOfFile(shareMem);
          }

          // Space is allocated for security descriptor string.
          // Because of that we need to free it for both windows and unix
          if (sec.lpSecurityDescriptor != IntPtr.Zero)
          {
            SafeNativeMethods.LocalFree(sec.lpSecurityDescriptor);
            sec.lpSecurityDescriptor = IntPtr.Zero;
          }
        }


      }

      if (isTracingEnabled)
      {
        // The exit trace records the return code chosen above.
        DB2Trace.PDExit1(TraceIdSetRemoteDebugInfo, 0, traceMask, TraceDataInt, 0, iRetVal);
      }

      return iRetVal;
    }


    // doc in DB2ConnPool.uex
    [System.Security.SecuritySafeCritical]
    public static void SetDebugInfo(string debugInfo)
    {          
      // A null argument switches debugger support off. Otherwise the first call after activation
      // removes the host and process parts from the string, and a later call while active stores
      // the string unchanged. The stored string is what HandleDebuggerSupportAfterOpen extends for
      // each connection.
      bool isTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceMask = 0;

      if (isTracingEnabled)
      {
          DB2Trace.PDEntry1(TraceIdSetDebugInfo, TraceDataGeneral, 0, debugInfo);
      }

      if (debugInfo == null)
      {
        // Host name and process id are left as they were; only the flag is cleared.
        _DebuggerSupportActivated = false;

        if (isTracingEnabled) traceMask |= 1;
      }
      else
      {
        // Parsing happens only on the transition from inactive to active.
        if (_DebuggerSupportActivated == false)
        {
          if (isTracingEnabled) traceMask |= 2;

          // Each fresh activation restarts the per-connection counter, so the first ",C" value
          // sent afterwards is 1.
          _DebuggerSupportGeneratedId = 0;

          // Example: for "abc,Ih1,P42,X" the ",I" ends at index 3, so iStart is 5 and the next
          // comma is at 7, giving host "h1". The ",P" part gives "42" and process id 42. Removing
          // ",P42" and then ",Ih1" leaves "abc,X" as the stored input.
          if (debugInfo.IndexOf(",I") != -1)
          {
            int iStart = debugInfo.IndexOf(",I") + 2;
            int iEnd = debugInfo.IndexOf(",", iStart);
            if (isTracingEnabled) DB2Trace.PDData2(TraceIdSetDebugInfo, 20, TraceDataInt, 0, iStart, TraceDataInt, 0, iEnd);
            if (iEnd == -1)
            {
              // A missing closing comma means the part runs to the end of the string.
              iEnd = debugInfo.Length;
            }
            if (iEnd != -1 && iEnd > iStart)
            {
              _DebuggerSupportHostName = debugInfo.Substring(iStart, iEnd - iStart);
              if (debugInfo.Length > iEnd && debugInfo.IndexOf(",P", iEnd) != -1)
              {
                iStart = debugInfo.IndexOf(",P", iEnd) + 2;
                iEnd = debugInfo.IndexOf(",", iStart);
                if (isTracingEnabled) DB2Trace.PDData2(TraceIdSetDebugInfo, 30, TraceDataInt, 0, iStart, TraceDataInt, 0, iEnd);
                if (iEnd == -1)
                {
                  iEnd = debugInfo.Length;
                }
                if (iEnd != -1 && iEnd > iStart)
                {
                  String strProcessId = debugInfo.Substring(iStart, iEnd - iStart);
                  // A non-numeric process part makes Int32.Parse throw a FormatException, which is
                  // not caught in this method.
                  _DebuggerSupportProcessId = Int32.Parse(strProcessId);
                  debugInfo = debugInfo.Replace(",P" + _DebuggerSupportProcessId, "");
                }
              }
              debugInfo = debugInfo.Replace(",I" + _DebuggerSupportHostName, "");
            }
          }
        
          // Without a host from the input, the first IPv4 address of the local host and the
          // current process id are used. A lookup failure is only traced and can leave the host
          // name empty.
          if (_DebuggerSupportHostName == null || _DebuggerSupportHostName.Length == 0)
          {  //unable to get hostname and/or processid from input
            //query the local host entry for the client address.
            if (isTracingEnabled) traceMask |= 4;
            try
            {
              IPAddress[] addresses = Dns.GetHostEntry("").AddressList;
              foreach (IPAddress address in addresses)
              {
                // Both enums name their IPv4 member InterNetwork, so comparing the names picks out
                // IPv4 addresses.
                if (address.AddressFamily.ToString() == ProtocolFamily.InterNetwork.ToString())
                {
                  _DebuggerSupportHostName = address.ToString();
                  break;
                }
              }

              _DebuggerSupportProcessId = Process.GetCurrentProcess().Id;
            }
            catch (Exception e)
            {
              String strTrace = "DB2ConnPool.SetDebugInfo: Unable to get the  hostname and/or process id because " + e.ToString();
              if (isTracingEnabled) DB2Trace.PDData1(TraceIdSetDebugInfo, 911, TraceDataGeneral, 0, strTrace);
            }
          }
        }      

        // Activation is set last, after parsing, so the stored input and the identity fields are
        // in place before the flag turns on.
        _DebuggerSupportInputInfo = debugInfo;
        _DebuggerSupportActivated = true;
      }

      if (isTracingEnabled)
      {
        DB2Trace.PDExit(TraceIdSetDebugInfo, 0, traceMask);
      }
    }

    // doc in DB2ConnPool.uex
    [System.Security.SecuritySafeCritical]
    internal static void HandleDebuggerSupportAfterOpen(DB2Connection conn)
    {      
      // Runs after a connection opens. While support is active it builds a unique debug string,
      // sends it to the server and can signal a waiting debugger. Once support is turned off, it
      // clears a value sent earlier by sending an empty string one time.
      bool isTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceMask = 0;

      if (isTracingEnabled)
      {
        DB2Trace.PDEntry(TraceIdHandleDebuggerSupportAfterOpen);
      }

      if (DB2ConnPool._DebuggerSupportActivated)
      {
        // Generate a new id
        if (isTracingEnabled) traceMask |= 1;

        // If the native thread id call throws, the thread part is sent as T0.
        uint threadID = 0;
        try
        {
          threadID = SafeNativeMethods.GetCurrentThreadId();
        }
        catch (Exception e)
        {
          string strTrace = "DB2ConnPool.HandleDebuggerSupportAfterOpen: Unable to get the  thread id because " + e.ToString();
          if (isTracingEnabled) DB2Trace.PDData1(TraceIdHandleDebuggerSupportAfterOpen, 50, TraceDataGeneral, 0, strTrace);
        }

        // The mutex serializes the counter increment and string build, so concurrent opens get
        // distinct ",C" values.
        if (DB2ConnPool._DebuggerSupportGeneratedIdMutex == null)
        {
          DB2ConnPool._DebuggerSupportGeneratedIdMutex = new Mutex();
        }
        DB2ConnPool._DebuggerSupportGeneratedIdMutex.WaitOne();

        DB2ConnPool._DebuggerSupportGeneratedId++;

        // Example: input "abc,X", host "h1", process 42, thread 7 and counter 3 give
        // "abc,X,Ih1,P42,T7,C3".
        StringBuilder sb = new StringBuilder();
        sb.Append(DB2ConnPool._DebuggerSupportInputInfo);
        sb.Append(",I" + DB2ConnPool._DebuggerSupportHostName);
        sb.Append(",P" + DB2ConnPool._DebuggerSupportProcessId);
        sb.Append(",T" + threadID);
        sb.Append(",C" + DB2ConnPool._DebuggerSupportGeneratedId);
        String strDebugInfo = sb.ToString();

        DB2ConnPool._DebuggerSupportGeneratedIdMutex.ReleaseMutex();
        
        if (isTracingEnabled) DB2Trace.PDData1(TraceIdHandleDebuggerSupportAfterOpen, 10, TraceDataGeneral, 0, strDebugInfo);

        // Setting this flag lets a later open with support off send an empty string to clear the
        // server's value.
        SendDebugInfoToServer(conn, strDebugInfo);
        DB2ConnPool._DebuggerSupportValueSentToServer = true;

        if (DB2ConnPool._DebuggerSupportSendEvent)
        {
          IntPtr filemap = IntPtr.Zero;
          IntPtr view = IntPtr.Zero;

          if (isTracingEnabled)
          {
            DB2Trace.PDData1(TraceIdHandleDebuggerSupportAfterOpen, 700, TraceDataGeneral, 0, "PROBE ONLY");
          }

          EventWaitHandle debuggerRemoteEvent = null;

          try
          {
            // The debug string and the connection string are joined by one space and posted as a
            // single block.
            string completeInformation = strDebugInfo + " " + conn.connectionString;
            char[] chArray = completeInformation.ToCharArray();

            filemap = SafeNativeMethods.OpenFileMapping(SafeNativeMethods.FILE_MAP_ALL_ACCESS, false, DB2ConnPool._szDebugFPost);
            if (filemap != IntPtr.Zero)
            {
              // The block is laid out as a 4-byte character count followed by the UTF-16
              // characters from offset 4.
              view = SafeNativeMethods.MapViewOfFile(filemap, SafeNativeMethods.FILE_MAP_ALL_ACCESS, 0, 0, (uint)(chArray.Length * 2));
              
              if (view != IntPtr.Zero)
              {
                Marshal.WriteInt32(view, chArray.Length);
                IntPtr szSecondStr = new IntPtr(view.ToInt64() + 4);
                Marshal.Copy(chArray, 0, szSecondStr, chArray.Length);
              }
              else
              {
                if (isTracingEnabled)
                {
                    DB2Trace.PDData1(TraceIdHandleDebuggerSupportAfterOpen, 701, TraceDataGeneral, 0, "PROBE ONLY");
                }
              }
            }
            else
            {
              if (isTracingEnabled)
              {
                  DB2Trace.PDData1(TraceIdHandleDebuggerSupportAfterOpen, 702, TraceDataGeneral, 0, "PROBE ONLY");
              }
            }

            if (_DebuggerEventSecurity == null)
            {
                _DebuggerEventSecurity = new EventWaitHandleSecurity();
                _DebuggerEventSecurity.SetSecurityDescriptorSddlForm(_DebuggerSecurityDescriptorSddlForm);
            }

            bool success;
            // The event is opened by name, or created if absent. The out flag only affects which
            // probe is traced.
            debuggerRemoteEvent = new EventWaitHandle(false, EventResetMode.AutoReset, DB2ConnPool._szDebugPost, out success, _DebuggerEventSecurity);
            if (success)
            {
              if (isTracingEnabled)
              {
                DB2Trace.PDData1(TraceIdHandleDebuggerSupportAfterOpen, 271, TraceDataGeneral, 0, "PROBE ONLY");
              }
            }
          }
          catch
          {
            // Failures while posting are traced and swallowed, so opening the connection is never
            // interrupted.
            if (isTracingEnabled) DB2Trace.PDData1(TraceIdHandleDebuggerSupportAfterOpen, 272, TraceDataGeneral, 0, "PROBE ONLY");
          }
          finally
          {
            if (view != IntPtr.Zero)
            {
              SafeNativeMethods.UnmapViewOfFile(view);
            }
            if (filemap != IntPtr.Zero)
            {
              SafeNativeMethods.CloseHandle(filemap);
            }

            // The event is signalled whenever a handle was obtained, even if writing the mapping
            // failed. It is then closed to release this process's handle.
            if (debuggerRemoteEvent != null)
            {
              debuggerRemoteEvent.Set();  //this sets the event at first instance
              debuggerRemoteEvent.Close();    //this closes the event.
              debuggerRemoteEvent = null;
            }
          }
        }
      }
      else
      {
        if (_DebuggerSupportValueSentToServer)
        {
          SendDebugInfoToServer(conn, string.Empty);
          _DebuggerSupportValueSentToServer = false;
        }
      }

      if (isTracingEnabled)
      {
        DB2Trace.PDExit(TraceIdHandleDebuggerSupportAfterOpen, 0, traceMask);
      }
    }

    // doc in DB2ConnPool.uex
    [System.Security.SecuritySafeCritical]
    internal static unsafe void SendDebugInfoToServer(DB2Connection conn, string debugInfoStr)
    {      
      // Delivers the debug string to the server over the connection's native handle. Servers whose
      // version starts with "08" get client-info properties or a stored procedure call depending
      // on server type; all others get a native connection attribute.
      IntPtr Handle = conn._dbcWrapper._dbc;

      bool isTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceMask = 0;

      if (isTracingEnabled)
      {
        DB2Trace.PDEntry2(TraceIdSendDebugInfoToServer, TraceDataInt, 0, Handle.ToInt32(), TraceDataGeneral, 0, debugInfoStr);
      }
        
      // A null string is only reported through the exception tracer; the method does not return
      // here.
      if (null == debugInfoStr)
      {
        ADP.TraceException(new Exception("debugInfoStr cannot be null"));
      }

      if (conn.ServerVersion.StartsWith("08"))
      {
        if (conn.eServerType == DB2ServerTypes.DB2_390)
        { //unclear if we can change the app information; do our best.
          String strCorrelator = "";
          String strLuw = "";
          String strMemberGroup = "";
          String strProcance = "";
          String strProcname = "";
          int iStart = 0;
          int iEnd = 0;

          // Splits the string on commas and files each field by its first character, keeping that
          // character. For "abc,Ih1,P42,T7,C3", "Ih1" is kept as the instance, "P42" as the
          // procedure name and "C3" as the correlator, while "abc" and "T7" are skipped.
          while (iStart < debugInfoStr.Length)
          {
            iEnd = debugInfoStr.IndexOf(",", iStart);

            if (iEnd == -1)
            {
              iEnd = debugInfoStr.Length;
            }
            // Guards the split against an end index before the start; the loop is left after
            // tracing.
            if (iEnd < iStart)
            {
              ADP.TraceException(new Exception("debugInfoStr proccessing failure - " + debugInfoStr));
              break;
            }

            switch (debugInfoStr[iStart])
            {
              case 'C':
                {
                  strCorrelator = debugInfoStr.Substring(iStart, iEnd - iStart);
                  break;
                }
              case 'L':
                {
                  strLuw = debugInfoStr.Substring(iStart, iEnd - iStart);
                  break;
                }
              case 'M':
                {
                  strMemberGroup = debugInfoStr.Substring(iStart, iEnd - iStart);
                  break;
                }
              case 'P':
                {
                  strProcname = debugInfoStr.Substring(iStart, iEnd - iStart);
                  break;
                }
              case 'I':
                {
                  strProcance = debugInfoStr.Substring(iStart, iEnd - iStart);
                  break;
                }
              case 'J':
                {
                  break;
                }
              case 'K':
                {
                  break;
                }
            } // switch
            // Moves past the comma, so a trailing comma ends the loop instead of yielding an empty
            // field.
            iStart = iEnd;
            iStart++;
          }
          // The empty string sent when support is switched off resets all three client properties
          // to a single space.
          if (debugInfoStr == null || debugInfoStr.Length == 0)
          {
            conn.ClientApplicationInformation = " ";
            conn.ClientWorkStation = " ";
            conn.ClientUser = " ";
          }
          else
          {
            // With the example above, the result is application "DB2DEBUG", workstation "Ih1" and
            // user "P42,C3,". A member field "M5" would become "M-5".
            conn.ClientApplicationInformation = "DB2DEBUG" + strMemberGroup.Replace("M", "M-");
            conn.ClientWorkStation = strProcance;
            conn.ClientUser = strProcname + "," + strCorrelator + "," + strLuw;
          }
        }
        else if (conn.eServerType == DB2ServerTypes.DB2_UW)
        { //send to v9 proxy proc.
          // The stored procedure receives the string as input and returns an integer output. A
          // failing call is traced, not thrown, so the open still succeeds.
          DB2Command cmd = conn.CreateCommand();
          cmd.CommandText = "CALL DB2DEBUG.PSMD_SET_DEBUGINFO(?, ?)";
          cmd.Parameters.Add("debuginfo", debugInfoStr);
          cmd.Parameters.Add("rc", DB2Type.Integer).Direction = ParameterDirection.Output;
          try
          {
            cmd.ExecuteNonQuery();
          }
          catch (Exception e)
          {
            ADP.TraceException(e);
          }
        }
      }
      else
      { //send to v9.5 and later server.
        // Pinning gives the driver a pointer to the string's UTF-16 characters. SQL_NTS tells it
        // to read up to the terminating null, which a pinned .NET string has.
        fixed (char* wsz = debugInfoStr)
        {
          IntPtr szDebugInfo = (IntPtr) wsz;
          // The return code is only traced, so a refused attribute does not fail the open.
          DB232.RETCODE retVal = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(Handle, 2556, szDebugInfo, NativeMethodsStatic.SQL_NTS);
          if (isTracingEnabled) DB2Trace.PDData1(TraceIdSendDebugInfoToServer, 10, TraceDataGeneral, 0, retVal.ToString());
        }
      }
      // Records the last string handed over, whichever delivery path ran.
      DB2ConnPool._LastDebugStringSentToServer = debugInfoStr;

      if (isTracingEnabled)
      {
        DB2Trace.PDExit(TraceIdSendDebugInfoToServer, 0, traceMask);
      }
    }

    /// <summary>
    /// Example: for { 1, null, "x" } the result is "{'1' '&lt;NULL&gt;' 'x' }". A null array gives
    /// "{}".
    /// </summary>
    internal static String DumpObjectArrayAsString(Object[] objArray)
    {
      StringBuilder sb = new StringBuilder();

      sb.Append("{");
      if (null != objArray)
      {
        foreach (Object oVal in objArray)
        {
          sb.Append("'" + (null == oVal ? "<NULL>" : oVal.ToString()) + "' ");
        }
      }
      sb.Append("}");

      return sb.ToString();
    }

    /// <summary>
    /// Builds one diagnostic string: table header, columns, primary keys, constraints, then every
    /// row. Only rows end with a newline, so the other sections run together.
    /// </summary>
    internal static String DumpDataTableAsString(DataTable dataTable)
    {
      if (null == dataTable)
        return "<NULL TABLE>";

      DataColumnCollection Cols = dataTable.Columns;
      int Count = Cols.Count;
      int RowCount = dataTable.Rows.Count;

      StringBuilder sb = new StringBuilder();

      sb.Append("TableName=" + dataTable.TableName + ";");
      sb.Append("Columns=" + dataTable.Columns.Count + ";");
      sb.Append("Rows=" + dataTable.Rows.Count + ";");

      short i = 0;

      foreach (DataColumn column in Cols)
      {
        i++;
        // Each entry is the 1-based position padded to width 3, the name padded to width 18, and
        // the column type in brackets.
        sb.Append(String.Format("{0,3} {1,18} [{2}]", i, column.ColumnName, column.DataType));
      }

      i=0;
      sb.Append(String.Format("Primary Keys:"));
      foreach(DataColumn column in dataTable.PrimaryKey)
      {
        i++;
        sb.Append(String.Format("{0,3} {1,18} [{2}]", i, column.ColumnName, column.DataType));
      }

      i=0;
      sb.Append("Constraints:");

      foreach (Constraint cS in dataTable.Constraints)
      {
        i++;
        sb.Append(String.Format("  Constraint[{0}]: {1} ", i, cS.ConstraintName));
        sb.Append(String.Format("  Type: {0} ", cS.GetType().ToString() ));
        // Unique and foreign key constraints add their own details. Other constraint types show
        // only name and type.
        if (cS is UniqueConstraint)
        {
          PrintUniqueConstraintProperties(cS, " ", ref sb);
        }
        if (cS is ForeignKeyConstraint)
        {
          PrintForeigKeyConstraintProperties(cS, " ", ref sb);
        }
      }
            
      i=0;
      sb.Append(String.Format("Row information:"));
      foreach(DataRow row in dataTable.Rows)
      {
        i++;

        sb.Append(String.Format("Row #{0}", i));
        int k = 0;
        foreach (DataColumn column in dataTable.Columns)
        {
          k++;
          // Cell values are read by column name, and the counter k labels them by position.
          Object _myOUtDtaObj = row[column.ColumnName];

          // See if we got a BLOB in there...
          if (_myOUtDtaObj is Byte[])
          {
            // Byte arrays are shown as hex text with a "0x" prefix instead of the array type name.
            _myOUtDtaObj = DB2ConnPool.ToHexString((byte[])(_myOUtDtaObj));
            _myOUtDtaObj = @"0x" + (string)_myOUtDtaObj;
          }
          
          sb.Append(String.Format(@"[{0}]{1}  ", k, _myOUtDtaObj));
        }
        sb.Append("\n");
      }
      
      return sb.ToString();
    }
    
    /// <summary>
    /// Appends whether the unique constraint is a primary key, its table, and each column name
    /// prefixed by the lead text.
    /// </summary>
    private static void PrintUniqueConstraintProperties(Constraint cs, String lead, ref StringBuilder sb)
    {
      UniqueConstraint ucs = (UniqueConstraint)cs;

      sb.Append(String.Format(" IsPrimaryKey: {0} ", ucs.IsPrimaryKey));
      sb.Append(String.Format("        Table: {0} ", ucs.Table));

      DataColumn[] djunk = ucs.Columns;
      for (int i = 0; i < djunk.Length; i++)
      {
        sb.Append(String.Format("{0} Column Name: {1}", lead, djunk[i].ColumnName));
      }
    }
    
    /// <summary>
    /// Appends the constraint's own columns, a newline, the related columns of the other table, and
    /// a final newline.
    /// </summary>
    private static void PrintForeigKeyConstraintProperties(Constraint cs, String lead, ref StringBuilder sb)
    {
      ForeignKeyConstraint fks = (ForeignKeyConstraint)cs;

      DataColumn[] djunk = fks.Columns;
      
      for (int i = 0; i < djunk.Length; i++)
      {
        sb.Append(String.Format("{0} Column Name: {1}", lead, djunk[i].ColumnName));
      }
      
      sb.Append("\n");
      djunk = fks.RelatedColumns;
      
      for (int i = 0; i < djunk.Length; i++)
      {
        sb.Append(String.Format("{0} Related Column Name: {1} ", lead, djunk[i].ColumnName));
      }
      sb.Append("\n");
    }

    // Method handles 'first' encoding attribute found among many, and is case insensitive.
    internal static String StripUTF8EncAttribFromXmlDecl(String xmlDecl)
    {
      // Runs the cached case-insensitive regex and keeps only its "before" and "after" groups,
      // dropping whatever the pattern matches between them.
      bool isTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceMask = 0;

      if (isTracingEnabled)
      {
        DB2Trace.PDEntry1(TraceIdStripUTF8EncAttrib, TraceDataGeneral, 0, xmlDecl);
      }

      // The compiled regex is created on first use and cached in a static field, then reused by
      // later calls.
      if (_parserXmlDeclStripEncodingAttrib == null)
      {
          _parserXmlDeclStripEncodingAttrib = new Regex(regexXmlDeclStripEncodingAttrib, RegexOptions.Compiled | RegexOptions.IgnoreCase);
      }

      String retval = null;
      // Calls are serialized by locking on the shared regex instance.
      lock (_parserXmlDeclStripEncodingAttrib)
      {
          retval = _parserXmlDeclStripEncodingAttrib.Replace(xmlDecl, "${before}${after}");
      }

      if (isTracingEnabled)
      {
        DB2Trace.PDExit1(TraceIdStripUTF8EncAttrib, 0, traceMask, TraceDataGeneral, 0, retval);
      }

      return retval;
    }

    // Method handles any encoding attribute possible, and is case insensitive.
    internal static String StripAllEncAttribFromXmlDecl(String xmlDecl)
    {
      // Works the same way as the UTF-8 variant, but with a second cached regex whose pattern
      // targets any encoding attribute.
      bool isTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceMask = 0;

      if (isTracingEnabled)
      {
        DB2Trace.PDEntry1(TraceIdStripAllEncAttrib, TraceDataGeneral, 0, xmlDecl);
      }

      if (_parserXmlDeclStripAllEncodingAttrib == null)
      {
          _parserXmlDeclStripAllEncodingAttrib = new Regex(regexXmlDeclStripAllEncodingAttrib, RegexOptions.Compiled | RegexOptions.IgnoreCase);
      }
      
      String retval = null;
      lock (_parserXmlDeclStripAllEncodingAttrib)
      {
          retval = _parserXmlDeclStripAllEncodingAttrib.Replace(xmlDecl, "${before}${after}");
      }

      if (isTracingEnabled)
      {
        DB2Trace.PDExit1(TraceIdStripAllEncAttrib, 0, traceMask, TraceDataGeneral, 0, retval);
      }

      return retval;
    }
    /// <summary>
    /// Reports the static design-time flag set by InternalOperation25. While it is false,
    /// LoadToolsAssembly_VS80_UnSecured returns -1 without loading anything.
    /// </summary>
    [Obfuscation(Exclude = true)]
    internal static bool InDesignTime
    {
      get { return _bnDesignTime; }
    }

    // doc in DB2ConnPool.uex
    public static void InternalOperation25()
    {
      // Turns on design-time mode for the process. Nothing in this code turns it off again.
      bool isTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceMask = 0;

      if (isTracingEnabled)
      {
        DB2Trace.PDEntry(TraceIdInternalOperation25);
      }

      _bnDesignTime = true;

      if (isTracingEnabled)
      {
        DB2Trace.PDExit(TraceIdInternalOperation25, 0, traceMask);
      }
    }

    // doc in DB2ConnPool.uex
    public static Boolean InternalOperation26()
    {
      DB2ConnPool pool = new DB2ConnPool();

      // Returns true only when the provider type is the CLI driver value.
      if (DB2ConnPool._eProviderType == DB2ConnPool.DB2_DRIVER_TYPE.SQL_CLI_DRIVER_CLI_DRIVER)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Finds the tools assembly path under the local machine registry and loads the assembly and
    /// its factory type once, caching both in static fields. Codes: -1 not design time, +100
    /// already loaded, 0 loaded or nothing to load. Failures add -10 for registry access, -100 for
    /// reading the value, -1000 for loading and -10000 for the type lookup, so a load failure alone
    /// gives -1000.
    /// </summary>
    private static int LoadToolsAssembly_VS80_UnSecured()
    {
      bool isTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceMask = 0;

      if (isTracingEnabled)
      {
        DB2Trace.PDEntry(TraceIdLoadToolsAssembly);
      }
      int iRC = 0;

      if (InDesignTime == false)
      {
        iRC = -1;
      }
      else if (ToolsAssembly_VS80_UnSecured != null)
      {
        iRC = (+100);
      }
      else
      {
      RegistryKey rkTemp = null;

      try
      {
          string visualStudioVersion = System.Environment.GetEnvironmentVariable("VisualStudioVersion");
          
          // Without the VisualStudioVersion environment variable no key is opened, and the method
          // returns 0 without loading anything.
          if (!String.IsNullOrWhiteSpace(visualStudioVersion))  // null means we're not executing in the VS IDE
          {
              // The key path puts the version from the environment variable in front of a fixed
              // package identifier.
              string REGISTRY_KEY = @"SOFTWARE\Microsoft\VisualStudio\" + visualStudioVersion +  "\\Packages\\{1a1d2d85-ed10-48c5-83cf-b916629793cd}";
              rkTemp = Registry.LocalMachine.OpenSubKey(REGISTRY_KEY);

              if (isTracingEnabled) DB2Trace.PDData1(TraceIdLoadToolsAssembly, 1, TraceDataGeneral, 0, "visualStudioVersion: " + visualStudioVersion);
          }
      }
      catch (Exception e)
      {
          iRC -= (10);
          if (isTracingEnabled) DB2Trace.PDData1(TraceIdLoadToolsAssembly, 10, TraceDataGeneral, 0, e);
      }
      if (rkTemp != null)
      {
        String sTemp = null;

        try
        {
          // The "codebase" value must hold a full file path, because Assembly.LoadFile takes an
          // absolute path.
          sTemp = (String)rkTemp.GetValue("codebase");
        }
        catch (Exception e)
        {
          iRC -= (100);
          if (isTracingEnabled) DB2Trace.PDData1(TraceIdLoadToolsAssembly, 11, TraceDataGeneral, 0, e);
        }

        if (sTemp != null)
        {
          try
          {
            ToolsAssembly_VS80_UnSecured = Assembly.LoadFile(sTemp); // system may require elevated access
          }
          catch (Exception e)
          {
            iRC -= (1000);
            if (isTracingEnabled) DB2Trace.PDData1(TraceIdLoadToolsAssembly, 12, TraceDataGeneral, 0, e);
          }

          if (ToolsAssembly_VS80_UnSecured != null)
          {
            try
            {
              // The factory type is looked up by name ignoring case and must exist, so a missing
              // type lands in the catch.
              ToolsProviderFactoryType_UnSecured = ToolsAssembly_VS80_UnSecured.GetType(_ToolsVSProviderFactoryClassName, true, true);
            }
            catch (Exception e)
            {
              iRC -= (10000);
              if (isTracingEnabled) DB2Trace.PDData1(TraceIdLoadToolsAssembly, 13, TraceDataGeneral, 0, e);
            }
          }
        }
      }
      }

      if (isTracingEnabled)
      {
        DB2Trace.PDExit(TraceIdLoadToolsAssembly, iRC, traceMask);
      }

      return iRC;
    }

    /// <summary>
    /// Always returns a filter, the default from GetNew unless the tools factory supplies one.
    /// iTemp only records the outcome in the exit trace.
    /// </summary>
    internal static InternalStruct6 GetVsToolsFilter(string ConnStr)
    {
      bool isTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceMask = 0;

      if (isTracingEnabled)
      {
        DB2Trace.PDEntry(TraceIdGetVsToolsFilter);
      }

      int iTemp;
      iTemp = -1;
      InternalStruct6 filter = InternalStruct6.GetNew();

      // The load result is ignored; whether the factory type was cached decides what happens next.
      LoadToolsAssembly_VS80_UnSecured();

      if (ToolsProviderFactoryType_UnSecured != null)
      {
        // Password and Pwd values are emptied, so the connection string is passed to the external
        // assembly without credentials.
        String sConnStrUnsecured= ReplaceConnStrPassword(ConnStr, "", true);
        sConnStrUnsecured = ReplaceConnStrPwd(sConnStrUnsecured, "", true);
        
        Object[] dontCare ={ sConnStrUnsecured };

        try
        {
          Object oTmp;
          if (ToolsProviderFactoryType_UnSecured != null)
          {
            // Calls a static method of that name on the factory type through reflection, with a
            // null target and the cleaned connection string as the only argument. A non-null
            // result must be an InternalStruct6, or the cast throws and the default filter is
            // kept.
            oTmp = ToolsProviderFactoryType_UnSecured.InvokeMember(@"InternalOperation26", BindingFlags.InvokeMethod, null, null, dontCare);
            if (oTmp != null)
            {
              filter = (InternalStruct6)oTmp;
              iTemp = (0);
            }
          }
        }
        catch (Exception e)
        {
          if (isTracingEnabled) DB2Trace.PDData1(TraceIdGetVsToolsFilter, 14, TraceDataGeneral, 0, e);
        }
      }
      if (isTracingEnabled)
      {
        DB2Trace.PDExit(TraceIdGetVsToolsFilter, iTemp, traceMask);
      }

      return filter;
    }
  }
}
