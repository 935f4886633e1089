/*
 * Collects a data adapter's update commands into chains on their connections and later ends those
 * chains, adding up the rows affected and raising a concurrency error when a chain reports fewer
 * rows than were queued. Append runs each command under the connection's latch, claims the
 * connection for this adapter through m_updatebatchda and counts statements in _iBatchStatements.
 * Execute then ends every started chain in m_connList through EndChain, which checks the results,
 * clears the claim and resets the counters. Dispose resets the batch flags on every collected
 * connection.
 */
namespace IBM.Data.Prireria
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlTypes;
    using System.Diagnostics.CodeAnalysis;

    sealed internal class IfxCommandSet
    {
        private const uint TRACEID_CONSTRUCTOR = 446825704u;
        private const uint TRACEID_DISPOSE = 446825705u;
        private const uint TRACEID_CLEAR = 446825706u;
        private const uint TRACEID_APPEND = 446825707u;
        private const uint TRACEID_EXECUTE = 446825708u;
        private const uint TRACEID_ENDCHAIN = 446825921u;

        /// <summary>
        /// These bits are ORed into ulTraceFunc and passed to the exit trace, recording which
        /// branch EndChain took.
        /// </summary>
        private const ulong TRACEFLAG_CATCH = 512ul;
        private const ulong TRACEFLAG_CONCURRENCYVIOLATION1 = 16384ul;
        private const ulong TRACEFLAG_CONCURRENCYVIOLATION2 = 32768ul;

        private const uint TRACETYPE_INTEGER = 13u;
        private const int NATIVEERROR_NO_DATA_FOUND = 100;

        private int m_recordsAffected = 0;
        /// <summary>
        /// Holds the connection of the most recently appended command; the set can span several
        /// connections.
        /// </summary>
        internal IfxConnection m_conn = null;
        private int  m_commandCount = 0;
        /// <summary>
        /// Created by the first Append and kept free of duplicates, so Execute ends each
        /// connection's chain once, in first-append order; Execute reads it without a null check
        /// and so expects at least one Append first.
        /// </summary>
        internal List<IfxConnection> m_connList = null;
        /// <summary>
        /// Filled by EndChain when a connection's EndChain call fails, since that failure is not
        /// rethrown.
        /// </summary>
        internal Exception _chainException = null;
        private IfxDataAdapter m_da = null;

        public IfxCommandSet(IfxDataAdapter da)
        {
            bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong ulTraceFunc = 0;

            if (bTraceOn) { IfxTrace.PDEntry(TRACEID_CONSTRUCTOR); }

            m_da = da;
            m_commandCount = 0;
            m_recordsAffected = 0;

            if (bTraceOn) { IfxTrace.PDExit(TRACEID_CONSTRUCTOR, 0, ulTraceFunc); }
        }

        public void Dispose()
        {
            bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong ulTraceFunc = 0;

            if (bTraceOn) { IfxTrace.PDEntry(TRACEID_DISPOSE); }

            // Only the batch flags and counters are reset; m_updatebatchda on each connection is
            // left as it is.
            if (m_connList != null)
            {
                for (int index = 0; index < m_connList.Count; index++)
                {
                    IfxConnection conntemp = m_connList[index];
                    if (null != conntemp)
                    {
                        conntemp._bLockedbyUpdateBatch = false;
                        conntemp._iBatchStatements = 0;
                    }
                }
            }
            m_connList = null;
           
            if (bTraceOn) { IfxTrace.PDExit(TRACEID_DISPOSE, 0, ulTraceFunc); }
        }

        public int CommandCount
        {
            get { return m_commandCount; }
        }

        public void Clear()
        {
            bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong ulTraceFunc = 0;

            if (bTraceOn) { IfxTrace.PDEntry(TRACEID_CLEAR); }

            // Only the count is reset; m_connList and any started chains stay in place for Execute
            // or Dispose.
            m_commandCount = 0;

            if (bTraceOn) { IfxTrace.PDExit(TRACEID_CLEAR, 0, ulTraceFunc); }
        }

        public int Append(IfxCommand command)
        {
            bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong ulTraceFunc = 0;

            if (bTraceOn) { IfxTrace.PDEntry(TRACEID_APPEND); }

            // The connection is recorded before the latch is taken, so it stays in m_connList even
            // if the ownership checks below throw.
            m_conn = command.Connection;
            if (m_connList == null)
            {
                m_connList = new List<IfxConnection>();
            }
            if (!m_connList.Contains(m_conn))
            {
                m_connList.Add(m_conn);
            }
            
            m_conn.GetLatch("IfxCommandSet.Append"); // added lock before doing start-chain

            try
            {
                // A connection can be claimed by one adapter at a time; a claim by this adapter
                // lets further commands join the same batch.
                if (m_conn.m_updatebatchda != null)
                {
                    if (!Object.ReferenceEquals(m_conn.m_updatebatchda , m_da))
                    {
                        // conflict situation. Another data adapter is performing update.
                        throw ADP.ConnectionBusyWithUpdateBatch("Update");
                    }
                }
                else
                {
                    // An unclaimed connection that is already chaining was started outside this
                    // batch, so the update is refused rather than mixed into that chain.
                    if (m_conn._bChainStarted)
                    {
                        throw ADP.UpdateNotSupportedWhenChainingOn();
                    }
                    m_conn.m_updatebatchda = m_da;
                }
                // The flag is cleared only while this command runs; the finally block sets it
                // again so the pending chained statements stay locked between calls.
                m_conn._bLockedbyUpdateBatch = false;
                if (!m_conn.Chaining)
                {
                    m_conn.BeginChain();
                }

                command.ExecuteNonQuery();
                // Both counters rise only after ExecuteNonQuery returns, so a failed command is
                // not counted; _iBatchStatements is what EndChain compares against the rows
                // affected.
                m_commandCount++;
                m_conn._iBatchStatements++;
            }
            finally
            {
                m_conn._bLockedbyUpdateBatch = true;
                m_conn.ReleaseLatch("IfxCommandSet.Append");
            }
            if (bTraceOn) { IfxTrace.PDExit1(TRACEID_APPEND, 0, ulTraceFunc, TRACETYPE_INTEGER, 0, m_commandCount); }
            return m_commandCount;
        }

        public int Execute()
        {
            bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong ulTraceFunc = 0;

            if (bTraceOn) { IfxTrace.PDEntry(TRACEID_EXECUTE); }

            // The total is reset on each call, so calling Execute twice does not add up earlier
            // counts.
            m_recordsAffected = 0; //accumulator for all the commands
            try
            {
                DBConcurrencyException pendingConflict = null;
                for (int index = 0; index < m_connList.Count; index++)
                {
                    if (m_connList[index] != null && m_connList[index]._bChainStarted)
                    {
                        // Each connection's total is added in list order. A conflict on one
                        // connection is held until every chain has been ended, then thrown.
                        try
                        {
                            m_recordsAffected += EndChain(m_connList[index]);
                        }
                        catch (DBConcurrencyException e)
                        {
                            if (pendingConflict == null)
                            {
                                pendingConflict = e;
                            }
                        }
                    }
                }
                // Only the first conflict is rethrown, and only after every chain has been ended.
                // Other exceptions, such as an ownership conflict from EndChain, leave the loop at
                // once and skip the remaining connections.
                if (pendingConflict != null)
                {
                    throw pendingConflict;
                }
                //do the check if select command has Chain start
                if (m_da.cmdSelect != null &&
                    m_da.cmdSelect._connection != null &&
                    (m_da.cmdSelect._connection)._bChainStarted)
                {
                    // The started chain on the select connection is only traced; Execute still
                    // returns normally.
                    ADP.TraceException(new Exception("SELECT command has chain started"));
                }
            }
            finally
            {
                if (bTraceOn) { IfxTrace.PDExit1(TRACEID_EXECUTE, 0, ulTraceFunc, TRACETYPE_INTEGER, 0, m_recordsAffected); }
            }
            return m_recordsAffected;
        }

        private int EndChain(IfxConnection conn)
        {
            bool bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong ulTraceFunc = 0;

            if (bTraceOn) { IfxTrace.PDEntry(TRACEID_ENDCHAIN); }
            int recordsaffected = 0;

            bool bConcurrencyViolation = false;
            bool bChainFailed = false;
            // A connection whose chain was not started adds 0 and is left untouched.
            if (conn._bChainStarted)
            {
                try
                {
                    conn.GetLatch("IfxCommandSet.Execute");
                    if (conn.m_updatebatchda != null)
                    {
                        if (!Object.ReferenceEquals(conn.m_updatebatchda , m_da))
                        {
                            // conflict situation. Another data adapter is performing update.
                            throw ADP.ConnectionBusyWithUpdateBatch("Update");
                        }
                    }
                    else
                    {
                        conn.m_updatebatchda = m_da;
                    }

                    conn._bLockedbyUpdateBatch = false;

                    try
                    {
                        conn.EndChain();
                    }
                    catch (Exception e)
                    {
                        if (bTraceOn) { ulTraceFunc |= TRACEFLAG_CATCH; };
                        // A failure from EndChain is kept for the adapter rather than rethrown,
                        // and only this connection's own failure skips the conflict checks.
                        _chainException = e;
                        bChainFailed = true;
                    }
                    if (!bChainFailed)
                    {
                        // Only the first error is inspected; a no-data-found code there counts as
                        // a conflict even when the row counts match.
                        if (conn.m_errors.Count > 0)
                        {
                            IfxError err = conn.m_errors[0];
                            if (err.NativeError == NATIVEERROR_NO_DATA_FOUND)  // No more rows are found. no data found
                            {
                                bConcurrencyViolation = true; 
                                if (bTraceOn) { ulTraceFunc |= TRACEFLAG_CONCURRENCYVIOLATION1; };
                            }
                        }

                        // For example, three queued updates with _iRecordsAffected of 2 give 2 <
                        // 3, so at least one row was not updated and a conflict is raised.
                        if (!bConcurrencyViolation && conn._iRecordsAffected < conn._iBatchStatements)
                        {
                            bConcurrencyViolation = true;
                            if (bTraceOn) { ulTraceFunc |= TRACEFLAG_CONCURRENCYVIOLATION2; };
                        }

                    }
                }
                finally
                {
                    // The claim is dropped only if this adapter holds it, so another adapter's
                    // claim survives; the counter reset and latch release run whether or not the
                    // checks above threw.
                    if (Object.ReferenceEquals(conn.m_updatebatchda, m_da))
                    {
                        conn.m_updatebatchda = null;
                    }
                    conn._bLockedbyUpdateBatch = true; // lock the pending chained statement. 
                    conn._iBatchStatements = 0;
                    conn.ReleaseLatch("IfxCommandSet.Execute");
                }
                // The count is read after the finally block, so it is returned even when the chain
                // failed and _chainException was set.
                recordsaffected = conn._iRecordsAffected;
                
            }
            // The exception is raised only after the connection has been cleaned up and its latch
            // released, so Execute can go on to end the other chains; the exit trace is skipped in
            // this case.
            if (bConcurrencyViolation)
            {
                throw new DBConcurrencyException();
            }
            
            if (bTraceOn) { IfxTrace.PDExit(TRACEID_ENDCHAIN, 0, ulTraceFunc); }
            return recordsaffected;
        }

    }
}
