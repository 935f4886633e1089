/*
 * Parses a connection string one keyword at a time, checks each value, fills a new pair of
 * settings objects and builds the semicolon-separated string that is handed to the native driver.
 * ReplaceConnectionStringParms walks the regex matches from MatchConnStr and NextMatchConnStr,
 * normalises the quoting of each value and then dispatches on the lowercased key. Each value is
 * stored in DB2ConnSettings or DB2ConnSettingsInternal, written onto the connection, translated
 * into a key=value fragment, or rejected with an exception. A ConnSettingsFromXmlConfig instance
 * records which keywords appeared so that the later configuration step can see them. After the
 * loop, rules spanning several keywords are checked and the credentials are appended, and only
 * then are the caller's settings replaced.
 */
using System;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
    /// <summary>
    /// The underlying connection pool for each DB2Connection object
    /// </summary>
    public sealed partial class DB2ConnPool
    {
        #region Public Methods

        /// <summary>
        /// Validates the connection string keywords, fills the settings and
        /// returns the connection string passed on to the driver
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="szValue"></param>
        /// <param name="pSettings"></param>
        /// <param name="pSettingsInternal"></param>
        /// <param name="bAttach"></param>
        /// <param name="pushDownStrAppended"></param>
        /// <returns>System.String</returns>
        internal static string ReplaceConnectionStringParms(DB2Connection connection, string szValue, 
            ref DB2ConnSettings pSettings, ref DB2ConnSettingsInternal pSettingsInternal, 
            bool bAttach, bool pushDownStrAppended)
        {

            // Collects the string passed to the driver. Each recognised keyword the driver needs
            // adds a fragment ending in ';'. The uid= and pwd= fragments are appended only after
            // the loop, so credentials follow every keyword fragment except the trailing
            // DELIMIDENT one.
            StringBuilder stringbuilder = new StringBuilder("");

            string newSzValue;

            // dbName holds the uppercased database value that goes into the driver string, and
            // dbName_ori_used_for_CLI holds the value as written. The ServerType branch swaps one
            // for the other inside the builder, and both are passed to ProcessFromXmlConfig after
            // the loop.
            string dbName = null, dbName_ori_used_for_CLI = null;

            // Stays empty unless a non-empty ServerType keyword is given; it is copied into
            // modSettings.servertype at the end.
            string servertype = string.Empty;

            // Scratch integer reused by every integer-valued keyword, including query timeout,
            // lifetime, pool sizes, static latch and the mapping flags, not only by the timeout.
            int connectTimeout;
            // The connect timeout is parsed as a double, so fractional input passes the range
            // check. For 2.5, the fragment is ConnectTimeout=2.5; and _iConnectionTimeout is
            // truncated to 2.
            double t;
            // isDBSet and isTCPIP let the Database and Server keywords come in either order.
            // Whichever of the two is parsed second picks or rewrites the dsn=/database= form of
            // the database fragment.
            bool isDBSet = false;
            bool isTCPIP = false;

            //MDR
            // to know which IP or alias the customer originally hits, before MDR IP translation
            // because we need to signal the dead or alive status accordingly
            string hostNameIp = null, port_ori = null;

            // Track the Authentication and ClientEncAlg keywords, so that whichever of the two
            // arrives second can check the value of the first.
            string encryption_algorithm_client = null, authentication = null;             
            // Set whenever DelimIdent appears at all; only then is a DELIMIDENT fragment added
            // after the credentials.
            bool found_delimIdent = false;

            // All parsing writes go to this new object and to modSettingsInternal. The ref
            // parameters are overwritten only at the very end, so an exception thrown part-way
            // leaves the caller's settings variables as they were. Properties written directly on
            // the connection during parsing stay written, though.
            DB2ConnSettings modSettings = new DB2ConnSettings();

            // While the pool is being populated, the passwords already held in pSettings are
            // carried over. The password and trusted-password branches below then leave them
            // alone, because they skip all writes while _bPopulatingPool is set.
            if (connection._bPopulatingPool)
            {
                modSettings._szPwd = pSettings._szPwd;
                modSettings._szTrustedPwd = pSettings._szTrustedPwd;
            }

            // Receives pooling, lifetime, isolation, cursor-hold, capture and concentrator
            // options; it is copied to pSettingsInternal at the end.
            DB2ConnSettingsInternal modSettingsInternal = new DB2ConnSettingsInternal();

            #region Ready for use 582 timeout connection values
            // Records which keywords the connection string supplied, through SetConnStrBitmask1, 2
            // and 3. That record is read by ProcessFromXmlConfig after the loop and by
            // IsDSDriverCfgAttrSet for the isolation level, and the object is disposed afterwards.
            ConnSettingsFromXmlConfig _connSettingsFromXmlConfig = new ConnSettingsFromXmlConfig();
            #endregion

            // Whether to trace is decided once per call, and tracing is skipped once the runtime
            // has started shutting down. The entry trace removes the password from the input
            // string before writing it.
            bool entered = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            UInt64 tid = 0;

            if (entered)
            {
                DB2Trace.PDEntry1(446824543u, 6u, 0,
                    DB2Connection.RemoveConnectionStringPassword(szValue, true));
            }

            // Starts at the string length, which acts as a marker that no match has been processed
            // yet. After each match it becomes the end offset of that match. The first-match check
            // below and the trailing-character check after the loop both rely on it; if no match
            // is ever processed, it stays at the length and the trailing check does nothing.
            int PreviousMatch_Index = szValue.Length;

            // Parsing is regex-driven: each match exposes the named groups key and value. The loop
            // advances with NextMatchConnStr until it gets null or Match.Empty.
            Match tempMatch = MatchConnStr(szValue);

            while (tempMatch != null && Match.Empty != tempMatch)
            {
                // A match that did not succeed rejects the whole string rather than being skipped;
                // see the else branch at the bottom of the loop.
                if (tempMatch.Success)
                {
                    String parsedSzKey = tempMatch.Groups["key"].Value;
                    // Change parsedSzKey tolower
                    string parsedSzKey_tolowwer = parsedSzKey.ToLower(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);

                    string szParsedValue = tempMatch.Groups["value"].Value;
                    // Password keywords skip the quote-matching checks below, because a password
                    // may contain quote characters as ordinary content.
                    bool isPasswordKeyword = DB2ConnPool.isPasswordKeyword(parsedSzKey_tolowwer); 
                    // For a value wrapped in quotes, doubled inner quotes collapse to one and the
                    // outer pair is kept. The raw value "a""b" becomes "a"b", and 'it''s' becomes
                    // 'it's'.
                    if (szParsedValue != null && szParsedValue.Length > 0) {
                        switch (szParsedValue[0]) {
                        case '"':
                            szParsedValue = szParsedValue[0] + szParsedValue.Substring(1, szParsedValue.Length - 2).Replace("\"\"", "\"") + szParsedValue[szParsedValue.Length-1];
                            break;
                        case '\'':
                            szParsedValue = szParsedValue[0] + szParsedValue.Substring(1, szParsedValue.Length - 2).Replace("''", "'") + szParsedValue[szParsedValue.Length - 1];
                            break;
                        }
                    }
                    if (entered)
                    {
                        // In the trace, the value of any key containing pwd or password is masked
                        // with asterisks.
                        DB2Trace.PDData2(446824543u, 15u, 6u, 0, 
                            parsedSzKey_tolowwer, 6u, 0, (parsedSzKey_tolowwer.Contains("pwd") || parsedSzKey_tolowwer.Contains("password")) ? "********" : szParsedValue);
                    }
                    
                    //Throw Argument exception if there is an argument that does not start with single quotes but does end with single quotes
                    //Or Vice Versa
                    //This is not to be done for Password since it can contain single quotes within the password and can actually have a '="'} which can also
                    //be part of a valid password in normal cases           
                    if (!isPasswordKeyword && (szParsedValue.StartsWith("'") && szParsedValue.EndsWith("'")))
                    {
                        //If the key is not Tabletype or schemalist
                        if (parsedSzKey_tolowwer != "tabletype" && parsedSzKey_tolowwer != "schemalist")
                        {
                            // A single-quoted value of any key other than a password, TableType or
                            // SchemaList is rewritten with double quotes, so 'sample' becomes
                            // "sample". Later branches therefore mostly see double-quoted values.
                            // The lowercase copy keeps those quotes, which is why many boolean
                            // branches call TrimQuotes before comparing.
                            szParsedValue = "\"" + szParsedValue.Substring(1, szParsedValue.Length - 2) + "\"";
                        }

                        if (entered)
                        {
                            DB2Trace.PDData2(446824543u, 16u, 6u, 0,
                           parsedSzKey_tolowwer, 6u, 0, (parsedSzKey_tolowwer.Contains("pwd") || parsedSzKey_tolowwer.Contains("password")) ? "********" : szParsedValue);
                        }
                    }
                    else if (tempMatch.Index != 0 && PreviousMatch_Index == szValue.Length)
                    {
                        // This check applies only to the first match, while PreviousMatch_Index
                        // still holds its marker, and only if that match does not start at offset
                        // 0. If the skipped prefix is nothing but '=' with surrounding spaces, the
                        // string is rejected. Because this is an else-if, such a first match skips
                        // the quote checks in the else branch below.
                        string tempSubString = szValue.Substring(0, tempMatch.Index);
                        if (tempSubString.Trim() == "=")
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 31u, 6u, 0, "PROBE ONLY");
                            }
                            throw ODC.InvalidArgument();
                        }
                    }
                    //Throw Argument exception if there is mismatch of quotes
                    else
                    {                        
                        // Surrounding whitespace is trimmed only on this path. Values converted
                        // from single quotes above, and a first match handled by the prefix check,
                        // are not trimmed here.
                        szParsedValue = szParsedValue.Trim();
                        // A value that opens with a quote must close with the same quote. For
                        // example, "abc with no closing double quote is rejected.
                        if (!isPasswordKeyword && szParsedValue.StartsWith("\"") && !szParsedValue.EndsWith("\"") || szParsedValue.StartsWith("'") && !szParsedValue.EndsWith("'"))
                        {

                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 32u, 6u, 0, "PROBE ONLY");
                            }
                            throw ODC.InvalidArgument();
                        }
                        else
                        {
                            // Offset of the first character after the match in the original
                            // string.
                            int match_plus_len_Index = tempMatch.Index + tempMatch.Length;
                            // Also rejects a quote character standing immediately after the
                            // matched text when the value did not open with that quote. So an
                            // unquoted value followed directly by a quote mark is refused.
                            if (!isPasswordKeyword && szValue.Length > match_plus_len_Index && ((!szParsedValue.StartsWith("\"") && szValue[match_plus_len_Index] == '\"') || (!szParsedValue.StartsWith("'") && szValue[match_plus_len_Index] == '\'')))
                            {
                                if (entered)
                                {
                                    DB2Trace.PDData1(446824543u, 33u, 6u, 0, "PROBE ONLY");
                                }
                                throw ODC.InvalidArgument();
                            }
                        }                        
                    }
                    // Lowercase copy used by the boolean and enumerated keywords. It is taken
                    // after quote normalisation, so it may still carry surrounding double quotes.
                    String szValue_lowercase = szParsedValue.ToLower(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);

                    // For Database, the value as written is kept for the CLI. The uppercased value
                    // (sample becomes SAMPLE) is the one that is validated, emitted into the
                    // driver string and stored in dbName.
                    if(parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.Database)
                    {
                        dbName_ori_used_for_CLI = szParsedValue; // this is the original db name

                        szParsedValue = szParsedValue.ToUpper(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);
                        // Rejects three cases: a second Database keyword whose non-empty value
                        // differs from the first (repeating the same value passes), an empty
                        // quoted value, and a value whose first character is one of
                        // NonPrintableNonSpaceChars.
                        if (isDBSet && szParsedValue != dbName && dbName != null && dbName.Length > 0 && szParsedValue != null && szParsedValue.Length > 0  || szParsedValue.Trim() == "''" || szParsedValue.Trim() == "\"\"" || szParsedValue.IndexOfAny(NonPrintableNonSpaceChars) == 0)
                        {

                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 34u, 6u, 0, "PROBE ONLY");
                            }
                            throw ODC.InvalidArgument();
                        }
                        //If data base is sent in as double quotes check and make sure it is not empty
                        if(szParsedValue.StartsWith("\"") && szParsedValue.EndsWith("\""))
                        {
                            // A double-quoted database name must contain something other than
                            // whitespace between the quotes, so "   " is rejected.
                            string tempStr = szParsedValue.Substring(1, szParsedValue.Length - 2);
                            if (tempStr.Trim().Length == 0)
                            {
                                if (entered)
                                {
                                    DB2Trace.PDData1(446824543u, 35u, 6u, 0, "PROBE ONLY");
                                }
                                throw ODC.InvalidArgument();
                            }
                        }
                        else
                        {
                            // An unquoted database name may not contain any of QuoteChars
                            // anywhere.
                            if (!(szParsedValue.IndexOfAny(QuoteChars) == -1))
                            {
                               
                                if (entered)
                                {
                                    DB2Trace.PDData1(446824543u, 36u, 6u, 0, "PROBE ONLY");
                                }
                                throw ODC.InvalidArgument();
                            }
                        }

                        // Choosing the key: database= is used once a Server keyword has been seen,
                        // since that makes the connection TCP/IP. Otherwise dsn= is used when the
                        // provider type is the runtime client driver, and database= in all other
                        // cases. If Server arrives later, its branch rewrites dsn= to database=.
                        if (isTCPIP)
                        {
                            stringbuilder.Append("database=" + szParsedValue + ";");
                        }
                        else
                        {
                            if (DB2ConnPool._eProviderType == DB2_DRIVER_TYPE.SQL_CLI_DRIVER_RUNTIME_CLIENT)
                            {
                                stringbuilder.Append("dsn=" + szParsedValue + ";");
                            }
                            else
                            {
                                stringbuilder.Append("database=" + szParsedValue + ";");
                            }
                        }
                        dbName = szParsedValue;
                        // When test-connection validation is active, the uppercased name is also
                        // recorded on cscValidateEIInfo.
                        if(connection.cscValidateEIInfo != null)
                        {
                            if(connection.cscValidateEIInfo.bValidateEIForTestconn)
                            {
                                connection.cscValidateEIInfo.dbName = szParsedValue;
                            }
                        }

                        // The wrapped connection's pre-connection data gets the uppercased name as
                        // both its DSN and its database name. If that connection already knows a
                        // target database, the fragment just appended is rewritten to point at the
                        // target, and a dsn= fragment is turned into database= as well.
                        if (connection._dbcWrapper != null)
                        {
                            if(connection._dbcWrapper.cscConn != null)
                            {
                                connection._dbcWrapper.cscConn.cscPreConnData.dsnName = szParsedValue;
                                connection._dbcWrapper.cscConn.cscPreConnData.dbName = szParsedValue;
                                if (!string.IsNullOrEmpty(connection._dbcWrapper.cscConn.cscConnInfo.targetDb))
                                {
                                    stringbuilder.Replace("database=" + szParsedValue, "database=" + connection._dbcWrapper.cscConn.cscConnInfo.targetDb);
                                    stringbuilder.Replace("dsn=" + szParsedValue, "database=" + connection._dbcWrapper.cscConn.cscConnInfo.targetDb);
                                }
                            }
                        }
                        // Marks the database as seen. The duplicate check, the Server branch and
                        // the requirement after the loop all depend on this flag.
                        isDBSet = true;
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.UserID || parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.uid || parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.User_ID)
                    {
                        // Only the first UserID, UID or User ID keyword is kept; later ones are
                        // ignored but still set the UID bit. _bconStrHasUID later decides whether
                        // any uid= fragment is emitted.
                        if (modSettings.userid == null)
                        {
                            modSettings._bconStrHasUID = true;
                            modSettings.userid = szParsedValue;
                        }

                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.UID);
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.Password || parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.pwd)
                    {
                        // Only the first non-empty password is stored, and nothing is stored while
                        // the pool is being populated, because the carried-over password is kept
                        // instead. The password is not appended here but after the loop, where it
                        // may first be encrypted.
                        if (modSettings._szPwd == null || modSettings._szPwd.Length == 0)
                        {
                            if (!connection._bPopulatingPool)
                            {
                                modSettings._szPwd = szParsedValue;
                            }
                        }

                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.Password);
                    }
                    // MDR
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.Server)
                    {                        
                        // An empty Server value is ignored entirely: no fragment is added and the
                        // TCP/IP flag is not set.
                        if (szParsedValue.Length != 0)
                        {
                            if (isDBSet)
                            {
                                // Database may already have been emitted as dsn=. A server means
                                // TCP/IP, so every dsn= fragment in the builder becomes database=.
                                stringbuilder.Replace("dsn=", "database=");
                            }
                            // Host and port are split at the last colon, so a host that contains
                            // colons of its own keeps them.
                            int idx = szParsedValue.IndexOf(':');
                            if (idx != -1)
                            {
                                int lastidx = szParsedValue.LastIndexOf(':');
                                // With more than one colon, everything before the last colon is
                                // the host. For fe80::1:50001 the host is fe80::1 and the port is
                                // 50001.
                                if (idx != lastidx)
                                {
                                    string strhostName = szParsedValue.Substring(0, lastidx);
                                    string strPort = szParsedValue.Substring(lastidx + 1, szParsedValue.Length - lastidx - 1);
                                    // When the wrapped connection knows a target host, that host
                                    // and its port replace the parsed ones. In this branch,
                                    // hostNameIp and port_ori are recorded after that replacement.
                                    if (IsCscInitialized)
                                    {
                                        if (connection._dbcWrapper != null)
                                        {
                                            if(connection._dbcWrapper.cscConn != null)
                                            {
                                                if(!string.IsNullOrEmpty(connection._dbcWrapper.cscConn.cscConnInfo.targetHost))
                                                {
                                                    strhostName = connection._dbcWrapper.cscConn.cscConnInfo.targetHost;
                                                    strPort = connection._dbcWrapper.cscConn.cscConnInfo.targetPort.ToString();
                                                }
                                            }
                                        }
                                    }
                                    // The value becomes host;port=N, so that appending it after
                                    // hostname= yields two separate driver keywords.
                                    szParsedValue = strhostName +
                                     ";port=" + strPort;

                                    hostNameIp = strhostName.Replace(" ", "");
                                    port_ori = strPort;
                                }
                                else
                                {
                                    // With exactly one colon, myhost:50001 gives host myhost, port
                                    // 50001 and the value myhost;port=50001. hostNameIp and
                                    // port_ori keep these parsed parts even if a target host then
                                    // replaces the value.
                                    string[] tmpAry = szParsedValue.Split(':');

                                    hostNameIp = tmpAry[0];
                                    port_ori = tmpAry[1];

                                    szParsedValue = tmpAry[0] + ";port=" + tmpAry[1];

                                    if (IsCscInitialized)
                                    {
                                        if (connection._dbcWrapper != null)
                                        {
                                            if (connection._dbcWrapper.cscConn != null)
                                            {
                                                if (!string.IsNullOrEmpty(connection._dbcWrapper.cscConn.cscConnInfo.targetHost))
                                                {
                                                    szParsedValue = connection._dbcWrapper.cscConn.cscConnInfo.targetHost + ";port="
                                                    + connection._dbcWrapper.cscConn.cscConnInfo.targetPort.ToString();
                                                }
                                            }
                                        }
                                    }

                                }
                                // Spaces are removed from the combined value. For example, "my
                                // host : 50001" ends up as myhost;port=50001, while hostNameIp
                                // keeps the unstripped host part.
                                szParsedValue = szParsedValue.Replace(" ", "");
                            }
                            else
                            {
                                // With no colon, port 50000 is assumed, so myhost becomes
                                // myhost;port=50000.
                                hostNameIp = szParsedValue;

                                szParsedValue = szParsedValue + ";port=50000";
                                port_ori = "50000";
                            }


                            // The host and port recorded above are copied to the validation info
                            // and to the wrapped connection's pre-connection data.
                            if (connection.cscValidateEIInfo != null)
                            {
                                if (connection.cscValidateEIInfo.bValidateEIForTestconn)
                                {
                                    connection.cscValidateEIInfo.server = hostNameIp;
                                    connection.cscValidateEIInfo.port = port_ori;
                                }
                            }

                            if (connection._dbcWrapper != null)
                            {
                                if(connection._dbcWrapper.cscConn != null)
                                {
                                    connection._dbcWrapper.cscConn.cscPreConnData.host = hostNameIp;
                                    connection._dbcWrapper.cscConn.cscPreConnData.port = port_ori;
                                }
                            }
                            // Emits protocol=tcpip;hostname=host;port=N; and marks the connection
                            // as TCP/IP, so a later Database keyword uses the database= form.
                            stringbuilder.Append("protocol=tcpip;hostname=" + szParsedValue + ";");
                            isTCPIP = true;
                        }
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.ServerType || parsedSzKey_tolowwer == "Server Type")
                    {
                        // ServerType is passed through. Any database fragment already emitted is
                        // switched back from the uppercased name to the name as written, so
                        // database=SAMPLE becomes database=sample. A Database keyword that comes
                        // after ServerType is not switched back by this step.
                        if (szParsedValue != null && szParsedValue.Length > 0)
                        {
                            stringbuilder.Append("servertype=" + szParsedValue + ";");

                            servertype = szParsedValue;

                            string tmpDB = "dsn=" + dbName;
                            string tmpDB_ori = "dsn=" + dbName_ori_used_for_CLI;
                            stringbuilder.Replace(tmpDB, tmpDB_ori);

                            tmpDB = "database=" + dbName;
                            tmpDB_ori = "database=" + dbName_ori_used_for_CLI;
                            stringbuilder.Replace(tmpDB, tmpDB_ori);
                        }

                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ServerType);
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.ConnectTimeout || parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.Connect_Timeout || parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.ConnectionTimeout || parsedSzKey_tolowwer == "timeout")
                    {
                        // The connect timeout accepts any number from 0 to Int16.MaxValue (32767)
                        // once quotes are trimmed. A non-numeric value throws, and so does an
                        // out-of-range one such as 40000 or -1. An empty value is skipped but
                        // still sets the timeout bit.
                        if (szParsedValue.Length != 0)
                        {
                            try
                            {
                                szParsedValue = TrimQuotes(szParsedValue);
                                t = Double.Parse(szParsedValue);
                            }
                            catch (System.Exception)
                            {
                                if (entered)
                                {
                                    DB2Trace.PDData1(446824543u, 37u, 6u, 0, "PROBE ONLY");
                                }

                                throw ODC.InvalidArgument();
                            }


                            if (t < 0 || t > Int16.MaxValue)
                            {
                                if (entered)
                                {
                                    DB2Trace.PDData1(446824543u, 38u, 6u, 0, "PROBE ONLY");
                                }

                                throw ODC.InvalidArgument();
                            }

                            // The fragment carries the double's text, while the stored setting is
                            // the truncated integer.
                            stringbuilder.Append("ConnectTimeout=" + t + ";");
                            modSettings._iConnectionTimeout = (int)t;
                        }
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Timeout);
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.QueryTimeout || parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.Query_Timeout)
                    {
                        // The query timeout must be a non-negative Int32 once quotes are trimmed.
                        // It is only stored in the settings and is never added to the driver
                        // string.
                        if (szParsedValue.Length != 0)
                        {
                            try
                            {
                                szParsedValue = TrimQuotes(szParsedValue);
                                connectTimeout = Int32.Parse(szParsedValue);
                            }
                            catch (System.Exception)
                            {
                                if (entered)
                                {
                                    DB2Trace.PDData1(446824543u, 39u, 6u, 0, "PROBE ONLY");
                                }

                                throw ODC.InvalidArgument();
                            }


                            if (connectTimeout < 0)
                            {
                                if (entered)
                                {
                                    DB2Trace.PDData1(446824543u, 41u, 6u, 0, "PROBE ONLY");
                                }

                                throw ODC.InvalidArgument();
                            }

                            modSettings._iQueryTimeout = connectTimeout;
                        }
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.QueryTimeout);
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.ConnectionLifetime || "connect lifetime" == parsedSzKey_tolowwer)
                    {
                        // The connection lifetime must parse as an Int32, and no quote trimming is
                        // done first. -1 is stored as -2, every other negative value throws, and
                        // the result goes only into the internal settings.
                        if (szParsedValue.Length != 0)
                        {
                            try
                            {
                                connectTimeout = Int32.Parse(szParsedValue);
                            }
                            catch (System.Exception)
                            {
                                if (entered)
                                {
                                    DB2Trace.PDData1(446824543u, 42u, 6u, 0, "PROBE ONLY");
                                }

                                throw ODC.InvalidArgument();
                            }


                            if (connectTimeout < 0)
                            {
                                if (connectTimeout == -1) // otherwise, exception
                                    connectTimeout = -2;
                                else                      // exception
                                    throw ODC.InvalidArgument();
                            }

                            modSettingsInternal._iLifetime = connectTimeout;
                        }
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ConnLifetime);
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.Pooling)
                    {
                        // Pooling is off only for false or no. Any other value, including an empty
                        // one, turns it on. The pair is echoed with the key as written only when
                        // _bPoolingMax is not set.
                        if ("false" == szValue_lowercase || "no" == szValue_lowercase)
                        {
                            modSettingsInternal._iPooling = 0;
                        }
                        else
                        {
                            modSettingsInternal._iPooling = 1;
                        }

                        if (!_bPoolingMax)
                        {
                            stringbuilder.Append(parsedSzKey + "=" + szParsedValue + ";");
                        }
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Pooling);

                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.MinPoolSize)
                    {
                        // Min Pool Size has no empty-value guard, so an empty value fails
                        // Int32.Parse and throws; negative values throw too. It is compared with
                        // Max Pool Size only after the loop.
                        try
                        {
                            connectTimeout = Int32.Parse(szParsedValue);
                        }
                        catch (System.Exception)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 43u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }


                        if (connectTimeout < 0)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 44u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }

                        if (!_bPoolingMax)
                        {
                            stringbuilder.Append(parsedSzKey + "=" + szParsedValue + ";");
                        }
                        modSettingsInternal._iMinPoolSize = connectTimeout;
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.MinPoolSize);
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.MaxPoolSize)
                    {
                        // Max Pool Size follows the same rules as Min Pool Size. A value of 0 is
                        // accepted and later disables the min/max comparison.
                        try
                        {
                            connectTimeout = Int32.Parse(szParsedValue);
                        }
                        catch (System.Exception)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 45u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }


                        if (connectTimeout < 0)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 46u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }
                        if (!_bPoolingMax)
                        {
                            stringbuilder.Append(parsedSzKey + "=" + szParsedValue + ";");
                        }
                        modSettingsInternal._iMaxPoolSize = connectTimeout;
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.MaxPoolSize);
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.ConnectionReset)
                    {
                        // Connection reset is turned on only by true or yes; any other value
                        // leaves the default.
                        if ("true" == szValue_lowercase || "yes" == szValue_lowercase)
                        {
                            modSettingsInternal._bReset = true;
                        }
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ConnReset);
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.Enlist)
                    {
                        // Enlistment is skipped only for false or no; other values leave the
                        // default.
                        if ("false" == szValue_lowercase || "no" == szValue_lowercase)
                        {
                            modSettingsInternal._bSkipEnlist = true;
                        }
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Enlist);

                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.PersistSecurityInfo || parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.Persist_Security_Info)
                    {
                        // Quotes are trimmed before comparing, so "true" and 'yes' also turn on
                        // persistence. Other values leave the default.
                        szValue_lowercase = TrimQuotes(szValue_lowercase);
                        if ("true" == szValue_lowercase || "yes" == szValue_lowercase)
                        {
                            modSettings._bPersist = true;
                        }
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.PersistSecurityInfo);
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.ConnStrPwdEncrypt)
                    {
                        // Password encryption is switched off only by false or no. This setting
                        // decides whether EncryptString runs after the loop.
                        szValue_lowercase = TrimQuotes(szValue_lowercase);
                        if ("false" == szValue_lowercase || "no" == szValue_lowercase)
                        {
                            modSettings._bConnStrPwdEncrypt = false;
                        }
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.EnsureDefaultDFRM)
                    {
                        // Only true or yes sets the flag; the keyword is not passed into the
                        // driver string.
                        szValue_lowercase = TrimQuotes(szValue_lowercase);
                        if ("true" == szValue_lowercase || "yes" == szValue_lowercase)
                        {
                            modSettings._bEnsureDefaultDFRM = true;
                        }
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.IsolationLevel || parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.Isolation_Level)
                    {
                        // The isolation level is mapped to System.Data.IsolationLevel by its exact
                        // lowercase name. The value transaction sets a flag instead of a level,
                        // and any other value is traced and rejected. Nothing is appended to the
                        // driver string.
                        switch (szValue_lowercase)
                        {
                            case "readcommitted":
                                modSettingsInternal._iIsoLevel = System.Data.IsolationLevel.ReadCommitted;
                                break;
                            case "readuncommitted":
                                modSettingsInternal._iIsoLevel = System.Data.IsolationLevel.ReadUncommitted;
                                break;
                            case "repeatableread":
                                modSettingsInternal._iIsoLevel = System.Data.IsolationLevel.RepeatableRead;
                                break;
                            case "serializable":
                                modSettingsInternal._iIsoLevel = System.Data.IsolationLevel.Serializable;
                                break;
                            case "chaos":
                                modSettingsInternal._iIsoLevel = System.Data.IsolationLevel.Chaos;
                                break;
                            case "transaction":
                                modSettingsInternal._bIsoLevelFromTransaction = true;
                                break;
                            default:
                                if (entered)
                                {
                                    DB2Trace.PDData2(446824543u, 71u, 6u, 0,
                                        parsedSzKey_tolowwer, 6u, 0, szParsedValue);
                                }

                                throw ODC.InvalidArgument();
                        }
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.IsolationLevel);

                    }
                    else if (parsedSzKey_tolowwer == "window handle" || parsedSzKey_tolowwer == "prompt")
                    {
                        // ignore these keys
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.CurrentSchema || parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.Current_Schema)
                    {
                        // The current schema is both stored and passed to the driver under the
                        // lowercased keyword.
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.CurrentSchema);

                        modSettings._szCurrentSchema = szParsedValue;
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.StaticLatch == parsedSzKey_tolowwer)
                    {
                        // Static latch must be a non-negative Int32; it is only stored.
                        try
                        {
                            connectTimeout = Int32.Parse(szParsedValue);
                        }
                        catch (System.Exception)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 47u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }

                        if (connectTimeout < 0)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 48u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }

                        modSettings._iStaticLatch = connectTimeout;
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.CLISchema == parsedSzKey_tolowwer)
                    {
                        // CLISchema and SysSchema are stored and passed through unchanged under
                        // the lowercased key.
                        modSettings._kwCLISchema = szParsedValue;
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SysSchema == parsedSzKey_tolowwer)
                    {
                        modSettings._kwSysSchema = szParsedValue;
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.DBName == parsedSzKey_tolowwer)
                    {
                        // DBName is stored, flagged in the second bitmask and emitted with the
                        // DBName= spelling.
                        modSettings._kwDBName = szParsedValue;

                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.DBName);

                        stringbuilder.Append("DBName=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.TableType == parsedSzKey_tolowwer)
                    {
                        //If table type is not sent with double quotes append double quotes

                        if(!szParsedValue.Trim().StartsWith("\""))
                        {
                            // TableType TABLE becomes "TABLE". A value that, after trimming,
                            // already starts with a double quote is left as it is.
                            szParsedValue = "\"" + szParsedValue + "\"";
                        }
                        modSettings._kwTableType = szParsedValue;
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SchemaList == parsedSzKey_tolowwer)
                    {
                        //If schema list is not sent with double quotes append double quotes
                        if(!szParsedValue.Trim().StartsWith("\""))
                        {
                            // The schema list is wrapped the same way, so A,B becomes "A,B" before
                            // being stored, emitted and flagged.
                            szParsedValue = "\"" + szParsedValue + "\"";
                        }

                        modSettings._kwSchemaList = szParsedValue;
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SchemaList);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ConvertToLong == parsedSzKey_tolowwer)
                    {
                        // ConvertToLong accepts only 0 or 1. It is stored but not emitted.
                        try
                        {
                            connectTimeout = Int32.Parse(szParsedValue);
                        }
                        catch (System.Exception)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 49u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }

                        if (connectTimeout != 0 && connectTimeout != 1)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 51u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }
                        modSettings._kwConvertToLong = connectTimeout;
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.MapDate == parsedSzKey_tolowwer)
                    {
                        // MapDate, MapTime and MapTimestamp each accept 0, 1 or 2. Each is stored
                        // and also emitted under the lowercased key.
                        try
                        {
                            connectTimeout = Int32.Parse(szParsedValue);
                        }
                        catch (System.Exception)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 52u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }

                        if (connectTimeout != 0 && connectTimeout != 1 && connectTimeout != 2)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 53u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }
                        modSettings._kwMapDate = connectTimeout;
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.MapTime == parsedSzKey_tolowwer)
                    {
                        try
                        {
                            connectTimeout = Int32.Parse(szParsedValue);
                        }
                        catch (System.Exception)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 54u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }

                        if (connectTimeout != 0 && connectTimeout != 1 && connectTimeout != 2)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 55u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }
                        modSettings._kwMapTime = connectTimeout;
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.MapTimestamp == parsedSzKey_tolowwer)
                    {
                        try
                        {
                            connectTimeout = Int32.Parse(szParsedValue);
                        }
                        catch (System.Exception)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 56u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }

                        if (connectTimeout != 0 && connectTimeout != 1 && connectTimeout != 2)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 57u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }
                        modSettings._kwMapTimeStamp = connectTimeout;
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.Graphic == parsedSzKey_tolowwer)
                    {
                        // Graphic accepts 0 through 3; it is stored and emitted.
                        try
                        {
                            connectTimeout = Int32.Parse(szParsedValue);
                        }
                        catch (System.Exception)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 58u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }

                        if (connectTimeout != 0 && connectTimeout != 1 && connectTimeout != 2 && connectTimeout != 3)
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 59u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }
                        modSettings._kwGraphic = connectTimeout;
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.Instance == parsedSzKey_tolowwer)
                    {
                        // Instance, Interrupt and Security pass straight through; the last two are
                        // also flagged in the first bitmask.
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.Interrupt == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Interrupt);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.Security == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Security);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SSLClientKeystoredb == parsedSzKey_tolowwer)
                    {
                        // The SSL keystore keywords are passed through under the driver spellings
                        // written here, which differ from the keyword names matched.
                        stringbuilder.Append("SSL_Client_KeystoreDB=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.SSLClientKeystoredb);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SSLClientKeystash == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("SSL_Client_Keystash=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.SSLClientKeystash);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SSLClientLabel == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("SSLClientLabel=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SSLClientLabel);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SSLClientKeystoreDBPassword == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("SSLClientKeystoredbPassword=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SSLClientKeystoreDBPassword);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ConcurrentAccessResolution == parsedSzKey_tolowwer)
                    {
                        // Concurrent access resolution is translated to a number:
                        // currentlycommitted to 1, waitforoutcome to 2 and skiplockeddata to 3.
                        // Anything else throws.
                        szValue_lowercase = TrimQuotes(szValue_lowercase);
                        if (szValue_lowercase == "currentlycommitted")
                        {
                            stringbuilder.Append(parsedSzKey_tolowwer + "= 1; ");
                        }
                        else if (szValue_lowercase == "waitforoutcome")
                        {
                            stringbuilder.Append(parsedSzKey_tolowwer + "= 2; ");
                        }
                        else if (szValue_lowercase == "skiplockeddata")
                        {
                            stringbuilder.Append(parsedSzKey_tolowwer + "= 3; ");
                        }
                        else
                        {
                            if (entered)
                            {
                                DB2Trace.PDData1(446824543u, 77u, 6u, 0, "PROBE ONLY");
                            }

                            throw ODC.InvalidArgument();
                        }
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.Authentication == parsedSzKey_tolowwer)
                    {
                        // Authentication is emitted only if ClientEncAlg has not been seen yet. If
                        // ClientEncAlg came first, it has already emitted
                        // Authentication=SERVER_ENCRYPT. In that case this value is not emitted
                        // again, and it must itself be SERVER_ENCRYPT in any case, or
                        // InvalidConnectionOption is thrown.
                        if (null == encryption_algorithm_client)
                        {                            
                            stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                            authentication = szParsedValue;
                        }
                        else
                        {                            
                            if (encryption_algorithm_client.ToUpperInvariant().Equals("AES") && !szParsedValue.ToUpperInvariant().Equals("SERVER_ENCRYPT"))
                            {
                                if (entered)
                                {
                                    DB2Trace.PDData4(446824543u, 62u, 6u, 0,
                                        parsedSzKey_tolowwer, 6u, 0, szParsedValue, 6u, 0, "ClientEncAlg", 6u, 0, encryption_algorithm_client);
                                }

                                throw ADP.InvalidConnectionOption("Authentication");                                 
                            }                             
                        }

                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Authentication);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.DelimIdent == parsedSzKey_tolowwer)
                    {
                        // DelimIdent values are compared as written, without lowercasing or
                        // trimming quotes. true, yes, 1 and y turn it on; false, no, 0 and n turn
                        // it off; anything else throws. The fragment itself is appended only after
                        // the credentials.
                        found_delimIdent = true;
                        if (szParsedValue == "true" || szParsedValue == "yes" || szParsedValue == "1" || szParsedValue =="y")
                        {
                            modSettings._bDelimIdent = true;
                        }
                        else if (szParsedValue == "false" || szParsedValue == "no" || szParsedValue == "0" || szParsedValue == "n")
                        {
                            modSettings._bDelimIdent = false;
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.HostVarParameters == parsedSzKey_tolowwer)
                    {
                        // HostVarParameters is translated into EnableNamedParameterSupport=true or
                        // EnableNamedParameterSupport=false; any other value throws.
                        szValue_lowercase = TrimQuotes(szValue_lowercase);
                        if ("true" == szValue_lowercase || "yes" == szValue_lowercase)
                        {
                            modSettings._bHostVarParameters = true;
                            stringbuilder.Append("EnableNamedParameterSupport=true;");                                                        
                        }
                        else if ("false" == szValue_lowercase || "no" == szValue_lowercase)
                        {
                            modSettings._bHostVarParameters = false;
                            stringbuilder.Append("EnableNamedParameterSupport=false;");
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }
                    }
                    else if (parsedSzKey_tolowwer == DB2ConnectionString.LowerCaseKEYWORDS.ClientEncAlg)
                    {
                        // If ClientEncAlg is seen first, it is emitted together with
                        // Authentication=SERVER_ENCRYPT, and the client algorithm is recorded as
                        // AES whatever value was given. If Authentication came first, it must be
                        // SERVER_ENCRYPT in any case, or InvalidConnectionOption is thrown.
                        if (null == authentication)
                        {
                            stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";Authentication=SERVER_ENCRYPT;");
                            authentication = "SERVER_ENCRYPT";
                            encryption_algorithm_client = "AES";
                        }
                        else
                        {
                            if (!(authentication.ToUpperInvariant().Equals("SERVER_ENCRYPT")))                                                            
                            {
                                if (entered)
                                {
                                    DB2Trace.PDData4(446824543u, 64u, 6u, 0,
                                        parsedSzKey_tolowwer, 6u, 0, szParsedValue, 6u, 0, "Authentication", 6u, 0, authentication);
                                }

                                throw ADP.InvalidConnectionOption("ClientEncAlg");  
                            }

                            stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                            
                        }                       
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.TrustedContextSystemUserID == parsedSzKey_tolowwer || DB2ConnectionString.LowerCaseKEYWORDS.tcsuid == parsedSzKey_tolowwer || DB2ConnectionString.LowerCaseKEYWORDS.Trusted_Context_System_User_ID == parsedSzKey_tolowwer)
                    {
                        // The first trusted-context user ID is taken while _szTrustedUid is still
                        // the empty string. It also marks the connection as trusted, which changes
                        // which uid= value is emitted after the loop.
                        if (modSettings._szTrustedUid == "")
                        {
                		        modSettings._bTrusted = true;
                		        modSettings._szTrustedUid = szParsedValue;						
                        }
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.TrustedContextSystemUserID);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.TrustedContextSystemPassword == parsedSzKey_tolowwer || DB2ConnectionString.LowerCaseKEYWORDS.tcspwd == parsedSzKey_tolowwer || DB2ConnectionString.LowerCaseKEYWORDS.Trusted_Context_System_Password == parsedSzKey_tolowwer)
                    {
                        // The trusted password is stored only if the field is still empty and the
                        // pool is not being populated, following the same rule as the plain
                        // password.
                        if (modSettings._szTrustedPwd == "")
                        {
                            if (!connection._bPopulatingPool)
                            {
                                modSettings._szTrustedPwd = szParsedValue;
                            }
                        }
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.TrustedContextSystemPassword);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.TrustedContextUserRegistryName == parsedSzKey_tolowwer || DB2ConnectionString.LowerCaseKEYWORDS.tcurn == parsedSzKey_tolowwer || DB2ConnectionString.LowerCaseKEYWORDS.Trusted_Context_User_Registry_Name == parsedSzKey_tolowwer)
                    {
                        if (modSettings._szTrustedUrn == "")
                        {
                            // Only the first trusted user registry name is kept; no fragment is
                            // emitted for it.
                            modSettings._szTrustedUrn = szParsedValue;
                        }
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.executionMode == parsedSzKey_tolowwer)
                    {
                        // This keyword and the ones after it, up to traceFile, are passed through
                        // under their own spellings and flagged in the second bitmask.
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.ExecutionMode);
                        stringbuilder.Append("executionMode=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.allowDynamicSQL == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("allowDynamicSQL=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.AllowDynamicSQL);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.capturedOnly == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("capturedOnly=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.CapturedOnly);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.enableDynamicSQLReplacement == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("enableDynamicSQLReplacement=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.EnableDynamicSQLReplacement);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.maxNonParmSQL == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("maxNonParmSQL=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.MaxNonParmSQL);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.sqlLiteralSubstitution == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("sqlLiteralSubstitution=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SqlLiteralSubstitution);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.traceLevel == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("traceLevel=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.TraceLevel);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.propertiesGroupId == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("propertiesGroupId=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.PropertiesGroupId);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.pureQueryXmlRepository == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("pureQueryXmlRepository=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.PureQueryXmlRepository);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.repositoryRequired == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("repositoryRequired=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.RepositoryRequired);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.captureMode == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("captureMode=" + szParsedValue + ";");
                        // A captureMode of ON, in any case, also sets the internal capture flag.
                        if (szParsedValue.ToString().ToUpperInvariant() == "ON")
                        {
                            modSettingsInternal._bpqCaptureOn = true;
                        }
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.CaptureMode);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.pureQueryXML == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("pureQueryXml=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.PureQueryXml);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.traceFile == parsedSzKey_tolowwer)
                    {
                        stringbuilder.Append("traceFile=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.TraceFile);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.CodePage == parsedSzKey_tolowwer)
                    {
                        // Pass through the vendor specific CodePage key directly 
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.WalletID == parsedSzKey_tolowwer)
                    {
                        // Pass throught the WalletID
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.WalletPwd == parsedSzKey_tolowwer)
                    {
                        // Pass throught the WalletPwd
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.StatementConcentrator == parsedSzKey_tolowwer)
                    {
                        // ## SQL_CONN_STMT_CONCENTRATOR: OFF: 0
                        // ## SQL_CONN_STMT_CONCENTRATOR: LITERALS: 1
                        
                        if (false == ("literals" == szValue_lowercase || "off" == szValue_lowercase))
                        {
                            throw ODC.InvalidArgument();
                        }
                        else
                        {
                            // The concentrator value is stored in lowercase and is not added to
                            // the driver string.
                            modSettingsInternal._szStatementConcentrator = szValue_lowercase;
                        }

                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.StatementConcentrator);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.DisableCursorHold == parsedSzKey_tolowwer)
                    {
                        // DisableCursorHold, RetrieveXmlInBinaryFormat and SkipSynonymProcessing
                        // are strict booleans once quotes are trimmed. Unrecognised values throw,
                        // and only SkipSynonymProcessing also accepts 0 and 1.
                        szValue_lowercase = TrimQuotes(szValue_lowercase);
                        if ("false" == szValue_lowercase || "no" == szValue_lowercase)
                        {
                            modSettingsInternal._bDisableCursorHold = false;
                        }
                        else if ("true" == szValue_lowercase || "yes" == szValue_lowercase)
                        {
                            modSettingsInternal._bDisableCursorHold = true;
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }

                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.DisableCursorHold);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.RetrieveXmlInBinaryFormat == parsedSzKey_tolowwer)
                    {
                        szValue_lowercase = TrimQuotes(szValue_lowercase);
                        if ("false" == szValue_lowercase || "no" == szValue_lowercase)
                        {
                            modSettings._bRetrieveXmlInBinaryFormat = false;
                        }
                        else if ("true" == szValue_lowercase || "yes" == szValue_lowercase)
                        {
                            modSettings._bRetrieveXmlInBinaryFormat = true;
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }

                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.RetrieveXmlInBinaryFormat);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SkipSynonymProcessing == parsedSzKey_tolowwer)
                    {
                        szValue_lowercase = TrimQuotes(szValue_lowercase);
                        if ("false" == szValue_lowercase || "no" == szValue_lowercase || "0" == szValue_lowercase)
                        {
                            modSettings._bSkipSynonymProcessing = false;
                        }
                        else if ("true" == szValue_lowercase || "yes" == szValue_lowercase || "1" == szValue_lowercase)
                        {
                            modSettings._bSkipSynonymProcessing = true;
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }

                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.SkipSynonymProcessing);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.DB2Explain == parsedSzKey_tolowwer)
                    {
                        // DB2Explain is mapped to 0 for off, 1 for snapshot, 2 for table and 3 for
                        // snapshotandtable; anything else throws.
                        szValue_lowercase = TrimQuotes(szValue_lowercase);
                        if ("off" == szValue_lowercase)
                        {
                            modSettings._kwDB2Explain = 0;
                        }
                        else if ("snapshot" == szValue_lowercase)
                        {
                            modSettings._kwDB2Explain = 1;
                        }
                        else if ("table" == szValue_lowercase)
                        {
                            modSettings._kwDB2Explain = 2;
                        }
                        else if ("snapshotandtable" == szValue_lowercase)
                        {
                            modSettings._kwDB2Explain = 3;
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }

                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.DB2Explain);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ClientAccountingString == parsedSzKey_tolowwer)
                    {
                        // The client information keywords are written straight onto connection
                        // properties, not into the driver string. They stay set on the connection
                        // even if a later keyword makes this call throw.
                        connection.InternalClientAccountingInformation = szParsedValue;
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ClientAccountingString);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ClientApplicationName == parsedSzKey_tolowwer)
                    {
                        connection.InternalClientApplicationInformation = szParsedValue;
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ClientApplicationName);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ClientUserID == parsedSzKey_tolowwer)
                    {
                        connection.InternalClientUser = szParsedValue;
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ClientUserID);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ClientWorkstationName == parsedSzKey_tolowwer)
                    {
                        connection.InternalClientWorkStation = szParsedValue;
                        _connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ClientWorkstationName);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ProgramId == parsedSzKey_tolowwer)
                    {

                        connection.InternalClientProgramID = szParsedValue;
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.ProgramId);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ProgramName == parsedSzKey_tolowwer)
                    {
                        connection.InternalClientProgramName = szParsedValue;
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.ProgramName);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SessionTimeZone == parsedSzKey_tolowwer)
                    {
                        szValue_lowercase = TrimQuotes(szValue_lowercase);

                        // if valid offset, then push down. otherwise, unexpected connection failure as exception might be thrown from DB2TimeStampOffset.ConvertTimestampOffsetStringToTotalSeconds()

                        if (DB2TimeStampOffset.IsValidOffset(szValue_lowercase))
                        {
                            // The stored time zone is the lowercase text with its quotes trimmed.
                            modSettings._kwSessionTimeZone = szValue_lowercase;
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }

                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SessionTimeZone);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.InternalProperty9 == parsedSzKey_tolowwer)
                    {
                        // Stored only; no driver fragment is produced.
                        modSettings._szInternalProperty9 = szParsedValue;
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.InternalProperty9);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.CurrentSQLID == parsedSzKey_tolowwer)
                    {
                        // The current SQLID is stored and emitted as CurrentSQLID=.
                        modSettings._kwCurrentSQLID = szParsedValue;
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.CurrentSQLID);
                        stringbuilder.Append("CurrentSQLID=" + szParsedValue.ToString() + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.FitHighPrecisionType == parsedSzKey_tolowwer)
                    {
                        szValue_lowercase = TrimQuotes(szValue_lowercase);
                        // The trimmed lowercase text is converted by
                        // nmpUtils.FitHighPrecisionType_SetStringKeyValue, and only the converted
                        // result is stored.
                        modSettings._kwFitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(szValue_lowercase);

                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.FitHighPrecisionType);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.TargetPrincipal == parsedSzKey_tolowwer)
                    {
                        // The target principal is stored and also emitted as TargetPrincipal=.
                        modSettings._szTargetPrincipal = szParsedValue;
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.TargetPrincipal);
                        stringbuilder.Append("TargetPrincipal=" + szParsedValue + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ConnectNodeNumber == parsedSzKey_tolowwer)
                    {
                        // The node number is parsed to an Int32 for the settings and emitted under
                        // the ConnectNode= spelling.
                        modSettings._iConnectNodeNumber = Int32.Parse(szParsedValue.ToString());
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.ConnectNodeNumber);
                        stringbuilder.Append("ConnectNode=" + szParsedValue.ToString() + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.CurrentPackageSet == parsedSzKey_tolowwer)
                    {
                        
                            // The current package set is emitted under the lowercased key, flagged
                            // and stored.
                            stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                            _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.CurrentPackageSet);
                            modSettings._szCurrentPackageSet = szParsedValue;
   
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.RetryParameterBindingOnError == parsedSzKey_tolowwer)
                    {
                        // false, off, 0 and no emit 0; true, on, 1 and yes emit 1. Any other value
                        // still turns the flag on and is passed through as written.
                        szValue_lowercase = TrimQuotes(szValue_lowercase);
                        if ("false" == szValue_lowercase || "off" == szValue_lowercase || "0" == szValue_lowercase || "no" == szValue_lowercase)
                        {
                            connection._bRetryParameterBindingOnError = false;
                            stringbuilder.Append("RetryParameterBindingOnError=0;");
                        }
                        else if ("true" == szValue_lowercase || "on" == szValue_lowercase || "1" == szValue_lowercase || "yes" == szValue_lowercase)
                        {
                            connection._bRetryParameterBindingOnError = true;
                            stringbuilder.Append("RetryParameterBindingOnError=1;");
                        }                        
                        else
                        {
                            connection._bRetryParameterBindingOnError = true;
                            stringbuilder.Append("RetryParameterBindingOnError=" + szParsedValue.ToString() + ";");
                        }
                        _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.RetryParameterBindingOnError);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.NewPWD == parsedSzKey_tolowwer)
                    {
                        // Quotes are trimmed from the new password. It is emitted only outside
                        // pool population and is not kept in the settings.
                        szParsedValue = TrimQuotes(szParsedValue);
                        if (!connection._bPopulatingPool)
                        {
                            stringbuilder.Append("NewPWD=" + szParsedValue + ";");
                        }
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.EnableEFCaseSensitivity == parsedSzKey_tolowwer)
                    {
                        // Only exactly true or false, after lowercasing and quote trimming, is
                        // accepted.
                        szValue_lowercase = TrimQuotes(szValue_lowercase);
                        if ("true" == szValue_lowercase)
                        {
                            modSettings._bEnableEFCaseSensitivity = true;
                            stringbuilder.Append("EnableEFCaseSensitivity=true;");
                        }
                        else if ("false" == szValue_lowercase)
                        {
                            modSettings._bEnableEFCaseSensitivity = false;
                            stringbuilder.Append("EnableEFCaseSensitivity=false;");
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.CurrentFunctionPath == parsedSzKey_tolowwer)
                    {
                        // The current function path is emitted, flagged in the third bitmask and
                        // stored.
                        stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                        _connSettingsFromXmlConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.CurrentFunctionPath);

                        modSettings._szCurrentFunctionPath = szParsedValue;
                    }
                    else
                    {
                        if (entered)
                        {
                            // Keys not matched by any branch above are traced together with their
                            // values and then handled by the rules below.
                            DB2Trace.PDData2(446824543u, 17u, 6u, 0, 
                                parsedSzKey_tolowwer, 6u, 0, szParsedValue);
                        }


                        // When pushDownStrAppended is set and the wrapped connection exists, only
                        // the four maxtransport keywords are passed through. Every other remaining
                        // key, including those handled by the branches below, is added with its
                        // original spelling to pushDownErrorsStr instead of throwing; Foo=1 adds
                        // Foo; to that list.
                        if (IsCscInitialized && pushDownStrAppended != false && connection._dbcWrapper.cscConn != null)
                        {
                            if (string.Compare(parsedSzKey_tolowwer, "maxtransports", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                            }
                            else if (string.Compare(parsedSzKey_tolowwer, "maxtransportidletime", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                            }
                            else if (string.Compare(parsedSzKey_tolowwer, "maxtransportwaittime", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                            }
                            else if (string.Compare(parsedSzKey_tolowwer, "maxtransportrefreshinterval", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                            }
                            else
                            {
                                connection._dbcWrapper.cscConn.cscConnInfo.pushDownErrorsStr = connection._dbcWrapper.cscConn.cscConnInfo.pushDownErrorsStr + parsedSzKey + ";";
                            }
                        }
                        else if (DB2ConnectionString.LowerCaseKEYWORDS.ClientCorrelationToken == parsedSzKey_tolowwer)
                        {
                            // The correlation token is set on the connection rather than emitted.
                            connection.InternalClientCorrelationToken = szParsedValue;
                            _connSettingsFromXmlConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.ClientCorrelationToken);
                        }
                        else if (DB2ConnectionString.LowerCaseKEYWORDS.SSLServerCertificate == parsedSzKey_tolowwer)
                        {
                            stringbuilder.Append(parsedSzKey_tolowwer + "=" + szParsedValue + ";");
                            _connSettingsFromXmlConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.SSLServerCertificate);
                        }
                        else if (DB2ConnectionString.LowerCaseKEYWORDS.Db2dumpSQLCodes == parsedSzKey_tolowwer)
                        {
                            szValue_lowercase = TrimQuotes(szValue_lowercase);
                            // Db2dumpSQLCodes is emitted unless its value is off.
                            if ("off" != szValue_lowercase)
                            {
                                stringbuilder.Append("Db2dumpSQLCodes=" + szParsedValue + ";");
                                _connSettingsFromXmlConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.Db2dumpSQLCodes);
                            }
                        }
                        else if (DB2ConnectionString.LowerCaseKEYWORDS.Db2DumpSQLCodesInterval == parsedSzKey_tolowwer)
                        {
                            szValue_lowercase = TrimQuotes(szValue_lowercase);
                            // The interval is emitted only when it is non-empty after quote
                            // trimming.
                            if (szValue_lowercase != null && szValue_lowercase.Length > 0)
                            {
                                stringbuilder.Append("Db2DumpSQLCodesInterval=" + szParsedValue + ";");
                                _connSettingsFromXmlConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.Db2DumpSQLCodesInterval);
                            }
                        }
                        // Support the LibraryList keyword                                                
                        else if(DB2ConnectionString.LowerCaseKEYWORDS.LibraryList == parsedSzKey_tolowwer)
                        {
                            // If the value passed in includes spaces but is not enclosed in parens
                            // then remove any quotes and add parens to enclose the list of libraries            
                            if(szParsedValue.Contains(" ") == true)
                            {   
                                // A space-separated list loses its quotes and gains parentheses,
                                // so "LIB1 LIB2" becomes (LIB1 LIB2). A value that already starts
                                // with ( is not wrapped again.
                                szParsedValue = szParsedValue.Replace("\"", "");
                                if (!szParsedValue.StartsWith("("))
                                    szParsedValue = "(" + szParsedValue + ")";
                            }
                            modSettings._kwLibraryList = szParsedValue;
                            stringbuilder.Append(parsedSzKey_tolowwer + "=" +szParsedValue + ";");
                            _connSettingsFromXmlConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.LibraryList);            
                        }                        
                        else if (DB2ConnectionString.LowerCaseKEYWORDS.FetchBufferSize == parsedSzKey_tolowwer)
                        {
                            // The fetch buffer size is stored and emitted under the Fet_Buf_Size
                            // spelling.
                            modSettings._szFetchBufferSize = szParsedValue;
                            _connSettingsFromXmlConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.FetchBufferSize);
                            stringbuilder.Append("Fet_Buf_Size=" + szParsedValue + ";");
                        }
                        else if (DB2ConnectionString.LowerCaseKEYWORDS.TLSVersion == parsedSzKey_tolowwer)
                        {
                            // The TLS version is stored, flagged and passed through.
                            modSettings._szTLSVersion = szParsedValue;
                            _connSettingsFromXmlConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.TLSVersion);
                            stringbuilder.Append(parsedSzKey_tolowwer + "=" +szParsedValue + ";");
                        }
                        else
                        {
                            // Any other keyword is rejected.
                            throw ODC.InvalidArgument();
                        }
                    }

                    // continue with the next match
                    PreviousMatch_Index = tempMatch.Index + tempMatch.Length;
                    // The end offset of this match was recorded just above for the
                    // trailing-character check, and parsing now moves to the next key=value pair.
                    tempMatch = NextMatchConnStr(tempMatch);
                }
                else
                {
                    if (entered)
                    {
                        DB2Trace.PDData1(446824543u, 28u, 6u, 0, "PROBE ONLY");
                    }

                    // An unsuccessful match rejects the whole connection string.
                    throw ODC.InvalidArgument();
                }
            }

            // CSC
            if (IsCscInitialized)
            {
                // After parsing, a target host known on the wrapped connection is appended as
                // protocol=tcpip;hostname=...;port=...; unless the builder already names that
                // hostname. This also covers strings with no Server keyword at all.
                if(connection._dbcWrapper != null)
                {
                    if(connection._dbcWrapper.cscConn != null)
                    {
                        if (!string.IsNullOrEmpty(connection._dbcWrapper.cscConn.cscConnInfo.targetHost))
                        {
                            if (!stringbuilder.ToString().Contains("hostname=" + connection._dbcWrapper.cscConn.cscConnInfo.targetHost))
                            {
                                stringbuilder.Append("protocol=tcpip;hostname=" 
                                + connection._dbcWrapper.cscConn.cscConnInfo.targetHost + ";port="
                                + connection._dbcWrapper.cscConn.cscConnInfo.targetPort.ToString() + ";");
                            }
                        }
                    }
                }
            }

            // A database is required unless bAttach is set, in which case ATTACH=TRUE; is appended
            // and the configuration step is skipped. When there is a database,
            // ProcessFromXmlConfig receives the builder by ref, along with the keyword record,
            // host, port, encryption and authentication values, before the credentials are added.
            if (!isDBSet || (dbName == null || dbName.Length == 0))
            {
                if (!bAttach)
                {
                    if (entered)
                    {
                        DB2Trace.PDData1(446824543u, 18u, 6u, 0, "PROBE ONLY");
                    }

                    throw ODC.InvalidArgument();
                }
                stringbuilder.Append("ATTACH=TRUE;");
            }
            else
            {
                _connSettingsFromXmlConfig.ProcessFromXmlConfig(connection, dbName, hostNameIp,
                    port_ori, encryption_algorithm_client, authentication,
                    dbName, dbName_ori_used_for_CLI, ref modSettings, ref modSettingsInternal, ref stringbuilder);
            }

            // Passwords are encrypted only when three things hold: initialisation raised no
            // exception, ConnStrPwdEncrypt did not switch encryption off, and the pool is not
            // being populated. Because this runs before the credential fragments are added, the
            // driver string receives the encrypted text.
            if (_mInitException == null)
            {
                if (modSettings._bConnStrPwdEncrypt && !connection._bPopulatingPool)
                {
                    modSettings._szPwd = EncryptString(modSettings._szPwd);
                    modSettings._szTrustedPwd = EncryptString(modSettings._szTrustedPwd);
                }
            }

            // Every character after the end of the last match must appear in
            // ValidConnStrTrailChars; otherwise the string is rejected.
            if (PreviousMatch_Index < szValue.Length)
            {

                for (int startInd = PreviousMatch_Index; startInd < szValue.Length; startInd++)
                {
                    if (szValue[startInd].ToString().IndexOfAny(ValidConnStrTrailChars) == -1)
                    {

                        if (entered)
                        {
                            DB2Trace.PDData1(446824543u, 61u, 6u, 0, "PROBE ONLY");
                        }
                        throw ODC.InvalidArgument();
                    }
                }
            }


            // A database name containing any of InvalidConnStrChars is only traced here, not
            // rejected.
            if (dbName != null && dbName.IndexOfAny(InvalidConnStrChars) != -1)
            {
                if (entered)
                {
                    DB2Trace.PDData1(446824543u, 19u, 6u, 0, dbName);
                }
            }

            // With a trusted context, a trusted user ID is mandatory and so is a plain UID
            // keyword, yet the uid= value emitted is the trusted user ID. pwd= carries the trusted
            // password when one was given, and the plain user ID and password are not emitted.
            if (modSettings._bTrusted)
            {
                if (modSettings._szTrustedUid == "")
                {
                    if (entered)
                    {
                        DB2Trace.PDData1(446824543u, 901u, 6u, 0, "PROBE ONLY");
                    }
                    throw ODC.InvalidArgument();
                }
                if (modSettings._bconStrHasUID)
                {
                    stringbuilder.Append("uid=" + modSettings._szTrustedUid + ";");
                }
                else
                {
                    if (entered)
                    {
                        DB2Trace.PDData1(446824543u, 902u, 6u, 0, "PROBE ONLY");
                    }
                    throw ODC.InvalidArgument();
                }
                if (modSettings._szTrustedPwd != "")
                {
                    stringbuilder.Append("pwd=" + modSettings._szTrustedPwd + ";");
                }
            }
            else
            {
                // Without a trusted context, uid= is emitted only if a UID keyword appeared, and
                // pwd= only for a non-empty password. A trusted password given without a trusted
                // user ID is rejected.
                if (modSettings._bconStrHasUID)
                {
                    stringbuilder.Append("uid=" + modSettings.userid + ";");
                }

                if (modSettings._szPwd != null && modSettings._szPwd.Length > 0)
                {
                    stringbuilder.Append("pwd=" + modSettings._szPwd + ";");
                }

                if (modSettings._szTrustedPwd != "")
                {
                    if (entered)
                    {
                        DB2Trace.PDData1(446824543u, 903u, 6u, 0, "PROBE ONLY");
                    }

                    throw ODC.InvalidArgument();
                }
            }

            // Pool sizes are cross-checked only when both are positive. Min Pool Size=10 with Max
            // Pool Size=5 throws, while Max Pool Size=0 skips the check.
            if (modSettingsInternal._iMinPoolSize > 0 && modSettingsInternal._iMaxPoolSize > 0 && modSettingsInternal._iMinPoolSize > modSettingsInternal._iMaxPoolSize)
            {
                if (entered)
                {
                    DB2Trace.PDData1(446824543u, 904u, 6u, 0, "PROBE ONLY");
                }

                throw ODC.InvalidArgument();
            }

            // DELIMIDENT is appended with its own leading separator, after the credentials.
            if (found_delimIdent)
            {
                if (modSettings._bDelimIdent)
                {
                    stringbuilder.Append("; DELIMIDENT=1; ");
                }
                else
                {
                    stringbuilder.Append("; DELIMIDENT=0; ");
                }
            }

            // The server type and the database name as written are saved with the parsed settings.
            modSettings.servertype = servertype;
            modSettings.database_ori = dbName_ori_used_for_CLI;

            newSzValue = stringbuilder.ToString();

            // The caller's settings are replaced only here, after every check has passed.
            pSettings = modSettings;
            pSettingsInternal = modSettingsInternal;

            //check if set isolation level is set using DS-Driver, because verification is not needed if so
            if (_connSettingsFromXmlConfig.IsDSDriverCfgAttrSet(ConnSettingsFromXmlConfig.Bitmask1.IsolationLevel))
            {
                connection._bIsoLevelInDSDriver = true;
            }
            else
            {
                connection._bIsoLevelInDSDriver = false;
            }

            // Disposed after its record has been read by ProcessFromXmlConfig and
            // IsDSDriverCfgAttrSet.
            _connSettingsFromXmlConfig.Dispose();

            if (entered)
            {
                // The result is traced with the password removed.
                DB2Trace.PDData1(446824543u, 20u, 6u, 0,
                    DB2Connection.RemoveConnectionStringPassword(newSzValue, true));
            }

            if (entered)
            {
                DB2Trace.PDExit(446824543u, 0, tid);
            }

            // Returns the driver string; the parsed settings have already been delivered through
            // the ref parameters.
            return newSzValue;
        }

        #endregion
    }
}
