/*
 * Holds static helpers of the connection pool. They map isolation levels between System.Data and
 * the native CLI values, store design-time options, and support a debugger. SetDebugInfo parses
 * and stores a debug tag. HandleDebuggerSupportAfterOpen extends that tag for each opened
 * connection and passes it to SendDebugInfoToServer, and it can also hand the tag plus the
 * connection string through a named shared-memory block and event to WaitRemoteConnectionString;
 * that handoff depends on SetRemoteDebugInfo having created those named objects and set
 * _DebuggerRemoteDebugInfoSet first. All of this state lives in static fields, and the remaining
 * helpers render arrays, tables and XML declarations as text for tracing.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Runtime.Remoting;

using System.EnterpriseServices;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using System.Security.Permissions;
using System.Security;
using IBM.Data.Prireria;
using System.Runtime.ConstrainedExecution;

using System.Xml.Schema;
using System.Xml.Serialization;

using System.Data.Common;
using System.Security.AccessControl;
using System.Security.Principal;

using Microsoft.Win32.SafeHandles;

namespace IBM.Data.Prireria
{
  // Class to manage the API Wrapper and Ifx-specific pooling
  public sealed partial class IfxConnPool
  {
      /// <summary>
      /// Sets the ToolsOptions property.
      /// </summary>
      /// <remarks>
      /// SetDesignTimeOptions sets the value of an IfxConnPool specific
      /// member field, _ToolsOptions, to the String passed in as as a 
      /// parameter.
      /// </remarks>
      public static void SetDesignTimeOptions(string sToolsOptions)
      {
        // Tracing is turned off once the runtime has begun shutting down, so the trace calls below
        // only run in a live process; the same guard opens each traced method here.
        bool bIfxTrace = (System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn();
        ulong WID = 0;
        if (bIfxTrace && (bIfxTrace == true))
        {
          IfxTrace.PDEntry(446891166u);
        }
        _ToolsOptions = sToolsOptions;
        // _iIsCalledbyTools is set to -1 right before IsCalledByTools runs, and that call comes
        // after _ToolsOptions already holds the new string; _iStaticLatchEnvVar is set to 1 only
        // after both steps.
        _iIsCalledbyTools = (short)(-1);
        IsCalledByTools();
        _iStaticLatchEnvVar = 1;
        if ( bIfxTrace && (bIfxTrace == true) )
        { 
          IfxTrace.PDExit(446891166u, 0, WID); 
        }
      }

      public static IFX_PROV_FUNC GetProvFunc()
      {
        return _eProviderFunction;
      }

      /// <summary>
      /// Maps a System.Data level to its native CLI value one to one, with Chaos paired to
      /// NOCOMMIT; for example ReadCommitted returns (int)SQL_ISOLATION.READ_COMMITTED.
      /// </summary>
      static internal int ConvertIsolevelNET2CLI(System.Data.IsolationLevel isolevel)
      {
        Ifx32.SQL_ISOLATION cliIsolationLevel;

        switch (isolevel)
        {
          case System.Data.IsolationLevel.ReadUncommitted:
            cliIsolationLevel = Ifx32.SQL_ISOLATION.READ_UNCOMMITTED;
            break;
          case System.Data.IsolationLevel.ReadCommitted:
            cliIsolationLevel = Ifx32.SQL_ISOLATION.READ_COMMITTED;
            break;
          case System.Data.IsolationLevel.RepeatableRead:
            cliIsolationLevel = Ifx32.SQL_ISOLATION.REPEATABLE_READ;
            break;
          case System.Data.IsolationLevel.Serializable:
            cliIsolationLevel = Ifx32.SQL_ISOLATION.SERIALIZABLE;
            break;
          case System.Data.IsolationLevel.Chaos:
            cliIsolationLevel = Ifx32.SQL_ISOLATION.NOCOMMIT;
            break;
          // Any level without a case here, such as Unspecified or Snapshot, raises the
          // unsupported-isolation error rather than picking a default.
          default:
            throw ODC.UnsupportedIsolationLevel(isolevel);
        }
        return (int)cliIsolationLevel;
      }

      /// <summary>
      /// Inverse of ConvertIsolevelNET2CLI, so a value that goes through both methods comes back as
      /// the same IsolationLevel.
      /// </summary>
      static internal System.Data.IsolationLevel ConvertIsolevelCLI2NET(int cliIsolevel)
      {
          // Zero and negative values are rejected before the cast, and the error reports
          // Unspecified because there is no matching enum member to name.
          if (cliIsolevel <= 0)
          {
                ADP.TraceException(new Exception("cliIsolevel must be > 0. It is " + cliIsolevel));
			  throw ODC.UnsupportedIsolationLevel(IsolationLevel.Unspecified);
			}
		  Ifx32.SQL_ISOLATION cliIsolationLevel = (Ifx32.SQL_ISOLATION)cliIsolevel;
          System.Data.IsolationLevel netIsolationLevel;

        switch (cliIsolationLevel)
        {
          case Ifx32.SQL_ISOLATION.READ_UNCOMMITTED:
            netIsolationLevel = System.Data.IsolationLevel.ReadUncommitted;
            break;
          case Ifx32.SQL_ISOLATION.READ_COMMITTED:
            netIsolationLevel = System.Data.IsolationLevel.ReadCommitted;
            break;
          case Ifx32.SQL_ISOLATION.REPEATABLE_READ:
            netIsolationLevel = System.Data.IsolationLevel.RepeatableRead;
            break;
          case Ifx32.SQL_ISOLATION.SERIALIZABLE:
            netIsolationLevel = System.Data.IsolationLevel.Serializable;
            break;
          case Ifx32.SQL_ISOLATION.NOCOMMIT:
            netIsolationLevel = System.Data.IsolationLevel.Chaos;
            break;
          // Positive values that match none of the five native levels also throw, this time naming
          // the cast value.
          default:
            throw ODC.UnsupportedIsolationLevel(cliIsolationLevel);
        }
        return netIsolationLevel;
      }        
        
      //*******************Begin Debugger Support methods **********

      // set the remote debug info for the debugger
      public static int InternalOperation11(String debugInfo, int iCommandTimeout)
      {
        return IfxConnPool.SetRemoteDebugInfo(debugInfo, iCommandTimeout);
      }
      
      // get the global _DebuggerSupportInputInfo
      public static String InternalOperation12()
      {
        return IfxConnPool._DebuggerSupportInputInfo;
      }
      
      // get the global _DebuggerSupportHostName
      public static String InternalOperation13()
      {
        return IfxConnPool._DebuggerSupportHostName;
      }
      
      // get the global _DebuggerSupportProcessId
      public static int InternalOperation14()
      {
        return IfxConnPool._DebuggerSupportProcessId;
      }
      
      // wait remote connection string
      public static int InternalOperation15(ref String szConn)
      {
        // Returns WaitRemoteConnectionString's status, and szConn is replaced only when that
        // method returns 0 after reading a string.
        return IfxConnPool.WaitRemoteConnectionString(ref szConn);
      }

      // set the global _szCodebase
      public static void InternalOperation20(String szCodebase)
      {
        // Only stores the value; nothing else in this file reads _szCodebase.
        IfxConnPool._szCodebase = szCodebase;
      }

      // get the path of the loaded native library
      [System.Security.SecuritySafeCritical]
      public static String InternalOperation21()
      {
        // Init runs before the field is read, so the path reported is whatever Init has set up at
        // that point.
        UnsafeNativeMethods.IfxInterop.Init();
        return UnsafeNativeMethods.IfxInterop.szLoadedIfxPath;
      }

      // get the name of the loaded native library
      [System.Security.SecuritySafeCritical]
      public static String InternalOperation22()
      {
        // Same pattern as InternalOperation21, but returns the loaded application name field.
        UnsafeNativeMethods.IfxInterop.Init();
        return UnsafeNativeMethods.IfxInterop.szLoadedIfxAPP;
      }

      /// <summary>
      /// Waits up to 15 seconds for the named post event and, when it is signalled, reads a
      /// length-prefixed string from the _szDebugFPost mapping into szConn. Return codes: -1 remote
      /// info not set, 0 read done, 1 view failed, 2 mapping not found, 3 no event object, 4 wait
      /// timed out, 5 event was created by this call.
      /// </summary>
      [System.Security.SecuritySafeCritical]
      static internal int WaitRemoteConnectionString(ref String szConn)
      {
        System.Threading.EventWaitHandle eventPost = null;
        int iReturnCode = 0;// 0 => no error
        bool bIfxTrace = (System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn();
        ulong WID = 0;
        bool bEventCreated;

        if (bIfxTrace && (bIfxTrace == true))
        {
          IfxTrace.PDEntry(446825794u);
        }

        // Requires a prior successful SetRemoteDebugInfo; without it the named objects may not
        // exist, so the method returns -1 without touching them.
        if (IfxConnPool._DebuggerRemoteDebugInfoSet == false)
        {
          iReturnCode = -1;
          if ( bIfxTrace && (bIfxTrace == true) )
          {
            IfxTrace.PDExit1(446825794u, 0, WID, 13u, 0, iReturnCode);
          }
          return iReturnCode;
        }
        
        try
        {
          // must always reinit event security as it gets trashed whenever object is created
          if (IfxConnPool._DebuggerEventSecurity == null)
          {
            // The security object is built once from the stored SDDL string and then reused by
            // every EventWaitHandle this class creates with the same name.
            IfxConnPool._DebuggerEventSecurity = new EventWaitHandleSecurity();
            IfxConnPool._DebuggerEventSecurity.SetSecurityDescriptorSddlForm(IfxConnPool._DebuggerSecurityDescriptorSddlForm);
          }
          // Opens the named auto-reset event if it already exists, or creates it otherwise;
          // bEventCreated tells which case happened.
          eventPost = new EventWaitHandle(false, EventResetMode.AutoReset, IfxConnPool._szDebugPost, out bEventCreated, IfxConnPool._DebuggerEventSecurity);
          
          if (eventPost != null)
          {
            System.IntPtr hMapDataFile = System.IntPtr.Zero;
            System.IntPtr pMapFileData = System.IntPtr.Zero;

            try
            {
              // An existing event means some other handle already set up the post channel, so its
              // mapping should be there to read; a newly created event means nobody is posting,
              // and the method returns 5 without waiting.
              if (bEventCreated == false)
              {
                // this event was already created by another API therefore we can safely access the mapped file
                
                if ( bIfxTrace && (bIfxTrace == true) ) 
                { 
                  IfxTrace.PDData1(446825794u, 10u, 6u, 0, "PROBE ONLY");
                }
                // Blocks up to 15000 ms; because the event is auto-reset, a successful wait
                // consumes the signal, so one Set from HandleDebuggerSupportAfterOpen releases one
                // waiter.
                bool isCreated = eventPost.WaitOne(15000, false); // wait until debugger told us to do something; if the timeout ends do nothing
                
                if (isCreated == true)
                {
                  // Opens the same named mapping that HandleDebuggerSupportAfterOpen writes, whose
                  // layout is a 4-byte character count followed by UTF-16 characters.
                  hMapDataFile = SafeNativeMethods.OpenFileMapping(0x000F0005u, false, IfxConnPool._szDebugFPost);
                  if (hMapDataFile != System.IntPtr.Zero)
                  {
                    pMapFileData = SafeNativeMethods.MapViewOfFile(hMapDataFile, 0x000F0005u, 0u, 0u, 0u);
                    if (pMapFileData != System.IntPtr.Zero)
                    {
                      // if yes the use the new connection string
                      // read connection string length
                      int slen = System.Runtime.InteropServices.Marshal.ReadInt32(pMapFileData);
                      // The stored count is capped at 1024 characters; a count of 1025 throws the
                      // security-violation error, which the catch below rethrows instead of
                      // swallowing.
                      if (slen > 1024 )
                      {
                        throw ADP.InitializationFailed(9,
                          "Security violation: connection string lengh: " + slen.ToString(), "max length: " + 1024.ToString());
                      }
                      // and connection string
                      IntPtr pAddr = new System.IntPtr(pMapFileData.ToInt64() + 4);
                      // The characters start right after the 4-byte count, and slen is a character
                      // count, not a byte count.
                      szConn = Marshal.PtrToStringAuto(pAddr, slen);
                    }
                    else
                    {
                      if (bIfxTrace == true)
                        IfxTrace.PDData1(446825794u, 100u, 6u, 0, "PROBE ONLY");
                      iReturnCode = 1; //mapping failed !   0 => no error
                    }
                  }
                  else
                  {
                   if (bIfxTrace == true)
                     IfxTrace.PDData1(446825794u, 110u, 6u, 0, "PROBE ONLY");
                    iReturnCode = 2; // open mapping failed => no error
                  }
                }
                else
                {
                  if (bIfxTrace == true)
                    IfxTrace.PDData1(446825794u, 120u, 6u, 0, "PROBE ONLY");
                  iReturnCode = 4; // not found acccept connection from debugger  => no error
                }
                
              }
              else // was not created by someone else
              {
                // Code 5: this call created the event itself, so no writer exists yet and there is
                // nothing to wait for.
                iReturnCode = 5;
              }
            }
            finally
            {
              //clean up : unmap the memory mapped file
              if (pMapFileData != System.IntPtr.Zero)
              {
                // The view is unmapped before its mapping handle is closed, and the event handle
                // is closed on every path, so each call opens a fresh handle.
                SafeNativeMethods.UnmapViewOfFile(pMapFileData);
              }
              
              if (hMapDataFile != System.IntPtr.Zero)
              {
                SafeNativeMethods.CloseHandle(hMapDataFile);
              }
              
              if (eventPost != null)
              {
                eventPost.Close();
                eventPost = null;
              }
            }
          } // eventPost != null
          else
          {
            // Defensive branch for a null event object; the constructor above either returns an
            // object or throws.
            iReturnCode = 3;
          }
        }
        catch (Exception e)
        {
          if (bIfxTrace)
          {
            IfxTrace.PDData1(446825794u, 130u, 6u, 0, "PROBE ONLY");
          }
          ADP.TraceException(e);
          // Only an InvalidOperationException whose message contains "Security violation" escapes;
          // any other exception is traced and the method returns whatever code had been set before
          // it was thrown.
          if (e.GetType() == typeof(System.InvalidOperationException))
          {
            if (e.Message.IndexOf("Security violation") >= 0)
            {
              throw;
            }
          }
        }

        if (bIfxTrace)
        {
          IfxTrace.PDExit1(446825794u, 0, WID, 13u, 0, iReturnCode);
        }

        return iReturnCode;
      }

      /// <summary>
      /// Creates two named 2048-byte shared-memory blocks and two named events, guarded by an SDDL
      /// security descriptor, then writes the command timeout and debug string into the
      /// _szDebugFile block. Repeat calls in the same process only rewrite that data and check the
      /// events. Returns 0 on success, or a status code for the step that failed.
      /// </summary>
      [System.Security.SecuritySafeCritical]
       static internal unsafe int SetRemoteDebugInfo(String debugInfo, int iCommandTimeout)
      {
        System.IntPtr hMapDataFile = System.IntPtr.Zero;
        int iReturnCode = 0;// 0 => no error

        bool bIfxTrace = (System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn();
        ulong WID = 0;
        bool bMutexAlreadyCreated = false;
        if (bIfxTrace && (bIfxTrace == true))
        {
          IfxTrace.PDEntry1(446825744u, 6u, 0, debugInfo);
        }

        char[] carray = debugInfo.ToCharArray();
        // 2048 bytes per mapping: 8 header bytes plus room for 1020 UTF-16 characters.
        uint fMapSize = (2 * 1024);
        
        // create the SECURITY_ATTRIBUTES
        SafeNativeMethods.SECURITY_ATTRIBUTES securityAttributes;
        securityAttributes = new SafeNativeMethods.SECURITY_ATTRIBUTES();
        // nLength must hold the marshalled struct size, and bInheritHandle 0 keeps the handles out
        // of child processes.
        securityAttributes.nLength = (uint)Marshal.SizeOf(typeof(SafeNativeMethods.SECURITY_ATTRIBUTES));
        securityAttributes.lpSecurityDescriptor = IntPtr.Zero;
        securityAttributes.bInheritHandle = 0;
        
        try
        {
          // Runs before _DebuggerSecurityDescriptorSddlForm is read by the conversion call and the
          // event security below.
          InitializeSecurityDescriptorSDDLForm();
        
          // create security descriptor thru nativemethods call with SDDL 
          UInt64 cbSecurityDescSize = 0;
          // Fills lpSecurityDescriptor with a native allocation, which the finally block releases
          // with LocalFree.
          SafeNativeMethods.ConvertStringSecurityDescriptorToSecurityDescriptor(IfxConnPool._DebuggerSecurityDescriptorSddlForm,
                                                                            1u, 
                                                                            out securityAttributes.lpSecurityDescriptor, 
                                                                            out cbSecurityDescSize);

          
          int iHmapError;
          // already created?    
          if (IfxConnPool._DebuggerSupportDebugStrMemory == IntPtr.Zero)
          {
            // Passing IntPtr(-1) as the file handle makes the mapping backed by the paging file
            // rather than a disk file; the handle is kept in a static so the named object lives on
            // after this method returns.
            IfxConnPool._DebuggerSupportDebugStrMemory =
              SafeNativeMethods.CreateFileMapping(new System.IntPtr(-1), 
                                              new System.IntPtr(&securityAttributes), 
                                              SafeNativeMethods.PageProtection.ReadWrite, 0u, fMapSize, IfxConnPool._szDebugFile);
            iHmapError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
            // Win32 error 183 is treated here as the name already existing, meaning some other
            // handle created it first; that handle is closed and a security-violation error is
            // thrown so the data is never written into a block this call did not create.
            if (iHmapError == 183)
            {
              System.IntPtr hForeignMap = IfxConnPool._DebuggerSupportDebugStrMemory;
              IfxConnPool._DebuggerSupportDebugStrMemory = System.IntPtr.Zero;
              if ((hForeignMap != new System.IntPtr(-1)) && (hForeignMap != System.IntPtr.Zero))
              {
                SafeNativeMethods.CloseHandle(hForeignMap);
              }
              throw ADP.InitializationFailed(9,
                "Security violation: shared memory object already exists", "filemapping object: " + hForeignMap.ToString());
            }
          }
          else
          {
            // A non-zero stored handle means an earlier call in this process already created the
            // mapping, so the setup steps below are skipped.
            bMutexAlreadyCreated = true;
          }

          if ((IfxConnPool._DebuggerSupportDebugStrMemory != new System.IntPtr(-1)) && (IfxConnPool._DebuggerSupportDebugStrMemory != System.IntPtr.Zero))
          {
            if (bMutexAlreadyCreated == false)
            {
              // Folds the invalid-handle value -1 into zero so the following checks only need to
              // test for zero.
              if ((IfxConnPool._DebuggerSupportConnectMemory == new System.IntPtr(-1)) || (IfxConnPool._DebuggerSupportConnectMemory == System.IntPtr.Zero))
              {
                IfxConnPool._DebuggerSupportConnectMemory = System.IntPtr.Zero;
              }

              // clean up since shared memory mapping already exists
              if (IfxConnPool._DebuggerSupportConnectMemory != System.IntPtr.Zero)
              {
                // Closes any leftover post-channel handle before creating a new one, so the static
                // never holds two handles at once.
                SafeNativeMethods.CloseHandle(IfxConnPool._DebuggerSupportConnectMemory);
                IfxConnPool._DebuggerSupportConnectMemory = System.IntPtr.Zero;
              }
              
              // create the lower level file mapping shared memory object
              IfxConnPool._DebuggerSupportConnectMemory =
                SafeNativeMethods.CreateFileMapping(new System.IntPtr(-1), new System.IntPtr(&securityAttributes), 
                                                SafeNativeMethods.PageProtection.ReadWrite, 0u, fMapSize, IfxConnPool._szDebugFPost);
              iHmapError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
              // Same ownership rule for the _szDebugFPost block: if it already exists, the call
              // throws instead of sharing it.
              if (iHmapError == 183)
              {
                throw ADP.InitializationFailed(9,
                  "Security violation: shared memory object already exists", "filemapping object: " + IfxConnPool._DebuggerSupportDebugStrMemory.ToString());
              }
            }

            if ((IfxConnPool._DebuggerSupportConnectMemory == new System.IntPtr(-1)) || (IfxConnPool._DebuggerSupportConnectMemory == System.IntPtr.Zero))
            {
              IfxConnPool._DebuggerSupportConnectMemory = System.IntPtr.Zero;
            }
            
            // open file to map into our address space
            hMapDataFile = SafeNativeMethods.MapViewOfFile(IfxConnPool._DebuggerSupportDebugStrMemory, 0x000F001Fu, 0u, 0u, fMapSize);
            if (hMapDataFile != System.IntPtr.Zero)
            {
              // now write data for the debugger process to read
              Marshal.WriteInt32(hMapDataFile, iCommandTimeout); // this is for the debugger  -- update in case another session with different command timeout
              // Block layout: int32 command timeout at offset 0, int32 character count at offset
              // 4, characters from offset 8.
              IntPtr pDest = new System.IntPtr(hMapDataFile.ToInt64() + 4);
              // Caps the copy at (2048 - 8) / 2 = 1020 characters; a 1500-character debugInfo
              // stores count 1020 and only its first 1020 characters.
              int iCopyLen = Math.Min(carray.Length, (int)((fMapSize - 8) / 2));
              Marshal.WriteInt32(pDest, iCopyLen); // also write the length as our version of the write will have 
              IntPtr pDest2 = new System.IntPtr(hMapDataFile.ToInt64() + 8);
              // Copies UTF-16 characters, two bytes each, so 1020 characters fill the remaining
              // 2040 bytes exactly.
              System.Runtime.InteropServices.Marshal.Copy(carray, 0, pDest2, iCopyLen);
              
              // The events are created only on the first setup; later calls keep the events
              // already held in the statics.
              if (bMutexAlreadyCreated == false)
              {
                if (IfxConnPool._DebuggerEventSecurity == null)
                {
                  IfxConnPool._DebuggerEventSecurity = new EventWaitHandleSecurity();
                  IfxConnPool._DebuggerEventSecurity.SetSecurityDescriptorSddlForm(IfxConnPool._DebuggerSecurityDescriptorSddlForm);
                }

                bool bEventCreated;
                // This is the same event name that WaitRemoteConnectionString waits on and
                // HandleDebuggerSupportAfterOpen signals.
                IfxConnPool._DebuggerSupportConnEvent = new EventWaitHandle(false, EventResetMode.AutoReset, IfxConnPool._szDebugPost, out bEventCreated, IfxConnPool._DebuggerEventSecurity);
                if (bEventCreated == true)
                {
                  // The second event is requested only when the first was newly created, and the
                  // remote info counts as set only when both were.
                  IfxConnPool._DebuggerSupportRemoteEvent = new EventWaitHandle(false, EventResetMode.AutoReset, IfxConnPool._szDebugEvent, out bEventCreated, IfxConnPool._DebuggerEventSecurity);
                  if (bEventCreated == false)
                  {
                    iReturnCode = 3; // event already created in another session
                    IfxConnPool._DebuggerSupportRemoteEvent = null;
                  }
                  else
                  {
                    // This flag is what allows WaitRemoteConnectionString to proceed past its
                    // first check.
                    IfxConnPool._DebuggerRemoteDebugInfoSet = true;
                  }
                }
                else
                {
                  iReturnCode = 4; // event already created in another session
                  IfxConnPool._DebuggerSupportConnEvent = null;
                }
              }
              else
              {
                // On repeat calls, 5 means the remote event is missing and 6 means the post event
                // is missing from the first setup.
                if (IfxConnPool._DebuggerSupportConnEvent != null)
                {
                  if (IfxConnPool._DebuggerSupportRemoteEvent != null)
                  {
                    // already created, nothing else to do
                  }
                  else
                  {
                    iReturnCode = 5;
                  }
                }
                else
                {
                  iReturnCode = 6;
                }
              }
            }
            else
            {
              iReturnCode = 2; // mapping failed => no error
            }
          }
          else
          {
            // CreateFileMapping returned zero or -1, so the stored handle is reset and the method
            // returns 1 without writing anything.
            IfxConnPool._DebuggerSupportDebugStrMemory = System.IntPtr.Zero;
            iReturnCode = 1; // Create file mapping failed => no error
          }
        }
        catch (Exception e)
        {
          if (bIfxTrace)
          {
            IfxTrace.PDData1(446824534u, 999u, 6u, 0, "PROBE ONLY");
          }

          // As in WaitRemoteConnectionString, only security-violation InvalidOperationExceptions
          // are rethrown; other failures are swallowed and the current code is returned.
          if (e.GetType() == typeof(System.InvalidOperationException))
          {
            if (e.Message.IndexOf("Security violation") >= 0)
            {
              throw;
            }
          }
        }
        finally
        {
          //clean up : unmap the memory mapped file
          if (hMapDataFile != System.IntPtr.Zero)
          {
            // Only the view is released here; the mapping handles stay open in the static fields
            // so other readers can still open the named blocks.
            SafeNativeMethods.UnmapViewOfFile(hMapDataFile);
          }
          
          if (securityAttributes.lpSecurityDescriptor != System.IntPtr.Zero)
          {
            // Frees the descriptor from the SDDL conversion on every path, including when an
            // exception is thrown.
            SafeNativeMethods.LocalFree(securityAttributes.lpSecurityDescriptor);
            securityAttributes.lpSecurityDescriptor = System.IntPtr.Zero;
          }
        }
        
        if (bIfxTrace)
        {
          IfxTrace.PDExit1(446825744u, 0, WID, 13u, 0, iReturnCode);
        }
        
        return iReturnCode;
      }
//********************Control Part of Debugger Support method *************************

      [System.Security.SecuritySafeCritical]
      static public void SetDebugInfo(string debugInfo)
      {
        // A null debugInfo switches debugger support off; any other value is stored and switches
        // it on. The first activation also pulls host name and process id out of the ",I" and ",P"
        // tags, falling back to local lookups when no host name is known.
        bool bIfxTrace = (System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn();
        ulong WID = 0;

        if (bIfxTrace && (bIfxTrace == true))
        {
          IfxTrace.PDEntry1(446890639u, 6u, 0, debugInfo);
        }

        // Switching off does not clear the server directly; the next
        // HandleDebuggerSupportAfterOpen sends an empty string if a value had been sent earlier.
        if (debugInfo == null)
        {
          // don't activate debug info, turn it off
          IfxConnPool._DebuggerSupportActivated = false;
          
          if (bIfxTrace && (bIfxTrace == true))
          {
            WID |= 0x01;
          }
        }
        else
        {
          // Parsing and the counter reset happen only on the switch from off to on; while support
          // is already active, a new value just replaces the stored input string.
          if (IfxConnPool._DebuggerSupportActivated == false)
          {
            if (bIfxTrace && (bIfxTrace == true))
            {
              WID |= 0x02;
            }

            // turn on debug info only if new value is not null
            IfxConnPool._DebuggerSupportGeneratedId = 0;

            // parse host name and thread id
            if (debugInfo.IndexOf(",I") != -1)
            {
              // For "X,Ihost1,P123,Y", ",I" is at index 1, so the host name runs from index 3 to
              // the next comma at 8, giving "host1".
              int iIndex = debugInfo.IndexOf(",I") + 2;
              int iIndex1 = debugInfo.IndexOf(",", iIndex);

              if (bIfxTrace && (bIfxTrace == true))
              {
                IfxTrace.PDData2(446890639u, 20u, 13u, 0, iIndex, 13u, 0, iIndex1);
              }
              
              if (iIndex1 == -1) 
              {
                // With no comma after the tag, the value runs to the end of the string.
                iIndex1 = debugInfo.Length;
              }
              
              if ( (iIndex1 != -1) && (iIndex1 > iIndex) )
              {
                IfxConnPool._DebuggerSupportHostName = debugInfo.Substring(iIndex, iIndex1 - iIndex);

                // parse also debugProcessId if available
                if ((debugInfo.Length > iIndex1) && (debugInfo.IndexOf(",P", iIndex1) != -1))
                {
                  // get index of "P"
                  iIndex = debugInfo.IndexOf(",P", iIndex1) + 2;
                  // get ending index of "P}"
                  iIndex1 = debugInfo.IndexOf(",", iIndex);

                  if (bIfxTrace && (bIfxTrace == true))
                  {
                    IfxTrace.PDData2(446890639u, 30u, 13u, 0, iIndex, 13u, 0, iIndex1);
                  }
                  
                  if (iIndex1 == -1)
                  {
                    iIndex1 = debugInfo.Length;
                  }
                  
                  if ( (iIndex1 != -1) && (iIndex1 > iIndex) )
                  {
                    // Continuing the example, ",P" is found at 8, so the id is "123" and
                    // _DebuggerSupportProcessId becomes 123; both tags are then removed, leaving
                    // "X,Y". A non-numeric id makes Int32.Parse throw out of this method.
                    String ss = debugInfo.Substring(iIndex, iIndex1 - iIndex);
                    
                    // Parse process id
                    IfxConnPool._DebuggerSupportProcessId = Int32.Parse(ss);
                    // remove from debuginfo the host name and the process id to have a clean string
                    debugInfo = debugInfo.Replace(",P" + IfxConnPool._DebuggerSupportProcessId, "");
                  }
                }  // if index(P) ! -1
                
                // remove from debuginfo the host name and the process id to have a clean string
                debugInfo = debugInfo.Replace(",I" + IfxConnPool._DebuggerSupportHostName, "");
              }
            } // Index(I) ! -1
            
            // Runs when no host name came from the input or from an earlier call; once a host name
            // is set it is never looked up again.
            if ((IfxConnPool._DebuggerSupportHostName == null) || (IfxConnPool._DebuggerSupportHostName.Length == 0))
            {
              if (bIfxTrace && (bIfxTrace == true))
                WID |= 0x04;
              
              try
              {
                // Dns.GetHostEntry("") resolves the local host, and the first IPv4 address found
                // becomes the host name; if none is IPv4, the host name stays empty.
                IPAddress[] hostAddress = Dns.GetHostEntry("").AddressList;
                foreach (IPAddress ipaddress in hostAddress)
                {
                  if (ipaddress.AddressFamily.ToString() == ProtocolFamily.InterNetwork.ToString())
                  {
                    IfxConnPool._DebuggerSupportHostName = ipaddress.ToString();
                    break;
                  }
                }
                // get the process id
                IfxConnPool._DebuggerSupportProcessId = Process.GetCurrentProcess().Id;
              }
              catch (Exception e)
              {
                // can't get process id and/or host name, let but safe back up plan
                String logInfo = "IfxConnPool.SetDebugInfo: Unable to get the  hostname and/or process id because " + e.ToString();

                if (bIfxTrace && (bIfxTrace == true))
                {
                  // A failed lookup is only traced, so activation still completes, possibly with
                  // an empty host name or the previous process id.
                  IfxTrace.PDData1(446890639u, 911u, 6u, 0, logInfo);
                }
              }
            }
          } // !ifxConnPool._DebuggerSupportActivated
          
          // finally save debug string to be added to every connection open
          IfxConnPool._DebuggerSupportInputInfo = debugInfo;
          
          // done -- activate debug info
          IfxConnPool._DebuggerSupportActivated = true;
        }
        
        if ( bIfxTrace ) 
        { 
          IfxTrace.PDExit(446890639u, 0, WID); 
        }
      }

//*******************************Server debugging support stuff ****************************
      [System.Security.SecuritySafeCritical]
      static internal void HandleDebuggerSupportAfterOpen(IfxConnection conn)
      {
        // Runs after a connection opens. When debugger support is active, it builds a unique tag
        // for the connection and sends it to the server, and when _DebuggerSupportSendEvent is set
        // it also posts the tag and connection string through the named mapping and event. When
        // support is inactive, it clears a previously sent value.
        bool bIfxTrace = (System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn();
        ulong WID = 0;

        if (bIfxTrace && (bIfxTrace == true))
        {
          IfxTrace.PDEntry(446825104u);
        }

        // open method to set the shared memory obj with debugInfo and conn string 
        // and/or post the event.
        if (IfxConnPool._DebuggerSupportActivated == true)
        {
          if (bIfxTrace && (bIfxTrace == true))
          {
            WID |= 0x01;
          }

          #region guid
          // get thread id
          UInt32 guidThreadId = 0;
          try
          {
            // If the native call fails, the thread id stays 0 and still appears in the tag as
            // ",T0".
            guidThreadId = SafeNativeMethods.GetCurrentThreadId();
          }
          catch (Exception e)
          {
            // can't get the thread id
            String logInfo = "IfxConnPool.HandleDebuggerSupportAfterOpen: Unable to get the  thread id because " + e.ToString();

            if (bIfxTrace && (bIfxTrace == true))
            {
              IfxTrace.PDData1(446825104u, 50u, 6u, 0, logInfo);
            }
          }


          // generate unique string
          if (IfxConnPool._DebuggerSupportGeneratedIdMutex == null)
          {
            // The mutex is created on first use and then shared by every later call.
            IfxConnPool._DebuggerSupportGeneratedIdMutex = new System.Threading.Mutex();
          }

          // The counter increment and the string building happen under the mutex, so each opened
          // connection gets its own ",C" number even when opens run in parallel.
          IfxConnPool._DebuggerSupportGeneratedIdMutex.WaitOne();
          IfxConnPool._DebuggerSupportGeneratedId += 1;  // now the sweet shared integer increment..

          System.Text.StringBuilder sb = new System.Text.StringBuilder();
          sb.Append(IfxConnPool._DebuggerSupportInputInfo);
          sb.Append(",I" + IfxConnPool._DebuggerSupportHostName);
          sb.Append(",P" + IfxConnPool._DebuggerSupportProcessId);
          sb.Append(",T" + guidThreadId);
          sb.Append(",C" + IfxConnPool._DebuggerSupportGeneratedId);

          // finally generate the debug info to send it to the server
          String ss = sb.ToString();

          IfxConnPool._DebuggerSupportGeneratedIdMutex.ReleaseMutex();

          if (bIfxTrace && (bIfxTrace == true))
          {
            IfxTrace.PDData1(446825104u, 10u, 6u, 0, ss);
          }
          #endregion

          // Get debug info to server
           IfxConnPool.SendDebugInfoToServer(conn, ss);
           // Records that a value is on the server, so that turning support off later knows to
           // send an empty string.
           IfxConnPool._DebuggerSupportValueSentToServer = true;

          // Posting to the shared block is a separate step from sending to the server and only
          // happens when _DebuggerSupportSendEvent is set.
          if (IfxConnPool._DebuggerSupportSendEvent == true)
          { // post event only if the counter is glue to it
            System.IntPtr hMapDataFile = System.IntPtr.Zero;
            System.IntPtr pMapFileData = System.IntPtr.Zero;
            if (bIfxTrace && (bIfxTrace == true))
            {
              IfxTrace.PDData1(446825104u, 700u, 6u, 0, "PROBE ONLY");
            }
            System.Threading.EventWaitHandle eventPost = null;
            try
            {
              // The connection string follows the tag after one space, and together they form the
              // text a waiting WaitRemoteConnectionString reads back.
              ss = (ss + " " + conn.connectionString);

              char[] carray = ss.ToCharArray();
              // Writes an int32 character count at offset 0 and the UTF-16 characters at offset 4,
              // the layout that WaitRemoteConnectionString reads.
              hMapDataFile = SafeNativeMethods.OpenFileMapping(0x000F001Fu, false, IfxConnPool._szDebugFPost);
              if (hMapDataFile != System.IntPtr.Zero)
              {
                pMapFileData = SafeNativeMethods.MapViewOfFile(hMapDataFile, 0x000F001Fu, 0u, 0u, (uint)(2 * carray.Length));
                if (pMapFileData != System.IntPtr.Zero)
                {
                  // write lenght and then string to mapped shared memory
                  System.Runtime.InteropServices.Marshal.WriteInt32(pMapFileData, carray.Length);
                  IntPtr pTmp = new System.IntPtr(pMapFileData.ToInt64() + 4);
                  System.Runtime.InteropServices.Marshal.Copy(carray, 0, pTmp, carray.Length);
                }
                else
                {
                  if (bIfxTrace == true)
                    IfxTrace.PDData1(446825104u, 701u, 6u, 0, "PROBE ONLY");
                }
              }
              else
              {
                if (bIfxTrace == true)
                  IfxTrace.PDData1(446825104u, 702u, 6u, 0, "PROBE ONLY");
              }

              if (IfxConnPool._DebuggerEventSecurity == null)
              {
                IfxConnPool._DebuggerEventSecurity = new EventWaitHandleSecurity();
                IfxConnPool._DebuggerEventSecurity.SetSecurityDescriptorSddlForm(IfxConnPool._DebuggerSecurityDescriptorSddlForm);
              }

              bool createNewMutex;
              // Opens the existing post event or creates it with the shared security settings;
              // either way, the finally block signals it.
              eventPost = new EventWaitHandle(false, EventResetMode.AutoReset, IfxConnPool._szDebugPost, out createNewMutex, IfxConnPool._DebuggerEventSecurity);
              if (createNewMutex == true)
              {
                // this event was newly created here
                if (bIfxTrace == true)
                  IfxTrace.PDData1(446825104u, 271u, 6u, 0, "PROBE ONLY");
              }
            }
            catch
            {
              if (bIfxTrace == true)
                IfxTrace.PDData1(446825104u, 272u, 6u, 0, "PROBE ONLY");
            }
            finally
            {
              if (pMapFileData != System.IntPtr.Zero)
              {
                SafeNativeMethods.UnmapViewOfFile(pMapFileData);
              }
              
              if (hMapDataFile != System.IntPtr.Zero)
              {
                SafeNativeMethods.CloseHandle(hMapDataFile);
              }
              // eventPost
              if (eventPost != null)
              {
                // Set runs in finally, so a waiter is released even when the mapping could not be
                // opened; with an auto-reset event one waiter wakes and reads whatever the block
                // holds.
                eventPost.Set();
                eventPost.Close();
                eventPost = null;
              }
            }
          } // ifxConnPool._DebuggerSupportSendEvent == true
        }
        else
        {
          // turn off
          if (IfxConnPool._DebuggerSupportValueSentToServer == true)
          {
            // An empty string overwrites the earlier tag on the server for this connection.
            IfxConnPool.SendDebugInfoToServer(conn, String.Empty);
            IfxConnPool._DebuggerSupportValueSentToServer = false;
          }
        }
        
        if (bIfxTrace && (bIfxTrace == true))
        {
          IfxTrace.PDExit(446825104u, 0, WID);
        }
      }

  /// <summary>
  /// Sends the debug tag to the server for one connection. For servers whose version starts with
  /// "08" it depends on the server type: the 390 type fills three client-info properties and the UW
  /// type calls a stored procedure. Other servers get it as a native connection attribute. The
  /// string is always recorded as the last one sent.
  /// </summary>
  [System.Security.SecuritySafeCritical]
  static internal unsafe void SendDebugInfoToServer(IfxConnection conn, string debugInfoStr)
      {
        // The native connection handle is read up front for the attribute call and for tracing.
        System.IntPtr pdbc = conn._dbcWrapper._dbc;

        bool bIfxTrace = (System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn();
        ulong WID = 0;

        if (bIfxTrace && (bIfxTrace == true))
        {
          IfxTrace.PDEntry2(446825105u, 13u, 0, pdbc.ToInt32(), 6u, 0, debugInfoStr);
        }

        if (null == debugInfoStr)
        {
          ADP.TraceException(new Exception("debugInfoStr cannot be null"));
        }

        if (conn.ServerVersion.StartsWith("08"))
        {
          if (conn.eServerType == IfxServerTypes.Ifx_390)
          {
            String sC = String.Empty;
            String sL = String.Empty;
            String sI = String.Empty;
            String sM = String.Empty;
            String sP = String.Empty;
            Int32 idxL = 0;
            Int32 idxR = 0;
            while (idxL < debugInfoStr.Length)
            {
              idxR = debugInfoStr.IndexOf(",", idxL);
              if (-1 == idxR)  // clearly EOI
              {
                idxR = debugInfoStr.Length;
              }
              if (idxR < idxL)
              {
                ADP.TraceException(new Exception("debugInfoStr proccessing failure - " + debugInfoStr));
                break;
              }
              // Each kept segment still includes its tag letter; segments starting with T, J, K or
              // any other letter are dropped.
              switch (debugInfoStr[idxL])
              {
                case 'C':
                  sC = debugInfoStr.Substring(idxL, idxR - idxL);
                  break;
                case 'L':
                  sL = debugInfoStr.Substring(idxL, idxR - idxL);
                  break;
                case 'M':
                  sM = debugInfoStr.Substring(idxL, idxR - idxL);
                  break;
                case 'P':
                  sP = debugInfoStr.Substring(idxL, idxR - idxL);
                  break;
                case 'I':
                  sI = debugInfoStr.Substring(idxL, idxR - idxL);
                  break;
                case 'J':
                case 'K':
                  // unused
                  break;
              }
              idxL = idxR;
              ++idxL;
            }

            // An empty string, as sent when support is switched off, resets all three client
            // fields to a single space.
            if ((null == debugInfoStr) || (0 == debugInfoStr.Length)) // cleanup for I.390
            {
              conn.ClientApplicationInformation = " ";
              conn.ClientWorkStation = " ";
              conn.ClientUser = " ";
            }
            else
            {
              // With sM="M1" this gives "IfxDEBUGM-1", and ClientUser becomes "P123,C2," when no L
              // segment was present.
              conn.ClientApplicationInformation = "IfxDEBUG" + sM.Replace("M", "M-");

              conn.ClientWorkStation = sI;

              conn.ClientUser = sP + "," + sC + "," + sL;
            }
          }
          else if (conn.eServerType == IfxServerTypes.Ifx_UW)
          {
            // Passes the whole tag to the stored procedure as input, with an integer output
            // parameter; a failed call is traced and otherwise ignored.
            IfxCommand cmd = conn.CreateCommand();
            cmd.CommandText = "CALL IfxDEBUG.PSMD_SET_DEBUGINFO(?, ?)";
            cmd.Parameters.Add("debuginfo", (object)debugInfoStr);
            cmd.Parameters.Add("rc", IfxType.Integer).Direction = ParameterDirection.Output;
            try
            {
              cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
              ADP.TraceException(ex);
            }
          }
        }
        else
        {
          // fixed pins the string so its characters stay at one address for the length of the
          // native call.
          fixed (Char* szDebugInfo = debugInfoStr)
          {
            IntPtr pDebugInfo = (IntPtr)szDebugInfo;
            Ifx32.RETCODE RetCode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(
                pdbc,                          // hdbc
                2556,                          // fAttibute
                pDebugInfo,                    // pvParam
                -3);                           // cbParam

            if (bIfxTrace && (bIfxTrace == true))
            {
              IfxTrace.PDData1(446825105u, 10u, 6u, 0, RetCode.ToString());
            }
          }
        }

        // Set on every path, including the empty string used to clear the tag.
        _LastDebugStringSentToServer = debugInfoStr;
        
        if ( bIfxTrace && (bIfxTrace == true) ) 
        { 
          IfxTrace.PDExit(446825105u, 0, WID); 
        }
      }
//**********************End Server debugging support part *************************

      /// <summary>
      /// Method returns string representation of object array
      /// Each object array member is delimited by '  '
      /// Objects are appended with the ToString() method.
      /// 
      /// NULL objects are appended as '<NULL>'
      /// 
      /// Null parm object array is handled and methodc returns the string form 
      /// of empty object array.
      /// </summary>
      internal static String DumpObjectArrayAsString(object[] objArray)
      {
        StringBuilder sb = new StringBuilder();

        sb.Append("{");

        if (objArray != null)
        {
          foreach (object obj in objArray)
          {
            // Each element is quoted and followed by a space, so ["a", null] gives "{'a' '<NULL>'
            // }" and a null array gives "{}".
            sb.Append("'" + (obj == null ? "<NULL>" : obj.ToString()) + "' ");
          }
        }

        sb.Append("}");

        return sb.ToString();
      }

      /// <summary>
      /// DumpDataTableAsString
      /// 
      /// Method dumps a DataTable's constituent column metadata, primary key definition,
      /// and constraint definitions. It also dumps a basic tabular rendering of column
      /// name and data type for columns in the table. 
      /// </summary>
      internal static String DumpDataTableAsString(DataTable dataTable)
      {
        String str;

        // A null table yields a marker string instead of an exception, so trace callers need no
        // null check.
        if (null == dataTable)
        {
          str = "<NULL TABLE>";
          return str;
        }

        DataColumnCollection cols = dataTable.Columns;
        Int32 nCols = cols.Count;
        Int32 nRows = dataTable.Rows.Count;
        StringBuilder tdmp = new StringBuilder();

        tdmp.Append("TableName=" + dataTable.TableName + ";"); //TDMP
        tdmp.Append("Columns=" + dataTable.Columns.Count + ";"); //TDMP
        tdmp.Append("Rows=" + dataTable.Rows.Count + ";"); //TDMP


        // dup table header to trace
        Int16 row = 0;
        foreach (DataColumn col in cols)
        {
          row++;
          // Each column entry is padded with no separator between entries; column 1 named "Id" of
          // type Int32 renders as "  1                 Id [System.Int32]".
          tdmp.Append(String.Format("{0,3} {1,18} [{2}]", row, col.ColumnName, col.DataType)); //TDMP
        }

        // dup primary key header to trace
        row = 0;
        tdmp.Append(String.Format("Primary Keys:")); //TDMP
        foreach (DataColumn pkcol in dataTable.PrimaryKey)
        {
          row++;
          tdmp.Append(String.Format("{0,3} {1,18} [{2}]", row, pkcol.ColumnName, pkcol.DataType)); //TDMP
        }

        // dup constraints to trace
        row = 0;

        tdmp.Append("Constraints:"); //TDMP

        foreach (System.Data.Constraint cs in dataTable.Constraints)
        {
          row++; //TDMP
          tdmp.Append(String.Format("  Constraint[{0}]: {1} ", row, cs.ConstraintName)); //TDMP
          tdmp.Append(String.Format("  Type: {0} ", cs.GetType().ToString())); //TDMP
          // Unique and foreign-key constraints get their columns listed; other constraint types
          // show only their name and type.
          if (cs is UniqueConstraint)
          {
            PrintUniqueConstraintProperties(cs, " ", ref tdmp);
          }
          if (cs is ForeignKeyConstraint)
          {
            PrintForeigKeyConstraintProperties(cs, " ", ref tdmp);
          }
        }


        // dump column/row content to trace
        row = 0;

        tdmp.Append(String.Format("Row information:")); //TDMP
        foreach (DataRow dataRow in dataTable.Rows)
        { //TDMP
          row++; //TDMP
          tdmp.Append(String.Format("Row #{0}", row)); //TDMP

          Int32 c = 0;
          foreach (DataColumn dataCol in dataTable.Columns)
          {
            object o;
            c++; //TDMP
            // Values are looked up by column name; byte arrays are shown as "0x" plus hex from
            // ToHexString, and everything else goes through string formatting.
            o = dataRow[dataCol.ColumnName];
            if (o is byte[])
            {
              o = IfxConnPool.ToHexString((byte[])o);
              o = "0x" + (string)o;
            } 
            // Added this declarative construct to control the column vs data position print.
            tdmp.Append(string.Format("[{0}]{1}  ", c, o));
          }
          // A newline ends each row, while the header, key and constraint sections run together on
          // one line.
          tdmp.Append("\n");
        }
        return (tdmp.ToString());
      }

      /// <summary>
      /// This method is a trace utility for hosting the exercise of System.Data.Constraint
      /// in a C# programming environment.
      /// </summary>
      private static void PrintUniqueConstraintProperties(Constraint cs, string lead, ref StringBuilder sb)
      {
        // The cast relies on the caller's `is UniqueConstraint` check; other constraint types
        // would fail here.
        UniqueConstraint uqc = (UniqueConstraint)cs;
        sb.Append(String.Format(" IsPrimaryKey: {0} ", uqc.IsPrimaryKey)); //TDMP
        sb.Append(String.Format("        Table: {0} ", uqc.Table)); //TDMP
        foreach (DataColumn c in uqc.Columns)
        {
          sb.Append(String.Format("{0} Column Name: {1}", lead, c.ColumnName)); //TDMP
        }
      }

      /// <summary>
      /// This method is a trace utility for hosting the exercise of System.Data.Constraint
      /// in a C# programming environment.
      /// </summary>
      private static void PrintForeigKeyConstraintProperties(Constraint cs, string lead, ref StringBuilder sb)
      {
        // Lists the child columns, then the related parent columns, each group ending with a
        // newline.
        ForeignKeyConstraint uqc = (ForeignKeyConstraint)cs;

        foreach (DataColumn c in uqc.Columns)
        {
          sb.Append(String.Format("{0} Column Name: {1}", lead, c.ColumnName)); //TDMP
        }
        sb.Append("\n");
        foreach (DataColumn c in uqc.RelatedColumns)
        {
          sb.Append(String.Format("{0} Related Column Name: {1} ", lead, c.ColumnName)); //TDMP

        }
        sb.Append("\n");
      }

      /// <summary>
      /// Removes a utf-8 encoding attribute from an XML declaration.
      /// </summary>
      internal static String StripUTF8EncAttribFromXmlDecl(String xmlDecl)
      {
        bool bIfxTrace = (System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn();
        ulong WID = 0;

        if (bIfxTrace && (bIfxTrace == true))
        {
          IfxTrace.PDEntry1(446825535u, 6u, 0, xmlDecl);
        }

        if (_parserXmlDeclStripEncodingAttrib == null)
        {
          // The regex is built on first use and reused; its pattern must define the named groups
          // "before" and "after" used by the replacement below.
          _parserXmlDeclStripEncodingAttrib = new System.Text.RegularExpressions.Regex(regexXmlDeclStripEncodingAttrib,
              System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
        }

        String strippedDecl = null;
        // The shared Regex is locked for the Replace, so calls from different threads are
        // serialized.
        lock (_parserXmlDeclStripEncodingAttrib)
        {
          // Each match is replaced by just its "before" and "after" groups, dropping the encoding
          // text between them; input with no match comes back unchanged.
          strippedDecl = _parserXmlDeclStripEncodingAttrib.Replace(xmlDecl, "${before}${after}");
        }

        if (bIfxTrace && (bIfxTrace == true))
        {
          IfxTrace.PDExit1(446825535u, 0, WID, 6u, 0, strippedDecl);
        }

        return strippedDecl;
      }
    }
}
