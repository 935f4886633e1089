/*
 * Shared static setup and helper state for the connection pool: connection-string and XML regex
 * patterns, counters and performance-counter slots, event-log helpers, and a constructor and
 * finalizer that acquire and release the pool. Most of the logic decides whether to turn on remote
 * debugging from the contents of a named shared-memory block. Before reading that block, the code
 * checks that the security descriptors of the signalling event and the mapping match reference
 * descriptors. It gets each reference descriptor by creating a throwaway object of the same kind
 * with a known current-user SDDL and reading back the string the system reports for it. Only when
 * those checks pass are the timeout and debug connection string read and applied.
 */
using System;
using System.Diagnostics;
using System.EnterpriseServices;
using System.Runtime.Versioning;
using System.Text.RegularExpressions;
using System.Threading;
using System.IO;
using System.Security.Cryptography;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Principal;
using System.Data.Common;
using Microsoft.Win32;
using System.Transactions;
namespace IBM.Data.DB2
{
  public sealed partial class DB2ConnPool
  {
    internal const int iLifetimeInfinite = -2;
    internal const int MAXENCRYPTDECRYPTBUFFERLEN = 288;
    internal const int CRYPT_BLOCKSIZE_AES_256 = 16;
    private const string _szDebugEvent = "DB2DEBUGEVENT1";
    private const string _szDebugPost = "DB2DEBUGEVENT2";
    private const string _szDebugFile = "DB2DEBUGFILE1";
    private const string _szDebugFPost = "DB2DEBUGFILE2";
    private const string _szDebugEventBaseline = "DB2NMPDEBUGEVENTBASELINE";
    private const string _szDebugFileBaseline = "DB2NMPDEBUGFILEBASELINE";
    /// <summary>
    /// Each match yields one key=value pair. A value is either double-quoted with "" as an escaped
    /// quote, enclosed in braces, or an unquoted run ending at a semicolon or whitespace. "=="
    /// inside a key stands for a literal equals sign, and the (?!=) keeps a single "=" as the
    /// separator.
    /// </summary>
    private const string regexConnectionString = @"[\s;]*(?<key>([^=\s]|\s+[^=\s]|\s+==|==)+)\s*=(?!=)\s*(?<value>((""([^""]|"""")*""(?=[\s;]|$))|({([^{]|{})*})|(([^\s;]|\s+[^\s;])*)))[\s;]*";
    /// <summary>
    /// Case-insensitive, explicit-capture pattern. Group a is the "pwd=" prefix at the start or
    /// after a semicolon, and group b is the value up to the next semicolon. For "Uid=u;Pwd=x;"
    /// group b is "x".
    /// </summary>
    private const string regexConnectionStringPwd = @"(?in:(?<a>\s*(^\s*|;\s*)pwd\s*=)(?<b>[^;]*))";
    /// <summary>
    /// Unlike the pattern above, this one also matches a key that has other characters before
    /// "pwd", such as "db pwd=".
    /// </summary>
    private const string regexConnectionStringPwd2 = @"(?in:(?<a>(^|;)[^;=]*pwd\s*=)(?<b>[^;]*))";
    private const string regexConnectionStringPassword = @"(?in:(?<a>\s*(^\s*|;\s*)password\s*=)(?<b>[^;]*))";
    private const string regexConnectionStringPassword2 = @"(?in:(?<a>(^|;)[^;=]*password\s*=)(?<b>[^;]*))";
    /// <summary>
    /// Captures a utf-8 encoding attribute in an XML declaration together with the text before and
    /// after it. The quote character is captured in q so the closing quote must match the opening
    /// one.
    /// </summary>
    private const string regexXmlDeclStripEncodingAttrib = @"(?<before><?xml\s*.*)(?<enc>encoding\s*=\s*(?<q>['""]{0,1})utf-8\k<q>)(?<after>.*?>.*)";
    /// <summary>
    /// Like the pattern above but accepts any encoding value, not only utf-8.
    /// </summary>
    private const string regexXmlDeclStripAllEncodingAttrib = @"<\?xml\s*.*(?<enc>encoding\s*=\s*(?<q>['""]{0,1}).*\k<q>)(?<after>.*?>.*)";
    private const int iTimerCheckTime = 1000;
    internal const string INVARIANT = "IBM.Data.DB2";
    /// <summary>
    /// Sentinel meaning an integer keyword was not supplied.
    /// </summary>
    internal const int _IntKeyWordNotSet = -99999;
    private static Regex _parserConnectionString;
    private static Regex _parserConnectionStringPwd;
    private static Regex _parserConnectionStringPwd2;
    private static Regex _parserConnectionStringPassword;
    private static Regex _parserConnectionStringPassword2;
    private static Regex _parserXmlDeclStripEncodingAttrib;
    private static Regex _parserXmlDeclStripAllEncodingAttrib;
    internal static Object _ToolsProviderFactoryObject = null;
    internal static Type _ToolsProviderFactoryType = null;
    internal static int _iQuoteBehavior;
    internal static bool _bForceCTC = false;
    internal static DB2NMPEventLogger _eventLog = null;
    /// <summary>
    /// Process-wide counters shared by every pool instance.
    /// </summary>
    private static int _iRefcount = 0;
    private static int _iConnections = 0;
    private static int _iPooledConnections = 0;
    private static int _iPools = 0;
    private static int _iPeakPooled = 0;
    private static TimerCallback _mTimerDelegate;
    private static System.Diagnostics.PerformanceCounter perfCounterPooledAndNonPooledConnections = null;
    private static System.Diagnostics.PerformanceCounter perfCounterPooledConnections = null;
    private static System.Diagnostics.PerformanceCounter perfCounterNumberOfPools = null;
    private static System.Diagnostics.PerformanceCounter perfCounterMaxPooledConnections = null;
    private static System.Diagnostics.PerformanceCounter perfCounterTotalFailedConnects = null;
    private static System.Diagnostics.PerformanceCounter perfCounterTotalFailedCommands = null;
    internal CNativeBuffer _buffer;
    /// <summary>
    /// Writes an informational event when an event log has been set up; otherwise it does nothing.
    /// Any failure while writing is swallowed so logging can never break the caller.
    /// </summary>
    internal static void LogEntry(string msg)
    {
      if (_eventLog != null)
      {
        try
        {
          _eventLog.WriteEntry(msg, EventLogEntryType.Information);
        }
        catch
        {
        }
      }
    }
    /// <summary>
    /// Same as the overload above, but the caller chooses the entry type.
    /// </summary>
    internal static void LogEntry(string msg, EventLogEntryType type)
    {
      if (_eventLog != null)
      {
        try
        {
          _eventLog.WriteEntry(msg, type);
        }
        catch
        {
        }
      }
    }
    public DB2ConnPool()
    {
      // Tracing is skipped once runtime shutdown has begun, both here and in the finalizer.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceData = 0;
      if (traceOn)
        DB2Trace.PDEntry(446824530u);
      GetDB2ConnPool();
      if (traceOn)
        DB2Trace.PDExit(446824530u, 0, traceData);
    }
    /// <summary>
    /// Releases the pool when the object is collected. An ObjectDisposedException from the release
    /// is ignored, because finalization must not throw.
    /// </summary>
    ~DB2ConnPool()
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong traceData = 0;
      if (traceOn)
        DB2Trace.PDEntry(446824531u);
      try
      {
        FreeDB2ConnPool();
      }
      catch (ObjectDisposedException)
      {
      }
      if (traceOn)
        DB2Trace.PDExit(446824531u, 0, traceData);
    }
    /// <summary>
    ///    Get file mapping specified object's security descriptor string. 
    /// </summary>
    /// <returns>
    /// Returns a string of security descriptor in cstring format.
    /// </returns>
    [SecuritySafeCritical]
    internal static string GetFileMappingBaselineSecurityDescriptorSDDL(string fileMappingName, string creationSDSddlForm, uint readAccess)
    {
      var traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      var traceData = new UInt64();
      if (traceOn)
      {
        DB2Trace.PDEntry(446825799u);
      }

      string securityDescriptorSddlForm = "";
      IntPtr pSecurityDescriptor = IntPtr.Zero;
      IntPtr sddlForm = IntPtr.Zero;
      IntPtr fileMappingObject = IntPtr.Zero;
      IntPtr pFileMappingObject = IntPtr.Zero;
      SafeNativeMethods.SECURITY_ATTRIBUTES sa;
      sa = new SafeNativeMethods.SECURITY_ATTRIBUTES();
      sa.nLength = (uint)Marshal.SizeOf(typeof(SafeNativeMethods.SECURITY_ATTRIBUTES));
      sa.lpSecurityDescriptor = IntPtr.Zero;
      sa.bInheritHandle = 0;
      unsafe
      {
        try
        {
          UInt64 lpSecurityDescriptorSize = 0;
          // Revision 1 is the only SDDL revision. The resulting descriptor is placed into sa, so
          // the new mapping carries exactly that security.
          SafeNativeMethods.ConvertStringSecurityDescriptorToSecurityDescriptor(creationSDSddlForm, 1, out sa.lpSecurityDescriptor, out lpSecurityDescriptorSize);
          fileMappingObject = SafeNativeMethods.CreateFileMapping(new IntPtr(-1), (IntPtr)(&sa), SafeNativeMethods.PageProtection.ReadWrite,
                              0, 1, fileMappingName);
          // Error 183 is the code the next line reports as the object already existing.
          // Pre-existing objects are rejected so the baseline is never read from an object created
          // elsewhere.
          int errCode = Marshal.GetLastWin32Error();
          if (errCode == 183)
          {
            throw ADP.InitializationFailed(9, "Security violation: shared memory object already exists", "filemapping object: " + fileMappingObject.ToString());
          }

          // The read-back uses a second handle opened with readAccess, so the descriptor comes
          // from the object as the system stored it.
          pFileMappingObject = SafeNativeMethods.OpenFileMapping(readAccess, false, fileMappingName);
          IntPtr defDacl = IntPtr.Zero;
          // Owner, group, DACL and the descriptor all share one out variable. Only
          // pSecurityDescriptor is kept, and it is freed in the finally block.
          SafeNativeMethods.GetSecurityInfo(pFileMappingObject, SafeNativeMethods.SE_OBJECT_TYPE.SE_KERNEL_OBJECT, SafeNativeMethods.SECURITY_INFORMATION.ALL_SECURITY_INFORMATION_BUT_SACL,
                                            out defDacl, out defDacl, out defDacl, out defDacl,
                                              out pSecurityDescriptor);

          UInt64 lpcchStringSecurityDescriptorSize = 0;
          SafeNativeMethods.ConvertSecurityDescriptorToStringSecurityDescriptor(pSecurityDescriptor, 1,
                                                              SafeNativeMethods.SECURITY_INFORMATION.ALL_SECURITY_INFORMATION_BUT_SACL,
                                                              out sddlForm, out lpcchStringSecurityDescriptorSize);
          securityDescriptorSddlForm = Marshal.PtrToStringAnsi(sddlForm);
        }
        catch (Exception e)
        {
          if (traceOn)
          {
            DB2Trace.PDData1(446825799u, 101, 6, 0, "PROBE ONLY");
          }
          if (e.GetType() == typeof(System.InvalidOperationException))
          {
            if (e.Message.IndexOf("Security violation") >= 0)
              throw;
          }
        }
        finally
        {
          // Every native allocation and handle from the try block is released here, whether the
          // try block succeeded or failed.
          if (pSecurityDescriptor != IntPtr.Zero)
          {
            SafeNativeMethods.LocalFree(pSecurityDescriptor);
            pSecurityDescriptor = IntPtr.Zero;
          }
          if (sddlForm != IntPtr.Zero)
          {
            SafeNativeMethods.LocalFree(sddlForm);
            sddlForm = IntPtr.Zero;
          }
          if (sa.lpSecurityDescriptor != IntPtr.Zero)
          {
            SafeNativeMethods.LocalFree(sa.lpSecurityDescriptor);
            sa.lpSecurityDescriptor = IntPtr.Zero;
          }
          if (fileMappingObject != IntPtr.Zero)
          {
            SafeNativeMethods.CloseHandle(fileMappingObject);
            fileMappingObject = IntPtr.Zero;
          }
          if (pFileMappingObject != IntPtr.Zero)
          {
            SafeNativeMethods.CloseHandle(pFileMappingObject);
            fileMappingObject = IntPtr.Zero;
          }
        }
      }

      if (traceOn)
      {
        DB2Trace.PDExit(446825799u, 0, traceData);
      }
      return securityDescriptorSddlForm;
    }

    /// <summary>
    ///    Get event object signaled event's baseline security descriptor string. 
    /// </summary>
    /// <returns>
    /// Returns a string of security descriptor in cstring format.
    /// </returns>
    [SecuritySafeCritical]
    internal static string GetEventBaselineSecurityDescriptorSDDL(string eventName, string creationSDSddlForm, uint readAccess)
    {
      var traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      var traceData = new UInt64();
      if (traceOn)
      {
        DB2Trace.PDEntry(446825800u);
      }

      string retSecurityDescriptorSdddlForm = "";
      System.Security.AccessControl.EventWaitHandleSecurity ews = new System.Security.AccessControl.EventWaitHandleSecurity();
      ews.SetSecurityDescriptorSddlForm(creationSDSddlForm);

      IntPtr pEvent = IntPtr.Zero;
      EventWaitHandle singleProcessEwh = null;
      try
      {
        bool bCreated;
        singleProcessEwh = new EventWaitHandle(false, EventResetMode.AutoReset, eventName, out bCreated, ews);
        // bCreated is false when the name already existed. That case is treated as a security
        // violation, so the baseline always comes from the event this method created itself.
        if (bCreated)
        {
          pEvent = SafeNativeMethods.OpenEvent(readAccess, false, eventName);
          if (pEvent != IntPtr.Zero)
          {
            EventWaitHandle eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            // The wrapper does not own pEvent (ownsHandle is false), which is why the finally
            // block closes pEvent explicitly.
            eventWaitHandle.SafeWaitHandle = new Microsoft.Win32.SafeHandles.SafeWaitHandle(pEvent, false);
            retSecurityDescriptorSdddlForm = eventWaitHandle.GetAccessControl().GetSecurityDescriptorSddlForm(
                    (AccessControlSections.Access | AccessControlSections.Owner | AccessControlSections.Group));
          }
        }
        else
        {
          throw ADP.InitializationFailed(9, "Security violation: event already exists", "event: descriptor check");
        }
        if (traceOn)
        {
          DB2Trace.PDData1(446825800u, 350, 6, 0, "PROBE ONLY");
        }
      }
      catch (Exception e)
      {
        if (traceOn)
        {
          DB2Trace.PDData1(446825800u, 351, 6, 0, "PROBE ONLY");
        }
        if (e.GetType() == typeof(System.InvalidOperationException))
        {
          if (e.Message.IndexOf("Security violation") >= 0)
            throw;
        }
      }
      finally
      {
        if (pEvent != IntPtr.Zero)
        {
          SafeNativeMethods.CloseHandle(pEvent);
          pEvent = IntPtr.Zero;
        }
        if (singleProcessEwh != null)
        {
          singleProcessEwh.Close();
          singleProcessEwh = null;
        }
      }

      if (traceOn)
      {
        DB2Trace.PDExit(446825800u, 0, traceData);
      }
      return retSecurityDescriptorSdddlForm;
    }
    /// <summary>
    ///    Requesting session's logged in user's security identifier.
    /// </summary>
    /// <remarks>
    /// Sets an SDDL string built from the user SID into _DebuggerSecurityDescriptorSddlForm.
    /// </remarks>
    [SecuritySafeCritical]
    private static void InitializeSecurityDescriptorSDDLForm()
    {
      if (_DebuggerSecurityDescriptorSddlForm == null)
      {
        SecurityPermission securityPermission = new SecurityPermission(SecurityPermissionFlag.ControlPrincipal);
        securityPermission.Assert();

        string currentUserSid = WindowsIdentity.GetCurrent().User.ToString();
        _DebuggerSecurityDescriptorSddlForm = "O:" + currentUserSid + "G:" + currentUserSid + "D:P(A;NP;GARC;;;" + currentUserSid + ")";

        CodeAccessPermission.RevertAssert();
      }
    }
    /// <summary>
    ///      Reads the debug connection string from shared memory and sets the trace parms.
    /// </summary>
    [SecuritySafeCritical]
    internal static void GetAndSetRemoteDebugString(IntPtr hEvent)
    {
      var traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      var traceData = new UInt64();
      if (traceOn)
      {
        DB2Trace.PDEntry(446825801u);
      }
      if (hEvent == IntPtr.Zero)
      {
        if (traceOn)
        {
          DB2Trace.PDExit(446825801u, -1, traceData);
        }
      }
      else
      {
        InitializeSecurityDescriptorSDDLForm();

        EventWaitHandle eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
        // The wrapper does not take ownership of hEvent, so the caller still owns and closes it.
        eventWaitHandle.SafeWaitHandle = new Microsoft.Win32.SafeHandles.SafeWaitHandle(hEvent, false);
        string debugEventSecurityDescriptorSdddlForm = eventWaitHandle.GetAccessControl().GetSecurityDescriptorSddlForm(
                AccessControlSections.Access | AccessControlSections.Owner | AccessControlSections.Group);

        // The baseline event is built from the same current-user SDDL. A real event created with
        // that descriptor should therefore report an identical string.
        string debugEventBaselineSecurityDescriptorSdddlForm = GetEventBaselineSecurityDescriptorSDDL(_szDebugEventBaseline,
                  _DebuggerSecurityDescriptorSddlForm, 131074u);

        // The check throws only when the actual SDDL is non-empty and differs from the baseline. A
        // null or empty actual string is let through.
        if (debugEventSecurityDescriptorSdddlForm != debugEventBaselineSecurityDescriptorSdddlForm
          && debugEventSecurityDescriptorSdddlForm != null && debugEventSecurityDescriptorSdddlForm.Length > 0)
        {
          throw ADP.InitializationFailed(9, "Security violation: invalid security descriptor", debugEventSecurityDescriptorSdddlForm);
        }

        string debugConnString = null;
        IntPtr pFileMappingObj = IntPtr.Zero;
        IntPtr viewOfFile = IntPtr.Zero;
        if (traceOn)
        {
          DB2Trace.PDData1(446825801u, 55, 6, 0, "PROBE ONLY");
        }

        IntPtr pSecDescriptor = IntPtr.Zero;
        IntPtr lpSDDLForm = IntPtr.Zero;
        try
        {
          pFileMappingObj = SafeNativeMethods.OpenFileMapping(983045u, false, _szDebugFile);
          if (pFileMappingObj != IntPtr.Zero)
          {
            IntPtr pDefDacl = IntPtr.Zero;
            SafeNativeMethods.GetSecurityInfo(pFileMappingObj, SafeNativeMethods.SE_OBJECT_TYPE.SE_KERNEL_OBJECT, SafeNativeMethods.SECURITY_INFORMATION.ALL_SECURITY_INFORMATION_BUT_SACL,
                              out pDefDacl, out pDefDacl, out pDefDacl, out pDefDacl,
                                out pSecDescriptor);

            UInt64 lpcchStringSecurityDescriptorSize = 0;
            SafeNativeMethods.ConvertSecurityDescriptorToStringSecurityDescriptor(pSecDescriptor, 1,
                  SafeNativeMethods.SECURITY_INFORMATION.ALL_SECURITY_INFORMATION_BUT_SACL, out lpSDDLForm, out lpcchStringSecurityDescriptorSize);
            string securityDescriptorSddlForm = Marshal.PtrToStringAnsi(lpSDDLForm);

            string debugFileMappingBaselineSecurityDescriptorSdddlForm = "";
            debugFileMappingBaselineSecurityDescriptorSdddlForm = GetFileMappingBaselineSecurityDescriptorSDDL(_szDebugFileBaseline,
                          _DebuggerSecurityDescriptorSddlForm, 983045u);

            // Same rule as for the event: a non-empty descriptor that differs from the mapping
            // baseline aborts before the view is mapped.
            if (securityDescriptorSddlForm != debugFileMappingBaselineSecurityDescriptorSdddlForm
                && securityDescriptorSddlForm != null && securityDescriptorSddlForm.Length > 0)
            {
              throw ADP.InitializationFailed(9, "Security violation: invalid security descriptor", securityDescriptorSddlForm);
            }

            viewOfFile = SafeNativeMethods.MapViewOfFile(pFileMappingObj,
                                              983045u, 0, 0, 0);
            if (viewOfFile != IntPtr.Zero)
            {

              IntPtr pViewOfFile = viewOfFile;
              // Block layout: an Int32 command timeout at offset 0, an Int32 string length at
              // offset 4, and the string starting at offset 8. A timeout of zero or less leaves
              // ADP.DefaultCommandTimeout unchanged.
              int commandtimeout = (int)Marshal.ReadInt32(pViewOfFile);
              if (commandtimeout > 0)
              {
                ADP.DefaultCommandTimeout = commandtimeout;
              }
              IntPtr pConnStringLength = (IntPtr)(pViewOfFile.ToInt64() + 4);
              int connStringLength = (int)Marshal.ReadInt32(pConnStringLength);
              // Lengths above 1024 characters are rejected before the string is read from the
              // view.
              if (connStringLength > 1024)
              {
                throw ADP.InitializationFailed(9, "Security violation: connection string lengh: " + connStringLength.ToString(), "max length: " + 1024.ToString());
              }
              IntPtr pConnString = (IntPtr)(pViewOfFile.ToInt64() + 8);
              // The length is a character count, read with the platform's default string encoding.
              debugConnString = Marshal.PtrToStringAuto(pConnString, connStringLength);

              int nBegin, nEnd;
              // An optional ",P<pid>" field limits the settings to one process. For "x,P1234,y",
              // nBegin points just past ",P", nEnd is the next comma, and sPid is "1234". The
              // settings are applied only if the current process ID is 1234, or if the PID is 0,
              // which means any process. Without a following comma, the PID runs to the end of the
              // string. Without ",P" at all, the settings are always applied.
              if (debugConnString.IndexOf(",P") != -1)
              {
                nBegin = debugConnString.IndexOf(",P") + 2;
                nEnd = debugConnString.IndexOf(",", nBegin);
                if (nEnd == -1)
                  nEnd = debugConnString.Length;
                if (nEnd > nBegin)
                {
                  string sPid = debugConnString.Substring(nBegin, nEnd - nBegin);
                  int nPid = Int32.Parse(sPid);
                  if (nPid == 0 || Process.GetCurrentProcess().Id == nPid)
                  {
                    SetDebugInfo(debugConnString);
                  }
                }
              }
              else
              {
                SetDebugInfo(debugConnString);
              }

              // These flags are set whenever the view was mapped, even when the PID filter skipped
              // SetDebugInfo.
              _DebuggerSupportSendEvent = true;
              _bDebugEnabled = true;
            }
            else
            {
              if (traceOn)
              {
                DB2Trace.PDData1(446825801u, 171, 6, 0, "PROBE ONLY");
              }
            }
          }
          else
          {
            if (traceOn)
            {
              DB2Trace.PDData1(446825801u, 172, 6, 0, "PROBE ONLY");
            }
          }
        }
        finally
        {
          // Cleanup runs whether the method succeeds or throws, including after the
          // security-violation exceptions above.
          if (viewOfFile != IntPtr.Zero)
          {
            SafeNativeMethods.UnmapViewOfFile(viewOfFile);
          }
          if (pFileMappingObj != IntPtr.Zero)
          {
            SafeNativeMethods.CloseHandle(pFileMappingObj);
          }
          if (lpSDDLForm != IntPtr.Zero)
          {
            SafeNativeMethods.LocalFree(lpSDDLForm);
          }
          if (pSecDescriptor != IntPtr.Zero)
          {
            SafeNativeMethods.LocalFree(pSecDescriptor);
          }
        }

        if (traceOn)
        {
          DB2Trace.PDExit(446825801u, 0, traceData);
        }
      }
    }
  }
}
