/*
 * Translates a user connection string into the driver's own attribute string and collects
 * connection and pool settings along the way. ReplaceConnectionStringParms walks the keyword/value
 * matches produced by MatchConnStr and NextMatchConnStr. For each match it normalizes quoting,
 * validates the value, and then appends a rewritten attribute to a StringBuilder, stores the value
 * in fresh IfxConnSettings/IfxConnSettingsInternal objects or on the connection, or throws. Many
 * keywords also set a bit in a ConnSettingsFromXmlConfig. Once a database is known, that object
 * merges XML configuration into the settings and the output. Credentials are appended last, after
 * optional encryption, and the settings reach the caller through the ref parameters only after the
 * whole string has passed validation.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace IBM.Data.Prireria
{
	public sealed partial class IfxConnPool
	{
		/// <summary>
		/// Returns the rewritten attribute string and replaces pSettings and pSettingsInternal with
		/// newly built objects. bAttach lets a string without a database succeed by emitting
		/// ATTACH=TRUE instead of throwing. Any invalid keyword, value or trailing text throws, and
		/// in that case the ref parameters are left untouched.
		/// </summary>
		internal static string ReplaceConnectionStringParms(IfxConnection connection, string szValue, ref IfxConnSettings pSettings, ref IfxConnSettingsInternal pSettingsInternal, bool bAttach)
		{
			StringBuilder output = new StringBuilder("");

			string szOutBuff;
			// Upper-cased database name as emitted. It is also the value that later duplicate
			// Database keywords must match.
			string szDatabaseName = null;
			// Database name exactly as written, before upper-casing. ServerType restores it in the
			// output, and it is stored as database_ori.
			string szDatabaseName_ori = null;

			string szServerType = string.Empty;

			int iValue;
			double dValue;
			bool bDBSet = false;
			bool bServerSet = false;
			string hostname = null;
			string port = null;
			// Becomes true once a Server keyword is processed, so that any Database keyword seen
			// afterwards is emitted as "database=" rather than "dsn=".
			bool useRFC11_71 = false;
			// authMethod and clientEncAlg record whichever of Authentication and ClientEncAlg
			// arrived first, so the second one can be checked against it.
			string authMethod = null;
			string clientEncAlg = null;
			// Records only that DelimIdent appeared. The DELIMIDENT attribute is appended after
			// the loop, only when this is set.
			bool delimIdent = false;

			IfxConnSettings settings = new IfxConnSettings() ;
			// While a pool is being populated, passwords are copied from the caller's settings,
			// and password keywords in the string are then ignored (see the Password and
			// trusted-password branches).
			if(connection._bPopulatingPool)
			{
				settings._szPwd = pSettings._szPwd;
				settings._szTrustedPwd = pSettings._szTrustedPwd;
			}

			IfxConnSettingsInternal settingsInternal = new IfxConnSettingsInternal();

			ConnSettingsFromXmlConfig connSettingsFromXmlConfig = new ConnSettingsFromXmlConfig();

			bool bTrace = false;
			// Tracing is skipped during runtime shutdown. The entry trace logs the input with its
			// password removed.
			if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
			{
				bTrace = true;

				IfxTrace.PDEntry1(446824543u, 6u, 0, IfxConnection.RemoveConnectionStringPassword(szValue, true));
			}
			ulong pdExitArg = 0;

			// Starting at the full length acts as a "no match processed yet" marker for the
			// leading-text check below. After each match it becomes the end offset of that match,
			// which the tail check uses.
			int iOffset = szValue.Length;
			Match m = MatchConnStr(szValue);

			// Iteration stops when the matcher returns null or Match.Empty. A match object that
			// did not succeed throws in the else branch at the bottom of the loop.
			while (m != null && (Match.Empty != m))
			{
				if (m.Success)
				{
					string key = m.Groups["key"].Value;
					// Keywords are compared in lower case under a fixed culture, so keyword
					// matching does not depend on the machine's current culture.
					string kwLower = key.ToLower(IfxConnectionString.LowerCaseKEYWORDS.Culture_enUS);

					string value = m.Groups["value"].Value;
					// Password keywords are exempt from the single-to-double quote rewrite and
					// from the double-quote balance checks below, so their text passes through as
					// typed.
					bool passwordKW = isPasswordKeyword(kwLower);

					if (value != null && value.Length > 0)
					{
						// Doubled inner quotes of the same kind are collapsed while the outer pair
						// is kept; for example "a""b" becomes "a"b", and 'it''s' becomes 'it's'.
						switch (value[0])
						{
							case '\"':
								value = value[0] + value.Substring(1, value.Length-2).Replace("\"\"","\"") + value[value.Length-1];
								break;
							case '\'':
								value = value[0] + value.Substring(1, value.Length-2).Replace("''","'") + value[value.Length-1];
								break;
						}
					};

					if (bTrace)
					{
						// Any keyword containing pwd or password is traced as asterisks instead of
						// its value.
						IfxTrace.PDData2(446824543u, 15u, 6u, 0, kwLower, 6u, 0, (kwLower.Contains("pwd")||kwLower.Contains("password"))?"********":value); 
					};

					// A single-quoted non-password value is rewritten in double quotes, so 'abc'
					// becomes "abc". TableType and SchemaList keep their single quotes. Values
					// handled here skip the trimming and balance checks in the final else.
					if (!passwordKW && (value.StartsWith("\'")) && (value.EndsWith("\'")))
					{
						if (kwLower != "tabletype" && kwLower != "schemalist")
						{
							value = "\"" + value.Substring(1, value.Length - 2) + "\"";
						}

						if (bTrace)
						{
							IfxTrace.PDData2(446824543u, 16u, 6u, 0, kwLower, 6u, 0, (kwLower.Contains("pwd")||kwLower.Contains("password"))?"********":value);
						};
					}
					else if (m.Index != 0 && iOffset==szValue.Length)
					{
						string textBeforeMatch = szValue.Substring(0, m.Index);
						if (textBeforeMatch.Trim() == "=")
						{
							if (bTrace)
							{
								IfxTrace.PDData1(446824543u, 31u, 6u, 0, "PROBE ONLY");
							}
							throw ODC.InvalidArgument();
						}
					}
					else
					{ 
						// Surrounding whitespace is removed before the quote checks. The
						// double-quote balance check skips passwords, but the single-quote check
						// applies to every keyword.
						value = value.Trim(); 

						if((!passwordKW && value.StartsWith("\"") && !value.EndsWith("\"")) ||
							(value.StartsWith("\'") && !value.EndsWith("\'")) ) 
						{
							if (bTrace)
							{
								IfxTrace.PDData1(446824543u, 32u, 6u, 0, "PROBE ONLY");
							}
							throw ODC.InvalidArgument();
						}

						// next is the offset just past the match. A quote character sitting there
						// that does not match how the value opened means the matcher stopped at a
						// stray quote, and the string is rejected.
						int next = m.Index + m.Length;

						if(!passwordKW && (szValue.Length > next &&
							((!value.StartsWith("\"") && szValue[next] == '\"') ||
							(!value.StartsWith("\'") && szValue[next] == '\''))))
						{
							if (bTrace)
							{
								IfxTrace.PDData1(446824543u, 33u, 6u, 0, "PROBE ONLY");
							}
							throw ODC.InvalidArgument();
						}
					}
 
					// valueLower is computed once, from the value after any quote rewriting and
					// trimming. Several branches strip its quotes before comparing against
					// literals.
					string valueLower = value.ToLower(IfxConnectionString.LowerCaseKEYWORDS.Culture_enUS);

					if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.Database)
					{
						szDatabaseName_ori = value;
						// The name is upper-cased before any check or output. As a result,
						// Database=a;Database=A counts as the same database and does not throw.
						value = value.ToUpper(IfxConnectionString.LowerCaseKEYWORDS.Culture_enUS);
						  
						// Three cases are rejected: a second, different non-empty database; a
						// value that is only an empty quoted pair; and a value whose first
						// character is in NonPrintableNonSpaceChars.
						if ((bDBSet && (value != szDatabaseName && szDatabaseName != null && szDatabaseName.Length > 0 && value != null && value.Length > 0)) ||    // multiple unlike databases specified
							(value.Trim()=="\'\'" || value.Trim() == "\"\"") ||																					// database = ''
							(value.IndexOfAny(NonPrintableNonSpaceChars) == 0 ))																				// starts with control characters other than <SPC>
						{
							if(bTrace){IfxTrace.PDData1(446824543u, 34u, 6u, 0, "PROBE ONLY");}
							throw ODC.InvalidArgument();
						}
						// A double-quoted name must contain something other than spaces. An
						// unquoted name must contain no character from QuoteChars at all.
						if (value.StartsWith("\"") && value.EndsWith("\""))
						{
							string sTrimmedValue = value.Substring(1, value.Length-2);
							if (sTrimmedValue.Trim().Length == 0)
							{
								// value containes just " chars and maybe spaces inside
								if(bTrace){IfxTrace.PDData1(446824543u, 35u, 6u, 0, "PROBE ONLY");}
								throw ODC.InvalidArgument();
							}
						}
						else if (value.IndexOfAny(QuoteChars)!=-1)
						{
							// " char in the middle of a value
							if(bTrace){IfxTrace.PDData1(446824543u, 36u, 6u, 0, "PROBE ONLY");}
							throw ODC.InvalidArgument();
						}

						// The attribute prefix depends on order. After a Server keyword it is
						// always database=. Otherwise the runtime-client provider type gets dsn=
						// and every other provider gets database=.
						if (useRFC11_71)
							output.Append("database=" + value + ";");
						else
						{
							if (IfxConnPool.Ifx_DRIVER_TYPE.SQL_CLI_DRIVER_RUNTIME_CLIENT == _eProviderType)
								output.Append("dsn=" + value + ";");
							else
								output.Append("database=" + value + ";");
						};

						szDatabaseName = value;
						bDBSet = true;
					}
					else if (       (kwLower == IfxConnectionString.LowerCaseKEYWORDS.UserID) 
						||			(kwLower == IfxConnectionString.LowerCaseKEYWORDS.uid) 
						||			(kwLower == IfxConnectionString.LowerCaseKEYWORDS.User_ID)
					)
					{
						// For the user ID, the first occurrence wins. _bconStrHasUID later decides
						// whether any uid is appended, and whether trusted-context settings are
						// allowed.
						if (settings.userid == null)
						{
							settings._bconStrHasUID = true;
							settings.userid = value;
						}

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.UID);
					}
					else if (     (kwLower == IfxConnectionString.LowerCaseKEYWORDS.Password) 
						||		  (kwLower == IfxConnectionString.LowerCaseKEYWORDS.pwd)
					)
					{
						// The first non-empty password is kept. When the pool is being populated,
						// the password copied from pSettings is kept instead.
						if ((settings._szPwd == null) || (settings._szPwd.Length == 0))
						{
							if (!connection._bPopulatingPool)
								settings._szPwd = value;
						}

						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.Password);
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.Server)
					{
						if (value.Length != 0)
						{
							// If Database was already emitted as dsn=, every "dsn=" in the output
							// so far is rewritten to "database=", because a host was supplied.
							if (bDBSet)
								output.Replace("dsn=", "database="); // convert dsn to database

							// The last colon separates host from port, so bracketed IPv6 addresses
							// survive. For example, [::1]:9089 gives hostname [::1], port 9089 and
							// the value [::1];port=9089.
							int colon1Idx = value.IndexOf(':');
							if (colon1Idx != -1)
							{
								// handle multiple colons by assuming IPv6 address presented in back brackets

								int colon2Idx = value.LastIndexOf(':');
								if (colon1Idx != colon2Idx)
								{
									// multiple colons
									string tempHost = value.Substring(0, colon2Idx);
									string tempPort = value.Substring(colon2Idx + 1, value.Length - colon2Idx - 1);
									value = tempHost + ";port=" + tempPort;
									hostname = tempHost.Replace(" ", "");
									port = tempPort;
								}
								else
								{
									// just one colon
									string[] tempServerVal = value.Split(':');
									hostname = tempServerVal[0];
									port = tempServerVal[1];
									value = tempServerVal[0] + ";port=" + tempServerVal[1];
								};

								// In the colon cases all spaces are removed from the emitted host
								// and port. The bare hostname variable is trimmed of spaces only
								// in the multi-colon case.
								value = value.Replace(" ", "");
							}
							else
							{
								// Without a colon, port 50000 is assumed. The hostname variable
								// keeps the bare host.
								hostname = value;
								value = value + ";port=50000";
								port = "50000";
							}

							// The emitted value already includes the port, so a server of h:1
							// produces protocol=tcpip;hostname=h;port=1;.
							output.Append("protocol=tcpip;hostname=" + value + ";");
							useRFC11_71 = true;
						}
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.ServerType ||
						kwLower == "server type")
					{
						if (value != null && value.Length > 0)
						{
							output.Append("servertype=" + value + ";");
							szServerType = value;

							// Restores the original case of a database already emitted. For
							// example, Database=mydb first emits database=MYDB;, and this
							// replacement turns it back into database=mydb;. A database keyword
							// that comes after ServerType stays upper-cased.
							string dsn = "dsn=" + szDatabaseName;
							string dsn_new = "dsn=" + szDatabaseName_ori;
							output.Replace(dsn, dsn_new);

							dsn = "database=" + szDatabaseName;
							dsn_new = "database=" + szDatabaseName_ori;
							output.Replace(dsn, dsn_new);


						}
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ServerType);
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.ConnectTimeout ||
						kwLower == IfxConnectionString.LowerCaseKEYWORDS.Connect_Timeout ||
						kwLower == IfxConnectionString.LowerCaseKEYWORDS.ConnectionTimeout ||
						kwLower == "timeout"
					)
					{
						// Connection timeout: 0-32767
						if (value.Length != 0)
						{
							try
							{
								value = TrimQuotes(value);
								// The timeout is parsed as a double and must fall in 0..32767. The
								// output echoes the parsed number, while the stored setting is
								// truncated, so 15.7 is stored as 15.
								dValue = double.Parse(value);
							}
							catch (Exception)
							{
								if (bTrace) { IfxTrace.PDData1(446824543u, 37u, 6u, 0, "PROBE ONLY"); }
								throw ODC.InvalidArgument();
							}
							if (dValue < 0 || dValue > 32767)
							{
								if (bTrace) { IfxTrace.PDData1(446824543u, 38u, 6u, 0, "PROBE ONLY"); }
								throw ODC.InvalidArgument();
							}

							output.Append("ConnectTimeout=" + dValue + ";");
							settings._iConnectionTimeout = (int)dValue;
						}

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Timeout);
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.QueryTimeout ||
						kwLower == IfxConnectionString.LowerCaseKEYWORDS.Query_Timeout
						)
					{
						// The query timeout must be a non-negative integer after its quotes are
						// trimmed. It is stored in settings only and is not added to the output
						// string.
						if (value.Length != 0)
						{
							try
							{
								value = TrimQuotes(value);
								iValue = int.Parse(value);
							}
							catch (Exception)
							{
								if (bTrace) { IfxTrace.PDData1(446824543u, 39u, 6u, 0, "PROBE ONLY"); }
								throw ODC.InvalidArgument();
							}
							if (iValue < 0)
							{
								if (bTrace) { IfxTrace.PDData1(446824543u, 41u, 6u, 0, "PROBE ONLY"); }
								throw ODC.InvalidArgument();
							}
							settings._iQueryTimeout = iValue;
						}
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.QueryTimeout);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.ConnectionLifetime)
						|| ("connect lifetime" == kwLower))
					{
						//Connection lifetime: 0-
						if (value.Length != 0)
						{
							try
							{
								iValue = int.Parse(value);
							}
							catch (Exception)
							{
								if (bTrace) { IfxTrace.PDData1(446824543u, 42u, 6u, 0, "PROBE ONLY"); }
								throw ODC.InvalidArgument();
							}
							// Among negative values, -1 alone is accepted and is stored as -2. Any
							// other negative lifetime throws.
							if (iValue < 0)
							{
								if (iValue == -1)
								{
									iValue = -2;
								}
								else
								{
									throw ODC.InvalidArgument();
								}
							}
							settingsInternal._iLifetime = iValue;
						}
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ConnLifetime);
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.Pooling)
					{
						// Any value other than false or no, including garbage, enables pooling.
						if (("false" == valueLower) || ("no" == valueLower))
						{
							settingsInternal._iPooling = 0;
						}
						else
						{
							settingsInternal._iPooling = 1;
						}

						// The pooling keywords are echoed into the output only while _bPoolingMax
						// is false. Their parsed values are stored either way.
						if (!_bPoolingMax)
							output.Append(key + "=" + value + ";");

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Pooling);
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.MinPoolSize)
					{
						try
						{
							// The pool size must be a non-negative integer. Min is checked against
							// Max only after the loop, and only when both are positive.
							iValue = int.Parse(value);
						}
						catch (Exception)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 43u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						if (iValue < 0)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 44u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}

						if (!_bPoolingMax)
							output.Append(key + "=" + value + ";");
						settingsInternal._iMinPoolSize = iValue;

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.MinPoolSize);
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.MaxPoolSize)
					{
						try
						{
							iValue = int.Parse(value);
						}
						catch (Exception)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 45u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						if (iValue < 0)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 46u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}

						if (!_bPoolingMax)
							output.Append(key + "=" + value + ";");
						settingsInternal._iMaxPoolSize = iValue;

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.MaxPoolSize);
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.ConnectionReset)
					{
						// ConnectionReset and Enlist only ever flip their flag in one direction.
						// Unrecognized values leave the defaults of the new settings object in
						// place.
						if (("true" == valueLower) || ("yes" == valueLower))
						{
							settingsInternal._bReset = true;
						}

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ConnReset);
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.Enlist)
					{
						if (("false" == valueLower) || ("no" == valueLower))
						{
							settingsInternal._bSkipEnlist = true;
						}

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Enlist);
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.PersistSecurityInfo || kwLower == IfxConnectionString.LowerCaseKEYWORDS.Persist_Security_Info)
					{
						//Save password in the connection cache? true/false
						valueLower = TrimQuotes(valueLower);
						if (("true" == valueLower) || ("yes" == valueLower))
						{
							settings._bPersist = true;
						}

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.PersistSecurityInfo);
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.ConnStrPwdEncrypt)
					{
						// Only an explicit false or no changes _bConnStrPwdEncrypt, which decides
						// after the loop whether the passwords are encrypted before being emitted.
						valueLower = TrimQuotes(valueLower);
						if (("false" == valueLower) || ("no" == valueLower))
						{
							settings._bConnStrPwdEncrypt = false;
						}
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.EnsureDefaultDFRM)
					{
						valueLower = TrimQuotes(valueLower);
						if (("true" == valueLower) || ("yes" == valueLower))
						{
							settings._bEnsureDefaultDFRM = true;
						}
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.IsolationLevel) ||
						(kwLower == IfxConnectionString.LowerCaseKEYWORDS.Isolation_Level))
					{
						// Quotes are not stripped here, so a quoted isolation level falls through
						// to the default and throws. The value "transaction" sets a flag instead
						// of a level.
						switch (valueLower)
						{
							case "readcommitted":
								settingsInternal._iIsoLevel = System.Data.IsolationLevel.ReadCommitted;
								break;
							case "readuncommitted":
								settingsInternal._iIsoLevel = System.Data.IsolationLevel.ReadUncommitted;
								break;											
							case "repeatableread":
								settingsInternal._iIsoLevel = System.Data.IsolationLevel.RepeatableRead;
								break;
							case "serializable":
								settingsInternal._iIsoLevel = System.Data.IsolationLevel.Serializable;
								break;
							case "chaos":
								settingsInternal._iIsoLevel = System.Data.IsolationLevel.Chaos;
								break;
							case "transaction":
								settingsInternal._bIsoLevelFromTransaction = true;
								break;
							default:
								if (bTrace) { IfxTrace.PDData2(446824543u, 71u, 6u, 0, kwLower, 6u, 0, value); }
								throw ODC.InvalidArgument();
						}
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.IsolationLevel);
					}
					else if ("window handle" == kwLower ||
						"prompt" == kwLower
					)
					{
						// Ignored.
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.CurrentSchema || kwLower == IfxConnectionString.LowerCaseKEYWORDS.Current_Schema)
					{
						// The keyword is echoed in its lower-cased form, and the value is also
						// stored as the current schema.
						output.Append(kwLower + "=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.CurrentSchema);
						settings._szCurrentSchema = value;
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.StaticLatch == kwLower))
					{
						//StaticLatch: 0-
						try
						{
							// The static latch must be a non-negative integer. It is stored in
							// settings and not echoed to the output.
							iValue = int.Parse(value);
						}
						catch (Exception)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 47u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						if (iValue < 0)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 48u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						settings._iStaticLatch = iValue;
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.CLISchema == kwLower))
					{
						settings._kwCLISchema = value;
						output.Append(kwLower + "=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.SysSchema == kwLower))
					{
						settings._kwSysSchema = value;
						output.Append(kwLower + "=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.DBName == kwLower))
					{
						settings._kwDBName = value;
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.DBName);
						output.Append("DBName=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.TableType == kwLower))
					{
						// TableType and SchemaList values are always emitted double-quoted.
						// Because they kept their single quotes earlier, 'T' becomes "'T'".
						if (!value.Trim().StartsWith("\""))
						{
							value = "\"" + value + "\"";
						}

						settings._kwTableType = value;
						output.Append(kwLower + "=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.SchemaList == kwLower))
					{
						if (!value.Trim().StartsWith("\""))
						{
							value = "\"" + value + "\"";
						}

						settings._kwSchemaList = value;
						output.Append(kwLower + "=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SchemaList);
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.ConvertToLong == kwLower))
					{
						try
						{
							// ConvertToLong accepts only 0 or 1, and it is stored without being
							// echoed. MapDate, MapTime and MapTimestamp accept 0..2, and Graphic
							// accepts 0..3; those are both stored and echoed.
							iValue = int.Parse(value);
						}
						catch (Exception)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 49u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						if (iValue != 0 && iValue != 1)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 51u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						settings._kwConvertToLong = iValue;
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.MapDate == kwLower))
					{
						try
						{
							iValue = int.Parse(value);
						}
						catch (Exception)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 52u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						if (iValue != 0 && iValue != 1 && iValue != 2)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 53u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						settings._kwMapDate = iValue;
						output.Append(kwLower + "=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.MapTime == kwLower))
					{
						try
						{
							iValue = int.Parse(value);
						}
						catch (Exception)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 54u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						if (iValue != 0 && iValue != 1 && iValue != 2)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 55u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						settings._kwMapTime = iValue;
						output.Append(kwLower + "=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.MapTimestamp == kwLower))
					{
						try
						{
							iValue = int.Parse(value);
						}
						catch (Exception)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 56u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						if (iValue != 0 && iValue != 1 && iValue != 2)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 57u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						settings._kwMapTimeStamp = iValue;
						output.Append(kwLower + "=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.Graphic == kwLower))
					{
						try
						{
							iValue = int.Parse(value);
						}
						catch (Exception)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 58u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						if (iValue != 0 && iValue != 1 && iValue != 2 && iValue != 3)
						{
							if (bTrace) { IfxTrace.PDData1(446824543u, 59u, 6u, 0, "PROBE ONLY"); }
							throw ODC.InvalidArgument();
						}
						settings._kwGraphic = iValue;
						output.Append(kwLower + "=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.Instance == kwLower))
					{
						output.Append(kwLower + "=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.Interrupt == kwLower))
					{
						output.Append(kwLower + "=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Interrupt);
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.Security == kwLower))
					{
						output.Append(kwLower + "=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Security);
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.SSLClientKeystoredb == kwLower))
					{
						output.Append("SSL_Client_KeystoreDB=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.SSLClientKeystoredb);
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.SSLClientKeystash == kwLower))
					{
						output.Append("SSL_Client_Keystash=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.SSLClientKeystash);
					}
					else if(IfxConnectionString.LowerCaseKEYWORDS.SSLClientLabel == kwLower)
					{
						output.Append("SSLClientLabel="+value+";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SSLClientLabel);
					}
					else if(IfxConnectionString.LowerCaseKEYWORDS.SSLClientKeystoreDBPassword == kwLower)
					{
						output.Append("SSLClientKeystoredbPassword=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SSLClientKeystoreDBPassword);
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.ConcurrentAccessResolution == kwLower))
					{
						// The three named modes are emitted as the numbers 1, 2 and 3. Anything
						// else throws.
						valueLower = TrimQuotes(valueLower);
						if (valueLower == "currentlycommitted")
						{
							output.Append(kwLower + "= 1; ");
						}
						else if (valueLower == "waitforoutcome")
						{
							output.Append(kwLower + "= 2; ");
						}
						else if (valueLower == "skiplockeddata")
						{
							output.Append(kwLower + "= 3; ");
						}
						else
						{
							if (bTrace)
							{
								IfxTrace.PDData1(446824543u, 77u, 6u, 0, "PROBE ONLY");
							}
							throw ODC.InvalidArgument();
						}
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.Authentication == kwLower)
					{
						// When Authentication comes first, it is echoed and remembered. When it
						// comes after ClientEncAlg, nothing is appended, because ClientEncAlg
						// already emitted Authentication=SERVER_ENCRYPT. Any other method then
						// throws.
						if (null == clientEncAlg) // ClientEncAlg not seen yet
						{
							output.Append(kwLower + "=" + value + ";");
							authMethod = value;
						}
						else
						{
							if (clientEncAlg.ToUpper().Equals("AES") && !value.ToUpper().Equals("SERVER_ENCRYPT"))
							{
								if (bTrace) { IfxTrace.PDData4(446824543u, 62u, 6u, 0, kwLower, 6u, 0, value, 6u, 0, "ClientEncAlg", 6u, 0, clientEncAlg); }
								throw ADP.InvalidConnectionOption("Authentication");
							}
						}
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Authentication);
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.DelimIdent == kwLower)
					{
						delimIdent = true;
						// The raw value is compared here, not valueLower, so only the exact
						// lower-case spellings and 1/0/y/n are accepted; TRUE throws.
						if(value == "true" || value == "yes" || value == "1" || value == "y")
						{
							settings._bDelimIdent = true;
						}
						else if(value == "false" || value == "no" || value == "0" || value == "n")
						{
							settings._bDelimIdent = false;
						}
						else
						{
							throw ODC.InvalidArgument();
						}
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.HostVarParameters == kwLower)
					{
							valueLower = TrimQuotes(valueLower);
							if (("true" == valueLower) || ("yes" == valueLower))
							{
								settings._bHostVarParameters = true;
								// The HostVar keyword is emitted under the
								// EnableNamedParameterSupport name.
								output.Append("EnableNamedParameterSupport=true;");
							}
							else if (("false" == valueLower) || ("no" == valueLower))
							{
								settings._bHostVarParameters = false;
								output.Append("EnableNamedParameterSupport=false;");
							}
							else
							{
								throw ODC.InvalidArgument();
							}
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.ClientEncAlg)
					{
						// clientEncAlg is recorded as AES whatever value was supplied, which is
						// what the later Authentication check compares against.
						if(null == authMethod) // without Authentication, ClientEncAlg implies Authentication=SERVER_ENCRYPT
						{
							output.Append(kwLower+"="+value+";Authentication=SERVER_ENCRYPT;");						
							authMethod = "SERVER_ENCRYPT";
							clientEncAlg = "AES";
						}
						else // authMethod is already known and must be SERVER_ENCRYPT
						{
							// When Authentication came first, it must be SERVER_ENCRYPT, compared
							// without regard to case. Otherwise ClientEncAlg is rejected.
							if(!authMethod.ToUpper().Equals("SERVER_ENCRYPT"))
							{
								if(bTrace) {IfxTrace.PDData4(446824543u, 64u, 6u, 0, kwLower, 6u, 0, value, 6u, 0, "Authentication", 6u, 0, authMethod);}	
								throw ADP.InvalidConnectionOption("ClientEncAlg");
							}
							
							output.Append(kwLower + "=" + value + ";");
						}
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.TrustedContextSystemUserID ||
							 kwLower == IfxConnectionString.LowerCaseKEYWORDS.tcsuid || 
							 kwLower == IfxConnectionString.LowerCaseKEYWORDS.Trusted_Context_System_User_ID 
					))
					{
						// The first trusted user ID wins, and seeing one switches the credential
						// emission at the end into trusted-context mode.
						if (settings._szTrustedUid == "")
						{
							settings._bTrusted = true;
							settings._szTrustedUid = value;
						}

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.TrustedContextSystemUserID);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.TrustedContextSystemPassword ||
							  kwLower == IfxConnectionString.LowerCaseKEYWORDS.tcspwd ||
							  kwLower == IfxConnectionString.LowerCaseKEYWORDS.Trusted_Context_System_Password
					))
					{
						// The first trusted password wins. It is ignored while the pool is being
						// populated, where the copied value is used instead.
						if (settings._szTrustedPwd == "")
						{
							if (!connection._bPopulatingPool)
								settings._szTrustedPwd = value;
						}

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.TrustedContextSystemPassword);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.executionMode))
					{
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.ExecutionMode);
						output.Append("executionMode=" + value + ";");
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.allowDynamicSQL))
					{
						output.Append("allowDynamicSQL=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.AllowDynamicSQL);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.capturedOnly))
					{
						output.Append("capturedOnly=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.CapturedOnly);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.enableDynamicSQLReplacement))
					{
						output.Append("enableDynamicSQLReplacement=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.EnableDynamicSQLReplacement);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.maxNonParmSQL))
					{
						output.Append("maxNonParmSQL=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.MaxNonParmSQL);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.sqlLiteralSubstitution))
					{
						output.Append("sqlLiteralSubstitution=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SqlLiteralSubstitution);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.traceLevel))
					{
						output.Append("traceLevel=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.TraceLevel);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.propertiesGroupId))
					{
						output.Append("propertiesGroupId=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.PropertiesGroupId);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.pureQueryXmlRepository))
					{
						output.Append("pureQueryXmlRepository=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.PureQueryXmlRepository);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.repositoryRequired))
					{
						output.Append("repositoryRequired=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.RepositoryRequired);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.captureMode))
					{
						output.Append("captureMode=" + value + ";");
						// Only a value of ON, in any case, turns capture on internally. The
						// keyword is echoed regardless.
						if (value.ToString().ToUpper()=="ON")
						{
							settingsInternal._bpqCaptureOn = true;
						}
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.CaptureMode);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.pureQueryXML))
					{
						output.Append("pureQueryXml=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.PureQueryXml);
					}
					else if ((kwLower == IfxConnectionString.LowerCaseKEYWORDS.traceFile))
					{
						output.Append("traceFile=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.TraceFile);
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.CodePage == kwLower))
					{
						output.Append(kwLower + "=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.WalletID == kwLower))
					{
						output.Append(kwLower + "=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.WalletPwd == kwLower))
					{
						output.Append(kwLower + "=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.StatementConcentrator == kwLower))
					{
						// The statement concentrator accepts only literals or off, compared in
						// lower case with any quotes still attached.
						if (("literals" != valueLower) && ("off" != valueLower))
						{
							throw ODC.InvalidArgument();
						}
						settingsInternal._szStatementConcentrator = valueLower;
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.StatementConcentrator);
					}
					else if(IfxConnectionString.LowerCaseKEYWORDS.DisableCursorHold == kwLower)
					{
						valueLower = TrimQuotes(valueLower);
						if (("false" == valueLower) || ("no" == valueLower))
						{
							settingsInternal._bDisableCursorHold = false;
						}
						else if(("true" == valueLower) || ("yes" == valueLower))
						{
							settingsInternal._bDisableCursorHold = true;
						}
						else
						{
							throw ODC.InvalidArgument();
						}

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.DisableCursorHold);
					}
					else if(IfxConnectionString.LowerCaseKEYWORDS.RetrieveXmlInBinaryFormat == kwLower)
					{
						valueLower = TrimQuotes(valueLower);
						if (("false" == valueLower) || ("no" == valueLower))
						{
							settings._bRetrieveXmlInBinaryFormat = false;
						}
						else if (("true" == valueLower) || ("yes" == valueLower))
						{
							settings._bRetrieveXmlInBinaryFormat = true;
						}
						else
						{
							throw ODC.InvalidArgument();
						}

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.RetrieveXmlInBinaryFormat);
					}
					else if(IfxConnectionString.LowerCaseKEYWORDS.SkipSynonymProcessing == kwLower)
					{
						valueLower = TrimQuotes(valueLower);
						// SkipSynonymProcessing also accepts 1 and 0; DisableCursorHold and
						// RetrieveXmlInBinaryFormat accept only true/yes/false/no.
						if (("false" == valueLower) || ("no" == valueLower) || ("0" == valueLower))
						{
							settings._bSkipSynonymProcessing = false;
						}
						else if (("true" == valueLower) || ("yes" == valueLower) || ("1" == valueLower))
						{
							settings._bSkipSynonymProcessing = true;
						}
						else
						{
							throw ODC.InvalidArgument();
						}

						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.SkipSynonymProcessing);
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.DB2Explain == kwLower)
					{
						valueLower = TrimQuotes(valueLower);
						// The four explain modes are stored as 0..3 in the order listed. Any other
						// value throws.
						if ("off" == valueLower)
						{
							settings._kwDB2Explain = 0;
						}
						else if ("snapshot" == valueLower)
						{
							settings._kwDB2Explain = 1;
						}
						else if ("table" == valueLower)
						{
							settings._kwDB2Explain = 2;
						}
						else if ("snapshotandtable" == valueLower)
						{
							settings._kwDB2Explain = 3;
						}
						else
						{
							throw ODC.InvalidArgument();
						}
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.DB2Explain);
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.ClientAccountingString == kwLower)
					{
						// The client information keywords are written straight onto the connection
						// rather than into settings, so they take effect even if a later keyword
						// throws.
						connection.InternalClientAccountingInformation = value;
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ClientAccountingString);
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.ClientApplicationName == kwLower)
					{
						connection.InternalClientApplicationInformation = value;
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ClientApplicationName);
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.ClientUserID == kwLower)
					{
						connection.InternalClientUser = value;
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ClientUserID);
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.ClientWorkstationName == kwLower)
					{
						connection.InternalClientWorkStation = value;
						connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ClientWorkstationName);
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.ProgramId == kwLower)
					{
						connection.InternalClientProgramID = value;
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.ProgramId);
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.ProgramName == kwLower)
					{
						connection.InternalClientProgramName = value;
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.ProgramName);
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.SessionTimeZone == kwLower)
					{
						valueLower = TrimQuotes(valueLower);
						// The session time zone is stored lower-cased once IfxDateTimeOffset
						// accepts it as an offset.
						if (IfxDateTimeOffset.IsValidOffset(valueLower))
						{
							settings._kwSessionTimeZone = valueLower;
						}
						else
						{
							throw ODC.InvalidArgument();
						}
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SessionTimeZone);
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.InternalProperty9 == kwLower)
					{
						settings._szInternalProperty9 = value;
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.InternalProperty9);
					}
					else if((IfxConnectionString.LowerCaseKEYWORDS.CurrentSQLID == kwLower))
					{
						settings._kwCurrentSQLID = value;
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.CurrentSQLID);
						output.Append("CurrentSQLID=" + value.ToString() + ";");
					}
					else if((IfxConnectionString.LowerCaseKEYWORDS.FitHighPrecisionType == kwLower))
					{
						valueLower = TrimQuotes(valueLower);
						settings._kwFitHighPrecisionType =nmpUtils.FitHighPrecisionType_SetStringKeyValue(valueLower);
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.FitHighPrecisionType);
					}
					else if((IfxConnectionString.LowerCaseKEYWORDS.TargetPrincipal == kwLower))
					{
						settings._szTargetPrincipal = value;
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.TargetPrincipal);
						output.Append("TargetPrincipal=" + value + ";");
					}
					else if ((IfxConnectionString.LowerCaseKEYWORDS.ConnectNodeNumber == kwLower) )
					{
						// The value is parsed with a bare int.Parse, so a non-numeric node number
						// raises the parse exception itself rather than ODC.InvalidArgument.
						settings._iConnectNodeNumber =int.Parse(value.ToString());
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.ConnectNodeNumber);

						output.Append("ConnectNode=" + value.ToString() + ";");
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.CurrentPackageSet)
					{
						output.Append(kwLower + "=" + value + ";");
						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.CurrentPackageSet);
						settings._szCurrentPackageSet = value;
					}
					else if(IfxConnectionString.LowerCaseKEYWORDS.RetryParameterBindingOnError == kwLower)
					{
						valueLower = TrimQuotes(valueLower);
						// Retry-on-error also accepts on/off and 1/0, and it is stored on the
						// connection itself.
						if (("false" == valueLower) || valueLower.Equals("off") || valueLower.Equals("0") || ("no" == valueLower))
						{
							connection._bRetryParameterBindingOnError = false;
						}
						else if(("true" == valueLower) || valueLower.Equals("on") || valueLower.Equals("1") || ("yes" == valueLower))
						{
							connection._bRetryParameterBindingOnError = true;
						}
						else
						{
							throw ODC.InvalidArgument();
						}

						connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.RetryParameterBindingOnError);
					}
					else if (kwLower == IfxConnectionString.LowerCaseKEYWORDS.NewPWD)
					{
						value = TrimQuotes(value);
						// NewPWD is echoed only outside pool population.
						if (!connection._bPopulatingPool)
							output.Append("NewPWD=" + value + ";");
					}
					else if (IfxConnectionString.LowerCaseKEYWORDS.EnableEFCaseSensitivity == kwLower)
					{
						valueLower = TrimQuotes(valueLower);
						// Only the exact values true and false are accepted, so yes or 1 throws.
						if ("true" == valueLower)
						{
							settings._bEnableEFCaseSensitivity = true;
							output.Append("EnableEFCaseSensitivity=true;");
						}
						else if ("false" == valueLower)
						{
							settings._bEnableEFCaseSensitivity = false;
							output.Append("EnableEFCaseSensitivity=false;");
						}
						else
						{
							throw ODC.InvalidArgument();
						}
					}
					else
					{
						// Any keyword not handled above makes the whole string invalid.
						if (bTrace) { IfxTrace.PDData2(446824543u, 17u, 6u, 0, kwLower, 6u, 0, value); }
						throw ODC.InvalidArgument();
					}

					// Marks where the consumed text ends. Anything the matcher skipped after the
					// final match is checked against ValidConnStrTrailChars after the loop.
					iOffset = m.Index + m.Length;
				}
				else
				{
					if(bTrace){IfxTrace.PDData1(446824543u, 28u, 6u, 0, "PROBE ONLY");}
					throw ODC.InvalidArgument();
				}

				//get next match
				m=NextMatchConnStr(m);
			} /* end while */

			// Without a database the string fails, unless the caller allows an attach-only
			// connection. XML configuration is applied only when a database name is present, and
			// that name is passed in both its upper-cased and original forms.
			if(!bDBSet || (szDatabaseName == null || szDatabaseName.Length == 0))
			{
				if(!bAttach)
				{
					if(bTrace){IfxTrace.PDData1(446824543u, 18u, 6u, 0, "PROBE ONLY");}
					throw ODC.InvalidArgument();
				}
				else
				{
					output.Append("ATTACH=TRUE;");
				}
			}
			else
			{
				//XML Config File Processing here.
				connSettingsFromXmlConfig.ProcessFromXmlConfig(connection, szDatabaseName, hostname, port, clientEncAlg, authMethod, szDatabaseName, szDatabaseName_ori, ref settings, ref settingsInternal, ref output);
			}

			// Encryption happens after XML processing and before the credentials are appended, so
			// the emitted pwd values carry the result of EncryptString. Passwords copied from
			// pSettings during pool population are left as they are.
			if (settings._bConnStrPwdEncrypt)
			{
				if (!connection._bPopulatingPool)
				{
					settings._szPwd = EncryptString(settings._szPwd);
					settings._szTrustedPwd = EncryptString(settings._szTrustedPwd);
				}
			}

			//Check connection string tail. Throw exception if there is a string after tail.
			if(iOffset < szValue.Length)
			{
				// Each character after the last match must appear in ValidConnStrTrailChars, or
				// the string is rejected.
				for (int j = iOffset; j < szValue.Length ; j++ )
				{
					if(szValue[j].ToString().IndexOfAny(ValidConnStrTrailChars) ==-1)
					{
						if(bTrace){IfxTrace.PDData1(446824543u, 61u, 6u, 0, "PROBE ONLY");}
						throw ODC.InvalidArgument();
					}
				}
			}
			if(szDatabaseName != null && szDatabaseName.IndexOfAny(InvalidConnStrChars)!=-1)
			{
                if (bTrace) { IfxTrace.PDData1(446824543u, 19u, 6u, 0, szDatabaseName); }
			}

			// In trusted-context mode, a trusted user ID and a plain UID keyword are both
			// required. The trusted ID is the one emitted as uid, and the plain userid is not
			// written.
			if(settings._bTrusted)
			{
				if(settings._szTrustedUid == "")
				{
					if(bTrace){IfxTrace.PDData1(446824543u, 901u, 6u, 0, "PROBE ONLY");}
					throw ODC.InvalidArgument();
				}

				if(settings._bconStrHasUID)
				{
					output.Append("uid=" + settings._szTrustedUid + ";");
				}
				else
				{
					if(bTrace){IfxTrace.PDData1(446824543u, 902u, 6u, 0, "PROBE ONLY");}
					throw ODC.InvalidArgument();
				}

				if(settings._szTrustedPwd != "")
				{
					output.Append("pwd=" + settings._szTrustedPwd + ";");
				}
			}
			else
			{
				// Without a trusted context, uid is written only if a UID keyword appeared. A
				// trusted password supplied without a trusted user ID throws.
				if(settings._bconStrHasUID)
				{
					output.Append("uid=" + settings.userid + ";");
				}
				if(settings._szPwd != null && settings._szPwd.Length > 0)
				{
					output.Append("pwd=" + settings._szPwd + ";");
				}
				if(settings._szTrustedPwd != "")
				{
					if(bTrace){IfxTrace.PDData1(446824543u, 903u, 6u, 0, "PROBE ONLY");}
					throw ODC.InvalidArgument();
				}
			}

			// A non-positive size on either side skips the comparison; for example, Min=5 with
			// Max=0 passes.
			if (settingsInternal._iMinPoolSize > 0 && settingsInternal._iMaxPoolSize > 0)
			{
				if (settingsInternal._iMinPoolSize > settingsInternal._iMaxPoolSize)
				{
					if(bTrace){IfxTrace.PDData1(446824543u, 904u, 6u, 0, "PROBE ONLY");}
					throw ODC.InvalidArgument();
				}
			}

			if (delimIdent)
			{
				if (settings._bDelimIdent == true)
				{
					// Both forms start with a separator, so the attribute is correctly delimited
					// whatever the output ended with.
					output.Append("; DELIMIDENT=1; ");
				}
				else
				{
					output.Append("; DELIMIDENT=0; ");
				}
			}
			settings.servertype = szServerType;
			settings.database_ori = szDatabaseName_ori;

			szOutBuff = output.ToString();
			// The caller's settings are replaced only here, after every check has passed.
			pSettings = settings;
			pSettingsInternal = settingsInternal;

			//Set flag to true if isolation level is provided in data source 
			if (connSettingsFromXmlConfig.IsDSDriverCfgAttrSet(ConnSettingsFromXmlConfig.Bitmask1.IsolationLevel))
			{
				connection._bIsoLevelInDSDriver = true;
			}
			else
			{
				connection._bIsoLevelInDSDriver = false;
			}

			// The XML helper is disposed before returning. Tracing after this point uses only the
			// finished output string.
			connSettingsFromXmlConfig.Dispose();

			if (bTrace)
			{
				// The exit trace logs the rewritten string with its passwords removed.
				IfxTrace.PDData1(446824543u, 20u, 6u, 0, IfxConnection.RemoveConnectionStringPassword(szOutBuff, true));
			}
			if (bTrace)
			{
				IfxTrace.PDExit(446824543u, 0, pdExitArg);
			}

			return szOutBuff;
		}
	}
}
