/*
 * Exposes an ODBC connection's manual-commit mode as an ADO.NET transaction. Starting a
 * transaction switches the driver's autocommit off; Commit and Rollback end the work with
 * SQLEndTran, switch autocommit back on, restore the connection's default isolation level and then
 * drop their connection reference, so later calls throw TransactionZombied. The savepoint methods
 * instead run SQL text through one command that is created on first use and bound to this
 * transaction. Dispose rolls back a transaction that is still open. The methods share state with
 * the connection: its current and default isolation levels, its weakTransaction link and its
 * wrapper's in-transaction flag.
 */
namespace IBM.Data.Prireria
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Runtime.InteropServices;
	using System.Security;

	//-------------------------------------------------------------------------------------

	public sealed class IfxTransaction : DbTransaction, IDbTransaction, IDisposable
	{
		/// <summary>
		/// Set to null once the transaction has finished; every public operation checks for null
		/// first and throws TransactionZombied.
		/// </summary>
		internal IfxConnection connection;
		/// <summary>
		/// Created on the first savepoint call and reused after that; Commit and Rollback() set it
		/// back to null.
		/// </summary>
		internal IfxCommand cmd; // command to create savepoints
		/// <summary>
		/// Cached autocommit mode, written by the AutoCommit setter after the native call; true,
		/// the initial value, means no transaction is open, so Commit, Rollback and the savepoint
		/// methods throw NotInTransaction.
		/// </summary>
		internal bool autocommit = true;
		/// <summary>
		/// Unspecified means the level has not been resolved yet; the IsolationLevel getter then
		/// reads it from the driver and caches it here.
		/// </summary>
		internal System.Data.IsolationLevel isolevel = System.Data.IsolationLevel.Unspecified;

		//---------------------------------------------------------------------------------

		internal IfxTransaction( IfxConnection connection ) : base()
		{
			// Tracing is skipped once the process has begun shutting down; the ID passed to the
			// exit trace stays 0.
			bool _btrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong _uodbcpdID = 0;
			if ( _btrace )
				IfxTrace.PDEntry( 0X1AA20032U);
			this.connection = connection;
			this.cmd        = null;
			// Starts from the connection's current level, which may itself be Unspecified and is
			// then resolved lazily.
			this.isolevel   = connection._current_isolevel;
			if ( _btrace )
				IfxTrace.PDExit( 0X1AA20032U, 0, _uodbcpdID);
		}

		//---------------------------------------------------------------------------------

		internal IfxTransaction( IfxConnection connection, System.Data.IsolationLevel isolevel ) : base()
		{
			bool _btrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong _uodbcpdID = 0;
			if ( _btrace )
				IfxTrace.PDEntry( 0X1AA20032U);
			this.connection = connection;
			this.cmd        = null;
			// The requested level is only stored here; this constructor does not send it to the
			// driver.
			this.isolevel   = isolevel;
			if ( _btrace )
				IfxTrace.PDExit( 0X1AA20032U, 0, _uodbcpdID);
		}

        //---------------------------------------------------------------------------------
        internal bool AutoCommit
        {
            [SecuritySafeCritical]
            set
            {
                // ODBC passes integer attributes in the pointer argument itself, so 1 or 0 goes in
                // as the value, with SQL_IS_UINTEGER as the length.
                Ifx32.RETCODE retcode =
                   (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(connection._dbcWrapper._dbc, (int)Ifx32.SQL_ATTR.AUTOCOMMIT, (IntPtr)(value ? 1 : 0), (int)Ifx32.SQL_IS.UINTEGER);
                if (Ifx32.RETCODE.SUCCESS != retcode)
                    connection.HandleError(connection._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
                // The cache is written only after the error check has run.
                this.autocommit = value;                
            }
            get
            {
                // Returns the cached value without asking the driver.
                return autocommit;
            }
        }

		//---------------------------------------------------------------------------------

		public IfxConnection Connection
		{
			get
			{
				bool _btrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong _uodbcpdID = 0;
				if ( _btrace )
					IfxTrace.PDEntry( 0X1AA30035U);

				IfxConnection result = connection;

				if ( _btrace )
					IfxTrace.PDExit( 0X1AA30035U, 0, _uodbcpdID);
				return result;
			}
		}

		//---------------------------------------------------------------------------------

		IDbConnection IDbTransaction.Connection
		{
			get
			{
				// Forwards to the public property, so calls through the interface are traced as
				// well.
				return Connection;
			}
		}

		//---------------------------------------------------------------------------------

		protected override DbConnection DbConnection
		{
			get
			{
				// Returns the field directly, so after Commit, Rollback or Dispose it returns
				// null.
				return connection;
			}
		}

		//---------------------------------------------------------------------------------

		public override IsolationLevel IsolationLevel
		{
			get
			{
				bool _btrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong _uodbcpdID = 0;
				if ( _btrace )
					IfxTrace.PDEntry( 0X1AA30033U);
				if ( null == connection )
				{
					throw ADP.TransactionZombied( this);
				}

				// In the case of transactions initiated through connection.BeginTransaction
				// or created automatically after connection.Open, we are obtaining isolation
				// level from connection object.
				// In this case, if transaction completes the connection still has the same
				// isolation level state.

				if (isolevel == IsolationLevel.Unspecified)
				{
					Ifx32.SQL_ISOLATION attrval;
					// Asks the driver for its current level and maps the ODBC constant to the
					// matching ADO.NET value.
					attrval = (Ifx32.SQL_ISOLATION)connection.GetConnectAttr(Ifx32.SQL_ATTR.TXN_ISOLATION, Ifx32.HANDLER.THROW);
					switch (attrval)
					{
						case Ifx32.SQL_ISOLATION.READ_UNCOMMITTED:	isolevel = IsolationLevel.ReadUncommitted;	break;
						case Ifx32.SQL_ISOLATION.READ_COMMITTED:	isolevel = IsolationLevel.ReadCommitted;	break;
						case Ifx32.SQL_ISOLATION.REPEATABLE_READ: 	isolevel = IsolationLevel.RepeatableRead; 	break;
						case Ifx32.SQL_ISOLATION.SERIALIZABLE:		isolevel = IsolationLevel.Serializable; 	break;
						// Driver values with no mapping here throw instead of being stored.
						default: throw ODC.UnsupportedIsolationLevel(attrval);
					}
                    // The resolved level is cached on the transaction and on the connection, so
                    // later reads skip the driver call.
                    connection._current_isolevel = isolevel;
				}

				if ( _btrace )
					IfxTrace.PDExit1( 0X1AA30033U, 0, _uodbcpdID, 6U, 0, isolevel);
				return isolevel;
			}
		}

		//---------------------------------------------------------------------------------

		internal void BeginTransaction()
		{
		    bool _btrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
		    ulong _uodbcpdID = 0;
		    if ( _btrace )
			IfxTrace.PDEntry( 0X1AA205C0U);

		    // Turning autocommit off is what opens the transaction, because ODBC has no separate
		    // begin call.
		    AutoCommit = false;

		    if ( _btrace )
			IfxTrace.PDExit( 0X1AA205C0U, 0, _uodbcpdID);
		}

        [SecuritySafeCritical]
		public override void Commit()
		{
			bool _btrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong _uodbcpdID = 0;
			if ( _btrace )
				IfxTrace.PDEntry( 0X1AA30037U);
			if ( null == connection )
			{
				throw ADP.TransactionZombied( this);
			}
			// Drops the savepoint command, since it is bound to this transaction.
			this.cmd = null;

			// If the connection is no longer alive, the native steps are skipped, but the
			// transaction still detaches below.
			if ( connection.IsAlive )
			{
				if ( !connection.IsOpen )
				{
					throw ADP.OpenConnectionRequired( "CommitTransaction", connection.state);
				}

               // A transaction must be in manual-commit mode to be committed.
               if (AutoCommit) throw ODC.NotInTransaction();

               // SQLEndTran on the connection handle commits all pending work on that connection.
               Ifx32.RETCODE retcode =  (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLEndTran((short)Ifx32.SQL_HANDLE.DBC, connection._dbcWrapper._dbc, (short)Ifx32.COMPLETE_TYPE.COMMIT);
					
				if (Ifx32.RETCODE.SUCCESS != retcode)
					connection.HandleError(connection._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);

                // Back in autocommit mode, a later transaction on this connection has to switch it
                // off again.
                AutoCommit = true;

                // restore the original isolation level
                if (connection != null && isolevel != connection._default_isolevel)
                {
                    // If the transaction ran at a non-default level, the connection is set back to
                    // its default; the stored level is then refreshed, because the reset may not
                    // take effect.
                    connection.SetIsolationLevel(connection._default_isolevel);

                    // IsoLevel value of the current transaction may change if SetConnectAttr failed (because of
                    // active result sets or some other problem). This is normal flow.

                    this.isolevel = connection._current_isolevel;
                }
			}
			// These steps run only when nothing above has thrown, unlike Rollback, which detaches
			// in a finally block.
			connection.weakTransaction = null;
			connection._dbcWrapper._isInTransaction = false;
			connection = null; // set ourselves as a zombie

			if ( _btrace )
				IfxTrace.PDExit( 0X1AA30037U, 0, _uodbcpdID);
		}

		//---------------------------------------------------------------------------------

		void System.IDisposable.Dispose()
		{
			// Standard dispose pattern: does the managed cleanup, then skips finalization.
			Dispose(true);
			GC.SuppressFinalize(this);
		} // Dispose()

		//---------------------------------------------------------------------------------

		protected override void Dispose(bool disposing)
		{
			bool _btrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong _uodbcpdID = 0;
			if ( _btrace )
				IfxTrace.PDEntry( 0X1AA20039U);

			if ( disposing )
			{
				// A transaction that is still open is rolled back on dispose; Rollback clears
				// connection, so the next check is skipped after it.
				if (connection != null && false == AutoCommit)
				{
					this.Rollback();
				}
				// Reached with a live connection only when no rollback ran, for example when
				// autocommit was already on, and the isolation level still has to be restored.
				if (connection != null && connection.IsAlive && (isolevel != connection._default_isolevel))
				{
					connection.SetIsolationLevel(connection._default_isolevel);

					// IsoLevel value of the current transaction may change if SetConnectAttr failed (because of
					// active result sets or some other problem). This is normal flow.

					this.isolevel = connection._current_isolevel;
				}
				// Leaves the object finished, so later calls throw TransactionZombied.
				connection = null;
				isolevel = System.Data.IsolationLevel.Unspecified;
			}
			if ( _btrace )
				IfxTrace.PDExit( 0X1AA20039U, 0, _uodbcpdID);
		} // Dispose()

        //----------------------------------------
        [SecuritySafeCritical]
        public override void Rollback()
        {
            bool _btrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong _uodbcpdID = 0;
            if (_btrace)
                IfxTrace.PDEntry(0X1AA30038U);
            // Cleared before the checks, so the savepoint command is dropped even if the rollback
            // then throws.
            cmd = null;
            try
            {
                // The checks sit inside the try so that the finally block still writes the exit
                // trace.
                if (null == connection)
                {
                    throw ADP.TransactionZombied(this);
                }
                if (connection.IsAlive)
                {
                    if (!connection.IsOpen)
                    {
                        throw ADP.OpenConnectionRequired("RollbackTransaction", connection.state);
                    }
                    if (AutoCommit)
                        throw ODC.NotInTransaction();
           
                    Ifx32.RETCODE retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLEndTran((short)Ifx32.SQL_HANDLE.DBC, connection._dbcWrapper._dbc, (short)Ifx32.COMPLETE_TYPE.ROLLBACK);

                    if (Ifx32.RETCODE.SUCCESS != retcode)
                        connection.HandleError(connection._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);

                    AutoCommit = true;
                    // restore the original isolation level
                    if (connection != null && isolevel != connection._default_isolevel)
                    {
                        connection.SetIsolationLevel(connection._default_isolevel);

                        // IsoLevel value of the current transaction may change if SetConnectAttr failed (because of
                        // active result sets or some other problem). This is normal flow.

                        this.isolevel = connection._current_isolevel;
                    }
                }
            }
            finally
            {
                // Detaches from the connection even when the checks or SQLEndTran throw; if the
                // transaction had already finished, nothing is done.
                if (connection != null)
                {
                    connection.weakTransaction = null;
                    connection._dbcWrapper._isInTransaction = false;
                    connection = null; // set ourselves as a zombie
                }

			if ( _btrace )
				IfxTrace.PDExit( 0X1AA30038U, 0, _uodbcpdID);
            }
        }

                //---------------------------------------------------------------------------------

        public void Rollback(string SavepointName)
        {
            bool _btrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong _uodbcpdID = 0;
            if (_btrace)
                IfxTrace.PDEntry1( 0X1AA30038U, 6U, 0, SavepointName);
            try
            {
                if (null == connection)
                {
                    throw ADP.TransactionZombied(this);
                }

                if (connection.IsAlive)
                {
                    if (!connection.IsOpen)
                    {
                        throw ADP.OpenConnectionRequired("CommitTransaction", connection.state);
                    }
                    if (AutoCommit)
                    {
                        throw ODC.NotInTransaction();
                    }
                    try
                    {
                        // A null name becomes empty; CheckSavepointName accepts empty, so the
                        // statement is sent with no savepoint name.
                        if (SavepointName == null)
                        {
                            SavepointName = string.Empty;
                        }
                        if (this.cmd == null)
                        {
                            // The command is bound to this transaction, so it runs inside the open
                            // unit of work.
                            this.cmd = connection.CreateCommand();
                            this.cmd.Transaction = this;
                        }
                        CheckSavepointName(SavepointName);
                        // The checked name is inserted verbatim; for "sp1" the text is "ROLLBACK
                        // TO SAVEPOINT  sp1 ".
                        this.cmd.CommandText = string.Format("ROLLBACK TO SAVEPOINT  {0} ", SavepointName);
                        // Unlike Rollback(), the transaction stays open and the connection stays
                        // attached.
                        this.cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        // Traces the error, then rethrows with the original stack.
                        ADP.TraceException(e);
                        throw;
                    }
                }
            }
            finally
            {
			    if ( _btrace )
				    IfxTrace.PDExit( 0X1AA30038U, 0, _uodbcpdID);
            }
        }

        //---------------------------------------------------------------------------------

        public void SetSavepoint(string SavepointName)
        {
            bool Unique   = false;
            bool Retlocks = false;
            // Defaults to a non-unique savepoint that does not retain locks.
            SetSavepoint(SavepointName, Unique, Retlocks);
        }

        //---------------------------------------------------------------------------------

        public void SetSavepoint(string SavepointName, bool Unique)
        {
            bool Retlocks = false;
            SetSavepoint(SavepointName, Unique, Retlocks);
        }

        //---------------------------------------------------------------------------------

        public void SetSavepoint(string SavepointName, bool Unique, bool RetainLocks)
        {
            bool _btrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong _uodbcpdID = 0;
            if (_btrace)
                IfxTrace.PDEntry3( 0X1AA305D6U, 6U, 0, SavepointName, 34U, 0, Unique, 34U, 0, RetainLocks);

            try
            {
                if (null == connection)
                {
                    throw ADP.TransactionZombied(this);
                }

                if (connection.IsAlive)
                {
                    if (!connection.IsOpen)
                    {
                        throw ADP.OpenConnectionRequired("CommitTransaction", connection.state);
                    }

                    if (AutoCommit)
                    {
                        throw ODC.NotInTransaction();
                    }

                    // assuming that IfxTransaction is new so it sets command transaction
                    if (this.cmd == null)
                    {
                        this.cmd = connection.CreateCommand();
                        this.cmd.Transaction = this;
                    }
                    try
                    {
                        // A null name is not replaced here; the check accepts it, and
                        // string.Format inserts nothing for it.
                        CheckSavepointName(SavepointName);
                        // On IDS servers the retain-cursors clause is left out and RetainLocks is
                        // ignored. For example, SetSavepoint("sp1", true) gives "SAVEPOINT sp1
                        // UNIQUE " on IDS and "SAVEPOINT sp1 UNIQUE ON ROLLBACK RETAIN CURSORS "
                        // on other servers.
                        if (connection.eServerType == IfxServerTypes.Ifx_IDS)
                        {
                            this.cmd.CommandText = string.Format("SAVEPOINT {0} {1} ",
                                SavepointName, (Unique) ? "UNIQUE" : string.Empty);
                        }
                        else
                        {
                            this.cmd.CommandText = string.Format("SAVEPOINT {0} {1} ON ROLLBACK RETAIN CURSORS {2}",
                                SavepointName, (Unique) ? "UNIQUE" : string.Empty, (RetainLocks) ? "ON ROLLBACK RETAIN LOCKS" : string.Empty);
                        }
                        // A failure here leaves the transaction open; only the exception is traced
                        // and rethrown.
                        this.cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        ADP.TraceException(e);
                        throw;
                    }
                }
            }
            finally
            {
			    if ( _btrace )
				    IfxTrace.PDExit( 0X1AA305D6U, 0, _uodbcpdID);
            }
        }

        //---------------------------------------------------------------------------------

        public void ReleaseSavepoint(string SavepointName)
        {
            bool _btrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong _uodbcpdID = 0;
            if (_btrace)
                IfxTrace.PDEntry1( 0X1AA305D7U, 6U, 0, SavepointName);

            try
            {
                if (null == connection)
                {
                    throw ADP.TransactionZombied(this);
                }

                if (connection.IsAlive)
                {
                    if (!connection.IsOpen)
                    {
                        throw ADP.OpenConnectionRequired("CommitTransaction", connection.state);
                    }
                    if (AutoCommit)
                    {
                        throw ODC.NotInTransaction();
                    }

                    if (this.cmd == null)
                    {
                        this.cmd = connection.CreateCommand();
                        this.cmd.Transaction = this;
                    }
                    try
                    {
                        CheckSavepointName(SavepointName);
                        // Releasing a savepoint leaves the transaction and any earlier savepoints
                        // in place.
                        this.cmd.CommandText = string.Format("RELEASE SAVEPOINT  {0} ", SavepointName);
                        this.cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        ADP.TraceException(e);
                        throw;
                    }
                }
            }
            finally
            {
			    if ( _btrace )
				    IfxTrace.PDExit( 0X1AA305D7U, 0, _uodbcpdID);
            }
        }

        //---------------------------------------------------------------------------------
        // Savepoint names are pasted into the statement text, so only plain or
        // double-quoted identifiers are accepted.

        private static void CheckSavepointName(string SavepointName)
        {
            // A null or empty name passes, and the statement is then built without a name.
            if (string.IsNullOrEmpty(SavepointName))
            {
                return;
            }
            // Quoted form: any text between the outer quotes is allowed except another quote. For
            // example, "\"my sp\"" passes, "\"a\"b\"" fails, and "\"\"" passes because its
            // interior is empty.
            if (SavepointName.Length >= 2 && SavepointName[0] == '"' && SavepointName[SavepointName.Length - 1] == '"')
            {
                if (SavepointName.IndexOf('"', 1, SavepointName.Length - 2) < 0)
                {
                    return;
                }
                throw new ArgumentException("Invalid savepoint name.", "SavepointName");
            }
            // Unquoted names may hold only letters, digits, '_' and '$'. For example, "sp_1"
            // passes and "sp-1" fails. char.IsLetterOrDigit also accepts non-ASCII letters.
            foreach (char c in SavepointName)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '$')
                {
                    throw new ArgumentException("Invalid savepoint name.", "SavepointName");
                }
            }
        }

        //---------------------------------------------------------------------------------

	} // class IfxTransaction{}
} // namespace IBM.Data.Prireria
