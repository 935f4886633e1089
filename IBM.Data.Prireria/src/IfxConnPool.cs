/*
 * Event-log helpers, a traced constructor and finalizer around GetIfxConnPool and FreeIfxConnPool,
 * and the setup path for remote debugging. GetAndSetRemoteDebugString takes a handle to a named
 * event and compares that event's security descriptor with a baseline. It does the same for a
 * named shared-memory mapping. Each baseline comes from creating a fresh object whose descriptor
 * holds a single allow entry for the current user. Only when both match does it read a command
 * timeout and a debug string from the mapping. The baseline helpers create, reopen, read and close
 * temporary named objects, and treat an existing object of that name as a security violation.
 */
using System;
using System.Runtime.InteropServices; 
using System.Diagnostics; 
using System.Text.RegularExpressions;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.Permissions;
using System.Security.AccessControl;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using System.Runtime.Versioning;

namespace IBM.Data.Prireria
{
    public sealed partial class IfxConnPool
    {
		/// <summary>
		/// Names of the kernel objects that carry debug settings into this process; only
		/// _szDebugFile is opened in this file, while the event arrives as a handle from the
		/// caller.
		/// </summary>
		private const string _szDebugEvent = "IfxDEBUGEVENT1" ; 
		private const string _szDebugPost = "IfxDEBUGEVENT2" ; 
		private const string _szDebugFile = "IfxDEBUGFILE1" ; 
		private const string _szDebugFPost = "IfxDEBUGFILE2" ; 

		/// <summary>
		/// Names for the throwaway event and mapping that are created only to learn which security
		/// descriptor the system records for the debugger descriptor.
		/// </summary>
		private const string _szDebugEventBaseline = "IfxNMPDEBUGEVENTBASELINE" ; 
		private const string _szDebugFileBaseline  = "IfxNMPDEBUGFILEBASELINE" ; 
        internal const int iLifetimeInfinite = -2;

        /// <summary>
        /// Splits a connection string into key=value pairs separated by semicolons or whitespace. A
        /// key may contain "==" for a literal equals sign. A value is a double-quoted string with
        /// "" as the inner quote, a brace-enclosed block, or an unquoted run that may hold inner
        /// spaces but stops at ';'.
        /// </summary>
        private const string regexConnectionString = "[\\s;]*(?<key>([^=\\s]|\\s+[^=\\s]|\\s+==|==)+)\\s*=(?!=)\\s*(?<value>((\"([^\"]|\"\")*\"(?=[\\s;]|$))|({([^{]|{})*})|(([^\\s;]|\\s+[^\\s;])*)))[\\s;]*";
        /// <summary>
        /// Case-insensitive with explicit capture: group a holds the "pwd=" key with its leading
        /// separator and b the value up to the next ';', so "Server=s; Pwd=abc;" gives a="; Pwd="
        /// and b="abc".
        /// </summary>
        private const string regexConnectionStringPwd = "(?in:(?<a>\\s*(^\\s*|;\\s*)pwd\\s*=)(?<b>[^;]*))";
        /// <summary>
        /// Unlike the pattern above, any characters other than ';' and '=' may come before "pwd" in
        /// the key, so a key such as "xpwd=" also matches.
        /// </summary>
        private const string regexConnectionStringPwd2 = "(?in:(?<a>(^|;)[^;=]*pwd\\s*=)(?<b>[^;]*))";
        private const string regexConnectionStringPassword = "(?in:(?<a>\\s*(^\\s*|;\\s*)password\\s*=)(?<b>[^;]*))";
        private const string regexConnectionStringPassword2 = "(?in:(?<a>(^|;)[^;=]*password\\s*=)(?<b>[^;]*))";
        /// <summary>
        /// Captures an encoding="utf-8" attribute of an XML declaration in group enc, with the text
        /// around it in before and after; the quote, single, double or none, must match on both
        /// sides through \k&lt;q&gt;.
        /// </summary>
        private const string regexXmlDeclStripEncodingAttrib = "(?<before><?xml\\s*.*)(?<enc>encoding\\s*=\\s*(?<q>['\"]{0,1})utf-8\\k<q>)(?<after>.*?>.*)";
        private const string regexXmlDeclStripAllEncodingAttrib = "<\\?xml\\s*.*(?<enc>encoding\\s*=\\s*(?<q>['\"]{0,1}).*\\k<q>)(?<after>.*?>.*)";
        private const int iTimerCheckTime = 1000;
        internal const string INVARIANT = "IBM.Data.Prireria";
        internal const int _IntKeyWordNotSet = -99999;

        private static Regex _parserConnectionString;
        private static Regex _parserConnectionStringPwd;
        private static Regex _parserConnectionStringPwd2;
        private static Regex _parserConnectionStringPassword;
        private static Regex _parserConnectionStringPassword2;
        private static Regex _parserXmlDeclStripEncodingAttrib;
        private static Regex _parserXmlDeclStripAllEncodingAttrib;
        private static string _ToolsOptions;
        internal static object _ToolsProviderFactoryObject;
        internal static Type _ToolsProviderFactoryType;
        internal static int _iQuoteBehavior;
        internal static bool _bForceCTC;
        internal static IfxNMPEventLogger _eventLog;
        private static int _iRefcount;
        private static int _iConnections;
        private static int _iPooledConnections;
        private static int _iPools;
        private static int _iPeakPooled;
        private static TimerCallback _mTimerDelegate;
        private static PerformanceCounter perfCounterPooledAndNonPooledConnections;
        private static PerformanceCounter perfCounterPooledConnections;
        private static PerformanceCounter perfCounterNumberOfPools;
        private static PerformanceCounter perfCounterMaxPooledConnections;
        private static PerformanceCounter perfCounterTotalFailedConnects;
        private static PerformanceCounter perfCounterTotalFailedCommands;
        private static DES _des;
        internal static ICryptoTransform _DesEncrypt;
        internal static ICryptoTransform _DesDecrypt;
        internal CNativeBuffer _buffer;

        /// <summary>
        /// Writes an information entry when a logger has been set; any exception from the write is
        /// swallowed so that logging never fails the caller.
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
        /// Same as the overload above but with a caller-chosen entry type; it does nothing when no
        /// logger is set.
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

        /// <summary>
        /// Wraps GetIfxConnPool in entry and exit trace records; tracing is skipped once the
        /// runtime has begun shutting down.
        /// </summary>
        public IfxConnPool()
        {
            // Checking HasShutdownStarted first means IfxTrace.IsTraceOn is never called during
            // shutdown, which matters mostly for the finalizer below.
            bool bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(446824530u);
            }
            GetIfxConnPool();
            if (bTraceOn)
            {
                IfxTrace.PDExit(446824530u, 0, traceData);
            }
        }

        /// <summary>
        /// Releases the pool through FreeIfxConnPool when the object is finalized; an
        /// ObjectDisposedException raised during release is ignored so that finalization still
        /// completes.
        /// </summary>
        ~IfxConnPool()
        {
            bool bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(446824531u);
            }
            try
            {
                FreeIfxConnPool();
            }
            catch (ObjectDisposedException)
            {
            }
            if (bTraceOn)
            {
                IfxTrace.PDExit(446824531u, 0, traceData);
            }
        }

        /// <summary>
        /// Returns the SDDL that the system reports for a new mapping created with
        /// creationSDSddlForm and then reopened with readAccess. Only owner, group and DACL are
        /// included. Callers compare this string with the descriptor of an existing object. On any
        /// failure other than a "Security violation" InvalidOperationException, the result is the
        /// empty string.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static unsafe string GetFileMappingBaselineSecurityDescriptorSDDL(	string fileMappingName, 
																					string creationSDSddlForm,
																					uint   readAccess)
        {
            bool bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(446825797u);
            }

            // Stays empty unless every native step below succeeds, since it is assigned only at
            // the end of the try block.
            string sddlFormBaseline = "";
			IntPtr oldSDPecurityDescriptor = IntPtr.Zero; 
			IntPtr oldSDStringSecurityDescriptor = IntPtr.Zero; 
			SafeNativeMethods.SECURITY_ATTRIBUTES securityDescriptorAttr; 
			securityDescriptorAttr = new SafeNativeMethods.SECURITY_ATTRIBUTES(); 
			securityDescriptorAttr.nLength = (uint)Marshal.SizeOf(typeof(SafeNativeMethods.SECURITY_ATTRIBUTES)); 
			securityDescriptorAttr.lpSecurityDescriptor = System.IntPtr.Zero;
			securityDescriptorAttr.bInheritHandle = 0;

			IntPtr hFileMap = System.IntPtr.Zero;
			IntPtr hFileMapTest = System.IntPtr.Zero;
			try
			{
                UInt64 securityDescriptorSize = 0;
				// Turns the SDDL text into a binary descriptor; the descriptor is allocated
				// natively and freed with LocalFree in the finally block.
				SafeNativeMethods.ConvertStringSecurityDescriptorToSecurityDescriptor(creationSDSddlForm, 
																						1, 
																						out securityDescriptorAttr.lpSecurityDescriptor,  
																						out securityDescriptorSize);
				// A handle of -1 backs the mapping with the paging file rather than a disk file; a
				// size of 0 high and 1 low makes it one byte, because only its security descriptor
				// is needed.
				hFileMap = SafeNativeMethods.CreateFileMapping((IntPtr)(-1), 
																						new IntPtr(&securityDescriptorAttr), 
																						SafeNativeMethods.PageProtection.ReadWrite, 
																						0, 
																						1, 
																						fileMappingName);
				int lastError = Marshal.GetLastWin32Error();
				// An existing mapping of this name would report its own descriptor rather than the
				// one passed in, so the baseline would be meaningless; this case is raised as a
				// security violation.
				if (lastError == 183)//ERROR_ALREADY_EXISTS
				{
					throw ADP.InitializationFailed(9,
													 "Security violation: shared memory object already exists",
													 "filemapping object: " + hFileMap.ToString());
				}
                // Reopening with readAccess yields the descriptor as seen through a handle with
                // the same rights a caller would use on the real object.
                hFileMapTest = SafeNativeMethods.OpenFileMapping (readAccess, false, fileMappingName);				

				IntPtr defDacl = IntPtr.Zero; 
				// The owner, group, DACL and SACL out-pointers all go into one discarded variable;
				// only the whole descriptor, freed later with LocalFree, is used.
				SafeNativeMethods.GetSecurityInfo(hFileMapTest, 
                                                    SafeNativeMethods.SE_OBJECT_TYPE.SE_KERNEL_OBJECT,       
                                                    SafeNativeMethods.SECURITY_INFORMATION.ALL_SECURITY_INFORMATION_BUT_SACL,   
                                                    out defDacl,
				                                    out defDacl, 
                                                    out defDacl,
				                                    out defDacl,
				                                    out oldSDPecurityDescriptor); 
				UInt64 outLength = 0;
			        SafeNativeMethods.ConvertSecurityDescriptorToStringSecurityDescriptor(oldSDPecurityDescriptor, 
																			        1, 
																			        SafeNativeMethods.SECURITY_INFORMATION.ALL_SECURITY_INFORMATION_BUT_SACL, 
																			        out oldSDStringSecurityDescriptor, 
																			        out outLength); 


				// Reads the native string as ANSI; the native buffer is released in the finally
				// block.
				sddlFormBaseline = Marshal.PtrToStringAnsi(oldSDStringSecurityDescriptor);

			}
            catch (System.Exception exc)
            {
                if (bTraceOn)
                {
                    IfxTrace.PDData1(446825797u, 101u, 6u, 0, "PROBE ONLY");
                }
                // Only an exception whose exact type is InvalidOperationException and whose
                // message contains "Security violation" is rethrown; every other exception is
                // swallowed and the method returns the empty baseline.
                if (exc.GetType() == typeof(InvalidOperationException))
                {
                    if (exc.Message.IndexOf("Security violation") >= 0)
                    {
                        throw; 
                    } 
                }                 
            }
            finally
            {
                // Every native allocation and handle is released here, including on the rethrow
                // path, so nothing leaks whichever step failed.
                if (oldSDStringSecurityDescriptor != IntPtr.Zero)
                {
                    SafeNativeMethods.LocalFree(oldSDStringSecurityDescriptor); 
                    oldSDStringSecurityDescriptor = IntPtr.Zero;
                }
				if (oldSDPecurityDescriptor != IntPtr.Zero)
				{
					SafeNativeMethods.LocalFree(oldSDPecurityDescriptor); 
					oldSDPecurityDescriptor = IntPtr.Zero;
				}
				if (securityDescriptorAttr.lpSecurityDescriptor != IntPtr.Zero)
				{
                    SafeNativeMethods.LocalFree(securityDescriptorAttr.lpSecurityDescriptor);
                    securityDescriptorAttr.lpSecurityDescriptor = IntPtr.Zero;
				}
				if (hFileMap != IntPtr.Zero)
				{
					SafeNativeMethods.CloseHandle(hFileMap);
					hFileMap = IntPtr.Zero;
				}
				if (hFileMapTest != IntPtr.Zero)
				{
					SafeNativeMethods.CloseHandle(hFileMapTest);
					hFileMap = IntPtr.Zero;
				}
            }

            if (bTraceOn)
            {
                IfxTrace.PDExit(446825797u, 0, traceData);
            }
			return sddlFormBaseline; 
        }


        /// <summary>
        /// Event counterpart of the mapping baseline. It creates a named auto-reset event with the
        /// given descriptor, reopens it with readAccess and returns its Access, Owner and Group
        /// SDDL. It returns the empty string when reopening fails or an exception other than a
        /// "Security violation" InvalidOperationException occurs.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static string GetEventBaselineSecurityDescriptorSDDL(	string eventName, 
																		string creationSecurityDescriptorSddlForm,
																		uint   readAccess)
        {
            bool bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(446825798u);
            }

            string sddlFormBaseline = "";
			IntPtr hEventBaseTest = System.IntPtr.Zero;				
			// Parses the SDDL text up front; a malformed string throws here, before the try block,
			// so it reaches the caller.
			EventWaitHandleSecurity securityDescriptor = new EventWaitHandleSecurity(); 
			securityDescriptor.SetSecurityDescriptorSddlForm(creationSecurityDescriptorSddlForm); 
			EventWaitHandle winEvt = null;
			try
			{
				bool bCreationSucceeded = false; 
				// The out flag reports whether the event was newly created; when it was not, the
				// object already existed with a descriptor this call did not set.
				winEvt = new EventWaitHandle(false, EventResetMode.AutoReset, eventName, out bCreationSucceeded, securityDescriptor); 
				if(bCreationSucceeded)
				{
					hEventBaseTest = SafeNativeMethods.OpenEvent ( readAccess, false, eventName); 
					if (hEventBaseTest != System.IntPtr.Zero)
					{
						EventWaitHandle winEvt2 = new EventWaitHandle(false, EventResetMode.ManualReset);
						// The wrapper is built with ownsHandle false, so it never closes
						// hEventBaseTest; the finally block closes that handle explicitly.
						winEvt2.SafeWaitHandle = new SafeWaitHandle(hEventBaseTest, false);
						sddlFormBaseline = winEvt2.GetAccessControl().GetSecurityDescriptorSddlForm(AccessControlSections.Access | AccessControlSections.Owner | AccessControlSections.Group);
					}
				}
				else
				{
					// An existing event of the baseline name would yield a descriptor this call
					// did not set, so the existing event is treated as a security violation rather
					// than a baseline.
					throw ADP.InitializationFailed(9, 
													 "Security violation: event already exists",
													 "event: descriptor check"); 
				}
				if (bTraceOn)
				{
					IfxTrace.PDData1(446825798u, 350u, 6u, 0, "PROBE ONLY");
				}
			}
            catch (System.Exception exc)
            {
                if (bTraceOn)
                {
                    IfxTrace.PDData1(446825798u, 351u, 6u, 0, "PROBE ONLY");
                }
				// Same rethrow rule as the mapping helper: all other exceptions leave the baseline
				// empty.
				if (exc.GetType() == typeof(InvalidOperationException))
				{
					if (exc.Message.IndexOf("Security violation") >= 0)
					{
						throw; 
					} 
				} 
            }
            finally
            {
				if (hEventBaseTest != IntPtr.Zero)
				{
					SafeNativeMethods.CloseHandle(hEventBaseTest);
					hEventBaseTest = IntPtr.Zero;
				}
				// Closing both handles removes the named event once no other handle holds it, so a
				// later call can create it afresh.
				if (winEvt != null)
				{
					winEvt.Close(); 
					winEvt = null; 
				}
            }

            if (bTraceOn)
            {
                IfxTrace.PDExit(446825798u, 0, traceData);
            }
			return sddlFormBaseline; 
        }


        /// <summary>
        /// Builds, once per process, an SDDL form whose owner and group are the current user's SID
        /// and whose protected DACL holds one allow ACE for that SID with GA and RC rights and the
        /// NP flag, for example "O:&lt;sid&gt;G:&lt;sid&gt;D:P(A;NP;GARC;;;&lt;sid&gt;)".
        /// </summary>
        [System.Security.SecuritySafeCritical]
		private static void InitializeSecurityDescriptorSDDLForm()
		{
			// Skipped whenever the form is already set; later calls reuse the first value.
			if (_DebuggerSecurityDescriptorSddlForm == null)
			{
				SecurityPermission secPermUnmanagedCode = new SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.ControlPrincipal);
                secPermUnmanagedCode.Assert();   
                string userSid = WindowsIdentity.GetCurrent().User.ToString(); 
				// "D:P" marks the DACL protected, so no inherited entries are added to the single
				// ACE.
				_DebuggerSecurityDescriptorSddlForm = "O:" + userSid + "G:" + userSid + "D:P(A;NP;GARC;;;" + userSid + ")"; 
                System.Security.CodeAccessPermission.RevertAssert();
			}
		}

		/// <summary>
		/// Enables remote debugging from settings a debugger passes in through a named event and a
		/// named mapping. Both objects' descriptors must equal baselines built from the
		/// current-user descriptor, otherwise a "Security violation" is thrown. The mapping
		/// supplies a command timeout and a debug string; the string is passed to SetDebugInfo when
		/// its optional ",P" process id is absent, is 0, or equals the current process id.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		internal static void GetAndSetRemoteDebugString(IntPtr hEvent)
		{
            bool bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(446825799u);
            }
			// With no event handle there is nothing to verify or read, so the method only records
			// a trace exit with -1 and leaves debugging off.
			if(hEvent == System.IntPtr.Zero)
			{
				// if hEvent == Zero  then we cant read a win event to get the debug string => No debugging 
                if (bTraceOn)
                {
                    IfxTrace.PDExit(446825799u, -1, traceData);
                } 
			}  
			else
			{

				// Must run before the baseline calls below, which pass
				// _DebuggerSecurityDescriptorSddlForm as the creation descriptor.
				InitializeSecurityDescriptorSDDLForm();
				EventWaitHandle winEvt = new EventWaitHandle(false, EventResetMode.ManualReset); 
				// The handle belongs to the caller; ownsHandle false keeps this wrapper from
				// closing it.
				winEvt.SafeWaitHandle = new SafeWaitHandle(hEvent, false);              
				string sddlForm = winEvt.GetAccessControl().GetSecurityDescriptorSddlForm(AccessControlSections.Access | AccessControlSections.Owner | AccessControlSections.Group);

				// Get the baseline security descriptor 
				string sddlFormBaseline = GetEventBaselineSecurityDescriptorSDDL(IBM.Data.Prireria.IfxConnPool._szDebugEventBaseline, 
																				 _DebuggerSecurityDescriptorSddlForm, 
																				 131074u);

				// compare it to the original 
				if (sddlForm != sddlFormBaseline  &&   sddlForm != null && sddlForm.Length > 0)
				{
					// Raised only when the event has a non-empty descriptor that differs from the
					// baseline; a null or empty descriptor passes. An empty baseline from a
					// swallowed failure therefore rejects any non-empty descriptor.
					throw ADP.InitializationFailed(9, 
													 "Security violation: invalid security descriptor",
													 sddlForm); 
				}                                


                string shareName = null;
                IntPtr hFileMap = System.IntPtr.Zero;
				IntPtr viewOfFile = IntPtr.Zero; 

                if (bTraceOn)
                { 
                    IfxTrace.PDData1(446825799u, 55u, 6u, 0, "PROBE ONLY");
                }
				IntPtr oldSDPecurityDescriptor = IntPtr.Zero; 
				IntPtr oldSDStringSecurityDescriptor = IntPtr.Zero; 
				try
				{
					// A zero handle means no debug mapping exists; that path records a trace probe
					// and leaves debugging off without raising an error.
					hFileMap = SafeNativeMethods.OpenFileMapping (983045u, false, _szDebugFile);
					if(hFileMap != System.IntPtr.Zero)
					{
						IntPtr pDefDacl = IntPtr.Zero; 
                        SafeNativeMethods.GetSecurityInfo(hFileMap, 
                                                          SafeNativeMethods.SE_OBJECT_TYPE.SE_KERNEL_OBJECT,       
                                                          SafeNativeMethods.SECURITY_INFORMATION.ALL_SECURITY_INFORMATION_BUT_SACL,   
                                                          out pDefDacl,
				                                          out pDefDacl, 
                                                          out pDefDacl,
				                                          out pDefDacl,
				                                          out oldSDPecurityDescriptor); 
				        UInt64 outLength = 0;
                        SafeNativeMethods.ConvertSecurityDescriptorToStringSecurityDescriptor(oldSDPecurityDescriptor, 
																		                1, 
																		                SafeNativeMethods.SECURITY_INFORMATION.ALL_SECURITY_INFORMATION_BUT_SACL, 
																		                out oldSDStringSecurityDescriptor, 
																		                out outLength); 


                        string mmFileMappingSDDLForm = Marshal.PtrToStringAnsi(oldSDStringSecurityDescriptor);
						string fileMapSecurityDescriptorSDDLFormBaseline = "";
						// Built with the same current-user descriptor as the event baseline, so
						// both objects are held to the same rule.
						fileMapSecurityDescriptorSDDLFormBaseline = GetFileMappingBaselineSecurityDescriptorSDDL(	IfxConnPool._szDebugFileBaseline, 
																													_DebuggerSecurityDescriptorSddlForm, 
																													983045u);

						// Same acceptance rule as the event check: equal to the baseline, null, or
						// empty.
						if (mmFileMappingSDDLForm != fileMapSecurityDescriptorSDDLFormBaseline && mmFileMappingSDDLForm != null && mmFileMappingSDDLForm.Length > 0)
						{
							throw ADP.InitializationFailed(9, 
															 "Security violation: invalid security descriptor",
															 mmFileMappingSDDLForm); 
						}

						// A size of 0 maps the whole object from offset 0.
						viewOfFile = SafeNativeMethods.MapViewOfFile (hFileMap, 
																			 983045u, 
																			 0, 
																			 0, 
																			 0);
						if (viewOfFile != System.IntPtr.Zero)
						{
							// initialize our timeout 
							Int32 commandTimeoutInSec = Marshal.ReadInt32(viewOfFile);  
							// Layout of the view: an Int32 timeout in seconds at offset 0, an
							// Int32 string length at offset 4, and the string at offset 8. A
							// timeout of 0 or less keeps the current default.
							if(commandTimeoutInSec > 0)
							{
								ADP.DefaultCommandTimeout = commandTimeoutInSec; 
							}

							// Read the str len from shred memory 
							IntPtr pConnStringLength = new IntPtr(viewOfFile.ToInt64() + 4);   
							Int32 iLen = Marshal.ReadInt32(pConnStringLength); 

							// The length is checked before any characters are read, so a value
							// above 1024 never drives the string read below.
							if (iLen > 1024) 
							{
								throw ADP.InitializationFailed(9,
																"Security violation: connection string lengh: " + iLen.ToString(),
																"max length: " + 1024.ToString()) ;

							}    
							IntPtr pConnString = new IntPtr(viewOfFile.ToInt64() + 8);   
							// iLen counts characters, not bytes, as PtrToStringAuto takes a
							// character count.
							shareName = Marshal.PtrToStringAuto(pConnString, iLen);
							// For "abc,P1234,x", start points just past ",P", end is the next
							// comma, and procIdStr is "1234". The string is applied only in
							// process 1234, or in every process when the id is 0. A non-numeric id
							// makes Int32.Parse throw, which leaves this method after the cleanup
							// below.
							if (shareName.IndexOf(",P") != -1)
							{
								// When ",P" is the last part of the string, end falls back to the
								// full length; an empty id fails the end > start test and
								// SetDebugInfo is not called.
								int start = shareName.IndexOf(",P") + 2; 
								int end = shareName.IndexOf(",", start);
								if(end == -1)
								{
									end = shareName.Length;
								}
								if(end > start)
								{
									string procIdStr = shareName.Substring(start, end - start); 
									int procId = Int32.Parse(procIdStr); 
									if(procId == 0 || System.Diagnostics.Process.GetCurrentProcess().Id == procId)
									{
										SetDebugInfo(shareName); 
									}
								}
							}
							else
							{
								SetDebugInfo(shareName); 
							}
							// Both flags are set whenever the view was mapped, even when the
							// process id did not match and SetDebugInfo was skipped.
							_DebuggerSupportSendEvent = true;  
							_bDebugEnabled = true;                    
						}
                        else
                        {
                            if (bTraceOn)
                            { 
                                IfxTrace.PDData1(446825799u, 171u, 6u, 0, "PROBE ONLY");
                            }
                        }

					}
					else
					{
						if (bTraceOn)
						{
							IfxTrace.PDData1(446825799u, 172u, 6u, 0, "PROBE ONLY");
						}
					}
				}
                finally
                {

					// The view and handle are released whether the reads succeed or a security
					// check throws; the descriptor buffers from GetSecurityInfo are freed too.
					if (viewOfFile != IntPtr.Zero)
					{
						SafeNativeMethods.UnmapViewOfFile(viewOfFile); 
					}
					if (hFileMap != IntPtr.Zero)
					{
						SafeNativeMethods.CloseHandle(hFileMap);
					}
					if (oldSDStringSecurityDescriptor != IntPtr.Zero)
					{
						SafeNativeMethods.LocalFree(oldSDStringSecurityDescriptor); 
						oldSDStringSecurityDescriptor = IntPtr.Zero;
					}
					if (oldSDPecurityDescriptor != IntPtr.Zero)
					{
						SafeNativeMethods.LocalFree(oldSDPecurityDescriptor); 
						oldSDPecurityDescriptor = IntPtr.Zero;
					}					
                }            

                if (bTraceOn)
                {
                    IfxTrace.PDExit(446825799u, 0, traceData);
                }                
            }
		}

    } 
}
