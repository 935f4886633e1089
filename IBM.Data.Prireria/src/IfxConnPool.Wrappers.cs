/*
 * Manages the native side of pooled connections. IfxConnWrapper opens a database connection handle
 * through SQLConnectADONET, copies the settings the driver reports back into the pool and
 * connection, and later disconnects and frees that handle. IfxConnPoolWrapper holds one pool: a
 * Mutex used as its lock, counters, the server type, and a doubly linked list of IfxConnWrapper
 * nodes whose free entries sit at the front. ThreadedPoolProcessor either refills a pool up to its
 * minimum size by opening and closing new connections, or flushes it by closing every wrapper in
 * the list. Connect and disconnect both read and update static IfxConnPool state: _hEnv, the
 * connection counters and the performance counters.
 */
using System;
using System.Data.Common;
using System.Text;
using System.Transactions;
using System.Threading;
using System.Data;
using IsolationLevel = System.Data.IsolationLevel;
using System.Data.ProviderBase;
using System.EnterpriseServices;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using IBM.Data.Prireria;
using System.Resources;

namespace IBM.Data.Prireria
{
	public sealed partial class IfxConnPool  
	{
		/// <summary>
		/// Bit flags that can be combined; ALLDEFINED is the OR of the four defined bits,
		/// 0x1|0x2|0x4|0x8 = 0x0F.
		/// </summary>
		public enum IFX_PROV_FUNC // pprovder.h
		{
			NONE = 0,
			ENUMERATION = 0x0001, //ProviderEnumeration(I) - DBPROP_DBMSNAME == "Prireria"
			DISCOVERY = 0x0002, //SchemaDiscovery(I) - gets schema rowsets 
			CREATEDB = 0x0004,//DBSchemaCommands(I) - supports create/drop DB commands
			DIRECTCONNECT = 0x0008,//DBInitialize(I) - Makes a direct connection not requiring iaccess to be installed on
			//the client.  This is done with passthru drivers (both client and server side required)
			ALLDEFINED = 0x0F,
			BADINIT = 0x40000000, // Unused flags
		}

		internal enum OnOffTypes 
		{
			OFF = 0,
			ON  = 1,
		}
	
		internal enum Ifx_DRIVER_TYPE
		{
			SQL_CLI_DRIVER_TYPE_UNDEFINED = 0,
			SQL_CLI_DRIVER_RUNTIME_CLIENT = 1,
			SQL_CLI_DRIVER_CLI_DRIVER     = 2
		}

		/// <summary> 
		/// Struct passed to the driver when it is initialized from ADONET
		/// </summary>
		[SecuritySafeCritical]
		internal struct IfxSQLInitializeADONETParams
		{
			/// <summary>
			/// This struct is handed to native code, so its memory layout comes from field order
			/// and field width; reordering, inserting or retyping a field changes what the native
			/// side reads at each offset.
			/// </summary>
			internal int			iSize;	
			internal int			iSizeSqlocvcbx;
			internal int			iSizeCSM_LOBPOSN;
			internal int			iSizeCLI_FetchInfo;	
			internal int			iSizeIfxFetchScrollParameters;	
			internal int			iSizeIfxGetWorkingDataSetParameters;
			internal int			iSizeDDHeader;
			internal int			iSizeDDValue;
			internal int			iSizeDDExtHeader;
			internal int			iSizedb2_cs_cdpg;
			internal int			iSizedb2_mvs_cdpg;
			internal int			iSizedb_cdpg;
			internal int			iSizeCLI_GETDATAINFO;
			internal int			iSizeCLI_LOCATOR_ELEMENT;
			internal int			iSizeCLIENT_LOCATOR_INFO;
			internal int			iSizeIfxParamInfo;
			internal int			iSizeIfxDeleteWcoParameters;
			internal int			iSizeIfxExecResultSetParameters;
			internal int			iSizeIfxBulkCopyFirstRowParameters;
			internal int			iSizeIfxBulkCopyOneRowParameters;
			internal int			iSizeIfxExecDirectParameters;
			internal int			iSizeIfxNmpSetiInfo;
			internal int			iSizeIfxSQLConnectADONETParams;
			internal int			iSizeIfxSQLGetConnAttribsADONETParams; 
			internal int			iSizedb2UCDataInfoList;
			internal int			iEnableIfxEnv;
			internal int			iMajorVersion; 
			internal int			iMinorVersion;
			internal int			iFixPackNum;
			internal int			iBuildDate;
			internal int			isCscInitialized;
		}

		/// <summary> 
		/// This is the inner workings of a pooled connection, must call this b4 building IfxConnection object
		/// </summary>
		internal sealed partial class IfxConnWrapper
		{
			/// <summary> 
			/// Open a connection, actually calls SQLConnect
			/// </summary>
			[SecuritySafeCritical]
			internal unsafe void Open(string szConnectionString, IsolationLevel isolevel, IfxConnection connection, 
				ref int connectionTimeout, ref int iServerCP)
			{
				//leave this initial declaration
				Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
				// Tracing is checked once and skipped during runtime shutdown; bitmask gathers one
				// bit per branch taken, and PDExit reports the whole set at the end.
				bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong bitmask = 0;
				if(bTraceOn) IfxTrace.PDEntry(446824575u);
				// Records whether tracing was already on before connecting, so the driver's
				// iIfxTrace request only switches tracing on when it was off.
				bool bInternalTrace = IfxTrace.IsTraceOn();

				// conParams is both input and output: it is filled with request options here, and
				// after the call it carries back the handle-related results, server code page,
				// isolation level, timeout, feature bits and the string pointers read by
				// MarshalConnectionParams.
				IfxSQLConnectADONETParams conParams = new IfxSQLConnectADONETParams(true /*setDefaults*/);
				CNativeBuffer bufPtr = null;
				// The correlator length is always passed, but a 256-byte native buffer is made
				// only when the correlator has at most 255 bytes; for example, a 300-byte
				// correlator sets iARMCorrelatorLength to 300 and leaves pARMCorrelator at its
				// default. The buffer is disposed after the connect attempt.
				if (null != connection._ARMCorrelator)
				{
			 	    conParams.iARMCorrelatorLength = connection._ARMCorrelator.Length;
			 	    if (connection._ARMCorrelator.Length <= 255) 
				    { 
					    bufPtr = new CNativeBuffer(256); 
					    bufPtr.MarshalToNative(connection._ARMCorrelator, Ifx32.SQL_C.BINARY, 0);
					    conParams.pARMCorrelator = bufPtr.Ptr; 
				    }		
                                }
				if(!this._bXA)
					conParams.iInXA = 0;
				else
					conParams.iInXA = 1;
				
				// iTrusted is only raised to 1 here; otherwise it keeps the value set by the
				// setDefaults constructor.
				if(connection._connSettings._bTrusted) 
					conParams.iTrusted = 1;

				//Throw in Isolation Level
				if(connection._bIsoLevelInDSDriver)
				{
					// The isolation level goes to the driver as a CLI value only when the
					// connection asks for it to be applied at connect time.
					conParams.iIsolationLevel = (int)IfxConnPool.ConvertIsolevelNET2CLI
                        (connection._settingsInternal._iIsoLevel);
				}

				// A negative value means the keyword was not given (the pool constructor uses -1),
				// so the default in conParams stays in place.
				if (connection._connSettings._kwDB2Explain >= 0)
					conParams.iDB2Explain = connection._connSettings._kwDB2Explain;

				if (!connection._bRetryParameterBindingOnError)
					conParams.iRetryParameterBindingOnError = 0;

				// This 12-byte buffer is handed to the driver as pszPRDID, and GetPrdID reads it
				// after a successful connect. It must stay pinned across the native call.
				byte[] secTokSessionTimeZone = new byte[12]; // 12 bytes
				System.Text.ASCIIEncoding bytifyer = new ASCIIEncoding();
				// Only a value of exactly six characters is passed on; for example, "+05:00" is
				// sent, while "+5:00" turns into an empty byte array. When fixed pins an empty
				// array, the pointer it yields is null.
				byte[] bytesSessionTZ = bytifyer.GetBytes(connection._connSettings._kwSessionTimeZone.Length == 6
					? connection._connSettings._kwSessionTimeZone : "");
					
				// The pointers to both byte arrays are valid only inside this fixed block, so
				// every SQLConnectADONET call is made inside it.
				fixed (byte* secTokSessionTimeZoneP = secTokSessionTimeZone)
				fixed (byte* bytesSessionTZP = bytesSessionTZ)
				{
					conParams.pszSessionTimeZone = (char*)bytesSessionTZP;		
					conParams.pszPRDID = secTokSessionTimeZoneP;
					// There are three connect paths: with a connection string and no client info,
					// with a connection string plus client info, and a null connect that passes no
					// connection string at all.
					if(!connection._bNullConnect)
					{
						if(bTraceOn) bitmask |= 0x1;
						
						conParams.bConnStrPwdEncrypt = (byte) (connection._connSettings._bConnStrPwdEncrypt ? 1 : 0);
						// setiInfo is a local copy of the connection's struct (its address is
						// taken below). The lengths and pointers written into it do not change
						// connection._SetiInfoStruct.
						IfxNmpSetiInfo setiInfo = connection._SetiInfoStruct;
						fixed (char* szConnectionStringP = szConnectionString)
						{
							conParams.pszConnStrIn = szConnectionStringP;
							// A zero bitMask means no client-info property has been set, so no
							// extra struct is passed.
							if(0 == setiInfo.bitMask)
							{
								if(bTraceOn) bitmask |= 0x2;

								//No call to SetClientInfo has been done so use "standard" function.
								try 
								{
									// The call returns the new connection handle in _hDbc and, in
									// _ppXADone, a pointer to the native flag byte that
									// CheckXACallbackFlag later reads.
									retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLConnectADONET(IfxConnPool._hEnv, 
										out this._hDbc, null, /* no extra*/ out this._ppXADone, ref conParams);
								} 
								catch(Exception e) 
								{
									// retcode stays SUCCESS when the call throws, so _bError is
									// what tells later code that the connect failed.
									connection._bError = true;
									if(e is ThreadAbortException)
									{
										connection._bThreadAborted = true;
									}
									HandleUnknownErrors("SQLConnect", e, true);
								}
							}
							else 
							{
								if (bTraceOn) IfxTrace.PDData1(446824575u, 10, 13, 0/*var len*/, setiInfo.bitMask);

								if (setiInfo.bitMask == 0)
								{
									ADP.TraceException(new Exception("Have SetiInfo but bitmask is zero"));
								}							

								// There has been a call to SetClientInfo however, there may be missing information
								// if the same property has been set multiple times before calling open.  If a property has
								// not been previously set then the c++ will not add an message part so this cannnot be checked
								// for at this layer
								String ClientUser = (connection._ClientUser == null) ? " " : connection._ClientUser; 
								// A null property becomes a single space so that every pointer
								// passed is non-null.
								String WkstnName = (connection._ClientWorkStation == null) ? " " : connection._ClientWorkStation;
								String AccStr = (connection._ClientAccountingInformation == null) ? " " : connection._ClientAccountingInformation;
								String ApplName = (connection._ClientApplicationInformation == null) ? " " : connection._ClientApplicationInformation;
								String PrgName = (connection._ClientProgramName == null) ? " " : connection._ClientProgramName;
								String PrgId = (connection._ClientProgramID == null) ? " " : connection._ClientProgramID;
								String ClientCorrelationToken = (connection._ClientCorrelationToken == null) ? " " : connection._ClientCorrelationToken;

								// Lengths are in bytes of UTF-16 text, which is two bytes per
								// char; for example, a ClientUser of "APP1" gives ClientUserLen =
								// 8.
								setiInfo.ClientUserLen = ClientUser.Length * 2; 
								setiInfo.WkstnNameLen = WkstnName.Length * 2; 
								setiInfo.AccStrLen = AccStr.Length * 2; 
								setiInfo.ApplNameLen = ApplName.Length * 2; 
								setiInfo.PrgNameLen = PrgName.Length * 2;
								setiInfo.PrgIdLen = PrgId.Length * 2;
								setiInfo.ClientCorrelationTokenLen = ClientCorrelationToken.Length * 2;
								// The pointer refers to the same local struct, so the string
								// pointers assigned afterwards inside the fixed block are seen
								// through it during the call.
								IfxNmpSetiInfo* setiInfoP = &setiInfo;
								
								
								try
								{
									// if the bit is set in the bitmask and it did have a value when the property was set to NULL, 
									// we don't want to send null anymore so a blank is sent instead.
									fixed (char *cUserPtr = ClientUser,
									       cWorkStationPtr = WkstnName,
									       aStrPtr = AccStr,
									       aNamePtr = ApplName,
									       pNamePtr = PrgName,
									       pIdPtr   = PrgId,
									       cctPtr   = ClientCorrelationToken
									       
									       ) 
									{
										// The string pointers are pinned only until this fixed
										// block ends, so the native call that uses them has to be
										// made inside it.
										setiInfo.ClientUser 		= new IntPtr((void*)cUserPtr);
										setiInfo.WkstnName			= new IntPtr((void*)cWorkStationPtr);
										setiInfo.AccStr				= new IntPtr((void*)aStrPtr);
										setiInfo.ApplName			= new IntPtr((void*)aNamePtr);
										setiInfo.PrgName			= new IntPtr((void*)pNamePtr);
										setiInfo.PrgId				= new IntPtr((void*)pIdPtr);
										setiInfo.ClientCorrelationToken	= new IntPtr((void*)cctPtr);

										retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLConnectADONET(IfxConnPool._hEnv, out 
											this._hDbc, setiInfoP,	out this._ppXADone, ref conParams);
									}
								}
								catch(Exception ex)
								{
									connection._bError = true;
									if(ex is ThreadAbortException)
									{
										connection._bThreadAborted = true;
									}
									
									HandleUnknownErrors("SQLConnect (Client Info)", ex, true);
								}

							}
						}
					}
					else 
					{
						try 
						{
							// Null connect: conParams.pszConnStrIn is never set on this path, so
							// the driver receives no connection string.
							retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLConnectADONET(IfxConnPool._hEnv, out this._hDbc,
								null, /* no extra*/ out this._ppXADone, ref conParams);
						}
						catch(Exception e) 
						{
							connection._bError = true;
							if(e is ThreadAbortException)
							{
								connection._bThreadAborted = true;
							}
							
							HandleUnknownErrors("SQLConnect (Null Connect)", e, true);
						}
					}
				}
				// This runs whatever the outcome, filling in any setting the user left unset from
				// the values the driver returned.
				MarshalConnectionParams(ref conParams, connection);

				// SetEServerType depends on _szServerType, which MarshalConnectionParams has just
				// filled from DBMS_NAME when it was null, so the two calls must stay in this
				// order.
				if(Ifx32.RETCODE.SUCCESS == retcode && (!connection._bError))
				{
					_pPool.SetEServerType();
					// This reads the product ID that the driver wrote into the 12-byte buffer.
					_szServerVersion = GetPrdID(ref secTokSessionTimeZone, connection._test_override_prdid);
					_ServerSupportBitMask1 = conParams.iServerSupportBitMask1;
					if (bTraceOn) IfxTrace.PDData1(446824575u, 20, 3, 0/*var len*/, _ServerSupportBitMask1);
					// The migration check runs only when the server's feature bits include
					// MIGRATION.
					if (IfxConnection.ServerSupports(_ServerSupportBitMask1, IfxServerFeatures.MIGRATION))
					{
						CheckServerModeMigration(this._szServerVersion); 
					}
					// The connection's handle wrapper is linked to this wrapper only after a
					// successful connect.
					connection._dbcWrapper._pConn = this;					
				}
				if (null != bufPtr)
					bufPtr.Dispose();
				// The server code page is passed back to the caller even when the connect failed.
				iServerCP = conParams.iServerCP;
				if (!bInternalTrace && conParams.iIfxTrace != 0) IfxTrace.SetIfxTraceOn();
				if (bTraceOn) IfxTrace.PDData2(446824575u, (uint)((IntPtr)this._hDbc).ToInt32(), 1, 0/*var len*/, this._hDbc, 13, 0/*var len*/, conParams.iIsolationLevel);
				// If no handle was returned, errors are taken from the environment handle.
				// Otherwise HandleErrorNoThrow builds the exception without throwing it. A hard
				// failure first closes the connection and frees the handle; SUCCESS_WITH_INFO
				// skips that step. If an exception was built, the handle field is cleared and the
				// exception is thrown; if none was built, the isolation setup in the success
				// branch is skipped.
				if (Ifx32.RETCODE.SUCCESS != retcode)
				{
					if(System.IntPtr.Zero == this._hDbc)
					{
						if (bTraceOn) IfxTrace.PDData1(446824575u, 110, 13, 0/*var len*/, (int)retcode);
						connection.HandleError(IfxConnPool._hEnv, Ifx32.SQL_HANDLE.ENV, retcode);
					}
					else 
					{
						if (bTraceOn) IfxTrace.PDData1(446824575u, 120, 13, 0/*var len*/, (int)retcode);
						Exception e = connection.HandleErrorNoThrow(this._hDbc, Ifx32.SQL_HANDLE.DBC, retcode);

						if(retcode != Ifx32.RETCODE.SUCCESS_WITH_INFO) 
						{
							connection.DisposeClose(); //- closes hDbc
							UnsafeNativeMethods.Ifx32.SQLFreeHandle((short)Ifx32.SQL_HANDLE.DBC, this._hDbc);
						}
						if ( e!=null )
						{
							if (bTraceOn) bitmask |= 0x8;
							if(retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
							{
								if (bTraceOn) bitmask |= 0x10;

							}
							this._hDbc = System.IntPtr.Zero;
							throw e;
						}
					} 
					
				}
				else
				{
					// Success path: this works out the isolation level the server actually applied
					// and records it as the default for both the pool and the connection.
					if (bTraceOn) bitmask |= 0x200;
					if (bTraceOn) IfxTrace.PDData1(446824575u, 115, 1, 0/*var len*/, this._hDbc);
					if (this._hDbc == System.IntPtr.Zero)
					{
						ADP.TraceException(new Exception("SQLConnectADONET returned SUCCESS but yet the hdbc is NULL"));

					}
					if (bTraceOn) IfxTrace.PDData1(446824575u, 116, 13, 0/*var len*/, (int)conParams.iIsolationLevel);
					// A level of zero or below is only traced; the code still goes on to convert
					// it.
					if (conParams.iIsolationLevel <= 0)
					{
						ADP.TraceException(new Exception("conParams.iIsolationLevel must be > 0, it is " + (int)conParams.iIsolationLevel));
					}
					IsolationLevel isClientLevel = IfxConnPool.ConvertIsolevelCLI2NET(
						conParams.iIsolationLevel);
					// When an IDS server reports RepeatableRead but the caller did not request it,
					// the level is lowered to ReadCommitted, and the resulting current level
					// becomes the pool default.
					if (_pPool.eServerType == IfxServerTypes.Ifx_IDS
						&& isClientLevel == IsolationLevel.RepeatableRead
						&& isolevel != IsolationLevel.RepeatableRead)
					{
						if (bTraceOn) bitmask |= 0x800;
						connection.SetIsolationLevel(IsolationLevel.ReadCommitted, this._hDbc);
						_pPool._default_isolevel = connection._current_isolevel; //set for the pool
						connection._default_isolevel = connection._current_isolevel; //set for the conn
					}
					else
					{
						_pPool._default_isolevel = isClientLevel;
					}

					// The connection's default and current levels are both taken from the pool
					// default, whichever branch set it.
					connection._default_isolevel = _pPool._default_isolevel;
					connection._current_isolevel = connection._default_isolevel;
					
				    // if non-default isolation level is set BEFORE opening the connection 
					// set the isolation level at this point		
					if (isolevel != IsolationLevel.Unspecified)
					{
						if (bTraceOn) bitmask |= 0x400;
					
						connection.SetIsolationLevel(isolevel, this._hDbc);
					}
					// The connect timeout is copied back only on the success path.
					connectionTimeout = conParams.iConnectTimeout;
				}
				// The shared connection count is changed with Interlocked; Close decrements it
				// again when it is not disposing.
				if (IfxConnPool._bPerfCounters) 
				{
					if (bTraceOn) bitmask |= 0x80000;
					Interlocked.Increment(ref IfxConnPool._iConnections);
					IfxConnPool.perfCounterPooledAndNonPooledConnections.RawValue = (long)IfxConnPool._iConnections;
				}
				if (bTraceOn) IfxTrace.PDExit(446824575u, 0, bitmask);
			}//open

			
			/// <summary> 
			/// Disconnect and free the connection handle
			/// </summary>
			[SecuritySafeCritical]
			internal void Close(bool bDisposing)
			{
				Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
				bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong bitmask = 0;
			
				if(bTraceOn) IfxTrace.PDEntry(446824574u);
				
				Exception exception = null;
				try 
				{
					// An ObjectDisposedException is ignored. Other exceptions are reported unless
					// the runtime is shutting down.
					retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLDisconnect(this._hDbc);
				} 
				catch(ObjectDisposedException)
				{
				}
				catch(Exception e)
				{	
					if (!Environment.HasShutdownStarted)
					{
						IfxConnPool.HandleUnknownErrors("SQLDisconnect (hDbc=" + ((IntPtr)this._hDbc).ToInt32() + ")", e, true);
					}
				}
				// A failed disconnect only builds an exception here. Freeing the handle is still
				// attempted, and an error from the free replaces this exception.
				if(retcode != Ifx32.RETCODE.SUCCESS)
				{
					if (!Environment.HasShutdownStarted)
					{
						exception = IfxConnection.HandleErrorStatic(this._hDbc, Ifx32.SQL_HANDLE.DBC, retcode, /*transaction*/ null);
					}
				} // on non-success

				try 
				{
					retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFreeHandle((short)Ifx32.SQL_HANDLE.DBC, this._hDbc);
					if(retcode != Ifx32.RETCODE.SUCCESS)
					{
						if (!Environment.HasShutdownStarted)
						{
							exception = IfxConnection.HandleErrorStatic(this._hDbc, Ifx32.SQL_HANDLE.DBC, retcode,
								/*transaction*/ null);
						}
					}
				}
				catch(ObjectDisposedException)
				{
				}
				catch(Exception e)
				{	
					if (!Environment.HasShutdownStarted)
					{
						IfxConnPool.HandleUnknownErrors("SQLFreeHandle (hDbc=" + ((IntPtr)this._hDbc).ToInt32() + ")",e, true);
					}
				}
				// The connection count is decremented only on a non-disposing close, the same kind
				// of close FlushThisPool performs.
				if(!bDisposing)
				{
					if (IfxConnPool._bPerfCounters)
					{
						Interlocked.Decrement(ref IfxConnPool._iConnections);
						IfxConnPool.perfCounterPooledAndNonPooledConnections.RawValue = (long)IfxConnPool._iConnections;
					}
				}
				// The handle and server fields are reset before any throw, so the wrapper is left
				// closed even when an error is reported.
				this._hDbc = System.IntPtr.Zero;
				_ServerSupportBitMask1 = 0;
				_szServerVersion = string.Empty;		
				// Errors are thrown only on a non-disposing close; during disposal they are
				// dropped.
				if(!bDisposing)
				{
					if (exception != null)
						throw exception;
				}
				if(bTraceOn) IfxTrace.PDExit(446824574u, 0, bitmask);
			}//close
					
			/// <summary>
			/// Reads the native byte that _ppXADone points to. A nonzero value means the enlisted
			/// transaction has finished, so the stored XID is cleared and the byte is reset to 0,
			/// which means a later check will not clear the XID again. FindConnWrapperWithSameXID
			/// calls this on each free wrapper before comparing XIDs, so a finished transaction no
			/// longer matches.
			/// </summary>
			[SecuritySafeCritical]
			internal void CheckXACallbackFlag()
			{
				bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong bitmask = 0;
				
				if(bTraceOn) IfxTrace.PDEntry(446824902u);
			
				try 
				{
					// the DONE flag will be set to a byte (0=false, 1=true) to indicate whether a Enlisted transaction
					// has been finished.  If (1) we free the XID because it doesn't matter anymore
					if (IntPtr.Zero != this._ppXADone)
					{
                        unsafe
                        {
                            // The same single byte is read through byte* and reset through sbyte*;
                            // zero is the same value either way.
                            byte isDone = *((byte*)(System.IntPtr)this._ppXADone);
                            if (bTraceOn) IfxTrace.PDData2(446824902u, 10, 
                                1, 0/*var len*/, this._hDbc, 4, 0/*var len*/, isDone);
                            if (0 != isDone)
                            {
                                this._xID = System.Guid.Empty; // free the xid stored in the connection.
                                *((sbyte*)(void*)(System.IntPtr)this._ppXADone) = 0;
                            }
                        }
					}
				}
				finally 
				{
					if (bTraceOn) IfxTrace.PDExit(446824902u, 0, bitmask);
				}
			}

			/// <summary>
			/// MarshalConnectionParams() --> marshal info returned on connect
			/// </summary>
			internal void MarshalConnectionParams(ref IfxSQLConnectADONETParams conParams,
				IfxConnection connection)
			{

				// pointers to string info (could be (0000h)).  
				// This is the information that was returned by the driver
				// if not specifically set by the user
				MarshalConnParamAnsi(ref conParams.pszDBMS, ref _pPool._szServerType, "DBMS_NAME");
				// The DBMS name goes into the pool's _szServerType, which all its connections
				// share; every other value goes into this connection's settings. Each copy happens
				// only when the target has not already been set.
				MarshalConnParamAnsi (ref conParams.pCLISchema, ref connection._connSettings._kwCLISchema, "CLISCHEMA");
				MarshalConnParamAnsi (ref conParams.pSchemaList, ref connection._connSettings._kwSchemaList, "SCHEMALIST");
				MarshalConnParamAnsi (ref conParams.pDbName, ref connection._connSettings._kwDBName, "DBNAME");
				MarshalConnParamAnsi (ref conParams.pSysSchema, ref connection._connSettings._kwSysSchema, "SYSSCHEMA");
				MarshalConnParamAnsi (ref conParams.pTableType, ref connection._connSettings._kwTableType, "TABLETYPE");
                
				// int info returned back by the driver
				MarshalConnParamInt32 (ref conParams.iGraphic, ref connection._connSettings._kwGraphic, "GRAPHIC");
				// For the integer settings, _IntKeyWordNotSet marks both "driver returned nothing"
				// and "user did not set it".
				MarshalConnParamInt32 (ref conParams.iConvertToLong, ref connection._connSettings._kwConvertToLong, "CONVERTTOLONG");
				MarshalConnParamInt32 (ref conParams.iMapDate, ref connection._connSettings._kwMapDate, "MAPDATE");
				MarshalConnParamInt32 (ref conParams.iMapTime, ref connection._connSettings._kwMapTime, "MAPTIME");
				MarshalConnParamInt32 (ref conParams.iMapTimeStamp, ref connection._connSettings._kwMapTimeStamp, "MAPTIMESTAMP");
                   
			} // MarshalConnectionParams

			/// <summary>
			/// Signed' int parameters to be unmarshaled (retrieving connection parameter values)
			/// </summary>
			private static void MarshalConnParamInt32(ref int connectReturnedValue, 
				ref int targetManagedLocation, string paramName)
			{
				bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong current_bitmask=0;
				if(bTraceOn)IfxTrace.PDEntry1(446825523u,
					6, 0/*var len*/, paramName);

				// The driver's value is copied only when the driver supplied one and the user did
				// not; for example, a returned GRAPHIC of 1 fills an unset keyword, while a
				// user-set 0 stays 0.
				if(connectReturnedValue != IfxConnPool._IntKeyWordNotSet &&
					targetManagedLocation == IfxConnPool._IntKeyWordNotSet) 
				{
					targetManagedLocation = connectReturnedValue;
				}

				if(bTraceOn)IfxTrace.PDExit1(446825523u, 0,
					current_bitmask,	13, 0/*var len*/, targetManagedLocation);
			}
	
			/// <summary>
			/// Null', string parameters to be unmarshaled (retrieving connection parameter values)
			/// they fill in the connection settings with whatever the driver gave back to us (connect)
			/// when nothing was set before
			/// </summary>
			[SecuritySafeCritical]
			static private void MarshalConnParamAnsi(ref IntPtr keywordPtr, ref string targetManagedLocation, 
				string paramName)
		
			{
				bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong bitmask=0;
				if(bTraceOn)IfxTrace.PDEntry1(446825524u,
					6, 0/*var len*/, paramName);

				// A null pointer is skipped. Only a null target is filled, so an empty string
				// already counts as set. The text is read as ANSI up to its null terminator.
				if(keywordPtr != IntPtr.Zero)
				{
					if(targetManagedLocation == null)
					{ 
						string temp = Marshal.PtrToStringAnsi(keywordPtr);
						// A value made only of whitespace, such as "   ", is dropped and the
						// target stays null.
						if (temp.Trim().Length > 0)
						{
							if (bTraceOn) IfxTrace.PDData1(446825524u, 10,
								6, 0/*var len*/, temp);
							targetManagedLocation = temp;
						}
					}
				}
				if (bTraceOn) IfxTrace.PDExit(446825524u, 0, bitmask);
			}
	

		};//IfxConnWrapper


		/// <summary> 
		///This class is a wrapper around the connection pool information.
		/// </summary>
		internal sealed class IfxConnPoolWrapper
		{
			/// <summary>
			/// This mutex is the pool's lock: LockPool takes it and UnlockPool releases it.
			/// </summary>
			internal Mutex			_mPool = null;
			internal WeakReference		        _wrPool = null;
			internal string			_szConnectionString;	
			internal string 		_userIdFromOs;
			/// <summary>
			/// _iPoolConns is the number of connections in the pool; PopulateThisPool keeps opening
			/// connections until it reaches _iMinPoolSize.
			/// </summary>
			internal int			_iPoolConns;	
			/// <summary>
			/// FindConnWrapperWithSameXID treats the first _iFreeConns nodes from _pFirstConn as
			/// the free ones, and UpdatePool keeps that layout by moving a connection that is taken
			/// to the tail.
			/// </summary>
			internal int			_iFreeConns;	
			internal int			_iMaxPoolSize;
			internal int			_iMinPoolSize;	
			internal bool            	_bXA;
			internal bool            	_bconStrHasUID;
			internal bool            	_bTrusted;
			internal string            	_szPrdID = null;
			internal string			_kwSessionTimeZone;
			internal int			_kwDB2Explain;
			internal string			_kwCurrentSQLID;
			internal IsolationLevel	        _default_isolevel = IsolationLevel.Unspecified;

			/// <summary>
			/// These are the ends of a doubly linked list threaded through each wrapper's
			/// _pPrevConn and _pNextConn.
			/// </summary>
			internal IfxConnWrapper		_pFirstConn;	
			internal IfxConnWrapper		_pLastConn;	

			/// <summary>
			/// Pools form a singly linked chain; each new pool gets the pool that follows it
			/// through the constructor.
			/// </summary>
			internal IfxConnPoolWrapper	_pNextPool;
			/// <summary>
			/// Set while a populator thread runs. PopulateThisPool clears it when it finishes, and
			/// FlushThisPool aborts the thread if it is still alive.
			/// </summary>
			internal Thread			_populatorThread;

			internal string			_szServerType;		
			internal IfxServerTypes	_eServerType;
			internal bool			_cacheUsrlibl = true;
			internal string			_usrliblValue = string.Empty;

			// the pool is being initialized :-)...
			internal IfxConnPoolWrapper(string szConnectionString, IfxConnPoolWrapper pNextPool)
			{

				bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong bitmask = 0;
			
				if(bTraceOn) IfxTrace.PDEntry(446824572u);

				// The mutex is created without an initial owner, so the pool starts out unlocked.
				_mPool = new Mutex();
				_wrPool = new WeakReference(_mPool);

				_szConnectionString	= szConnectionString;
				_userIdFromOs		= null;	
				_iPoolConns			= 0;	
				_iFreeConns			= 0;	
				_bXA				= false;	
				_bconStrHasUID		= false;	
				_bTrusted			= false;					
				_kwSessionTimeZone	= string.Empty;
				// -1 marks the explain keyword as unset; Open only forwards values of zero or
				// more.
				_kwDB2Explain		= -1;
				_iMinPoolSize		= 0;
				_iMaxPoolSize		= 0;

				_pFirstConn			= null;	
				_pLastConn			= null;	

				_pNextPool			= pNextPool;

				_szServerType		= null;
				_eServerType 		= IfxServerTypes.Ifx_UNKNOWN;
				_kwCurrentSQLID		= string.Empty;

				if(bTraceOn) IfxTrace.PDExit(446824572u, 0, bitmask);
			}//IfxConnPoolWrapper

			// the connection is being destructed...
			~IfxConnPoolWrapper()
			{

				bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong bitmask = 0;
				
				if(bTraceOn) IfxTrace.PDEntry(446824573u);

            // The finalizer walks every node, free or in use, and only detaches each one from this
            // pool; it does not close any handle.
            for(IfxConnWrapper pConn = _pFirstConn; pConn != null; pConn = pConn._pNextConn ) 
				{
					if (bTraceOn) IfxTrace.PDData1(446824573u, 15, 1, 0/*var len*/, pConn._hDbc);
					pConn._pPool = null;
				}//for
				
				_mPool = null;
				_wrPool = null;

				if(bTraceOn) IfxTrace.PDExit(446824573u, 0, bitmask);
			}//~IfxConnPoolWrapper
			
			internal void UpdatePool(IfxConnWrapper pConn)
			{
				bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong bitmask = 0;
			
				if(bTraceOn) IfxTrace.PDEntry(446825802u);

				// Called when a free connection is taken. For example, with list A,B,C, two free
				// connections, and A taken, the list becomes B,C,A with one free connection, so B
				// is the only node still treated as free.
				this._iFreeConns--;
				
				// A connection that is already last stays where it is; only the free count and the
				// counter change.
				if( pConn._pNextConn != null ) 
				{
					if (bTraceOn) IfxTrace.PDData3(446825802u, 104,
						1, 0/*var len*/, pConn._hDbc, 
						1, 0/*var len*/, this._pFirstConn._hDbc, 
						1, 0/*var len*/, this._pLastConn._hDbc);
					if( pConn == _pFirstConn ) 
					{
						_pFirstConn = pConn._pNextConn;
						_pFirstConn._pPrevConn = null;
					}
					else 
					{
						// This is not the first node, so its _pPrevConn is non-null.
						pConn._pPrevConn._pNextConn = pConn._pNextConn;
						pConn._pNextConn._pPrevConn = pConn._pPrevConn;
					}//else
					
					
					_pLastConn._pNextConn = pConn;
					pConn._pPrevConn = _pLastConn;
					pConn._pNextConn = null;
					_pLastConn = pConn;
				}//if	
				if (IfxConnPool._bPerfCounters) 
				{
					Interlocked.Decrement(ref IfxConnPool._iPooledConnections);
					IfxConnPool.perfCounterPooledConnections.RawValue = (long)IfxConnPool._iPooledConnections;
				}
				if(bTraceOn) IfxTrace.PDExit(446825802u, 0, bitmask);
			}//UpdatePool

			internal void FindConnWrapperWithSameXID(Guid xID, IfxConnWrapper pConnIn, ref IfxConnWrapper ppConn)
			{
				bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong bitmask = 0;

				if(bTraceOn) IfxTrace.PDEntry(446825800u);

				IfxConnWrapper pConn = null;			
				// When _bPoolingNoXA is set there is no search at all. ppConn is written only on a
				// match, so callers have to initialize it first.
				if (false == IfxConnPool._bPoolingNoXA)
				{
					if (bTraceOn) bitmask |= 0x1;

					pConn = this._pFirstConn;
					for( int i=0; i < this._iFreeConns; ++i ) 
					{
						// A finished transaction is cleared before the comparison, so its
						// connection cannot be matched on a stale XID.
						pConn.CheckXACallbackFlag();
				
						// The XID, the trusted-context user ID and the password must all be equal;
						// two null strings compare as equal.
						if( pConn._xID == xID 
							&& pConnIn._szTCEndUserUID == pConn._szTCEndUserUID
							&& pConnIn._szTCEndUserPwd == pConn._szTCEndUserPwd)
						{
							if (bTraceOn) bitmask |= 0x2;

							ppConn			= pConn;
							break;
						}//if
						
						pConn = pConn._pNextConn;
					}//for
				}//if
				if(bTraceOn) IfxTrace.PDExit(446825800u, 0, bitmask);

			}//FindConnWrapperWithSameXID
			
			/// <summary> lock this pool.</summary>
			internal void LockPool()
			{
				bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong bitmask = 0;
			
				if(bTraceOn) IfxTrace.PDEntry(446824687u);

				if (bTraceOn) IfxTrace.PDData1(446824687u, 10, 6, 0/*var len*/, 
					IfxConnection.RemoveConnectionStringPassword(this._szConnectionString, true));
				// Blocks with no timeout; the trace logs the connection string with its password
				// removed.
				this._mPool.WaitOne();
				if(bTraceOn) IfxTrace.PDExit(446824687u, 0, bitmask);
			}

			/// <summary> lock this pool with a wait time.</summary>
			internal bool LockPool(TimeSpan WaitTime)
			{
				bool lockObtained=false;
				bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong bitmask = 0;
			
				if(bTraceOn) IfxTrace.PDEntry1(446824687u,
					6, 0/*var len*/, WaitTime);

				if (bTraceOn) IfxTrace.PDData1(446824687u, 10, 6, 0/*var len*/, 
					IfxConnection.RemoveConnectionStringPassword(this._szConnectionString, true));
				try 
				{
					// Returns false on timeout or any other wait error, so the caller must not
					// unlock; an abandoned mutex is still acquired and returns true.
					if (_mPool.WaitOne(WaitTime, false)) lockObtained 	 = true;
				}
				catch(AbandonedMutexException)
				{
					lockObtained = true;
				}
				catch{}
				if(bTraceOn) IfxTrace.PDExit1(446824687u, 0, bitmask,
					34, 0/*var len*/, lockObtained);
				return lockObtained;
			}
			
			/// <summary> unlock this pool.</summary>
			internal void UnlockPool()
			{
				bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong bitmask = 0;
			
				if(bTraceOn) IfxTrace.PDEntry(446824688u);

				if (bTraceOn) IfxTrace.PDData1(446824688u, 10, 6, 0/*var len*/, 
					IfxConnection.RemoveConnectionStringPassword(this._szConnectionString, true));
				// A Mutex can only be released by the thread that owns it; calling this from any
				// other thread throws.
				this._mPool.ReleaseMutex();
				if(bTraceOn) IfxTrace.PDExit(446824688u, 0, bitmask);
			}
			
			//the string value of the server type
			internal string ServerType
			{
				get	
				{
					return this._szServerType;
				}
				set 
				{
					this._szServerType = value;
					SetEServerType();
				}//set
			}//ServerType
			
			//the enum value of the server type
			internal IfxServerTypes eServerType
			{
				get	
				{
					return this._eServerType;
				}
			}//ServerType

			internal void SetEServerType()
			{
				// Four names are matched exactly and "IDS" is matched as a prefix; anything else,
				// such as "XYZ", maps to Ifx_UW. _szServerType must be non-null by the time
				// StartsWith is reached.
				if(this._szServerType == "Ifx")  
				{
					this._eServerType = IfxServerTypes.Ifx_390;
				}
				else if(this._szServerType == "AS") 
				{
					this._eServerType = IfxServerTypes.Ifx_400;
				}
				else if(this._szServerType == "SQLDS/VM") 
				{
					this._eServerType = IfxServerTypes.Ifx_VM;
				}
				else if(this._szServerType == "SQLDS/VSE") 
				{
					this._eServerType = IfxServerTypes.Ifx_VSE;
				}
				else if(this._szServerType.StartsWith("IDS")) 
				{
					this._eServerType = IfxServerTypes.Ifx_IDS;
				}
				else 
				{
					this._eServerType = IfxServerTypes.Ifx_UW;
				}
			}//

			internal bool CacheUSRLIBLValue
			{
				get 
				{
					bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
					ulong bitmask = 0;
			
					if(bTraceOn) IfxTrace.PDEntry(446826233u);
					if(bTraceOn) IfxTrace.PDExit1(446826233u, 0,
						bitmask, 34, 0, this._cacheUsrlibl);
					return this._cacheUsrlibl;
				}//get

				set 
				{
					bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
					ulong bitmask = 0;
			
					if(bTraceOn) IfxTrace.PDEntry1(446826234u,
						34, 0, value);
					this._cacheUsrlibl = value;
					// Turning caching off also clears any cached value.
					if(!_cacheUsrlibl) this._usrliblValue = string.Empty;
					if(bTraceOn) IfxTrace.PDExit(446826234u, 0, bitmask);
				}//set
			}//CacheUSRLIBLValue

			internal string USRLIBLCache 
			{
				get 
				{
					bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
					ulong bitmask = 0;
			
					if(bTraceOn) IfxTrace.PDEntry(446826235u);
					if(bTraceOn) IfxTrace.PDExit1(446826235u, 0,
						bitmask, 6, 0, this._usrliblValue);
					return this._usrliblValue;
				}//get

				set 
				{
					bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
					ulong bitmask = 0;
			
					if(bTraceOn) IfxTrace.PDEntry1(446826236u,
						6, 0, value);
					this._usrliblValue = value;
					if(bTraceOn)  IfxTrace.PDExit(446826236u, 0, bitmask);
				}//set
			}//USRLIBLCache
		};//IfxConnPoolWrapper

		/// <summary> 
		/// we need to spin or create a thread to repopulate the pool to the minimum pool size 
		/// </summary>
		internal sealed class ThreadedPoolProcessor
		{
			private IfxConnPoolWrapper _Pool;
			/// <summary>
			/// The passwords are stored separately from the connection string so they can be put
			/// back on each new connection that PopulateThisPool opens.
			/// </summary>
			private string _originalPwd;
			private string _originalTrustedPwd;
			private string _originalConnectionString;

			internal ThreadedPoolProcessor( IfxConnPoolWrapper Pool )
			{
				// what pool are we populating?
				_Pool	 = Pool;
			}

			internal ThreadedPoolProcessor( IfxConnPoolWrapper Pool, IfxConnection originalConnection)
			{
				// what pool are we populating?
				_Pool					= Pool;

				// store the original connection
				_originalConnectionString	= originalConnection.connectionString;
				this._originalPwd			= originalConnection._connSettings._szPwd;
				this._originalTrustedPwd		= originalConnection._connSettings._szTrustedPwd;
			}

			internal void FlushThisPool() 
			{
				// this is a drastic, not graceful way to flush a pool, so use it only when
				// something bad has happened
				IfxConnWrapper pCurConn = _Pool._pFirstConn;
				// The populator thread is aborted first so it does not go on opening connections
				// while the list is being closed.
				if (_Pool._populatorThread != null && _Pool._populatorThread.IsAlive)
				{
					try
					{
						_Pool._populatorThread.Abort();
					}
					catch(Exception e)
					{
						e = ADP.TraceException(e);
					}
				}
				while (pCurConn != null)
				{
					try 
					{
						// Each wrapper is closed as non-disposing, so errors are thrown (and
						// ignored here) and the connection count drops. The list and the pool
						// counters are left as they are.
						pCurConn.Close( /*bDisposing*/ false);
					}
					catch
					{
					}
					pCurConn = pCurConn._pNextConn;
				}
			}

			internal void PopulateThisPool() 
			{
				try
				{
					// Each pass opens and closes one new connection marked _bPopulatingPool. The
					// loop ends only when _iPoolConns reaches _iMinPoolSize or an exception stops
					// it.
					while (_Pool._iPoolConns < _Pool._iMinPoolSize)
					{
						// bind and open a connection so that the pool can be populated.
						IfxConnection activeConnection = new IfxConnection();
						activeConnection._bPopulatingPool = true;
						// The passwords are placed in the settings before ConnectionString is
						// assigned, matching the values captured from the original connection.
						activeConnection._connSettings._szPwd = this._originalPwd;
						activeConnection._connSettings._szTrustedPwd = this._originalTrustedPwd;
						activeConnection.ConnectionString = this._originalConnectionString;
						activeConnection._bPopulatingXAPool = _Pool._bXA;
						activeConnection.Open();
						activeConnection.Close(); 
					}
				}
				catch(Exception e)
				{
					e = ADP.TraceException(e);
				}
				finally
				{
					// Clearing this field tells FlushThisPool that no populator is running,
					// whether the refill succeeded or failed.
					_Pool._populatorThread = null;
				}
			}
		}//ThreadedPoolProcessor
	}//end class IfxConnPool	
}//end namespace IBM.Data.Prireria
