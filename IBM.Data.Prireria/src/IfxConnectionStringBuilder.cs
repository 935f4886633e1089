/*
 * Builds and parses connection strings by keeping two views of each option: the base
 * DbConnectionStringBuilder's string store, keyed by canonical names, and one typed private field
 * per keyword. Any accepted spelling is resolved through the static case-insensitive _keywords map
 * to a Keywords value, and PerformAction switches on that value to set, read or reset the matching
 * field. Setting always goes through the public property, which validates, writes the canonical
 * name from _validKeywords into the base store and then updates the field, so the two views stay
 * in step. Remove and Clear change the base store first and then reset fields. A nested converter
 * lets designers recreate a builder from its connection string.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Security;
using System.Collections.Specialized;
using System.Collections.Generic;

#endregion

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Sealed builder whose ConnectionString comes from the base class's string store, while the
    /// getters, the indexer and Values read the typed private fields. The DefaultProperty attribute
    /// makes Database the property a designer selects first. The TypeConverter attribute routes
    /// design-time conversion through the nested IfxConnectionStringBuilderConverter, which can
    /// turn a builder into an InstanceDescriptor for its string constructor.
    /// </summary>
    [DefaultProperty("Database")]
    [TypeConverter(typeof(IfxConnectionStringBuilderConverter))]
    public sealed class IfxConnectionStringBuilder : System.Data.Common.DbConnectionStringBuilder
    {
        #region ctors
        /// <summary>
        /// Chains to the string constructor with a null string, so no parsing happens and every
        /// option starts at its field initializer.
        /// </summary>
        public IfxConnectionStringBuilder() : this((string)null)
        {
            // Tracing is skipped once the runtime has begun shutting down. IsTraceOn is read once
            // into a local, so the entry and exit calls below stay paired even if tracing is
            // switched on or off while the method runs.
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            if (trace) IfxTrace.PDEntry(446890446u);
            _bDoneConstructor = true;
            if (trace) IfxTrace.PDExit(446890446u, 0, 0);
        }
        /// <summary>
        /// Parses the text through the base ConnectionString setter. That setter clears the builder
        /// and then assigns each parsed pair through this class's indexer, so every value is
        /// converted and validated by the typed properties, and an invalid option throws from this
        /// constructor. A null or empty string skips parsing and leaves all defaults in place.
        /// </summary>
        public IfxConnectionStringBuilder(string connectionString)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            // The connection string reaches the trace call only after
            // IfxConnection.RemoveConnectionStringPassword has processed it, so the raw text with
            // its password is not handed to IfxTrace directly.
            if (trace) IfxTrace.PDEntry1(446890447u, 6, 0, IfxConnection.RemoveConnectionStringPassword(connectionString, true));
            if (connectionString != null && connectionString.Length > 0)
            {
                // Runs while _bDoneConstructor is still false, so the Clear that the base setter
                // performs first skips the per-keyword Reset loop; the fields already hold their
                // initial values at this point, so nothing is lost.
                ConnectionString = connectionString;
            }
            // From here on Clear resets every typed field as well as emptying the base store.
            _bDoneConstructor = true;
            if (trace) IfxTrace.PDExit(446890447u, 0, 0);
        }
        #endregion


        #region Overriden Fns DbConnectionStringBuilder

        /// <summary>
        /// Indexer, to set and get fields of the Connection String Builder programmatically
        /// </summary>
        override public
        object this[string keyword]
        {
            // Resolves any accepted spelling to its Keywords value and returns the typed field,
            // not the stored string: this["uid"] and this["User ID"] return the same UserID text,
            // and this["Max Pool Size"] returns a boxed int. A keyword that was never set returns
            // its default, an empty string for most text options, and an unknown name throws from
            // GetIndex before anything is read.
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890569u, 6, 0, keyword);
                object keywordValue = GetKeywordValue(GetIndex(keyword));
                if (trace) IfxTrace.PDExit(446890569u, 0, 0);
                return keywordValue;
            }
            // A non-null value is routed through PerformAction to the typed property for that
            // keyword, so conversion and range checks apply. Example: this["Pooling"] = "no"
            // passes through ConvertToBoolean to false, and the Pooling setter stores "False" in
            // the base under "Pooling". Assigning null removes the keyword and resets its field
            // instead of storing anything.
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890570u, 6, 0, keyword);
                if (value != null)
                {
                    // GetIndex throws for an unknown keyword before any conversion or store
                    // happens, so a bad name leaves the builder unchanged.
                    Keywords index = GetIndex(keyword);
                    PerformAction(index, value, ActionType.SetKeyword);
                }
                else
                {
                    Remove(keyword);
                }
                if (trace) IfxTrace.PDExit(446890570u, 0, 0);
            }
        }

        /// <summary>
        /// Remove Keyword and its value from the Connection String builder and hence the connection string.
        /// </summary>
        override public
        bool Remove(string keyword)
        {
            // Returns false for a name that is neither a keyword nor an alias, leaving the builder
            // untouched, and true for any known keyword even if it was never set. The canonical
            // name from _validKeywords is used for the base store, so removing through an alias
            // such as "pwd" deletes the "Password" entry that the Password setter wrote.
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            if (trace) IfxTrace.PDEntry1(446891129u, 6, 0, keyword);
            // A null keyword goes to ADP.CheckArgumentNull before the dictionary lookup;
            // Dictionary.TryGetValue would otherwise throw its own ArgumentNullException on a null
            // key.
            ADP.CheckArgumentNull(keyword, "keyword");

            Keywords index;
            bool removed = false;
            if (_keywords.TryGetValue(keyword, out index))
            {
                // The comparison uses the caller's own spelling, lowered with the invariant
                // culture, not the resolved Keywords value, so whether an alias matches here
                // depends on the text in IfxConnectionString.LowerCaseKEYWORDS. Clearing
                // bManSet_Authentication records that Authentication no longer holds a value set
                // through its own property.
                if (keyword.ToLowerInvariant().Equals(IfxConnectionString.LowerCaseKEYWORDS.Authentication))
                {
                    bManSet_Authentication = false;
                }
                // The base entry is removed first and the field reset second; Reset only writes
                // the backing field and never touches the base store, so both steps are needed to
                // keep ConnectionString and the getters in agreement.
                base.Remove(_validKeywords[(int)index]);
                Reset(index);
                // Undoes an Authentication value that ClientEncAlg filled in: when Authentication
                // was not assigned through its own property (bManSet_Authentication false) and
                // still holds a value, removing ClientEncAlg removes it too. The ClientEncAlg
                // property setter writes _Authentication without touching that flag, so setting
                // ClientEncAlg on a fresh builder and then removing it leaves neither keyword in
                // ConnectionString.
                if (keyword.ToLowerInvariant().Equals(IfxConnectionString.LowerCaseKEYWORDS.ClientEncAlg)
                    && (!bManSet_Authentication)
                    && _Authentication != null
                   )
                {
                    // The nested Remove ends without looping: inside it, the Authentication branch
                    // below sees _ClientEncAlg already reset to null and skips its own recursive
                    // call.
                    Remove("Authentication");
                }
                // Removing Authentication also drops ClientEncAlg, since the setters only accept
                // ClientEncAlg alongside SERVER_ENCRYPT. Traced: Remove("Authentication") clears
                // the flag, deletes and resets Authentication, then calls Remove("ClientEncAlg"),
                // which deletes and resets ClientEncAlg and skips its Authentication branch
                // because _Authentication is now null.
                if (keyword.ToLowerInvariant().Equals(IfxConnectionString.LowerCaseKEYWORDS.Authentication)
                    && _ClientEncAlg != null
                   )
                {
                    Remove("ClientEncAlg");
                }
                removed = true;
            }
            if (trace) IfxTrace.PDExit1(446891129u, 0, 0, 34, 0, removed);
            return removed;
        }

        /// <summary>
        /// This function tells if a particular keyword has been set before or not
        /// </summary>
        override public
        bool ShouldSerialize(string keyword)
        {
            // True only when the keyword is known and the base store holds an entry under its
            // canonical name, meaning it was set through a property, the indexer or a parsed
            // connection string. A field that merely holds its default gives false, and an unknown
            // name also gives false rather than throwing.
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            if (trace) IfxTrace.PDEntry1(446891559u, 6, 0, keyword);
            ADP.CheckArgumentNull(keyword, "keyword");

            Keywords keyIndex;
            bool hasValue = false;
            // The alias is translated to the canonical name first, because the base store only
            // ever holds the names from _validKeywords; base.ShouldSerialize("uid") would never
            // find the "User ID" entry.
            if (_keywords.TryGetValue(keyword, out keyIndex) && base.ShouldSerialize(_validKeywords[(int)keyIndex]))
            {
                hasValue = true;
            }

            if (trace) IfxTrace.PDExit1(446891559u, 0, 0, 34, 0, hasValue);
            return hasValue;
        }

        /// <summary>
        /// This function returns true if a particular keyword is set in the connection builder and it gets the value
        /// of the keyword
        /// </summary>
        override public
        bool TryGetValue(string keyword, out object value)
        {
            // Unlike the indexer, this never throws for an unknown keyword; it reports false and
            // leaves value null. A known keyword reports true even if it was never set and returns
            // its typed default, so this cannot tell whether a keyword appears in
            // ConnectionString; ShouldSerialize answers that.
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            if (trace) IfxTrace.PDEntry2(446891560u, 6, 0, keyword, 6, 0, null);
            bool found = false;
            value = null;

            if (keyword != null)
            {
                // Surrounding blanks are trimmed only here: " Server " is found by TryGetValue,
                // while the indexer, Remove, ShouldSerialize and ContainsKey look the name up
                // exactly as given.
                keyword = keyword.Trim();
            }
            Keywords keyIndex;
            if (_keywords.TryGetValue(keyword, out keyIndex))
            {
                value = GetKeywordValue(keyIndex);
                found = true;
            }

            if (trace) IfxTrace.PDExit1(446891560u, 0, 0, 34, 0, found);
            return found;
        }

        /// <summary>
        /// Checks if the keyword value collection has a fixed size or not
        /// </summary>
        override public bool IsFixedSize
        {
            // Always true: the keyword set is fixed by the Keywords enum, and unknown names are
            // rejected by the indexer rather than added as new entries.
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890451u);
                if (trace) IfxTrace.PDExit1(446890451u, 0, 0, 34, 0, true);
                return true;
            }
        }

        /// <summary>
        /// Gets a collection of the valid keywords.
        /// </summary>
        /// <value>ICollection</value>
        override public ICollection Keys
        {
            // Returns one StringCollection shared by all builder instances, built on first use
            // from the canonical names in Keywords order. It lists every supported keyword whether
            // set or not, and never the aliases. Callers receive the shared object itself, so a
            // change made to it through one builder is seen through every other.
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890568u);
                if (_keysCollection == null)
                {
                    // Double-checked locking on a static lock object, so only one collection is
                    // built when several threads ask at once. The local collection is filled
                    // completely before it is published to the static field, so a reader that
                    // skips the lock never sees a partly filled list.
                    lock (_keysCollnLockObj)
                    {
                        if (_keysCollection == null)
                        {
                            StringCollection keysCollection = new StringCollection();
                            keysCollection.AddRange(_validKeywords);
                            _keysCollection = keysCollection;
                        }
                    }
                }
                if (trace) IfxTrace.PDExit1(446890568u, 0, 0, 6, 0, _keysCollection);
                return _keysCollection;
            }
        }

        /// <summary>
        /// Gets a collection of values that are mapped to the keys of the DbConnectionStringBuilder object.
        /// </summary>
        /// <value>ICollection</value>
        override public ICollection Values
        {
            // Builds a new ArrayList on each call holding the typed value of every keyword,
            // defaults included for unset ones, in Keywords order. Entry i pairs with entry i of
            // Keys because both are indexed by the same enum through _validKeywords. Values come
            // from GetKeywordValue, so text options never appear as null here.
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890567u);
                ArrayList values = new ArrayList();
                for (int i = 0; i < _validKeywords.Length; i++)
                {
                    values.Add(GetKeywordValue((Keywords)i));
                }
                if (trace) IfxTrace.PDExit(446890567u, 0, 0);
                return values;
            }
        }

        /// <summary>
        /// Clears the Connection String Builder to blank
        /// </summary>
        override public
        void Clear()
        {
            // Empties the base store, then puts each typed field back to its default through
            // Reset. The base ConnectionString setter calls Clear before parsing, which also
            // happens inside the string constructor; there the _bDoneConstructor guard skips the
            // loop, since the fields still hold their initializers anyway.
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            if (trace) IfxTrace.PDEntry(446891561u);
            base.Clear();
            if (_bDoneConstructor)
            {
                for (int i = 0; i < _validKeywords.Length; i++)
                {
                    Reset((Keywords)i);
                }
            }
            if (trace) IfxTrace.PDExit(446891561u, 0, 0);
        }

        /// <summary>
        /// This function checks to see is a given keyword has been set for a Connection String Builder
        /// </summary>
        override public
        bool ContainsKey(string keyword)
        {
            // Answers whether the name is a supported keyword or alias, not whether a value is
            // present: ContainsKey("uid") is true on an empty builder and ContainsKey("Foo") is
            // false even after any assignment attempt. ShouldSerialize tells whether a value is
            // actually stored.
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            if (trace) IfxTrace.PDEntry1(446891101u, 6, 0, keyword);
            ADP.CheckArgumentNull(keyword, "keyword");
            bool known = _keywords.ContainsKey(keyword);
            if (trace) IfxTrace.PDExit1(446891101u, 0, 0, 34, 0, known);
            return known;
        }
        #endregion

        #region Private Methods IfxConnectionStringBuilder
        /// <summary>
        /// Builds the table mapping each Keywords value, used as an array index, to its canonical
        /// name. That name is the key every property passes to SetValue and the key Remove and
        /// ShouldSerialize use on the base store, so a property's SetValue string must equal its
        /// entry here. The array has Keywords.LastCount slots; a new enum member without a line
        /// here leaves its slot null.
        /// </summary>
        private static
        string[] InitKeywords()
        {
            string[] validKeywords = new string[(int)Keywords.LastCount];
            validKeywords[(int)Keywords.Database] = "Database";
            validKeywords[(int)Keywords.User_ID] = "User ID";
            validKeywords[(int)Keywords.Password] = "Password";
            validKeywords[(int)Keywords.Server] = "Server";
            validKeywords[(int)Keywords.ConnectionLifetime] = "Connection Lifetime";
            validKeywords[(int)Keywords.ConnectionReset] = "Connection Reset";
            validKeywords[(int)Keywords.Enlist] = "Enlist";
            validKeywords[(int)Keywords.MaxPoolSize] = "Max Pool Size";
            validKeywords[(int)Keywords.MinPoolSize] = "Min Pool Size";
            validKeywords[(int)Keywords.PersistSecurityInfo] = "Persist Security Info";
            validKeywords[(int)Keywords.ConnStrPwdEncrypt] = "ConnStrPwdEncrypt";
            validKeywords[(int)Keywords.EnsureDefaultDFRM] = "EnsureDefaultDFRM";
            validKeywords[(int)Keywords.Pooling] = "Pooling";
            validKeywords[(int)Keywords.Connect_Timeout] = "Connect Timeout";
            validKeywords[(int)Keywords.QueryTimeout] = "QueryTimeout";
            validKeywords[(int)Keywords.IsolationLevel] = "IsolationLevel";
            validKeywords[(int)Keywords.CurrentSchema] = "CurrentSchema";
            validKeywords[(int)Keywords.CLISchema] = "CLISchema";
            validKeywords[(int)Keywords.SysSchema] = "SysSchema";
            validKeywords[(int)Keywords.DBName] = "DBName";
            validKeywords[(int)Keywords.TableType] = "TableType";
            validKeywords[(int)Keywords.SchemaList] = "SchemaList";
            validKeywords[(int)Keywords.MapDate] = "MapDate";
            validKeywords[(int)Keywords.MapTime] = "MapTime";
            validKeywords[(int)Keywords.MapTimestamp] = "MapTimestamp";
            validKeywords[(int)Keywords.StaticLatch] = "StaticLatch";
            validKeywords[(int)Keywords.Graphic] = "Graphic";
            validKeywords[(int)Keywords.ConvertToLong] = "ConvertToLong";
            validKeywords[(int)Keywords.Authentication] = "Authentication";
            validKeywords[(int)Keywords.Instance] = "Instance";
            validKeywords[(int)Keywords.Interrupt] = "Interrupt";
            validKeywords[(int)Keywords.ServerType] = "ServerType";
            validKeywords[(int)Keywords.HostVarParameters] = "HostVarParameters";
            validKeywords[(int)Keywords.ClientEncAlg] = "ClientEncAlg";
            validKeywords[(int)Keywords.DelimIdent] = "DelimIdent";
            validKeywords[(int)Keywords.TrustedContextSystemUserID] = "TrustedContextSystemUserID";
            validKeywords[(int)Keywords.TrustedContextSystemPassword] = "TrustedContextSystemPassword";
            validKeywords[(int)Keywords.TrustedContextUserRegistryName] = "TrustedContextUserRegistryName";
            validKeywords[(int)Keywords.Security] = "Security";
            validKeywords[(int)Keywords.SSLClientKeystoredb] = "SSLClientKeystoredb";
            validKeywords[(int)Keywords.SSLClientKeystash] = "SSLClientKeystash";
            validKeywords[(int)Keywords.SSLClientLabel] = "SSLClientLabel";
            validKeywords[(int)Keywords.SSLClientKeystoreDBPassword] = "SSLClientKeystoreDBPassword";
            validKeywords[(int)Keywords.ConcurrentAccessResolution] = "ConcurrentAccessResolution";
            validKeywords[(int)Keywords.executionMode] = "executionMode";
            validKeywords[(int)Keywords.captureMode] = "captureMode";
            validKeywords[(int)Keywords.pureQueryXML] = "pureQueryXML";
            validKeywords[(int)Keywords.traceFile] = "traceFile";
            validKeywords[(int)Keywords.CodePage] = "CodePage";
            validKeywords[(int)Keywords.WalletID] = "WalletID";
            validKeywords[(int)Keywords.WalletPwd] = "WalletPwd";
            validKeywords[(int)Keywords.StatementConcentrator] = "StatementConcentrator";
            validKeywords[(int)Keywords.DisableCursorHold] = "DisableCursorHold";
            validKeywords[(int)Keywords.RetrieveXmlInBinaryFormat] = "RetrieveXmlInBinaryFormat";
            validKeywords[(int)Keywords.SkipSynonymProcessing] = "SkipSynonymProcessing";
            validKeywords[(int)Keywords.DB2Explain] = "DB2Explain";
            validKeywords[(int)Keywords.ClientAccountingString] = "ClientAccountingString";
            validKeywords[(int)Keywords.ClientApplicationName] = "ClientApplicationName";
            validKeywords[(int)Keywords.ClientUserID] = "ClientUserID";
            validKeywords[(int)Keywords.ClientWorkstationName] = "ClientWorkstationName";
            validKeywords[(int)Keywords.ProgramId] = "ProgramId";
            validKeywords[(int)Keywords.ProgramName] = "ProgramName";
            validKeywords[(int)Keywords.SessionTimeZone] = "SessionTimeZone";
            validKeywords[(int)Keywords.FitHighPrecisionType] = "FitHighPrecisionType";
            validKeywords[(int)Keywords.TargetPrincipal] = "TargetPrincipal";
            validKeywords[(int)Keywords.RetryParameterBindingOnError] = "RetryParameterBindingOnError";
            validKeywords[(int)Keywords.ConnectNodeNumber] = "ConnectNodeNumber";
            validKeywords[(int)Keywords.CurrentPackageSet] = "CurrentPackageSet";
            validKeywords[(int)Keywords.InternalProperty9] = "InternalProperty9";
            validKeywords[(int)Keywords.CurrentSQLID] = "CurrentSQLID";
            validKeywords[(int)Keywords.NewPWD] = "NewPWD";
            validKeywords[(int)Keywords.allowDynamicSQL] = "allowDynamicSQL";
            validKeywords[(int)Keywords.capturedOnly] = "capturedOnly";
            validKeywords[(int)Keywords.enableDynamicSQLReplacement] = "enableDynamicSQLReplacement";
            validKeywords[(int)Keywords.maxNonParmSQL] = "maxNonParmSQL";
            validKeywords[(int)Keywords.sqlLiteralSubstitution] = "sqlLiteralSubstitution";
            validKeywords[(int)Keywords.traceLevel] = "traceLevel";
            validKeywords[(int)Keywords.propertiesGroupId] = "propertiesGroupId";
            validKeywords[(int)Keywords.pureQueryXmlRepository] = "pureQueryXmlRepository";
            validKeywords[(int)Keywords.repositoryRequired] = "repositoryRequired";
            validKeywords[(int)Keywords.ClientCorrelationToken] = "ClientCorrelationToken";
            validKeywords[(int)Keywords.EnableEFCaseSensitivity] = "EnableEFCaseSensitivity";
            validKeywords[(int)Keywords.CurrentFunctionPath] = "CurrentFunctionPath";
            validKeywords[(int)Keywords.SSLServerCertificate] = "SSLServerCertificate";
            validKeywords[(int)Keywords.Db2dumpSQLCodes] = "Db2dumpSQLCodes";
            validKeywords[(int)Keywords.Db2DumpSQLCodesInterval] = "Db2DumpSQLCodesInterval";
            validKeywords[(int)Keywords.LibraryList] = "LibraryList";
            validKeywords[(int)Keywords.FetchBufferSize] = "FetchBufferSize";
            validKeywords[(int)Keywords.TLSVersion] = "TLSVersion";
            return validKeywords;
        }

        /// <summary>
        /// Maps every accepted spelling to its Keywords value, ignoring case under the invariant
        /// culture, so "DATABASE", "database" and "Database" all resolve to Keywords.Database.
        /// Several keywords have aliases: "uid", "UserID" and "User ID" all reach User_ID, and
        /// "Connection Timeout" reaches Connect_Timeout. Dictionary.Add throws on a key that equals
        /// an existing one ignoring case, which would make static initialization of this class
        /// fail. The 104 is only an initial capacity.
        /// </summary>
        private static
        Dictionary<string, Keywords> InitHash()
        {
            Dictionary<string, Keywords> hash = new Dictionary<string, Keywords>(104, StringComparer.InvariantCultureIgnoreCase);
            hash.Add("Database", Keywords.Database);
            hash.Add("UserID", Keywords.User_ID);
            hash.Add("User ID", Keywords.User_ID);
            hash.Add("uid", Keywords.User_ID);
            hash.Add("Password", Keywords.Password);
            hash.Add("pwd", Keywords.Password);
            hash.Add("Server", Keywords.Server);
            hash.Add("Connection Lifetime", Keywords.ConnectionLifetime);
            hash.Add("Connection Reset", Keywords.ConnectionReset);
            hash.Add("Enlist", Keywords.Enlist);
            hash.Add("Max Pool Size", Keywords.MaxPoolSize);
            hash.Add("Min Pool Size", Keywords.MinPoolSize);
            hash.Add("PersistSecurityInfo", Keywords.PersistSecurityInfo);
            hash.Add("Persist Security Info", Keywords.PersistSecurityInfo);
            hash.Add("ConnStrPwdEncrypt", Keywords.ConnStrPwdEncrypt);
            hash.Add("EnsureDefaultDFRM", Keywords.EnsureDefaultDFRM);
            hash.Add("Pooling", Keywords.Pooling);
            hash.Add("ConnectTimeout", Keywords.Connect_Timeout);
            hash.Add("Connect Timeout", Keywords.Connect_Timeout);
            hash.Add("Connection Timeout", Keywords.Connect_Timeout);
            hash.Add("QueryTimeout", Keywords.QueryTimeout);
            hash.Add("Query Timeout", Keywords.QueryTimeout);
            hash.Add("IsolationLevel", Keywords.IsolationLevel);
            hash.Add("Isolation Level", Keywords.IsolationLevel);
            hash.Add("CurrentSchema", Keywords.CurrentSchema);
            hash.Add("Current Schema", Keywords.CurrentSchema);
            hash.Add("CLISchema", Keywords.CLISchema);
            hash.Add("SysSchema", Keywords.SysSchema);
            hash.Add("DBName", Keywords.DBName);
            hash.Add("TableType", Keywords.TableType);
            hash.Add("SchemaList", Keywords.SchemaList);
            hash.Add("MapDate", Keywords.MapDate);
            hash.Add("MapTime", Keywords.MapTime);
            hash.Add("MapTimestamp", Keywords.MapTimestamp);
            hash.Add("StaticLatch", Keywords.StaticLatch);
            hash.Add("Graphic", Keywords.Graphic);
            hash.Add("ConvertToLong", Keywords.ConvertToLong);
            hash.Add("Authentication", Keywords.Authentication);
            hash.Add("Instance", Keywords.Instance);
            hash.Add("Interrupt", Keywords.Interrupt);
            hash.Add("ServerType", Keywords.ServerType);
            hash.Add("HostVarParameters", Keywords.HostVarParameters);
            hash.Add("ClientEncAlg", Keywords.ClientEncAlg);
            hash.Add("DelimIdent", Keywords.DelimIdent);
            hash.Add("TrustedContextSystemUserID", Keywords.TrustedContextSystemUserID);
            hash.Add("Trusted Context System User ID", Keywords.TrustedContextSystemUserID);
            hash.Add("tcsuid", Keywords.TrustedContextSystemUserID);
            hash.Add("TrustedContextSystemPassword", Keywords.TrustedContextSystemPassword);
            hash.Add("Trusted Context System Password", Keywords.TrustedContextSystemPassword);
            hash.Add("tcspwd", Keywords.TrustedContextSystemPassword);
            hash.Add("TrustedContextUserRegistryName", Keywords.TrustedContextUserRegistryName);
            hash.Add("Trusted Context User Registry Name", Keywords.TrustedContextUserRegistryName);
            hash.Add("tcurn", Keywords.TrustedContextUserRegistryName);
            hash.Add("Security", Keywords.Security);
            hash.Add("SSLClientKeystoredb", Keywords.SSLClientKeystoredb);
            hash.Add("SSLClientKeystash", Keywords.SSLClientKeystash);
            hash.Add("SSLClientLabel", Keywords.SSLClientLabel);
            hash.Add("SSLClientKeystoreDBPassword", Keywords.SSLClientKeystoreDBPassword);
            hash.Add("ConcurrentAccessResolution", Keywords.ConcurrentAccessResolution);
            hash.Add("executionMode", Keywords.executionMode);
            hash.Add("captureMode", Keywords.captureMode);
            hash.Add("pureQueryXML", Keywords.pureQueryXML);
            hash.Add("traceFile", Keywords.traceFile);
            hash.Add("CodePage", Keywords.CodePage);
            hash.Add("WalletID", Keywords.WalletID);
            hash.Add("WalletPwd", Keywords.WalletPwd);
            hash.Add("StatementConcentrator", Keywords.StatementConcentrator);
            hash.Add("DisableCursorHold", Keywords.DisableCursorHold);
            hash.Add("RetrieveXmlInBinaryFormat", Keywords.RetrieveXmlInBinaryFormat);
            hash.Add("SkipSynonymProcessing", Keywords.SkipSynonymProcessing);
            hash.Add("DB2Explain", Keywords.DB2Explain);
            hash.Add("ClientAccountingString", Keywords.ClientAccountingString);
            hash.Add("ClientApplicationName", Keywords.ClientApplicationName);
            hash.Add("ClientUserID", Keywords.ClientUserID);
            hash.Add("ClientWorkstationName", Keywords.ClientWorkstationName);
            hash.Add("ProgramId", Keywords.ProgramId);
            hash.Add("ProgramName", Keywords.ProgramName);
            hash.Add("SessionTimeZone", Keywords.SessionTimeZone);
            hash.Add("FitHighPrecisionType", Keywords.FitHighPrecisionType);
            hash.Add("TargetPrincipal", Keywords.TargetPrincipal);
            hash.Add("RetryParameterBindingOnError", Keywords.RetryParameterBindingOnError);
            hash.Add("ConnectNodeNumber", Keywords.ConnectNodeNumber);
            hash.Add("CurrentPackageSet", Keywords.CurrentPackageSet);
            hash.Add("InternalProperty9", Keywords.InternalProperty9);
            hash.Add("CurrentSQLID", Keywords.CurrentSQLID);
            hash.Add("NewPWD", Keywords.NewPWD);
            hash.Add("allowDynamicSQL", Keywords.allowDynamicSQL);
            hash.Add("capturedOnly", Keywords.capturedOnly);
            hash.Add("enableDynamicSQLReplacement", Keywords.enableDynamicSQLReplacement);
            hash.Add("maxNonParmSQL", Keywords.maxNonParmSQL);
            hash.Add("sqlLiteralSubstitution", Keywords.sqlLiteralSubstitution);
            hash.Add("traceLevel", Keywords.traceLevel);
            hash.Add("propertiesGroupId", Keywords.propertiesGroupId);
            hash.Add("pureQueryXmlRepository", Keywords.pureQueryXmlRepository);
            hash.Add("repositoryRequired", Keywords.repositoryRequired);
            hash.Add("ClientCorrelationToken", Keywords.ClientCorrelationToken);
            hash.Add("EnableEFCaseSensitivity", Keywords.EnableEFCaseSensitivity);
            hash.Add("CurrentFunctionPath", Keywords.CurrentFunctionPath);
            hash.Add("SSLServerCertificate", Keywords.SSLServerCertificate);
            hash.Add("Db2dumpSQLCodes", Keywords.Db2dumpSQLCodes);
            hash.Add("Db2DumpSQLCodesInterval", Keywords.Db2DumpSQLCodesInterval);
            hash.Add("LibraryList", Keywords.LibraryList);
            hash.Add("FetchBufferSize", Keywords.FetchBufferSize);
            hash.Add("TLSVersion", Keywords.TLSVersion);
            return hash;
        }

        /// <summary>
        /// Restores one typed field to its default without touching the base store; Remove and
        /// Clear take care of the base entry themselves before calling this.
        /// </summary>
        private
        void Reset(Keywords index)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            if (trace) IfxTrace.PDEntry1(446826026u, 6, 0, index);
            PerformAction(index, null, ActionType.Reset);
            if (trace) IfxTrace.PDExit(446826026u, 0, 0);
        }

        /// <summary>
        /// Reads through the PerformAction switch rather than the properties, so it works for
        /// SessionTimeZone, which has no getter, and skips the property getters' trace calls.
        /// </summary>
        private
        object GetKeywordValue(Keywords index)
        {
            return PerformAction(index, null, ActionType.GetKeywordValue);
        }

        /// <summary>
        /// Single dispatcher for all three operations on one keyword. SetKeyword converts the
        /// object value and assigns the public property, so the property's checks and its write
        /// into the base store both run. GetKeywordValue returns the typed backing field, mapping
        /// null text to an empty string for many keywords. Reset writes a default into the field
        /// only. Set and Reset fall out of the switch and return null.
        /// </summary>
        private
        object PerformAction(Keywords index, object value, ActionType action)
        {
            object printValue = value;
            // The five password-like keywords have their value replaced by a fixed mask before the
            // trace call, so the trace entry records which keyword and action were used but not
            // the secret value.
            if (index == Keywords.Password || index == Keywords.TrustedContextSystemPassword || index == Keywords.NewPWD
                || index == Keywords.WalletPwd || index == Keywords.SSLClientKeystoreDBPassword)
            {
                printValue = "******";
            }

            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            if (trace) IfxTrace.PDEntry3(446825566u, 6, 0, index.ToString(), 6, 0, printValue, 6, 0, action.ToString());
            try
            {
                // Each Keywords member except LastCount has a case below; a member without a case
                // lands in default and throws, so a new keyword needs its own case here in
                // addition to the two tables.
                switch (index)
                {
            // Text keywords follow this pattern: Set converts with ConvertToString, which throws
            // on null; Get returns the field or an empty string when it is null; Reset nulls the
            // field so the empty-string fallback applies again.
            case Keywords.Database:
                if (ActionType.SetKeyword == action)
                {
                    Database = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (null != _Database) ? _Database : "";
                }
                else
                {
                    _Database = null;
                }
                break;
            // Whatever alias the caller used, the UserID setter stores the value in the base under
            // "User ID".
            case Keywords.User_ID:
                if (ActionType.SetKeyword == action)
                {
                    UserID = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (null != _UserID) ? _UserID : "";
                }
                else
                {
                    _UserID = null;
                }
                break;
            // Get returns the password in clear text; only the trace entry above is masked.
            case Keywords.Password:
                if (ActionType.SetKeyword == action)
                {
                    Password = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (null != _Password) ? _Password : "";
                }
                else
                {
                    _Password = null;
                }
                break;
            case Keywords.Server:
                if (ActionType.SetKeyword == action)
                {
                    Server = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (null != _Server) ? _Server : "";
                }
                else
                {
                    _Server = null;
                }
                break;
            // Boolean keywords convert with ConvertToBoolean, so "yes", "ON", "1", the int 1 and
            // true all set Pooling to true. Reset restores true, the same value the field
            // initializer gives.
            case Keywords.Pooling:
                if (ActionType.SetKeyword == action)
                {
                    Pooling = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _Pooling;
                }
                else
                {
                    _Pooling = true;
                }
                break;
            // Numeric text such as "5" is parsed by ConvertToInt32; a negative result is rejected
            // by the MinPoolSize setter, not here, and the same applies to MaxPoolSize below.
            case Keywords.MinPoolSize:
                if (ActionType.SetKeyword == action)
                {
                    MinPoolSize = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _MinPoolSize;
                }
                else
                {
                    _MinPoolSize = 0;
                }
                break;
            case Keywords.MaxPoolSize:
                if (ActionType.SetKeyword == action)
                {
                    MaxPoolSize = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _MaxPoolSize;
                }
                else
                {
                    _MaxPoolSize = 0;
                }
                break;
            case Keywords.ConnectionReset:
                if (ActionType.SetKeyword == action)
                {
                    ConnectionReset = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ConnectionReset;
                }
                else
                {
                    _ConnectionReset = false;
                }
                break;
            // Reset puts back 60, matching the field initializer, rather than 0.
            case Keywords.ConnectionLifetime:
                if (ActionType.SetKeyword == action)
                {
                    ConnectionLifeTime = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ConnectionLifetime;
                }
                else
                {
                    _ConnectionLifetime = 60;
                }
                break;
            case Keywords.Enlist:
                if (ActionType.SetKeyword == action)
                {
                    Enlist = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _Enlist;
                }
                else
                {
                    _Enlist = true;
                }
                break;
            case Keywords.StaticLatch:
                if (ActionType.SetKeyword == action)
                {
                    StaticLatch = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _StaticLatch;
                }
                else
                {
                    _StaticLatch = 0;
                }
                break;
            case Keywords.Graphic:
                if (ActionType.SetKeyword == action)
                {
                    Graphic = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _Graphic;
                }
                else
                {
                    _Graphic = 0;
                }
                break;
            case Keywords.ConvertToLong:
                if (ActionType.SetKeyword == action)
                {
                    ConvertToLong = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ConvertToLong;
                }
                else
                {
                    _ConvertToLong = 0;
                }
                break;
            case Keywords.PersistSecurityInfo:
                if (ActionType.SetKeyword == action)
                {
                    PersistSecurityInfo = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _PersistSecurityInfo;
                }
                else
                {
                    _PersistSecurityInfo = false;
                }
                break;
            case Keywords.ConnStrPwdEncrypt:
                if (ActionType.SetKeyword == action)
                {
                    ConnStrPwdEncrypt = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ConnStrPwdEncrypt;
                }
                else
                {
                    _ConnStrPwdEncrypt = true;
                }
                break;
            case Keywords.EnsureDefaultDFRM:
                if (ActionType.SetKeyword == action)
                {
                    EnsureDefaultDFRM = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _EnsureDefaultDFRM;
                }
                else
                {
                    _EnsureDefaultDFRM = false;
                }
                break;
            // Connect_Timeout is the one keyword with a conversion fallback, so text holding a
            // fractional number still yields a timeout instead of failing.
            case Keywords.Connect_Timeout:
                if (ActionType.SetKeyword == action)
                {
                    try
                    {
                        Connect_Timeout = ConvertToInt32(value);
                    }
                    catch
                    { // non-i4 double use case
                        // Falls back to a double and truncates: under a culture with a period as
                        // decimal separator, "2.7" cannot be read by Convert.ToInt32, so it
                        // becomes 2.7 and then 2. A boxed double 2.7 takes the first path instead,
                        // where Convert.ToInt32 rounds it to 3. The bare catch also catches the
                        // setter's own range error, so 40000 is retried as a double and rejected
                        // again by the same check.
                        Connect_Timeout = (int)ConvertToDouble(value);
                    }
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ConnectTimeout;
                }
                else
                {
                    _ConnectTimeout = 0;
                }
                break;
            // Reset restores -1, a value the QueryTimeout setter itself rejects, so -1 appears
            // only as the untouched or reset state.
            case Keywords.QueryTimeout:
                if (ActionType.SetKeyword == action)
                {
                    QueryTimeout = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _QueryTimeout;
                }
                else
                {
                    _QueryTimeout = -1;
                }
                break;
            // Isolation level is kept as free text; no check against a list of levels happens on
            // this path or in the setter.
            case Keywords.IsolationLevel:
                if (ActionType.SetKeyword == action)
                {
                    IsolationLevel = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (null != _IsolationLevel) ? _IsolationLevel : "";
                }
                else
                {
                    _IsolationLevel = null;
                }
                break;
            case Keywords.CurrentSchema:
                if (ActionType.SetKeyword == action)
                {
                    CurrentSchema = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (null != _CurrentSchema) ? _CurrentSchema : "";
                }
                else
                {
                    _CurrentSchema = null;
                }
                break;

            // The schema keywords CLISchema through SchemaList follow the same null-to-empty
            // pattern as Database: their fields start null and Reset nulls them again.
            case Keywords.CLISchema:
                    if (ActionType.SetKeyword == action)
                    {
                        CLISchema = ConvertToString(value);
                    }
                    else if (ActionType.GetKeywordValue == action)
                    {
                        return (null != _CLISchema) ? _CLISchema : "";
                    }
                    else
                    {
                        _CLISchema = null;
                    }
                break;

            case Keywords.SysSchema:
                    if (ActionType.SetKeyword == action)
                    {
                        SysSchema = ConvertToString(value);
                    }
                    else if (ActionType.GetKeywordValue == action)
                    {
                        return (null != _SysSchema) ? _SysSchema : "";
                    }
                    else
                    {
                        _SysSchema = null;
                    }
                break;

            case Keywords.DBName:
                    if (ActionType.SetKeyword == action)
                    {
                        DBName = ConvertToString(value);
                    }
                    else if (ActionType.GetKeywordValue == action)
                    {
                        return (null != _DBName) ? _DBName : "";
                    }
                    else
                    {
                        _DBName = null;
                    }
                break;

            case Keywords.TableType:
                    if (ActionType.SetKeyword == action)
                    {
                        TableType = ConvertToString(value);
                    }
                    else if (ActionType.GetKeywordValue == action)
                    {
                        return (null != _TableType) ? _TableType : "";
                    }
                    else
                    {
                        _TableType = null;
                    }
                break;

            case Keywords.SchemaList:
                    if (ActionType.SetKeyword == action)
                    {
                        SchemaList = ConvertToString(value);
                    }
                    else if (ActionType.GetKeywordValue == action)
                    {
                        return (null != _SchemaList) ? _SchemaList : "";
                    }
                    else
                    {
                        _SchemaList = null;
                    }
                break;

            // Any integer-convertible value reaches the setter here; values outside 0 to 2 are
            // rejected by the MapDate setter, and the same holds for MapTime and MapTimestamp.
            case Keywords.MapDate:
                if (ActionType.SetKeyword == action)
                {
                    MapDate = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _MapDate;
                }
                else
                {
                    _MapDate = 0;
                }
                break;
            case Keywords.MapTime:
                if (ActionType.SetKeyword == action)
                {
                    MapTime = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _MapTime;
                }
                else
                {
                    _MapTime = 0;
                }
                break;
            case Keywords.MapTimestamp:
                if (ActionType.SetKeyword == action)
                {
                    MapTimestamp = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _MapTimestamp;
                }
                else
                {
                    _MapTimestamp = 0;
                }
                break;
            // Checked twice: here against the ClientEncAlg getter, which maps null to empty, and
            // again in the Authentication setter. With ClientEncAlg set, any value other than
            // SERVER_ENCRYPT, compared upper-cased so "server_encrypt" also passes, throws before
            // anything is stored.
            case Keywords.Authentication:
                if (ActionType.SetKeyword == action)
                {
                    string strAuth = ConvertToString(value);
                    if (ClientEncAlg.Length > 0 &&
                        !strAuth.ToUpperInvariant().Equals("SERVER_ENCRYPT")
                       )
                    {
                        throw ADP.InvalidConnectionOption("Authentication");
                    }
                    Authentication = strAuth;
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (null != _Authentication) ? _Authentication : "";
                }
                else
                {
                    _Authentication = null;
                }
                break;
            // Instance text is stored as given with no check, and its field starts null like
            // Database.
            case Keywords.Instance:
                if (ActionType.SetKeyword == action)
                {
                    Instance = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (null != _Instance) ? _Instance : "";
                }
                else
                {
                    _Instance = null;
                }
                break;
            case Keywords.Interrupt:
                if (ActionType.SetKeyword == action)
                {
                    Interrupt = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _Interrupt;
                }
                else
                {
                    _Interrupt = 0;
                }
                break;
            // ServerType starts and resets to an empty string, so Get returns the field without a
            // null check.
            case Keywords.ServerType:
                if (ActionType.SetKeyword == action)
                {
                    ServerType = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ServerType;
                }
                else
                {
                    _ServerType = "";
                }
                break;
            case Keywords.HostVarParameters:
                if (ActionType.SetKeyword == action)
                {
                    HostVarParameters = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _HostVarParameters;
                }
                else
                {
                    _HostVarParameters = false;
                }
                break;
            // Rejects the value when Authentication already holds something other than
            // SERVER_ENCRYPT, then assigns Authentication = SERVER_ENCRYPT through its property
            // before assigning ClientEncAlg. Going through that property sets
            // bManSet_Authentication to true, so on this path a later Remove("ClientEncAlg") keeps
            // Authentication; the ClientEncAlg property used directly leaves the flag alone.
            case Keywords.ClientEncAlg:
                if (ActionType.SetKeyword == action)
                {
                    string strCEA = ConvertToString(value);
                    if (Authentication.Length > 0 &&
                        !Authentication.ToUpperInvariant().Equals("SERVER_ENCRYPT")
                           )
                    {
                        throw ADP.InvalidConnectionOption("ClientEncAlg");
                    }
                    // Automatically set Authentication to SERVER_ENCRYPT.
                    Authentication = "SERVER_ENCRYPT";
                    ClientEncAlg = strCEA;
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (null != _ClientEncAlg) ? _ClientEncAlg : "";
                }
                else
                {
                    _ClientEncAlg = null;
                }
                break;
            // DelimIdent starts and resets to true, unlike most boolean keywords here.
            case Keywords.DelimIdent:
                if (ActionType.SetKeyword == action)
                {
                    DelimIdent = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _DelimIdent;
                }
                else
                {
                    _DelimIdent = true;
                }
                break;
            // The three trusted-context keywords start and reset to an empty string, and Get
            // returns the field as stored without a null fallback.
            case Keywords.TrustedContextSystemUserID:
                if (ActionType.SetKeyword == action)
                {
                    TrustedContextSystemUserID = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _TrustedContextSystemUserID;
                }
                else
                {
                    _TrustedContextSystemUserID = "";
                }
                break;
            // The trusted-context password is one of the keywords whose value is masked in the
            // trace entry, but Get still returns it in clear.
            case Keywords.TrustedContextSystemPassword:
                if (ActionType.SetKeyword == action)
                {
                    TrustedContextSystemPassword = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _TrustedContextSystemPassword;
                }
                else
                {
                    _TrustedContextSystemPassword = "";
                }
                break;
            case Keywords.TrustedContextUserRegistryName:
                if (ActionType.SetKeyword == action)
                {
                    TrustedContextUserRegistryName = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _TrustedContextUserRegistryName;
                }
                else
                {
                    _TrustedContextUserRegistryName = "";
                }
                break;
            // Security is stored as free text with no check against allowed values.
            case Keywords.Security:
                if (ActionType.SetKeyword == action)
                {
                    Security = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _Security;
                }
                else
                {
                    _Security = "";
                }
                break;
                       // start of SSL connection
            case Keywords.SSLClientKeystoredb:
                    // The SSL client keywords are plain text options that reset to an empty
                    // string; SSLClientKeystoreDBPassword is among the keywords masked in the
                    // trace entry.
                    if (ActionType.SetKeyword == action)
                    {
                        SSLClientKeystoredb = ConvertToString(value);
                    }
                    else if (ActionType.GetKeywordValue == action)
                    {
                        return _SSLClientKeystoredb;
                    }
                    else
                    {
                        _SSLClientKeystoredb = "";
                    }
                break;
            case Keywords.SSLClientKeystash:
                    if (ActionType.SetKeyword == action)
                    {
                        SSLClientKeystash = ConvertToString(value);
                    }
                    else if (ActionType.GetKeywordValue == action)
                    {
                        return _SSLClientKeystash;
                    }
                    else
                    {
                        _SSLClientKeystash = "";
                    }
                break;
            case Keywords.SSLClientLabel:
                    if (ActionType.SetKeyword == action)
                    {
                        SSLClientLabel = ConvertToString(value);
                    }
                    else if (ActionType.GetKeywordValue == action)
                    {
                        return _SSLClientLabel;
                    }
                    else
                    {
                        _SSLClientLabel = "";
                    }
                break;
            case Keywords.SSLClientKeystoreDBPassword:
                    if (ActionType.SetKeyword == action)
                    {
                        SSLClientKeystoreDBPassword = ConvertToString(value);
                    }
                    else if (ActionType.GetKeywordValue == action)
                    {
                        return _SSLClientKeystoreDBPassword;
                    }
                    else
                    {
                        _SSLClientKeystoreDBPassword = "";
                    }
                break;
            // Start of Concurrent Access Resolutions
            case Keywords.ConcurrentAccessResolution:
                    // ConcurrentAccessResolution is kept as text and resets to an empty string.
                    if (ActionType.SetKeyword == action)
                    {
                        ConcurrentAccessResolution = ConvertToString(value);
                    }
                    else if (ActionType.GetKeywordValue == action)
                    {
                        return _ConcurrentAccessResolution;
                    }
                    else
                    {
                        _ConcurrentAccessResolution = "";
                    }
                break;

            // The pureQuery keywords use block-scoped cases but behave like the others; their
            // Reset values match their field initializers, for example "" here.
            case Keywords.pureQueryXML:
            {
                if (action == ActionType.SetKeyword)
                {
                    pureQueryXML = ConvertToString(value);
                }
                else if (action == ActionType.GetKeywordValue)
                {
                    return _pureQueryXML;
                }
                else
                {
                    _pureQueryXML = "";
                }
                break;
            }                
            
            // captureMode resets to "OFF", matching its field initializer.
            case Keywords.captureMode:
            {
                if (action == ActionType.SetKeyword)
                {
                    captureMode = ConvertToString(value);
                }
                else if (action == ActionType.GetKeywordValue)
                {
                    return _captureMode;
                }
                else
                {
                    _captureMode = "OFF";
                }
                break;
            }                
            
            // executionMode resets to "DYNAMIC", matching its field initializer.
            case Keywords.executionMode:
            {
                if (action == ActionType.SetKeyword)
                {
                    executionMode = ConvertToString(value);
                }
                else if (action == ActionType.GetKeywordValue)
                {
                    return _executionMode;
                }
                else
                {
                    _executionMode = "DYNAMIC";
                }
                break;
            }                

            case Keywords.traceFile:
            {
                if (action == ActionType.SetKeyword)
                {
                    traceFile = ConvertToString(value);
                }
                else if (action == ActionType.GetKeywordValue)
                {
                    return _traceFile;
                }
                else
                {
                    _traceFile = "";
                }
                break;
            }

            // The three pureQuery booleans here default and reset to false and accept the same
            // spellings as any other ConvertToBoolean input.
            case Keywords.allowDynamicSQL:
            {
                if (ActionType.SetKeyword == action)
                {
                    allowDynamicSQL = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _allowDynamicSQL;
                }
                else
                {
                    _allowDynamicSQL = false;
                }
                break;
            }
            case Keywords.capturedOnly:
            {
                if (ActionType.SetKeyword == action)
                {
                    capturedOnly = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _capturedOnly;
                }
                else
                {
                    _capturedOnly = false;
                }
                break;
            }
            case Keywords.enableDynamicSQLReplacement:
            {
                if (ActionType.SetKeyword == action)
                {
                    enableDynamicSQLReplacement = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _enableDynamicSQLReplacement;
                }
                else
                {
                    _enableDynamicSQLReplacement = false;
                }
                break;
        }
            // Reset writes -1, matching the initializer; the maxNonParmSQL setter has no range
            // check, so negative values are also accepted when set.
            case Keywords.maxNonParmSQL:
            {
                if (ActionType.SetKeyword == action)
                {
                    maxNonParmSQL = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _maxNonParmSQL;
                }
                else
                {
                    _maxNonParmSQL = -1;
                }
                break;
            }
            // Only this path upper-cases the text: this["sqlLiteralSubstitution"] = "enable"
            // stores "ENABLE", while assigning the property directly keeps the caller's case.
            // Reset restores "NOT_SET", matching the initializer.
            case Keywords.sqlLiteralSubstitution:
            {
                if (ActionType.SetKeyword == action)
                {
                    sqlLiteralSubstitution = ConvertToString(value).ToUpperInvariant();
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _sqlLiteralSubstitution;
                }
                else
                {
                    _sqlLiteralSubstitution = "NOT_SET";
                }
                break;
            }
            // traceLevel resets to "OFF", matching its field initializer.
            case Keywords.traceLevel:
            {
                if (ActionType.SetKeyword == action)
                {
                    traceLevel = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _traceLevel;
                }
                else
                {
                   _traceLevel = "OFF";
                }
                break;
            }
            // The remaining pureQuery text keywords reset to an empty string.
            case Keywords.propertiesGroupId:
            {
                if (ActionType.SetKeyword == action)
                {
                    propertiesGroupId = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _propertiesGroupId;
                }
                else
                {
                    _propertiesGroupId = "";
                }
                break;
            }
            case Keywords.pureQueryXmlRepository:
            {
                if (ActionType.SetKeyword == action)
                {
                    pureQueryXmlRepository = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _pureQueryXmlRepository;
                }
                else
                {
                    _pureQueryXmlRepository = "";
                }
                break;
            }
            case Keywords.repositoryRequired:
            {
                if (ActionType.SetKeyword == action)
                {
                    repositoryRequired = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _repositoryRequired;
                }
                else
                {
                    _repositoryRequired = "";
                }
                break;
            }
            //end of pureQuery- code
            // start of CodePage Parameter
            case Keywords.CodePage:
                // CodePage resets to 0, the initializer value; any int is accepted when set.
                if (ActionType.SetKeyword == action)
                {
                    CodePage = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _CodePage;
                }
                else
                {
                    _CodePage = 0;
                }
                break;
            // WalletID is plain text; its companion WalletPwd below is masked in the trace entry.
            case Keywords.WalletID:
                if (ActionType.SetKeyword == action)
                {
                    WalletID = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _WalletID;
                }
                else
                {
                    _WalletID = "";
                }
                break;
            case Keywords.WalletPwd:
                if (ActionType.SetKeyword == action)
                {
                    WalletPwd = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _WalletPwd;
                }
                else
                {
                    _WalletPwd = "";
                }
                break;
            //end of CodePage Parameter
            case Keywords.StatementConcentrator:
                // Allowed values are enforced by the StatementConcentrator setter: "off",
                // "literals" or empty.
                if (ActionType.SetKeyword == action)
                {
                    StatementConcentrator = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _StatementConcentrator;
                }
                else
                {
                    _StatementConcentrator = "";
                }
                break;
            // DisableCursorHold and RetrieveXmlInBinaryFormat default and reset to false.
            case Keywords.DisableCursorHold:
                if (ActionType.SetKeyword == action)
                {
                    DisableCursorHold = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _DisableCursorHold;
                }
                else
                {
                    _DisableCursorHold = false;
                }
                break;
            case Keywords.RetrieveXmlInBinaryFormat:
                if (ActionType.SetKeyword == action)
                {
                    RetrieveXmlInBinaryFormat = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _RetrieveXmlInBinaryFormat;
                }
                else
                {
                    _RetrieveXmlInBinaryFormat = false;
                }
                break;
            // SkipSynonymProcessing starts and resets to true.
            case Keywords.SkipSynonymProcessing:
                if (ActionType.SetKeyword == action)
                {
                    SkipSynonymProcessing = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _SkipSynonymProcessing;
                }
                else
                {
                    _SkipSynonymProcessing = true;
                }
                break;
            // Allowed values are enforced by the DB2Explain setter: off, snapshot, table,
            // snapshotandtable or empty.
            case Keywords.DB2Explain:
                if (ActionType.SetKeyword == action)
                {
                    DB2Explain = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _DB2Explain;
                }
                else
                {
                    _DB2Explain = "";
                }
                break;
            //Supporting New Connection Keyword
            //Support for Additional Connection String Keywords
            case Keywords.ClientAccountingString:
                // The client information keywords, accounting string through program name, are
                // stored as given and reset to an empty string.
                if (ActionType.SetKeyword == action)
                {
                    ClientAccountingString = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ClientAccountingString;
                }
                else
                {
                    _ClientAccountingString = "";
                }
                break;
            case Keywords.ClientApplicationName:
                if (ActionType.SetKeyword == action)
                {
                    ClientApplicationName = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ClientApplicationName;
                }
                else
                {
                    _ClientApplicationName = "";
                }
                break;
            case Keywords.ClientUserID:
                if (ActionType.SetKeyword == action)
                {
                    ClientUserID = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ClientUserID;
                }
                else
                {
                    _ClientUserID = "";
                }
                break;
            case Keywords.ClientWorkstationName:
                if (ActionType.SetKeyword == action)
                {
                    ClientWorkstationName = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ClientWorkstationName;
                }
                else
                {
                    _ClientWorkstationName = "";
                }
                break;
            case Keywords.ProgramId:
                if (ActionType.SetKeyword == action)
                {
                    ProgramId = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ProgramId;
                }
                else
                {
                    _ProgramId = "";
                }
                break;
            case Keywords.ProgramName:
                if (ActionType.SetKeyword == action)
                {
                    ProgramName = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ProgramName;
                }
                else
                {
                    _ProgramName = "";
                }
                break;
            // SessionTimeZone has no property getter, so this Get branch is the only way to read
            // it, through the indexer, TryGetValue or Values.
            case Keywords.SessionTimeZone:
                if (ActionType.SetKeyword == action)
                {
                    SessionTimeZone = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _SessionTimeZone;
                }
                else
                {
                    _SessionTimeZone = "";
                }
                break;
            // InternalProperty9 is handled like any other text keyword here, although its property
            // is hidden from designers.
            case Keywords.InternalProperty9:
                if (ActionType.SetKeyword == action)
                {
                    InternalProperty9 = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _InternalProperty9;
                }
                else
                {
                    _InternalProperty9 = "";
                }
                break;
            // End of new connection keyword
            case Keywords.CurrentSQLID:
                if (ActionType.SetKeyword == action)
                {
                    CurrentSQLID = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _CurrentSQLID;
                }
                else
                {
                    _CurrentSQLID = "";
                }
                break;
            // Stored as a CS_FitHighPrecisionType value, not as text. Set goes through the
            // property, which converts with nmpUtils.FitHighPrecisionType_SetStringKeyValue, and
            // Get converts the enum back with nmpUtils.FitHighPrecisionType_GetStringKeyValue, the
            // same call the property getter makes. Reset sets UnInitialized, matching the field
            // initializer.
            case Keywords.FitHighPrecisionType:
                if (ActionType.SetKeyword == action)
                {
                    FitHighPrecisionType = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return nmpUtils.FitHighPrecisionType_GetStringKeyValue(this._FitHighPrecisionType);
                }
                else
                {
                    _FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;
                }
                break;
            // Get maps a null field to an empty string; setting null never reaches the field
            // because ConvertToString throws first.
            case Keywords.TargetPrincipal:
                if (ActionType.SetKeyword == action)
                {
                   TargetPrincipal = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (_TargetPrincipal == null ? "" : _TargetPrincipal);
                }
                else
                {
                   _TargetPrincipal = "";
                }
                break;
            // RetryParameterBindingOnError starts and resets to true.
            case Keywords.RetryParameterBindingOnError:
                if (ActionType.SetKeyword == action)
                {
                   RetryParameterBindingOnError = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                   return _RetryParameterBindingOnError;
                }
                else
                {
                   _RetryParameterBindingOnError = true;
                }
                break;
            // ConnectNodeNumber accepts any int and resets to 0.
            case Keywords.ConnectNodeNumber:
                if (ActionType.SetKeyword == action)
                {
                    ConnectNodeNumber = ConvertToInt32(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return this._ConnectNodeNumber;
                }
                else
                {
                    _ConnectNodeNumber = 0;
                }
                break;
            // The keywords from CurrentPackageSet on mostly guard Get with a null check even
            // though their fields start and reset to an empty string.
            case Keywords.CurrentPackageSet:
                if (ActionType.SetKeyword == action)
                {
                    CurrentPackageSet = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (_CurrentPackageSet == null ? "" : _CurrentPackageSet);
                }
                else
                {
                    _CurrentPackageSet = "";
                }
                break;
            // NewPWD is one of the masked keywords in the trace entry; Get returns its text in
            // clear.
            case Keywords.NewPWD:
                if(ActionType.SetKeyword == action)
                {
                    NewPWD = ConvertToString(value);
                }
                else if(ActionType.GetKeywordValue == action)
                {
                    return (_NewPWD == null ? "" : _NewPWD);
                }
                else
                {
                    _NewPWD = "";
                }
                break;
            case Keywords.ClientCorrelationToken:
                if (ActionType.SetKeyword == action)
                {
                    ClientCorrelationToken = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _ClientCorrelationToken;
                }
                else
                {
                    _ClientCorrelationToken = "";
                }
                break;
            // EnableEFCaseSensitivity defaults and resets to false.
            case Keywords.EnableEFCaseSensitivity:
                if (ActionType.SetKeyword == action)
                {
                    EnableEFCaseSensitivity = ConvertToBoolean(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _EnableEFCaseSensitivity;
                }
                else
                {
                    _EnableEFCaseSensitivity = false;
                }
                break;
            case Keywords.CurrentFunctionPath:
                if (ActionType.SetKeyword == action)
                {
                    CurrentFunctionPath = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (_CurrentFunctionPath == null ? "" : _CurrentFunctionPath);
                }
                else
                {
                    _CurrentFunctionPath = "";
                }
                break;
            case Keywords.SSLServerCertificate:
                if (ActionType.SetKeyword == action)
                {
                    SSLServerCertificate = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (_SSLServerCertificate == null ? "" : _SSLServerCertificate);
                }
                else
                {
                    _SSLServerCertificate = "";
                }
                break;
            case Keywords.Db2dumpSQLCodes:
                if (ActionType.SetKeyword == action)
                {
                    Db2dumpSQLCodes = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (_Db2dumpSQLCodes == null ? "" : _Db2dumpSQLCodes);
                }
                else
                {
                    _Db2dumpSQLCodes = "";
                }
                break;
            case Keywords.Db2DumpSQLCodesInterval:
                if (ActionType.SetKeyword == action)
                {
                    Db2DumpSQLCodesInterval = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (_Db2DumpSQLCodesInterval == null ? "" : _Db2DumpSQLCodesInterval);
                }
                else
                {
                    _Db2DumpSQLCodesInterval = "";
                }
                break;
            // LibraryList maps a null field to an empty string on Get, like Database.
            case Keywords.LibraryList:
                if (ActionType.SetKeyword == action)
                {
                    LibraryList = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return (null != _LibraryList) ? _LibraryList : "";
                }
                else
                {
                    _LibraryList = null;
                }
                break;
            // Kept as text, such as the default "128K"; no size parsing happens in this class.
            case Keywords.FetchBufferSize:
                if (ActionType.SetKeyword == action)
                {
                    FetchBufferSize = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _FetchBufferSize;
                }
                else
                {
                    _FetchBufferSize = "128K";
                }
                break;
            case Keywords.TLSVersion:
                if (ActionType.SetKeyword == action)
                {
                    TLSVersion = ConvertToString(value);
                }
                else if (ActionType.GetKeywordValue == action)
                {
                    return _TLSVersion;
                }
                else
                {
                    _TLSVersion = "";
                }
                break;
            // Reached only by a value without a case, such as LastCount or an integer cast to
            // Keywords.
            default:
                throw ADP.Argument("Invalid argument for index " + index);
                } // switch
            }
            finally
            {
                // The exit trace runs whether the case returned a value, fell through or threw.
                if (trace) IfxTrace.PDExit(446825566u, 0, 0);
            }
            // Set and Reset end here with null; only GetKeywordValue returns a value from inside
            // the switch.
            return null;
        }

        /// <summary>
        /// Resolves a name or alias to its Keywords value and throws for an unknown name, unlike
        /// TryGetValue and ContainsKey, which report false. The indexer depends on the throw so
        /// that an assignment to an unknown keyword fails before any state changes.
        /// </summary>
        private static
        Keywords GetIndex(string keyword)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            if (trace) IfxTrace.PDEntry1(446825594u, 6, 0, keyword);
            try
            {
                ADP.CheckArgumentNull(keyword, "keyword");
                Keywords index;
                if (IfxConnectionStringBuilder._keywords.TryGetValue(keyword, out index))
                {
                    return index;
                }
                throw ODC.InvalidArgument();
            }
            finally
            {
                if (trace) IfxTrace.PDExit(446825594u, 0, 0);
            }
        }

        /// <summary>
        /// Writes the canonical key into the base store; bool.ToString with a null provider gives
        /// "True" or "False", so Pooling = false appears as Pooling=False in ConnectionString.
        /// </summary>
        private
        void
        SetValue(string keyword, bool value)
        {
            base[keyword] = value.ToString(null);
        }

        /// <summary>
        /// A null format provider means the current culture's number format produces the stored
        /// text, for example "100" for 100.
        /// </summary>
        private
        void
        SetValue(string keyword, int value)
        {
            base[keyword] = value.ToString((IFormatProvider)null);
        }

        /// <summary>
        /// Rejects null before the base store is touched; because each property setter calls this
        /// before assigning its field, a null leaves both the base entry and the field unchanged.
        /// </summary>
        private
        void
        SetValue(string keyword, string value)
        {
            if (null == value)
            {
                throw ODC.InvalidArgument();  // treat null as a non-convertable value
            } else {
                base[keyword] = value;
            }
        }

        /// <summary>
        /// Strings pass through as they are; other types go through Convert.ToString with the
        /// current culture, so the int 5 becomes "5" and the bool true becomes "True".
        /// </summary>
        private static
        string
        ConvertToString(object value) {
            if (null == value) {
                throw ODC.InvalidArgument();
            } else if (value is string) {
                return (string)value;
            }
            return Convert.ToString(value);
        }

        /// <summary>
        /// Boxed ints are unboxed directly. Anything else uses Convert.ToInt32, which parses
        /// strings with the current culture, rounds doubles to the nearest integer with ties to
        /// even (2.5 gives 2, 3.5 gives 4) and throws when the value is out of range or not
        /// numeric.
        /// </summary>
        private static
        int
        ConvertToInt32(object value) {
            if (null == value) {
                throw ODC.InvalidArgument();  // treat null as a non-convertable value
            } else if (value is int) {
                return (int)value;
            }
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// Used only by the Connect_Timeout fallback, after ConvertToInt32 has failed.
        /// </summary>
        private static
        double
        ConvertToDouble(object value) {
            if (null == value) {
                throw ODC.InvalidArgument();   // treat null as a non-convertable value
            } else if (value is double) {
                return(double)value;
            }
            return Convert.ToDouble(value);
        }

        /// <summary>
        /// Accepts, in order: a bool; an int that is exactly 1 or 0, so the int 2 throws; a string
        /// matching yes, true, on or 1, or no, false, off or 0, in any case; then whatever
        /// Convert.ToBoolean accepts. Only ints are range-checked, so a long 2 reaches
        /// Convert.ToBoolean and gives true.
        /// </summary>
        private static
        bool
        ConvertToBoolean(object value) {
            ADP.CheckArgumentNull(value, "value");
            if (value is bool) {
                return (bool)value;
            } else {
                if (value is int) {
                    int intValue = (int)value;
                    if (intValue == 1) {
                        return true;
                    }
                    if (intValue == 0) {
                        return false;
                    }
                    throw ADP.Argument("value=" + value.ToString()); // invalid int#
                }

                string s = (value as string);
                if (s != null) {
                    // Lowered with the invariant culture, so matching does not depend on the
                    // current culture's casing rules.
                    s = s.ToLowerInvariant();
                    if ((s == "yes" || s == "true" || s == "on" || s == "1")) {
                        return true;
                    }
                    if ((s == "no" || s == "false" || s == "off" || s == "0")) {
                        return false;
                    }
                }

                bool result;
                try {
                    // Only a FormatException, such as from "maybe", is rewrapped as an argument
                    // error; other failures such as the InvalidCastException for a DateTime
                    // propagate unchanged.
                    result = Convert.ToBoolean(value);
                }
                catch (FormatException e) {
                    throw ADP.Argument(e.Message);
                }
                return result;
            }
        }
        #endregion

        #region IfxConnectionStringBuilderConverter Class
        /// <summary>
        /// Lets design-time code serialization rebuild a builder. Asked for an InstanceDescriptor,
        /// it describes a call to the public string constructor with the builder's current
        /// ConnectionString; other conversions go to ExpandableObjectConverter, which also lets a
        /// property grid show the builder's properties as an expandable node.
        /// </summary>
        internal sealed class IfxConnectionStringBuilderConverter : ExpandableObjectConverter
        {
            public IfxConnectionStringBuilderConverter()
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446825562u);
                if (trace) IfxTrace.PDExit(446825562u, 0, 0);
            }

            /// <summary>
            /// Claims InstanceDescriptor support in any context; other target types are answered by
            /// the base converter.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
		bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
		if (trace) IfxTrace.PDEntry(446825563u);
		bool canConvert;
                if (typeof(InstanceDescriptor) == destinationType) {
                    canConvert =  true;
                } else {
                    canConvert =  base.CanConvertTo(context, destinationType);
                }
		if (trace) IfxTrace.PDExit1(446825563u, 0, 0, 6, 0, canConvert.ToString());
		return canConvert;
            }

            /// <summary>
            /// A null destinationType throws. An InstanceDescriptor request for an
            /// IfxConnectionStringBuilder is answered here; everything else, including an
            /// InstanceDescriptor request for some other value, falls through to the base converter
            /// after the finally block has already traced the exit.
            /// </summary>
            [SecuritySafeCritical]
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry4(446825564u, 6, 0, context, 6, 0, culture, 6, 0, value, 6, 0, destinationType);
                try
                {
                    if(null == destinationType) {
                        throw ADP.ArgumentNull("destinationType");
                    } else if((typeof(InstanceDescriptor) == destinationType) && (value is IfxConnectionStringBuilder)) {
                        return ConvertToInstanceDescriptor((IfxConnectionStringBuilder)value);
                    }
                }
                finally
                {
                if (trace) IfxTrace.PDExit(446825564u, 0, 0);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Looks up the single-string constructor by reflection and pairs it with the
            /// connection string, so the regenerated code recreates the builder by parsing that
            /// text again through the indexer and the typed properties.
            /// </summary>
            [SecuritySafeCritical]
            private static InstanceDescriptor ConvertToInstanceDescriptor(IfxConnectionStringBuilder builder)
            {
                Type[] types = new Type[] { typeof(string) };
                object[] arguments = new object[] { builder.ConnectionString };
                System.Reflection.ConstructorInfo constructorInfo = typeof(IfxConnectionStringBuilder).GetConstructor(types);
                return new InstanceDescriptor(constructorInfo, arguments);
            }
        }
        #endregion

        #region Enumerations Declared

        // ISSUE: When more keywords are added, make sure to update InitKeywords and InitHash
        // with the new keywords added
        internal enum Keywords
        {
            /// <summary>
            /// Member order fixes each keyword's index into _validKeywords, so Keys and Values list
            /// keywords in this order. Besides InitKeywords and InitHash, a new member needs a
            /// PerformAction case, a backing field and a property whose SetValue key equals its
            /// canonical name.
            /// </summary>
            Database,
            User_ID,
            Password,
            Server,
            ConnectionLifetime,
            ConnectionReset,
            Enlist,
            MaxPoolSize,
            MinPoolSize,
            PersistSecurityInfo,
            ConnStrPwdEncrypt,
            EnsureDefaultDFRM,
            Pooling,
            Connect_Timeout,
            QueryTimeout,
            IsolationLevel,
            CurrentSchema,
            CLISchema,
            SysSchema,
            DBName,
            TableType,
            SchemaList,
            MapDate,
            MapTime,
            MapTimestamp,
            StaticLatch,
            Graphic,
            ConvertToLong,
            Authentication,
            Instance,
            Interrupt,
            ServerType,
            HostVarParameters,
            ClientEncAlg,
            DelimIdent,
            TrustedContextSystemUserID,
            TrustedContextSystemPassword,
            TrustedContextUserRegistryName,
            Security,
            SSLClientKeystoredb,
            SSLClientKeystash,
            SSLClientLabel,
            SSLClientKeystoreDBPassword,
            ConcurrentAccessResolution,
            executionMode,
            captureMode,
            pureQueryXML,
            traceFile,
            CodePage,
            WalletID,
            WalletPwd,
            StatementConcentrator,
            DisableCursorHold,
            RetrieveXmlInBinaryFormat,
            SkipSynonymProcessing,
            DB2Explain,
            ClientAccountingString,
            ClientApplicationName,
            ClientUserID,
            ClientWorkstationName,
            ProgramId,
            ProgramName,
            SessionTimeZone,
            FitHighPrecisionType,
            TargetPrincipal,
            RetryParameterBindingOnError,
            ConnectNodeNumber,
            CurrentPackageSet,
            InternalProperty9,
            CurrentSQLID,
            NewPWD,
            allowDynamicSQL,
            capturedOnly,
            enableDynamicSQLReplacement,
            maxNonParmSQL,
            sqlLiteralSubstitution,
            traceLevel,
            propertiesGroupId,
            pureQueryXmlRepository,
            repositoryRequired,
            ClientCorrelationToken,
            EnableEFCaseSensitivity,
            CurrentFunctionPath,
            SSLServerCertificate,
            Db2dumpSQLCodes,
            Db2DumpSQLCodesInterval,
            LibraryList,
            FetchBufferSize,
            TLSVersion,
            /// <summary>
            /// Not a keyword: it equals the number of members before it, sizes _validKeywords and
            /// bounds the loops in Values and Clear; it has no PerformAction case and no table
            /// entry.
            /// </summary>
            LastCount                       // Internal Use
        }

        /// <summary>
        /// Selects the branch in PerformAction; Reset and GetKeywordValue ignore the value
        /// argument, and callers pass null for it.
        /// </summary>
        private enum ActionType
        {
            SetKeyword,
            Reset,
            GetKeywordValue,
        };
        #endregion

        #region Private Fields
        /// <summary>
        /// False while the constructors run; Clear reads it so that the clear done by the base
        /// ConnectionString setter during construction skips the per-keyword reset.
        /// </summary>
        private bool _bDoneConstructor;

        /// <summary>
        /// Built once when the class is initialized and shared by all instances; code here only
        /// reads it by Keywords index.
        /// </summary>
        private static readonly string[] _validKeywords = InitKeywords();
        /// <summary>
        /// Visible to the rest of the assembly; every name lookup in this class goes through it, so
        /// its case-insensitive comparer decides which spellings are accepted.
        /// </summary>
        internal static readonly Dictionary<string, Keywords> _keywords = InitHash();
        /// <summary>
        /// Built lazily by Keys and shared by all instances; null until the first request.
        /// </summary>
        private static StringCollection _keysCollection = null;
        private static readonly object _keysCollnLockObj = new object();

        /// <summary>
        /// Text fields without an initializer start null; their getters and GetKeywordValue map
        /// null to an empty string.
        /// </summary>
        private string _Database;
        private string _UserID;
        private string _Password;
        private string _Server;
        private string _IsolationLevel;
        private string _CurrentSchema;
        private string _CLISchema;
        private string _SysSchema;
        private string _DBName;
        private string _TableType;
        private string _SchemaList;
        private string _Instance;
        private string _ClientEncAlg;
        /// <summary>
        /// For the pool, timeout and flag settings from here to _QueryTimeout, the Reset branches
        /// in PerformAction write the same defaults, so a new builder and a cleared one read the
        /// same values.
        /// </summary>
        private int _MinPoolSize = 0;
        private int _MaxPoolSize = 0;
        private int _ConnectTimeout = 0;
        private int _ConnectionLifetime = 60;
        private bool _ConnectionReset = false;
        private bool _Pooling = true;
        private bool _Enlist = true;
        private bool _PersistSecurityInfo = false;
        private bool _ConnStrPwdEncrypt = true;
        private bool _EnsureDefaultDFRM = false;
        /// <summary>
        /// -1 marks the unset state; the setter accepts only 0 and above.
        /// </summary>
        private int _QueryTimeout = -1;
        private int _MapDate = 0;
        private int _MapTime = 0;
        private int _MapTimestamp = 0;
        private int _StaticLatch = 0;
        private int _Graphic = 0;
        private int _ConvertToLong = 0;
        /// <summary>
        /// Null until set; written either by the Authentication setter or directly by the
        /// ClientEncAlg setter.
        /// </summary>
        private string _Authentication;
        private int _Interrupt = 0;
        private string _ServerType = "";
        private bool _HostVarParameters = false;
        /// <summary>
        /// True once Authentication has been assigned through its property. Remove clears it when
        /// Authentication is removed, and reads it to decide whether removing ClientEncAlg also
        /// removes an Authentication value filled in automatically.
        /// </summary>
        private bool bManSet_Authentication = false;
        private bool _DelimIdent = true;
        private string _TrustedContextSystemUserID = "";
        private string _TrustedContextSystemPassword = "";
        private string _TrustedContextUserRegistryName = "";
        private string _Security = "";
        private string _SSLClientKeystoredb = "";
        private string _SSLClientKeystash = "";
        private string _SSLClientLabel = "";
        private string _SSLClientKeystoreDBPassword = "";
        private string _ConcurrentAccessResolution = "";
        private string _executionMode = "DYNAMIC";
        private string _captureMode = "OFF";
        private string _pureQueryXML = "";
        private string _traceFile = "";
        private int _CodePage = 0;
        private string _WalletID = "";
        private string _WalletPwd = "";
        private string _StatementConcentrator = "";
        private bool _DisableCursorHold = false;
        private bool _RetrieveXmlInBinaryFormat = false;
        private bool _SkipSynonymProcessing = true;
        private string _DB2Explain = "";
        private string _ClientAccountingString = "";
        private string _ClientApplicationName = "";
        private string _ClientUserID = "";
        private string _ClientWorkstationName = "";
        private string _ProgramId = "";
        private string _ProgramName = "";
        private string _SessionTimeZone = "";
        /// <summary>
        /// Holds the converted enum rather than the caller's text; the property converts in both
        /// directions through nmpUtils.
        /// </summary>
        private CS_FitHighPrecisionType _FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;
        private string _TargetPrincipal = "";
        private bool _RetryParameterBindingOnError = true;
        private int _ConnectNodeNumber = 0;
        private string _CurrentPackageSet = "";
        private string _InternalProperty9 = "";
        private string _CurrentSQLID = "";
        private string _NewPWD = "";
        private bool _allowDynamicSQL = false;
        private bool _capturedOnly = false;
        private bool _enableDynamicSQLReplacement = false;
        private int _maxNonParmSQL = -1;
        /// <summary>
        /// Starts as "NOT_SET", the same text Reset writes back.
        /// </summary>
        private string _sqlLiteralSubstitution = "NOT_SET";
        private string _traceLevel = "OFF";
        private string _propertiesGroupId = "";
        private string _pureQueryXmlRepository = "";
        private string _repositoryRequired = "";
        private bool _EnableEFCaseSensitivity = false;
        private string _ClientCorrelationToken = "";
        private string _CurrentFunctionPath = "";
        private string _SSLServerCertificate = "";
        private string _Db2dumpSQLCodes = "";
        private string _Db2DumpSQLCodesInterval = "";
        private string _LibraryList = "";
        /// <summary>
        /// Kept as text with the default "128K"; the setter performs no parsing.
        /// </summary>
        private string _FetchBufferSize = "128K";
        private string _TLSVersion = "";

        #endregion

        #region Pubilc Properties
        /// <summary>
        /// Default property of the class. RefreshProperties.All, used on most properties here,
        /// tells a property grid to reread all values after a change, which matters because setting
        /// ClientEncAlg also changes Authentication.
        /// </summary>
        [
        DisplayName("Database"),
        ResCategory("IfxConnectionStringBuilder_Category_Source"),
        ResDescription("IfxConnectionStringBuilder_Database"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string Database {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890575u);
                string str = (null != _Database) ? _Database : "";
                if (trace) IfxTrace.PDExit1(446890575u, 0, 0, 6, 0, str);
                return str;
     }
            // Order shared by the plain setters: SetValue first, so a null value throws before the
            // field changes, then the backing field.
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890576u, 6, 0, value);
                SetValue("Database", value);
                _Database = value;
                if (trace) IfxTrace.PDExit(446890576u, 0, 0);
     }
        }

        /// <summary>
        /// Reachable through the aliases "UserID", "User ID" and "uid", but always stored under
        /// "User ID" in the base store.
        /// </summary>
        [
        DisplayName("UserID"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_UserID"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string UserID {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890448u);
                string str = (null != _UserID) ? _UserID : "";
                if (trace) IfxTrace.PDExit1(446890448u, 0, 0, 6, 0, str);
                return str;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890449u, 6, 0, value);
                SetValue("User ID", value);
                _UserID = value;
                if (trace) IfxTrace.PDExit(446890448u, 0, 0);
     }
        }

        /// <summary>
        /// Traces a mask in place of the value on both get and set; PasswordPropertyText makes a
        /// property grid hide the text as it is typed.
        /// </summary>
        [
        DisplayName("Password"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_Password"),
        PasswordPropertyText(true),
        RefreshProperties(RefreshProperties.All)
        ]
        public string Password {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890573u);
                if (trace) IfxTrace.PDExit1(446890573u, 0, 0, 6, 0, "******");
                return (null != _Password) ? _Password : "";
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890574u, 6, 0, "******");
                SetValue("Password", value);
                _Password = value;
                if (trace) IfxTrace.PDExit(446890574u, 0, 0);
     }
        }

        [
        DisplayName("Server"),
        ResCategory("IfxConnectionStringBuilder_Category_Source"),
        ResDescription("IfxConnectionStringBuilder_Server"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string Server {
            // Traces the raw field, which may be null, but returns an empty string for null.
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890577u);
                if (trace) IfxTrace.PDExit1(446890577u, 0, 0, 6, 0, _Server);
                return (null != _Server) ? _Server : "";
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890578u, 6, 0, value);
                SetValue("Server", value);
                _Server = value;
                if (trace) IfxTrace.PDExit(446890578u, 0, 0);
     }
        }

        /// <summary>
        /// Defaults to true; a false value is written into ConnectionString as "False" only once it
        /// has been set explicitly.
        /// </summary>
        [
        DisplayName("Pooling"),
        ResCategory("IfxConnectionStringBuilder_Category_Pooling"),
        ResDescription("IfxConnectionStringBuilder_Pooling"),
        RefreshProperties(RefreshProperties.All)
        ]
        public bool Pooling {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890579u);
                if (trace) IfxTrace.PDExit1(446890579u, 0, 0, 34, 0, _Pooling);
                return _Pooling;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890580u, 6, 0, value);
                SetValue("Pooling", value);
                _Pooling = value;
                if (trace) IfxTrace.PDExit(446890580u, 0, 0);
     }
        }

        /// <summary>
        /// Only negative values are rejected; 0 is allowed and is the default, and no comparison
        /// with MaxPoolSize happens here.
        /// </summary>
        [
        DisplayName("Min Pool Size"),
        ResCategory("IfxConnectionStringBuilder_Category_Pooling"),
        ResDescription("IfxConnectionStringBuilder_MinPoolSize"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int MinPoolSize {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890581u);
                if (trace) IfxTrace.PDExit1(446890581u, 0, 0, 13, 0, _MinPoolSize);
                return _MinPoolSize;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890582u, 13, 0, value);
                // The check runs before SetValue, so -1 throws with both the base entry and the
                // field unchanged.
                if (value < 0) {
                    throw ADP.InvalidConnectionOption("Min Pool Size");
                }
                SetValue("Min Pool Size", value);
                _MinPoolSize = value;
                if (trace) IfxTrace.PDExit(446890582u, 0, 0);
     }
        }

        /// <summary>
        /// 0 is accepted and is the default; a negative value throws before anything is stored.
        /// </summary>
        [
        DisplayName("Max Pool Size"),
        ResCategory("IfxConnectionStringBuilder_Category_Pooling"),
        ResDescription("IfxConnectionStringBuilder_MaxPoolSize"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int MaxPoolSize {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890583u);
                if (trace) IfxTrace.PDExit1(446890583u, 0, 0, 13, 0, _MaxPoolSize);
                return _MaxPoolSize;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890584u, 13, 0, value);
                if (value < 0) {
                    throw ADP.InvalidConnectionOption("Max Pool Size");
                }
                SetValue("Max Pool Size", value);
                _MaxPoolSize = value;
                if (trace) IfxTrace.PDExit(446890584u, 0, 0);
     }
        }

        /// <summary>
        /// Defaults to false; stored under "Connection Reset".
        /// </summary>
        [
        DisplayName("Connection Reset"),
        ResCategory("IfxConnectionStringBuilder_Category_Pooling"),
        ResDescription("IfxConnectionStringBuilder_ConnectionReset"),
        RefreshProperties(RefreshProperties.All)
        ]
        public bool ConnectionReset {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890587u);
                if (trace) IfxTrace.PDExit1(446890587u, 0, 0, 34, 0, _ConnectionReset);
                return _ConnectionReset;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890588u, 34, 0, value);
                SetValue("Connection Reset", value);
                _ConnectionReset = value;
                if (trace) IfxTrace.PDExit(446890588u, 0, 0);
     }
        }

        /// <summary>
        /// Accepts -1 and above, so -2 throws. The default 60 comes from the field initializer. The
        /// property name differs in case from the keyword "Connection Lifetime", which only matters
        /// for code that looks properties up by name.
        /// </summary>
        [
        DisplayName("Connection Lifetime"),
        ResCategory("IfxConnectionStringBuilder_Category_Pooling"),
        ResDescription("IfxConnectionStringBuilder_ConnectionLifetime"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int ConnectionLifeTime {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890589u);
                if (trace) IfxTrace.PDExit1(446890589u, 0, 0, 13, 0, _ConnectionLifetime);
                return _ConnectionLifetime;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890590u, 13, 0, value);
                if (value < -1) {   // -1 means no connection lifetime property
                    throw ADP.InvalidConnectionOption("Connection Lifetime");
                }
                SetValue("Connection Lifetime", value);
                _ConnectionLifetime = value;
                if (trace) IfxTrace.PDExit(446890590u, 0, 0);
     }
        }

        /// <summary>
        /// Hidden from property grids by Browsable(false) but still a full keyword in
        /// ConnectionString; defaults to true.
        /// </summary>
        [
        DisplayName("Enlist"),
        Browsable(false),
        ResCategory("IfxConnectionStringBuilder_Category_Pooling"),
        ResDescription("IfxConnectionStringBuilder_Enlist"),
        RefreshProperties(RefreshProperties.All)
        ]
        public bool Enlist {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890591u);
                if (trace) IfxTrace.PDExit1(446890591u, 0, 0, 34, 0, _Enlist);
                return _Enlist;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890592u, 34, 0, value);
                SetValue("Enlist", value);
                _Enlist = value;
                if (trace) IfxTrace.PDExit(446890592u, 0, 0);
     }
        }

        /// <summary>
        /// Stored under "Persist Security Info" even though the display name and one alias spell it
        /// without spaces.
        /// </summary>
        [
        DisplayName("PersistSecurityInfo"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_PersistSecurityInfo"),
        RefreshProperties(RefreshProperties.All)
        ]
        public bool PersistSecurityInfo {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890593u);
                if (trace) IfxTrace.PDExit1(446890593u, 0, 0, 34, 0, _PersistSecurityInfo);
                return _PersistSecurityInfo;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890594u, 34, 0, value);
                SetValue("Persist Security Info", value);
                _PersistSecurityInfo = value;
                if (trace) IfxTrace.PDExit(446890594u, 0, 0);
     }
        }

        /// <summary>
        /// Hidden from property grids and carrying no display attributes; defaults to true.
        /// </summary>
        [Browsable(false)]
        public bool ConnStrPwdEncrypt {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890595u);
                if (trace) IfxTrace.PDExit1(446890595u, 0, 0, 34, 0, _ConnStrPwdEncrypt);
                return _ConnStrPwdEncrypt;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890596u, 34, 0, value);
                SetValue("ConnStrPwdEncrypt", value);
                _ConnStrPwdEncrypt = value;
                if (trace) IfxTrace.PDExit(446890596u, 0, 0);
     }
        }

        /// <summary>
        /// Defaults to false; stored under "EnsureDefaultDFRM".
        /// </summary>
        [
        DisplayName("EnsureDefaultDFRM"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_EnsureDefaultDFRM"),
        RefreshProperties(RefreshProperties.All)
        ]
        public bool EnsureDefaultDFRM {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890597u);
                if (trace) IfxTrace.PDExit1(446890597u, 0, 0, 34, 0, _EnsureDefaultDFRM);
                return _EnsureDefaultDFRM;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890598u, 34, 0, value);
                SetValue("EnsureDefaultDFRM", value);
                _EnsureDefaultDFRM = value;
                if (trace) IfxTrace.PDExit(446890598u, 0, 0);
     }
        }

        /// <summary>
        /// Valid range is 0 to 32767 (short.MaxValue) inclusive, and 0 is the default. Values
        /// arrive here as ints, so any fractional input has already been truncated or rounded by
        /// PerformAction.
        /// </summary>
        [
        DisplayName("Connect Timeout"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_ConnectionTimeout"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int Connect_Timeout {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890585u);
                if (trace) IfxTrace.PDExit1(446890585u, 0, 0, 13, 0, _ConnectTimeout);
                return _ConnectTimeout;
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890586u, 13, 0, value);
                if (value < 0 || value > (int)short.MaxValue) {
                    throw ADP.InvalidConnectionOption("Connect Timeout");
                }
                SetValue("Connect Timeout", value);
                _ConnectTimeout = value;
                if (trace) IfxTrace.PDExit(446890586u, 0, 0);
            }
        }

        /// <summary>
        /// Rejects negative values, so the default -1 cannot be set back through here; Remove or
        /// Clear restore it.
        /// </summary>
        [
        DisplayName("QueryTimeout"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_QueryTimeout"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int QueryTimeout {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891105u);
                if (trace) IfxTrace.PDExit1(446891105u, 0, 0, 13, 0, _QueryTimeout);
                return _QueryTimeout;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891106u, 13, 0, value);
                if (value < 0) {
                    throw ADP.InvalidConnectionOption("QueryTimeout");
                }
                SetValue("QueryTimeout", value);
                _QueryTimeout = value;
                if (trace) IfxTrace.PDExit(446891106u, 0, 0);
     }
        }

        /// <summary>
        /// Stored as free text; this class does not check it against any list of levels.
        /// </summary>
        [
        DisplayName("IsolationLevel"),
        Browsable(true),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_IsolationLevel"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string IsolationLevel {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446890599u);
                if (trace) IfxTrace.PDExit1(446890599u, 0, 0, 6, 0, _IsolationLevel);
                return (null != _IsolationLevel) ? _IsolationLevel : "";
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446890600u, 6, 0, value);
                SetValue("IsolationLevel", value);
                _IsolationLevel = value;
                if (trace) IfxTrace.PDExit(446890600u, 0, 0);
     }
        }

        /// <summary>
        /// Stored under "CurrentSchema", although "Current Schema" with a space is also accepted as
        /// a name.
        /// </summary>
        [
        DisplayName("CurrentSchema"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_CurrentSchema"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string CurrentSchema {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891107u);
                if (trace) IfxTrace.PDExit1(446891107u, 0, 0, 6, 0, _CurrentSchema);
                return (null != _CurrentSchema) ? _CurrentSchema : "";
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891108u, 6, 0, value);
                SetValue("CurrentSchema", value);
                _CurrentSchema = value;
                if (trace) IfxTrace.PDExit(446891108u, 0, 0);
     }
        }

        /// <summary>
        /// The schema keywords CLISchema through SchemaList share the plain pattern: null text
        /// reads as empty, and no value is checked.
        /// </summary>
        [
        DisplayName("CLISchema"),
        ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
        ResDescription("IfxConnectionStringBuilder_CLISchema"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string CLISchema {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891109u);
                if (trace) IfxTrace.PDExit1(446891109u, 0, 0, 6, 0, _CLISchema);
                return (null != _CLISchema) ? _CLISchema : "";
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891110u, 6, 0, value);
                SetValue("CLISchema", value);
                _CLISchema = value;
                if (trace) IfxTrace.PDExit(446891110u, 0, 0);
            }
        }

        [
        DisplayName("SysSchema"),
        ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
        ResDescription("IfxConnectionStringBuilder_SysSchema"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string SysSchema {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891111u);
                if (trace) IfxTrace.PDExit1(446891111u, 0, 0, 6, 0, _SysSchema);
                return (null != _SysSchema) ? _SysSchema : "";
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891112u, 6, 0, value);
                SetValue("SysSchema", value);
                _SysSchema = value;
                if (trace) IfxTrace.PDExit(446891112u, 0, 0);
            }
        }

        [
        DisplayName("DBName"),
        ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
        ResDescription("IfxConnectionStringBuilder_DBName"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string DBName {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891113u);
                if (trace) IfxTrace.PDExit1(446891113u, 0, 0, 6, 0, _DBName);
                return (null != _DBName) ? _DBName : "";
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891114u, 6, 0, value);
                SetValue("DBName", value);
                _DBName = value;
                if (trace) IfxTrace.PDExit(446891114u, 0, 0);
            }
        }

        /// <summary>
        /// Hidden from property grids by Browsable(false), yet still parsed, stored and returned
        /// like any other keyword.
        /// </summary>
        [
        DisplayName("TableType"),
        ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
        ResDescription("IfxConnectionStringBuilder_TableType"),
        RefreshProperties(RefreshProperties.All),
        Browsable(false)
        ]
        public string TableType {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891115u);
                if (trace) IfxTrace.PDExit1(446891115u, 0, 0, 6, 0, _TableType);
                return (null != _TableType) ? _TableType : "";
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891116u, 6, 0, value);
                SetValue("TableType", value);
                _TableType = value;
                if (trace) IfxTrace.PDExit(446891116u, 0, 0);
            }
        }

        [
        DisplayName("SchemaList"),
        ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
        ResDescription("IfxConnectionStringBuilder_SchemaList"),
        RefreshProperties(RefreshProperties.All),
        Browsable(true)
        ]
        public string SchemaList {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891117u);
                if (trace) IfxTrace.PDExit1(446891117u, 0, 0, 6, 0, _SchemaList);
                return (null != _SchemaList) ? _SchemaList : "";
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891118u, 6, 0, value);
                SetValue("SchemaList", value);
                _SchemaList = value;
                if (trace) IfxTrace.PDExit(446891118u, 0, 0);
            }
        }
        //added for IFX
        [
        DisplayName("LibraryList"),
        ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
        ResDescription("IfxConnectionStringBuilder_LibraryList"),
        RefreshProperties(RefreshProperties.All),
        Browsable(true)
        ]
        public string LibraryList
        {
            // Its field starts as an empty string, yet the getter still maps null to empty, which
            // covers the Reset branch that writes null.
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891823u);
                if (trace) IfxTrace.PDExit1(446891823u, 0, 0, 6, 0, _LibraryList);
                return (null != _LibraryList) ? _LibraryList : "";
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891824u, 6, 0, value);
                SetValue("LibraryList", value);
                _LibraryList = value;
                if (trace) IfxTrace.PDExit(446891824u, 0, 0);
            }
        }

        /// <summary>
        /// Accepts only 0, 1 or 2; for example 3 throws and leaves both the base entry and the
        /// field unchanged, because the switch runs before SetValue.
        /// </summary>
        [
        DisplayName("MapDate"),
        Browsable(false),
        ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
        ResDescription("IfxConnectionStringBuilder_MapDate"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int MapDate {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891121u);
                if (trace) IfxTrace.PDExit1(446891121u, 0, 0, 13, 0, _MapDate);
                return _MapDate;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891122u, 13, 0, value);
                switch (value) {
                    case 0:
                    case 1:
                    case 2:
                    break;
                    default:
                        throw ADP.InvalidConnectionOption("MapDate");
                }
                SetValue("MapDate", value);
                _MapDate = value;
                if (trace) IfxTrace.PDExit(446891122u, 0, 0);
     }
        }

        /// <summary>
        /// Same 0 to 2 rule as MapDate, checked before anything is stored.
        /// </summary>
        [
        DisplayName("MapTime"),
        Browsable(false),
        ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
        ResDescription("IfxConnectionStringBuilder_MapTime"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int MapTime {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891123u);
                if (trace) IfxTrace.PDExit1(446891123u, 0, 0, 13, 0, _MapTime);
                return _MapTime;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891124u, 13, 0, value);
                switch (value) {
                    case 0:
                    case 1:
                    case 2:
                    break;
                    default:
                        throw ADP.InvalidConnectionOption("MapTime");
                }
                SetValue("MapTime", value);
                _MapTime = value;
                if (trace) IfxTrace.PDExit(446891124u, 0, 0);
     }
        }

        /// <summary>
        /// Same 0 to 2 rule as MapDate and MapTime.
        /// </summary>
        [
        DisplayName("MapTimestamp"),
        Browsable(false),
        ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
        ResDescription("IfxConnectionStringBuilder_MapTimestamp"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int MapTimestamp {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891125u);
                if (trace) IfxTrace.PDExit1(446891125u, 0, 0, 13, 0, _MapTimestamp);
                return _MapTimestamp;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891126u, 13, 0, value);
                switch (value) {
                    case 0:
                    case 1:
                    case 2:
                    break;
                    default:
                        throw ADP.InvalidConnectionOption("MapTimestamp");
                }
                SetValue("MapTimestamp", value);
                _MapTimestamp = value;
                if (trace) IfxTrace.PDExit(446891126u, 0, 0);
     }
        }

        /// <summary>
        /// Any int is accepted; the default is 0.
        /// </summary>
        [
        DisplayName("StaticLatch"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_StaticLatch"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int StaticLatch {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891162u);
                if (trace) IfxTrace.PDExit1(446891162u, 0, 0, 13, 0, _StaticLatch);
                return _StaticLatch;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891163u, 13, 0, value);
                SetValue("StaticLatch", value);
                _StaticLatch = value;
                if (trace) IfxTrace.PDExit(446891163u, 0, 0);
     }
        }

        /// <summary>
        /// Any int is accepted; the default is 0.
        /// </summary>
        [
        DisplayName("Graphic"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_Graphic"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int Graphic {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891127u);
                if (trace) IfxTrace.PDExit1(446891127u, 0, 0, 13, 0, _Graphic);
                return _Graphic;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891128u, 13, 0, value);
                SetValue("Graphic", value);
                _Graphic = value;
                if (trace) IfxTrace.PDExit(446891128u, 0, 0);
     }
        }

        /// <summary>
        /// Any int is accepted; the default is 0.
        /// </summary>
        [
        DisplayName("ConvertToLong"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_ConvertToLong"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int ConvertToLong {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891119u);
                if (trace) IfxTrace.PDExit1(446891119u, 0, 0, 13, 0, _ConvertToLong);
                return _ConvertToLong;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891120u, 13, 0, value);
                SetValue("ConvertToLong", value);
                _ConvertToLong = value;
                if (trace) IfxTrace.PDExit(446891120u, 0, 0);
     }
        }

        /// <summary>
        /// While ClientEncAlg is set, only SERVER_ENCRYPT in any case is accepted. A successful set
        /// also records bManSet_Authentication, which keeps Authentication in place if ClientEncAlg
        /// is later removed.
        /// </summary>
        [
        DisplayName("Authentication"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_Authentication"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string Authentication {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891103u);
                if (trace) IfxTrace.PDExit1(446891103u, 0, 0, 6, 0, _Authentication);
                return (null != _Authentication) ? _Authentication : "";
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891104u, 6, 0, value);
                // value.ToUpperInvariant is only evaluated when ClientEncAlg is set, because the
                // && short-circuits on a null _ClientEncAlg.
                if (null != _ClientEncAlg &&
                    !value.ToUpperInvariant().Equals("SERVER_ENCRYPT")
                   )
                {
                    // Both conflicting values are traced before the exception, so the trace shows
                    // which pair caused the rejection.
                    if (trace) IfxTrace.PDData2(446891104u, 10, 6, 0, "ClientEncAlg", 6, 0, _ClientEncAlg);
                    if (trace) IfxTrace.PDData2(446891104u, 11, 6, 0, "Authentication", 6, 0, value);
                    // Only SERVER_ENCRYPT is valid when ClientEncAlg is specified
                    throw ADP.InvalidConnectionOption("Authentication");
                }
                SetValue("Authentication", value);
                _Authentication = value;
                bManSet_Authentication = true;

                if (trace) IfxTrace.PDExit(446891104u, 0, 0);
     }
        }

        /// <summary>
        /// Free text with no check; the field starts null and reads back as empty.
        /// </summary>
        [
        DisplayName("Instance"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_Instance"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string Instance {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891273u);
                if (trace) IfxTrace.PDExit1(446891273u, 0, 0, 6, 0, _Instance);
                return (null != _Instance) ? _Instance : "";
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891274u, 6, 0, value);
                SetValue("Instance", value);
                _Instance = value;
                if (trace) IfxTrace.PDExit(446891274u, 0, 0);
     }
        }

        /// <summary>
        /// Any int is accepted; the default is 0.
        /// </summary>
        [
        DisplayName("Interrupt"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_Interrupt"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int Interrupt {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891275u);
                if (trace) IfxTrace.PDExit1(446891275u, 0, 0, 13, 0, _Interrupt);
                return _Interrupt;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891276u, 13, 0, value);
                SetValue("Interrupt", value);
                _Interrupt = value;
                if (trace) IfxTrace.PDExit(446891276u, 0, 0);
     }
        }

        /// <summary>
        /// Starts as an empty string, so the getter needs no null fallback.
        /// </summary>
        [
        DisplayName("ServerType"),
        ResCategory("IfxConnectionStringBuilder_Category_Source"),
        ResDescription("IfxConnectionStringBuilder_ServerType"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string ServerType {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891329u);
                if (trace) IfxTrace.PDExit1(446891329u, 0, 0, 6, 0, _ServerType);
                return _ServerType;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891330u, 6, 0, value);
                SetValue("ServerType", value);
                _ServerType = value;
                if (trace) IfxTrace.PDExit(446891330u, 0, 0);
     }
        }

        /// <summary>
        /// Defaults to false; stored under "HostVarParameters".
        /// </summary>
        [
        DisplayName("HostVarParameters"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_HostVarParameters"),
        RefreshProperties(RefreshProperties.All)
        ]
        public bool HostVarParameters {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891394u);
                if (trace) IfxTrace.PDExit1(446891394u, 0, 0, 34, 0, _HostVarParameters);
                return _HostVarParameters;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891395u, 34, 0, value);
                SetValue("HostVarParameters", value);
                _HostVarParameters = value;
                if (trace) IfxTrace.PDExit(446891395u, 0, 0);
     }
        }

        /// <summary>
        /// Accepted only when Authentication is unset or SERVER_ENCRYPT, and then forces
        /// Authentication to SERVER_ENCRYPT in both the base store and the field. Example:
        /// Authentication = "SERVER" followed by ClientEncAlg = "AES" throws, while ClientEncAlg =
        /// "AES" on a fresh builder leaves both ClientEncAlg=AES and Authentication=SERVER_ENCRYPT
        /// in ConnectionString.
        /// </summary>
        [
        DisplayName("ClientEncAlg"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_ClientEncAlg"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string ClientEncAlg {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891341u);
                if (trace) IfxTrace.PDExit1(446891341u, 0, 0, 6, 0, _ClientEncAlg);
                return (null != _ClientEncAlg) ? _ClientEncAlg : "";
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891342u, 6, 0, value);
                if (null != _Authentication
                    && !_Authentication.ToUpperInvariant().Equals("SERVER_ENCRYPT")
                   )
                {
                    if (trace) IfxTrace.PDData2(446891342u, 10, 6, 0, "ClientEncAlg", 6, 0, value);
                    if (trace) IfxTrace.PDData2(446891342u, 11, 6, 0, "Authentication", 6, 0, _Authentication);
                    // ClientEncAlg is only valid when Authentication is not specified or is SERVER_ENCRYPT
                    throw ADP.InvalidConnectionOption("ClientEncAlg");
                }
                SetValue("ClientEncAlg", value);
                // _Authentication is written directly instead of through the Authentication
                // property, so bManSet_Authentication keeps its earlier value and Remove can later
                // treat this Authentication as filled in automatically.
                _ClientEncAlg = value;
                // automatically set Authentication to SERVER_ENCRYPT
                SetValue("Authentication", "SERVER_ENCRYPT");
                _Authentication = "SERVER_ENCRYPT";
                if (trace) IfxTrace.PDExit(446891342u, 0, 0);
     }
        }

        /// <summary>
        /// Defaults to true; stored under "DelimIdent".
        /// </summary>
        [
        DisplayName("DelimIdent"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_DelimIdent"),
        RefreshProperties(RefreshProperties.All)
        ]
        public bool DelimIdent {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891277u);
                if (trace) IfxTrace.PDExit1(446891277u, 0, 0, 34, 0, _DelimIdent);
                return _DelimIdent;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891278u, 34, 0, value);
                SetValue("DelimIdent", value);
                _DelimIdent = value;
                if (trace) IfxTrace.PDExit(446891278u, 0, 0);
     }
        }
        // pureQuery-  supporting messaging layer keywords.
        [
        DisplayName("executionMode"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_executionMode"),
        RefreshProperties( RefreshProperties.All)
        ]
        public
        string executionMode {
            // executionMode defaults to "DYNAMIC"; no value is checked on set.
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891370u);
                if (trace) IfxTrace.PDExit1(446891370u, 0, 0, 6, 0, _executionMode);
                return _executionMode;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891371u, 6, 0, value);
                SetValue("executionMode", value);
                _executionMode = value;
                if (trace) IfxTrace.PDExit(446891371u, 0, 0);
     }
        }


        [
        DisplayName("captureMode"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_captureMode"),
        RefreshProperties(RefreshProperties.All)
        ]
        public
        string captureMode {
            // captureMode defaults to "OFF"; no value is checked on set.
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891372u);
                if (trace) IfxTrace.PDExit1(446891372u, 0, 0, 6, 0, _captureMode);
                return _captureMode;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891373u, 6, 0, value);
                SetValue("captureMode", value);
                _captureMode = value;
                if (trace) IfxTrace.PDExit(446891373u, 0, 0);
     }
        }


        [
        DisplayName("pureQueryXML"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_pureQueryXML"),
        RefreshProperties(RefreshProperties.All)
        ]
        public
        string pureQueryXML {
            // Stored as given; the default is an empty string.
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891374u);
                if (trace) IfxTrace.PDExit1(446891374u, 0, 0, 6, 0, _pureQueryXML);
                return _pureQueryXML;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891375u, 6, 0, value);
                SetValue("pureQueryXML", value);
                _pureQueryXML = value;
                if (trace) IfxTrace.PDExit(446891375u, 0, 0);
     }
        }


        [
        DisplayName("traceFile"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_traceFile"),
        RefreshProperties(RefreshProperties.All)
        ]
        public
        string traceFile {
            // Stored as given; the default is an empty string.
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891376u);
                if (trace) IfxTrace.PDExit1(446891376u, 0, 0, 6, 0, _traceFile);
                return _traceFile;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891377u, 6, 0, value);
                SetValue("traceFile", value);
                _traceFile = value;
                if (trace) IfxTrace.PDExit(446891377u, 0, 0);
     }
        }
        /// <summary>
        /// Defaults to false; any ConvertToBoolean spelling works through the indexer.
        /// </summary>
        [
        DisplayName("allowDynamicSQL"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_allowDynamicSQL"),
        RefreshProperties(RefreshProperties.All)
        ]
        public
        bool allowDynamicSQL {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891776u);
                if (trace) IfxTrace.PDExit1(446891776u, 0, 0, 6, 0, _allowDynamicSQL);
                return _allowDynamicSQL;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891777u, 6, 0, value);
                SetValue("allowDynamicSQL", value);
                _allowDynamicSQL = value;
                if (trace) IfxTrace.PDExit(446891777u, 0, 0);
     }
        }
        /// <summary>
        /// Defaults to false; any ConvertToBoolean spelling works through the indexer.
        /// </summary>
        [
        DisplayName("capturedOnly"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_capturedOnly"),
        RefreshProperties(RefreshProperties.All)
        ]
        public
        bool capturedOnly {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891778u);
                if (trace) IfxTrace.PDExit1(446891778u, 0, 0, 6, 0, _capturedOnly);
                return _capturedOnly;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891779u, 6, 0, value);
                SetValue("capturedOnly", value);
                _capturedOnly = value;
                if (trace) IfxTrace.PDExit(446891779u, 0, 0);
     }
        }


        /// <summary>
        /// Defaults to false; any ConvertToBoolean spelling works through the indexer.
        /// </summary>
        [
        DisplayName("enableDynamicSQLReplacement"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_enableDynamicSQLReplacement"),
        RefreshProperties(RefreshProperties.All)
        ]
        public
        bool enableDynamicSQLReplacement {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891780u);
                if (trace) IfxTrace.PDExit1(446891780u, 0, 0, 6, 0, _enableDynamicSQLReplacement);
                return _enableDynamicSQLReplacement;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891781u, 6, 0, value);
                SetValue("enableDynamicSQLReplacement", value);
                _enableDynamicSQLReplacement = value;
                if (trace) IfxTrace.PDExit(446891781u, 0, 0);
     }
        }


        /// <summary>
        /// Any int is accepted, including negatives; the default is -1.
        /// </summary>
        [
        DisplayName("maxNonParmSQL"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_maxNonParmSQL"),
        RefreshProperties(RefreshProperties.All)
        ]
        public
        int maxNonParmSQL {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891782u);
                if (trace) IfxTrace.PDExit1(446891782u, 0, 0, 6, 0, _maxNonParmSQL);
                return _maxNonParmSQL;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891783u, 6, 0, value);
                SetValue("maxNonParmSQL", value);
                _maxNonParmSQL = value;
                if (trace) IfxTrace.PDExit(446891783u, 0, 0);
     }
        }


        /// <summary>
        /// Set here, the text is stored as given; only the indexer path upper-cases it first.
        /// </summary>
        [
        DisplayName("sqlLiteralSubstitution"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_sqlLiteralSubstitution"),
        RefreshProperties(RefreshProperties.All)
        ]
        public
        string sqlLiteralSubstitution {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891784u);
                if (trace) IfxTrace.PDExit1(446891784u, 0, 0, 6, 0, _sqlLiteralSubstitution);
                return _sqlLiteralSubstitution;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891785u, 6, 0, value);
                SetValue("sqlLiteralSubstitution", value);
                _sqlLiteralSubstitution = value;
                if (trace) IfxTrace.PDExit(446891785u, 0, 0);
     }
        }

        /// <summary>
        /// Defaults to "OFF"; no value is checked on set.
        /// </summary>
        [
        DisplayName("traceLevel"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_traceLevel"),
        RefreshProperties(RefreshProperties.All)
        ]
        public
        string traceLevel {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891786u);
                if (trace) IfxTrace.PDExit1(446891786u, 0, 0, 6, 0, _traceLevel);
                return _traceLevel;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891787u, 6, 0, value);
                SetValue("traceLevel", value);
                _traceLevel = value;
                if (trace) IfxTrace.PDExit(446891787u, 0, 0);
     }
        }



        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("propertiesGroupId"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_propertiesGroupId"),
        RefreshProperties(RefreshProperties.All)
        ]
        public
        string propertiesGroupId {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891788u);
                if (trace) IfxTrace.PDExit1(446891788u, 0, 0, 6, 0, _propertiesGroupId);
                return _propertiesGroupId;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891789u, 6, 0, value);
                SetValue("propertiesGroupId", value);
                _propertiesGroupId = value;
                if (trace) IfxTrace.PDExit(446891789u, 0, 0);
     }
        }


        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("pureQueryXmlRepository"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_pureQueryXmlRepository"),
        RefreshProperties(RefreshProperties.All)
        ]
        public
        string pureQueryXmlRepository {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891790u);
                if (trace) IfxTrace.PDExit1(446891790u, 0, 0, 6, 0, _pureQueryXmlRepository);
                return _pureQueryXmlRepository;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891791u, 6, 0, value);
                SetValue("pureQueryXmlRepository", value);
                _pureQueryXmlRepository = value;
                if (trace) IfxTrace.PDExit(446891791u, 0, 0);
     }
        }


        /// <summary>
        /// Kept as text rather than a boolean; the default is an empty string.
        /// </summary>
        [
        DisplayName("repositoryRequired"),
        ResCategory("IfxConnectionStringBuilder_Category_pureQuery"),
        ResDescription("IfxConnectionStringBuilder_repositoryRequired"),
        RefreshProperties(RefreshProperties.All)
        ]
        public
        string repositoryRequired {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891792u);
                if (trace) IfxTrace.PDExit1(446891792u, 0, 0, 6, 0, _repositoryRequired);
                return _repositoryRequired;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891793u, 6, 0, value);
                SetValue("repositoryRequired", value);
                _repositoryRequired = value;
                if (trace) IfxTrace.PDExit(446891793u, 0, 0);
     }
        }
        // pureQuery-  supporting messaging layer keywords.

        // start CodePage Member variables

        [
        DisplayName("CodePage"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_CodePage"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int CodePage {
            // Any int is accepted, including 0, which is the default.
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891378u);
                if (trace) IfxTrace.PDExit1(446891378u, 0, 0, 13, 0, _CodePage);
                return _CodePage;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891379u, 13, 0, value);
                SetValue("CodePage", value);
                _CodePage = value;
                if (trace) IfxTrace.PDExit(446891379u, 0, 0);
     }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("WalletID"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_WalletID"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string WalletID {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891380u);
                if (trace) IfxTrace.PDExit1(446891380u, 0, 0, 6, 0, _WalletID);
                return _WalletID;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891381u, 6, 0, value);
                SetValue("WalletID", value);
                _WalletID = value;
                if (trace) IfxTrace.PDExit(446891381u, 0, 0);
     }
        }

        /// <summary>
        /// Traces a mask in place of the value on both get and set; the getter returns the text in
        /// clear.
        /// </summary>
        [
        DisplayName("WalletPwd"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_WalletPwd"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string WalletPwd {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891382u);
                if (trace) IfxTrace.PDExit1(446891382u, 0, 0, 6, 0, "******");
                return _WalletPwd;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891383u, 6, 0, "******");
                SetValue("WalletPwd", value);
                _WalletPwd = value;
                if (trace) IfxTrace.PDExit(446891383u, 0, 0);
     }
        }
        //end CodePage Member variables
        // start TrustedContext Members
        [
        DisplayName("TrustedContextSystemUserID"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_TrustedContextSystemUserID"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string TrustedContextSystemUserID {
            // Stored as given; reachable also through "tcsuid" and "Trusted Context System User
            // ID".
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891555u);
                if (trace) IfxTrace.PDExit1(446891555u, 0, 0, 6, 0, _TrustedContextSystemUserID);
                return _TrustedContextSystemUserID;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891556u, 6, 0, value);
                SetValue("TrustedContextSystemUserID", value);
                _TrustedContextSystemUserID = value;
                if (trace) IfxTrace.PDExit(446891556u, 0, 0);
     }
        }

        /// <summary>
        /// Traces a mask in place of the value, and PasswordPropertyText hides it in a property
        /// grid; reachable also through "tcspwd".
        /// </summary>
        [
        DisplayName("TrustedContextSystemPassword"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_TrustedContextSystemPassword"),
        RefreshProperties(RefreshProperties.All),
        PasswordPropertyText(true)
        ]
        public string TrustedContextSystemPassword {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891557u);
                if (trace) IfxTrace.PDExit1(446891557u, 0, 0, 6, 0, "******");
                return _TrustedContextSystemPassword;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891558u, 6, 0, "******");
                SetValue("TrustedContextSystemPassword", value);
                _TrustedContextSystemPassword = value;
                if (trace) IfxTrace.PDExit(446891558u, 0, 0);
     }
        }

        /// <summary>
        /// Hidden from property grids; reachable also through "tcurn".
        /// </summary>
        [
        DisplayName("TrustedContextUserRegistryName"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_TrustedContextUserRegistryName"),
        RefreshProperties(RefreshProperties.All),
        Browsable(false)
        ]
        public string TrustedContextUserRegistryName {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891825u);
                if (trace) IfxTrace.PDExit1(446891825u, 0, 0, 6, 0, _TrustedContextUserRegistryName);
                return _TrustedContextUserRegistryName;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891826u, 6, 0, value);
                SetValue("TrustedContextUserRegistryName", value);
                _TrustedContextUserRegistryName = value;
                if (trace) IfxTrace.PDExit(446891826u, 0, 0);
     }
        }

        // New message layer keywords

        [
        DisplayName("Security"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_Security"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string Security {
            // Free text with no check; the default is an empty string.
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891356u);
                if (trace) IfxTrace.PDExit1(446891356u, 0, 0, 6, 0, _Security);
                return _Security;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891355u, 6, 0, value);
                SetValue("Security", value);
                _Security = value;
                if (trace) IfxTrace.PDExit(446891355u, 0, 0);
     }
        }

        // SSL Properties
        [
        DisplayName("SSLClientKeystoredb"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_SSLClientKeystoredb"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string SSLClientKeystoredb {
            // Stored as given; the default is an empty string.
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891361u);
                if (trace) IfxTrace.PDExit1(446891361u, 0, 0, 6, 0, _SSLClientKeystoredb);
                return _SSLClientKeystoredb;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891360u, 6, 0, value);
                SetValue("SSLClientKeystoredb", value);
                _SSLClientKeystoredb = value;
                if (trace) IfxTrace.PDExit(446891360u, 0, 0);
     }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("SSLClientKeystash"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_SSLClientKeystash"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string SSLClientKeystash {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891363u);
                if (trace) IfxTrace.PDExit1(446891363u, 0, 0, 6, 0, _SSLClientKeystash);
                return _SSLClientKeystash;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891362u, 6, 0, value);
                SetValue("SSLClientKeystash", value);
                _SSLClientKeystash = value;
                if (trace) IfxTrace.PDExit(446891362u, 0, 0);
     }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("SSLClientLabel"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_SSLClientLabel"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string SSLClientLabel {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891365u);
                if (trace) IfxTrace.PDExit1(446891365u, 0, 0, 6, 0, _SSLClientLabel);
                return _SSLClientLabel;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891364u, 6, 0, value);
                SetValue("SSLClientLabel", value);
                _SSLClientLabel = value;
                if (trace) IfxTrace.PDExit(446891364u, 0, 0);
     }
        }

        /// <summary>
        /// Traces a mask in place of the value on both get and set; the getter returns the text in
        /// clear.
        /// </summary>
        [
        DisplayName("SSLClientKeystoreDBPassword"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_SSLClientKeystoreDBPassword"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string SSLClientKeystoreDBPassword {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891367u);
                if (trace) IfxTrace.PDExit1(446891367u, 0, 0, 6, 0, "******");
                return _SSLClientKeystoreDBPassword;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891366u, 6, 0, "******");
                SetValue("SSLClientKeystoreDBPassword", value);
                _SSLClientKeystoreDBPassword = value;
                if (trace) IfxTrace.PDExit(446891366u, 0, 0);
     }
        }
        // Concurrent Access Resolution
        [
        DisplayName("ConcurrentAccessResolution"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_ConcurrentAccessResolution"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string ConcurrentAccessResolution {
            // Stored as given; the default is an empty string.
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891369u);
                if (trace) IfxTrace.PDExit1(446891369u, 0, 0, 6, 0, _ConcurrentAccessResolution);
                return _ConcurrentAccessResolution;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891368u, 6, 0, value);
                SetValue("ConcurrentAccessResolution", value);
                _ConcurrentAccessResolution = value;
                if (trace) IfxTrace.PDExit(446891368u, 0, 0);
     }
        }

        /// <summary>
        /// Accepts "off" or "literals" in any case, or an empty string; null or anything else
        /// throws before storing. The condition reads null || (not off &amp;&amp; not literals
        /// &amp;&amp; non-empty), since &amp;&amp; binds tighter than ||; for example "LITERALS"
        /// passes and "on" throws.
        /// </summary>
        [
        DisplayName("StatementConcentrator"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_StatementConcentrator"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string StatementConcentrator {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891406u);
                if (trace) IfxTrace.PDExit1(446891406u, 0, 0, 6, 0, _StatementConcentrator);
                return _StatementConcentrator;
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891407u, 6, 0, value);
                if (null == value ||
                       (!value.Equals("off", StringComparison.CurrentCultureIgnoreCase))
                    && (!value.Equals("literals", StringComparison.CurrentCultureIgnoreCase))
                    && value.Length > 0)
                {
                    throw ADP.InvalidConnectionOption("StatementConcentrator");
                }

                SetValue("StatementConcentrator", value);
                _StatementConcentrator = value;
                if (trace) IfxTrace.PDExit(446891407u, 0, 0);
            }
        }

        /// <summary>
        /// Defaults to false; stored under "DisableCursorHold".
        /// </summary>
        [
        DisplayName("DisableCursorHold"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_DisableCursorHold"),
        RefreshProperties(RefreshProperties.All)
        ]
        public bool DisableCursorHold {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891408u);
                if (trace) IfxTrace.PDExit1(446891408u, 0, 0, 34, 0, _DisableCursorHold);
                return _DisableCursorHold;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891409u, 34, 0, value);
                SetValue("DisableCursorHold", value);
                _DisableCursorHold = value;
                if (trace) IfxTrace.PDExit(446891409u, 0, 0);
     }
        }

        /// <summary>
        /// Defaults to false; stored under "RetrieveXmlInBinaryFormat".
        /// </summary>
        [
        DisplayName("RetrieveXmlInBinaryFormat"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_RetrieveXmlInBinaryFormat"),
        RefreshProperties(RefreshProperties.All)
        ]
        public bool RetrieveXmlInBinaryFormat {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891416u);
                if (trace) IfxTrace.PDExit1(446891416u, 0, 0, 34, 0, _RetrieveXmlInBinaryFormat);
                return _RetrieveXmlInBinaryFormat;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891417u, 34, 0, value);
                SetValue("RetrieveXmlInBinaryFormat", value);
                _RetrieveXmlInBinaryFormat = value;
                if (trace) IfxTrace.PDExit(446891417u, 0, 0);
     }
        }

        /// <summary>
        /// Defaults to true, unlike most boolean options here.
        /// </summary>
        [
        DisplayName("SkipSynonymProcessing"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_SkipSynonymProcessing"),
        RefreshProperties(RefreshProperties.All)
        ]
        public bool SkipSynonymProcessing {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891422u);
                if (trace) IfxTrace.PDExit1(446891422u, 0, 0, 34, 0, _SkipSynonymProcessing);
                return _SkipSynonymProcessing;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891423u, 34, 0, value);
                SetValue("SkipSynonymProcessing", value);
                _SkipSynonymProcessing = value;
                if (trace) IfxTrace.PDExit(446891423u, 0, 0);
     }
        }
        /// <summary>
        /// Accepts off, snapshot, table or snapshotandtable in any case, or an empty string; null
        /// or any other text throws before storing. As with StatementConcentrator, the &amp;&amp;
        /// chain binds before the ||, so the empty-string exemption applies only to non-null
        /// values.
        /// </summary>
        [
        DisplayName("DB2Explain"),
        ResDescription("IfxConnectionStringBuilder_DB2Explain"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string DB2Explain {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891433u);
                if (trace) IfxTrace.PDExit1(446891433u, 0, 0, 6, 0, _DB2Explain);
                return _DB2Explain;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891434u, 6, 0, value);

                if (null == value ||
                        (!value.Equals("off", StringComparison.CurrentCultureIgnoreCase)) &&
                        (!value.Equals("snapshot", StringComparison.CurrentCultureIgnoreCase)) &&
                        (!value.Equals("table", StringComparison.CurrentCultureIgnoreCase)) &&
                        (!value.Equals("snapshotandtable", StringComparison.CurrentCultureIgnoreCase)) &&
                        value.Length > 0)
                {
                    throw ADP.InvalidConnectionOption("DB2Explain");
                }
                SetValue("DB2Explain", value);
                _DB2Explain = value;
                if (trace) IfxTrace.PDExit(446891434u, 0, 0);
     }
        }

        #region Support for Additional Connection String Keywords
        /// <summary>
        /// The client information keywords, accounting string through program name, are stored as
        /// given with no check and default to an empty string.
        /// </summary>
        [
        DisplayName("ClientAccountingString"),
        ResDescription("IfxConnection_ClientAccountingInformation"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string ClientAccountingString {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891438u);
                if (trace) IfxTrace.PDExit1(446891438u, 0, 0, 6, 0, _ClientAccountingString);
                return _ClientAccountingString;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891439u, 6, 0, value);
                SetValue("ClientAccountingString", value);
                _ClientAccountingString = value;
                if (trace) IfxTrace.PDExit(446891439u, 0, 0);
     }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("ClientApplicationName"),
        ResDescription("IfxConnection_ClientApplicationInformation"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string ClientApplicationName {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891440u);
                if (trace) IfxTrace.PDExit1(446891440u, 0, 0, 6, 0, _ClientApplicationName);
                return _ClientApplicationName;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891441u, 6, 0, value);
                SetValue("ClientApplicationName", value);
                _ClientApplicationName = value;
                if (trace) IfxTrace.PDExit(446891441u, 0, 0);
     }
        }

        /// <summary>
        /// Stored as given; not the same keyword as "User ID", which UserID handles.
        /// </summary>
        [
        DisplayName("ClientUserID"),
        ResDescription("IfxConnection_ClientUser"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string ClientUserID {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891442u);
                if (trace) IfxTrace.PDExit1(446891442u, 0, 0, 6, 0, _ClientUserID);
                return _ClientUserID;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891443u, 6, 0, value);
                SetValue("ClientUserID", value);
                _ClientUserID = value;
                if (trace) IfxTrace.PDExit(446891443u, 0, 0);
     }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("ClientWorkstationName"),
        ResDescription("IfxConnection_ClientWorkStation"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string ClientWorkstationName {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891444u);
                if (trace) IfxTrace.PDExit1(446891444u, 0, 0, 6, 0, _ClientWorkstationName);
                return _ClientWorkstationName;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891445u, 6, 0, value);
                SetValue("ClientWorkstationName", value);
                _ClientWorkstationName = value;
                if (trace) IfxTrace.PDExit(446891445u, 0, 0);
     }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("ProgramId"),
        ResDescription("IfxConnection_ClientProgramID"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string ProgramId {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891446u);
                if (trace) IfxTrace.PDExit1(446891446u, 0, 0, 6, 0, _ProgramId);
                return _ProgramId;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891447u, 6, 0, value);
                SetValue("ProgramId", value);
                _ProgramId = value;
                if (trace) IfxTrace.PDExit(446891447u, 0, 0);
     }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("ProgramName"),
        ResDescription("IfxConnection_ClientProgramName"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string ProgramName {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891448u);
                if (trace) IfxTrace.PDExit1(446891448u, 0, 0, 6, 0, _ProgramName);
                return _ProgramName;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891449u, 6, 0, value);
                SetValue("ProgramName", value);
                _ProgramName = value;
                if (trace) IfxTrace.PDExit(446891449u, 0, 0);
     }
        }

        /// <summary>
        /// Write-only: with no getter, reads go through the indexer, TryGetValue or Values, which
        /// return the field through PerformAction. The value must pass
        /// IfxDateTimeOffset.IsValidOffset; null is rejected before that call is made.
        /// </summary>
        [
        DisplayName("SessionTimeZone"),
        ResDescription("IfxConnectionStringBuilder_SessionTimeZone"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string SessionTimeZone {
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891451u, 6, 0, value);

                if (null == value || !IfxDateTimeOffset.IsValidOffset(value))
                    throw ADP.InvalidConnectionOption("SessionTimeZone");

                SetValue("SessionTimeZone", value);
                _SessionTimeZone = value;
                if (trace) IfxTrace.PDExit(446891451u, 0, 0);
     }
        }

        /// <summary>
        /// Hidden from property grids and from designer code serialization, and not traced; it is
        /// still a full keyword, so it can appear in ConnectionString.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalProperty9 {
            get
     {
                return _InternalProperty9;
     }
            set
     {
                SetValue("InternalProperty9", value);
                _InternalProperty9 = value;
     }
        }
        #endregion

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("CurrentSQLID"),
        RefreshProperties(RefreshProperties.All),
        ResDescription("IfxConnectionStringBuilder_CurrentSQLID")
        ]
        public string CurrentSQLID {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891435u);
                if (trace) IfxTrace.PDExit1(446891435u, 0, 0, 6, 0, _CurrentSQLID);
                return _CurrentSQLID;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891436u, 6, 0, value);
                SetValue("CurrentSQLID", value);
                _CurrentSQLID = value;
                if (trace) IfxTrace.PDExit(446891436u, 0, 0);
     }
        }

        /// <summary>
        /// SetValue keeps the caller's text in the base store, while the field holds the converted
        /// enum; the getter regenerates text from the enum rather than returning the stored string.
        /// </summary>
        [
        DisplayName("FitHighPrecisionType"),
        RefreshProperties(RefreshProperties.All),
        ResDescription("IfxConnectionStringBuilder_FitHighPrecisionType"),
        ]
        public string FitHighPrecisionType {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891464u);
                string retval = nmpUtils.FitHighPrecisionType_GetStringKeyValue(this._FitHighPrecisionType);
                if (trace) IfxTrace.PDExit1(446891464u, 0, 0, 6, 0, retval);
                return retval;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891463u, 6, 0, value);
                SetValue("FitHighPrecisionType", value);
                _FitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(value);
                if (trace) IfxTrace.PDExit(446891463u, 0, 0);
     }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("TargetPrincipal"),
        ResDescription("IfxConnectionStringBuilder_TargetPrincipal"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string TargetPrincipal {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891470u);
                if (trace) IfxTrace.PDExit1(446891470u, 0, 0, 6, 0, _TargetPrincipal);
                return _TargetPrincipal;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891471u, 6, 0, value);
                SetValue("TargetPrincipal", value);
                _TargetPrincipal = value;
                if (trace) IfxTrace.PDExit(446891471u, 0, 0);
     }
        }

        /// <summary>
        /// Defaults to true; stored under "RetryParameterBindingOnError".
        /// </summary>
        [
        DisplayName("RetryParameterBindingOnError"),
        RefreshProperties(RefreshProperties.All),
        ]
        public bool RetryParameterBindingOnError {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891496u);
                if (trace) IfxTrace.PDExit1(446891496u, 0, 0, 34, 0, _RetryParameterBindingOnError);
                return _RetryParameterBindingOnError;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891497u, 34, 0, value);
                SetValue("RetryParameterBindingOnError", value);
                _RetryParameterBindingOnError = value;
                if (trace) IfxTrace.PDExit(446891497u, 0, 0);
     }
        }

        /// <summary>
        /// Any int is accepted; the default is 0.
        /// </summary>
        [
        DisplayName("ConnectNodeNumber"),
        ResDescription("IfxConnectionStringBuilder_ConnectNodeNumber"),
        RefreshProperties(RefreshProperties.All)
        ]
        public int ConnectNodeNumber {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891492u);
                if (trace) IfxTrace.PDExit1(446891492u, 0, 0, 13, 0, _ConnectNodeNumber);
                return _ConnectNodeNumber;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891493u, 13, 0, value);
                SetValue("ConnectNodeNumber", value);
                _ConnectNodeNumber = value;
                if (trace) IfxTrace.PDExit(446891493u, 0, 0);
     }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("CurrentPackageSet"),
        ResDescription("IfxConnectionStringBuilder_CurrentPackageSet"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string CurrentPackageSet {
            get
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891494u);
                if (trace) IfxTrace.PDExit1(446891494u, 0, 0, 6, 0, _CurrentPackageSet);
                return _CurrentPackageSet;
     }
            set
     {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891495u, 6, 0, value);
                SetValue("CurrentPackageSet", value);
                _CurrentPackageSet = value;
                if (trace) IfxTrace.PDExit(446891495u, 0, 0);
     }
        }



        /// <summary>
        /// Traces a mask in place of the value on both get and set, and PasswordPropertyText hides
        /// it in a property grid; the getter returns the text in clear.
        /// </summary>
        [
        DisplayName("NewPWD"),
        PasswordPropertyText(true),
        ResDescription("IfxConnectionStringBuilder_NewPWD"),
        RefreshProperties(RefreshProperties.All)
        ]

        public string NewPWD
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891747u);
                if (trace) IfxTrace.PDExit1(446891747u, 0, 0, 6, 0, "******");
                return _NewPWD;
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891748u, 6, 0, "******");
                SetValue("NewPWD", value);
                _NewPWD = value;
                if (trace) IfxTrace.PDExit(446891748u, 0, 0);
            }
        }

        #region end New Connection Keyword support

        /// <summary>
        /// Defaults to false; stored under "EnableEFCaseSensitivity".
        /// </summary>
        [
        DisplayName("EnableEFCaseSensitivity"),
        ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
        ResDescription("IfxConnectionStringBuilder_EnableEFCaseSensitivity"),
        RefreshProperties(RefreshProperties.All)
        ]
        public bool EnableEFCaseSensitivity
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891807u);
                if (trace) IfxTrace.PDExit1(446891807u, 0, 0, 34, 0, _EnableEFCaseSensitivity);
                return _EnableEFCaseSensitivity;
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891808u, 34, 0, value);
                SetValue("EnableEFCaseSensitivity", value);
                _EnableEFCaseSensitivity = value;
                if (trace) IfxTrace.PDExit(446891808u, 0, 0);
            }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("ClientCorrelationToken"),
        ResDescription("IfxConnectionStringBuilder_ClientCorrelationToken"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string ClientCorrelationToken
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891804u);
                if (trace) IfxTrace.PDExit1(446891804u, 0, 0, 6, 0, _ClientCorrelationToken);
                return _ClientCorrelationToken;
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891803u, 6, 0, value);
                SetValue("ClientCorrelationToken", value);
                _ClientCorrelationToken = value;
                if (trace) IfxTrace.PDExit(446891803u, 0, 0);
            }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("CurrentFunctionPath"),
        ResDescription("IfxConnectionStringBuilder_CurrentFunctionPath"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string CurrentFunctionPath
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891809u);
                if (trace) IfxTrace.PDExit1(446891809u, 0, 0, 6, 0, _CurrentFunctionPath);
                return _CurrentFunctionPath;
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891810u, 6, 0, value);
                SetValue("CurrentFunctionPath", value);
                _CurrentFunctionPath = value;
                if (trace) IfxTrace.PDExit(446891810u, 0, 0);
            }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("SSLServerCertificate"),
        ResCategory("IfxConnectionStringBuilder_Category_Security"),
        ResDescription("IfxConnectionStringBuilder_SSLServerCertificate"),
        RefreshProperties(RefreshProperties.All)
        ]
        public string SSLServerCertificate
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891817u);
                if (trace) IfxTrace.PDExit1(446891817u, 0, 0, 6, 0, _SSLServerCertificate);
                return _SSLServerCertificate;
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891818u, 6, 0, value);
                SetValue("SSLServerCertificate", value);
                _SSLServerCertificate = value;
                if (trace) IfxTrace.PDExit(446891818u, 0, 0);
            }
        }

        /// <summary>
        /// Stored as given; the default is an empty string.
        /// </summary>
        [
        DisplayName("Db2dumpSQLCodes"),
        RefreshProperties(RefreshProperties.All),
        ResDescription("IfxConnectionStringBuilder_Db2dumpSQLCodes")
        ]
        public string Db2dumpSQLCodes
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891821u);
                if (trace) IfxTrace.PDExit1(446891821u, 0, 0, 6, 0, _Db2dumpSQLCodes);
                return _Db2dumpSQLCodes;
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891822u, 6, 0, value);
                SetValue("Db2dumpSQLCodes", value);
                _Db2dumpSQLCodes = value;
                if (trace) IfxTrace.PDExit(446891822u, 0, 0);
            }
        }

        /// <summary>
        /// Kept as text, not parsed as a number; the default is an empty string.
        /// </summary>
        [
        DisplayName("Db2DumpSQLCodesInterval"),
        RefreshProperties(RefreshProperties.All),
        ResDescription("IfxConnectionStringBuilder_Db2DumpSQLCodesInterval")
        ]
        public string Db2DumpSQLCodesInterval
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891829u);
                if (trace) IfxTrace.PDExit1(446891829u, 0, 0, 6, 0, _Db2DumpSQLCodesInterval);
                return _Db2DumpSQLCodesInterval;
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891830u, 6, 0, value);
                SetValue("Db2DumpSQLCodesInterval", value);
                _Db2DumpSQLCodesInterval = value;
                if (trace) IfxTrace.PDExit(446891830u, 0, 0);
            }
        }

        /// <summary>
        /// The getter traces its exit without the value; the default is "128K".
        /// </summary>
        [
        DisplayName("FetchBufferSize"),
        RefreshProperties(RefreshProperties.All),
        ResDescription("IfxConnectionStringBuilder_FetchBufferSize"),
        ]
        public string FetchBufferSize
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891832u);
                if (trace) IfxTrace.PDExit(446891832u, 0, 0);
                return _FetchBufferSize;
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891833u, 6, 0, value);
                SetValue("FetchBufferSize", value);
                _FetchBufferSize = value;
                if (trace) IfxTrace.PDExit(446891833u, 0, 0);
            }
        }

        /// <summary>
        /// Stored as given with no check against known versions; the default is an empty string.
        /// </summary>
        [
        ResDescription("IfxConnectionStringBuilder_TLSVersion"),
        RefreshProperties(RefreshProperties.All),
        DisplayName("TLSVersion"),
        ]
        public string TLSVersion
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry(446891834u);
                if (trace) IfxTrace.PDExit(446891834u, 0, 0);
                return _TLSVersion;
            }
            set
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (trace) IfxTrace.PDEntry1(446891835u, 6, 0, value);
                SetValue("TLSVersion", value);
                _TLSVersion = value;
                if (trace) IfxTrace.PDExit(446891835u, 0, 0);
            }
        }
        #endregion

    }
    #endregion
}
