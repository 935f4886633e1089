/*
 * Wraps one DB2 transaction on a DB2Connection by switching the connection's native autocommit
 * attribute off and on, and issues savepoint SQL through a command created on demand. A
 * transaction is created on a connection and begins when BeginTransaction turns autocommit off.
 * Commit or Rollback ends the native work, turns autocommit back on, restores the connection's
 * isolation level, then detaches from the connection and clears the connection field. After that
 * the object is treated as zombied, and later calls throw. Savepoint names are checked against
 * identifier patterns before they are formatted into SQL text.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Security;
using System.Text.RegularExpressions;

namespace IBM.Data.DB2
{
	public sealed class DB2Transaction : DbTransaction, IDbTransaction, IDisposable
	{
		/// <summary>
		/// Null once the transaction has finished or been disposed; most members throw
		/// ADP.TransactionZombied when they see null.
		/// </summary>
		internal DB2Connection connection;
		/// <summary>
		/// Created lazily by EnsureCommand and reused for every savepoint statement; Commit and
		/// Rollback drop it.
		/// </summary>
		internal DB2Command cmd;
		/// <summary>
		/// Cached copy of the native autocommit attribute. It starts true, so a transaction is not
		/// active until BeginTransaction sets it false.
		/// </summary>
		internal bool autocommit = true;
		/// <summary>
		/// Unspecified means the level is not yet known; the IsolationLevel getter then asks the
		/// driver for it.
		/// </summary>
		internal IsolationLevel isolevel = IsolationLevel.Unspecified;

		internal DB2Transaction(DB2Connection connection)
		{
			// Tracing is skipped once the runtime is shutting down. sqlTimer stays 0 and is only
			// passed through to the exit trace.
			bool tracing = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 sqlTimer = 0;
			if (tracing)
			{
				DB2Trace.PDEntry(446824498u);
			}

			this.connection = connection;
			cmd = null;
			// Takes the level already recorded on the connection, which may be Unspecified and is
			// then resolved by the IsolationLevel getter.
			isolevel = connection._current_isolevel;
			if (tracing)
			{
				DB2Trace.PDExit(446824498u, 0, sqlTimer);
			}
		}

		internal DB2Transaction(DB2Connection connection, IsolationLevel isolevel)
		{
			bool tracing = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 sqlTimer = 0;
			if (tracing)
			{
				DB2Trace.PDEntry(446824498u);
			}

			this.connection = connection;
			cmd = null;
			this.isolevel   = isolevel;
			if (tracing)
			{
				DB2Trace.PDExit(446824498u, 0, sqlTimer);
			}
		}

		internal bool AutoCommit
		{
			get { return autocommit; }
			[SecuritySafeCritical]
			set
			{
				// Writes the native connection attribute first. The cached autocommit flag is
				// updated only after this call and any error handling have returned, so a failure
				// surfaced by HandleError leaves the old flag in place.
				DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(connection._dbcWrapper._dbc,
					102,
					(System.IntPtr)(value ? 1 : 0),
					-5);
				if (retcode != DB232.RETCODE.SUCCESS)
					connection.HandleError(connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
				autocommit = value;
			}
		}


		/**
    *@return Connection
    */
		public DB2Connection Connection
		{
			get
			{
				bool tracing = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
				UInt64 sqlTimer = 0;
				if (tracing)
				{
					DB2Trace.PDEntry(446890037u);
				}
				if (tracing)
				{
					DB2Trace.PDExit(446890037u, 0, sqlTimer);
				}
				return connection;
			}
		}

		IDbConnection IDbTransaction.Connection
		{
			get { return Connection; }
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
		}

		/**
    *@return IsolationLevel
    *queries database for isolationLevel if it is not yet known
    *ReadUncommitted,ReadCommitted,RepeatableRead,Serializable
    */
		public override IsolationLevel IsolationLevel
		{
			get
			{
				bool tracing = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
				UInt64 sqlTimer = 0;
				if (tracing)
				{
					DB2Trace.PDEntry(446890035u);
				}

				if (connection == null) { throw ADP.TransactionZombied(this); }

				// Queried at most once per transaction. The result is cached here and also on the
				// connection, so later transactions created with the one-argument constructor
				// start with it.
				if (isolevel == IsolationLevel.Unspecified)
				{
					DB232.SQL_ISOLATION retVal = (DB232.SQL_ISOLATION)connection.GetConnectAttr(DB232.SQL_ATTR.TXN_ISOLATION,
						DB232.HANDLER.THROW);
					switch (retVal)
					{
						case DB232.SQL_ISOLATION.READ_UNCOMMITTED:
							isolevel = IsolationLevel.ReadUncommitted;
							break;
						case DB232.SQL_ISOLATION.READ_COMMITTED:
							isolevel = IsolationLevel.ReadCommitted;
							break;
						case DB232.SQL_ISOLATION.REPEATABLE_READ:
							isolevel = IsolationLevel.RepeatableRead;
							break;
						case DB232.SQL_ISOLATION.SERIALIZABLE:
							isolevel = IsolationLevel.Serializable;
							break;
						// A driver level outside the four mapped ones throws rather than being
						// reported as Unspecified.
						default:
							throw ODC.UnsupportedIsolationLevel(retVal);
					}
					connection._current_isolevel = isolevel;
				}
				if (tracing)
				{
					DB2Trace.PDExit1(446890035u, 0, sqlTimer, 6u, 0, isolevel);
				}
				return isolevel;
			}
		}

		/**
    *Method changes AUTOCOMMIT on to AUTOCOMMIT off
    *@param none
    *@return void
    */

		internal void BeginTransaction()
		{
			bool tracing = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 sqlTimer = 0;
			if (tracing)
			{
				DB2Trace.PDEntry(446825922u);
			}
			// Monitoring failures are traced and swallowed so they cannot stop the transaction
			// from beginning.
			try
			{
				if (connection._dbcWrapper.cscConn != null)
				{
					connection._dbcWrapper.cscConn.StartTxnTimer();
				}
			} 
			catch(Exception e)
			{
				if (tracing)
				{
					DB2Trace.PDData1(446825922u, 21u, 6u, 0,
						"Monitoring exception");
				}
				ADP.TraceException(e);
			}

			// Turning autocommit off is the step that actually starts the transaction on the
			// connection.
			AutoCommit = false;
			if (tracing)
			{
				DB2Trace.PDExit(446825922u, 0, sqlTimer);
			}
		}

		/**
    *method commits and changes autocommit state from AUTOCOMMIT_OFF to AUTOCOMMIT_ON
    *@param none
    *@return void
    */
		[SecuritySafeCritical]
		public override void Commit ()
		{
			bool tracing = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 sqlTimer = 0;
			if (tracing)
			{
				DB2Trace.PDEntry(446890039u);
			}

			if (connection == null) { throw ADP.TransactionZombied(this); }
			cmd = null;

			// When the connection is no longer alive, the native commit is skipped, but the
			// transaction is still detached below.
			if (connection.IsAlive)
			{
				if (!connection.IsOpen)
				{
					throw ADP.OpenConnectionRequired("CommitTransaction", connection.state);
				}

				// Autocommit still on means BeginTransaction was never called, so there is nothing
				// to commit.
				if (AutoCommit) throw ODC.NotInTransaction();

				// Same native call as Rollback, differing only in the final argument.
				DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLEndTran(2,
					connection._dbcWrapper._dbc,
					0);
				if (retcode != DB232.RETCODE.SUCCESS)
					connection.HandleError(connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
				try
				{
					if (connection._dbcWrapper.cscConn != null)
					{
		            connection._dbcWrapper.cscConn.EndTxnTimer();
					}
				} 
				catch(Exception e)
				{
					if (tracing)
					{
						DB2Trace.PDData1(446890039u, 51u, 6u, 0,
							"Monitoring exception");
					}
					ADP.TraceException(e);
				}
				
				// Autocommit is restored before the isolation level is reset. For example, with a
				// default of ReadCommitted, no configured level and a transaction at Serializable,
				// the else branch calls SetIsolationLevel(ReadCommitted).
				AutoCommit = true;
				if (connection != null)
				{
					if (connection._settingsInternal._iIsoLevel != IsolationLevel.Unspecified)
					{
						connection.SetIsolationLevel(connection._settingsInternal._iIsoLevel);
						isolevel = connection._current_isolevel;
					}
					else if (isolevel != connection._default_isolevel)
					{
						connection.SetIsolationLevel(connection._default_isolevel);
						isolevel = connection._current_isolevel;
					}
				}
			}
			// Detaching clears the connection's link to this transaction and its in-transaction
			// flag, then nulls the field so later calls report a zombied transaction.
			connection.weakTransaction = null;
			connection._dbcWrapper._isInTransaction = false;
			connection = null;
			if (tracing)
			{
				DB2Trace.PDExit(446890039u, 0, sqlTimer);
			}
		}

		void IDisposable.Dispose ()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		override protected void Dispose(bool disposing)
		{
			bool tracing = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 sqlTimer = 0;
			if (tracing)
			{
				DB2Trace.PDEntry(446824505u);
			}
			if(disposing)
			{
				// Rollback nulls connection in its finally block. After an active transaction is
				// rolled back here, the restore block below is skipped, because Rollback has
				// already reset the isolation level itself.
				if (connection != null && !AutoCommit)
					Rollback();

				if(connection != null && connection.IsAlive)
				{
					if (connection._settingsInternal._iIsoLevel != IsolationLevel.Unspecified)
					{
						connection.SetIsolationLevel(connection._settingsInternal._iIsoLevel);
						isolevel = connection._current_isolevel;
					}
					else if (isolevel != connection._default_isolevel)
					{
						connection.SetIsolationLevel(connection._default_isolevel);
						isolevel = connection._current_isolevel;
					}
				}
				// Disposal always leaves the object zombied, even if it was never begun.
				// Dispose(false) does nothing but trace.
				connection = null;
				isolevel = IsolationLevel.Unspecified;
			}
			if (tracing)
			{
				DB2Trace.PDExit(446824505u, 0, sqlTimer);
			}
		}

		/**
    *method rolls back and changes autocommit state from AUTOCOMMIT_OFF to AUTOCOMMIT_ON
    *@param none
    *@return void
    */
		[SecuritySafeCritical]
		public override void Rollback ()
		{
			bool tracing = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 sqlTimer = 0;
			if (tracing)
			{
				DB2Trace.PDEntry(446890040u);
			}

			cmd = null;

			// The finally block detaches the transaction even when the native rollback or
			// isolation reset throws. It does nothing when the transaction was already zombied.
			try
			{
				if (connection == null) { throw ADP.TransactionZombied(this); }
				if (connection.IsAlive)
				{
					if (!connection.IsOpen)
					{
						throw ADP.OpenConnectionRequired("RollbackTransaction", connection.state);
					}
	
					if (AutoCommit) throw ODC.NotInTransaction();

					DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLEndTran(2,
						connection._dbcWrapper._dbc,
						1);
					if (retcode != DB232.RETCODE.SUCCESS)
						connection.HandleError(connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
					try 
					{
						if (connection._dbcWrapper.cscConn != null)
						{
							connection._dbcWrapper.cscConn.EndTxnTimer();
						}
					} 
					catch(Exception e)
					{
						if (tracing)
						{
							DB2Trace.PDData1(446890040u, 51u, 6u, 0,
								"Monitoring exception");
						}
						ADP.TraceException(e);
					}

					AutoCommit = true;
					if (connection != null)
					{
						if (connection._settingsInternal._iIsoLevel != IsolationLevel.Unspecified)
						{
							connection.SetIsolationLevel(connection._settingsInternal._iIsoLevel);
							isolevel = connection._current_isolevel;
						}
						else if (isolevel != connection._default_isolevel)
						{
							connection.SetIsolationLevel(connection._default_isolevel);
							isolevel = connection._current_isolevel;
						}
					}
				}
			}
			finally
			{
				if (connection != null)
				{
					connection.weakTransaction = null;
					connection._dbcWrapper._isInTransaction = false;
					connection = null;
				}
				if (tracing)
				{
					DB2Trace.PDExit(446890040u, 0, sqlTimer);
				}
			}
		}

		public void Rollback(string SavepointName)
		{
			bool tracing = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 sqlTimer = 0;
			if (tracing)
			{
				DB2Trace.PDEntry1(446890040u, 6u, 0,
					SavepointName);
			}
			try
			{

				if (connection == null) { throw ADP.TransactionZombied(this); }
				if (connection.IsAlive)
				{
					if (!connection.IsOpen)
					{
						throw ADP.OpenConnectionRequired("CommitTransaction", connection.state);
					}

					if (AutoCommit) { throw ODC.NotInTransaction(); }

					EnsureCommand();

					try
					{
						// A null name becomes empty, which passes CheckSavepointName and produces
						// a ROLLBACK TO SAVEPOINT statement with no name.
						if (SavepointName == null) { SavepointName = string.Empty; }
						CheckSavepointName(SavepointName);
						// The name is placed into the SQL text without escaping, so
						// CheckSavepointName is the only filter applied to it here.
						cmd.CommandText = string.Format("ROLLBACK TO SAVEPOINT  {0} ", SavepointName);
						cmd.ExecuteNonQuery();
						
					}
					catch (Exception exception) 
					{
						// Exceptions are traced, then rethrown to the caller; the transaction
						// stays attached.
						ADP.TraceException(exception);
						throw exception; 
					}
				}
			}
			finally
			{
				if (tracing)
				{
					DB2Trace.PDExit(446890040u, 0, sqlTimer);
				}
			}

		}

		public void SetSavepoint(string SavepointName)
		{
			bool Unique = false;
			bool RetainLocks = false;
			SetSavepoint(SavepointName, Unique, RetainLocks);
		}

		public void SetSavepoint(string SavepointName, bool Unique)
		{
			bool RetainLocks = false;
			SetSavepoint(SavepointName, Unique, RetainLocks);
		}
		public void SetSavepoint(string SavepointName, bool Unique, bool RetainLocks)
		{
			bool tracing = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 sqlTimer = 0;
			if (tracing)
			{
				DB2Trace.PDEntry3(446891480u, 				
					6u, 0, SavepointName,
					34u, 0, Unique, 
					34u, 0, RetainLocks);
			}
			try
			{
				if (connection == null) { throw ADP.TransactionZombied(this); }
				if (connection.IsAlive)
				{
					if (!connection.IsOpen)
					{
						throw ADP.OpenConnectionRequired("CommitTransaction", connection.state);
					}

					if (AutoCommit) { throw ODC.NotInTransaction(); }

					EnsureCommand();

					try
					{
						CheckSavepointName(SavepointName);
						// DB2_IDS servers get the shorter form without the cursor clause, so
						// RetainLocks has no effect there. On other servers, name sp1 with Unique
						// true and RetainLocks false gives "SAVEPOINT sp1 UNIQUE ON ROLLBACK
						// RETAIN CURSORS ".
						if (connection.eServerType == DB2ServerTypes.DB2_IDS)
						   cmd.CommandText = string.Format("SAVEPOINT {0} {1} ",SavepointName,(Unique?"UNIQUE":string.Empty));
						else
						   cmd.CommandText = string.Format("SAVEPOINT {0} {1} ON ROLLBACK RETAIN CURSORS {2}", SavepointName, (Unique ? "UNIQUE" : string.Empty), (RetainLocks ? "ON ROLLBACK RETAIN LOCKS" : string.Empty));
						cmd.ExecuteNonQuery();
					}

					catch (Exception exception) 
					{
						ADP.TraceException(exception);
						throw exception; 
					}
				}
			}

			finally
			{
				if (tracing)
					DB2Trace.PDExit(446891480u, 0, sqlTimer);
			}
		}

		public void ReleaseSavepoint(string SavepointName)
		{
			bool tracing = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 sqlTimer = 0;
			if (tracing)
			{
				DB2Trace.PDEntry1(446891481u, 6u, 0,
					SavepointName);
			}
			try
			{

				if (connection == null) { throw ADP.TransactionZombied(this); }
				if (connection.IsAlive)
				{
					if (!connection.IsOpen)
					{
						throw ADP.OpenConnectionRequired("CommitTransaction", connection.state);
					}

					if (AutoCommit) { throw ODC.NotInTransaction(); }

					EnsureCommand();

					try
					{
						CheckSavepointName(SavepointName);
						// Unlike Rollback(string), a null name is not mapped to empty here. It
						// still passes the check, and string.Format writes nothing in its place.
						cmd.CommandText = string.Format("RELEASE SAVEPOINT  {0} ", SavepointName);
						cmd.ExecuteNonQuery();
						
					}
					catch (Exception exception) 
					{
						ADP.TraceException(exception);
						throw exception; 
					}
				}
			}
			finally
			{
				if (tracing)
				{
					DB2Trace.PDExit(446891481u, 0, sqlTimer);
				}
			}
		}

		/// <summary>
		/// The command is bound to this transaction so its statements run inside the open native
		/// transaction. It requires a non-null connection, which every caller checks first.
		/// </summary>
		private void EnsureCommand()
		{
			if (cmd == null)
			{
				cmd = (DB2Command)connection.CreateCommand();
				cmd.Transaction = this;
			}
		}

		// A savepoint name is either an ordinary identifier or a delimited identifier with doubled inner quotes.
		private static void CheckSavepointName(string savepointName)
		{
			// Empty or null names are accepted here; the callers decide what an empty name means
			// in the SQL.
			if (string.IsNullOrEmpty(savepointName))
			{
				return;
			}
			// Ordinary identifiers contain only word characters plus #, @ and $. For example, sp_1
			// passes and a;b falls through to the later checks.
			if (Regex.IsMatch(savepointName, @"^[\w#@$]+$"))
			{
				return;
			}
			// Delimited form: the name is wrapped in double quotes, and any quote inside must be
			// doubled, so "a""b" passes while "a"b" throws.
			if (Regex.IsMatch(savepointName, "^\"(?:[^\"]|\"\")+\"$"))
			{
				return;
			}
			throw new ArgumentException("Invalid savepoint name.", "SavepointName");
		}
	}
}
