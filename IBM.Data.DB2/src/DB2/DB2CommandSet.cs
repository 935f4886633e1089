using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using System.Data.Common;

namespace IBM.Data.DB2
{
    // This DB2CommandSet class is added to support the AddBatch() and ExecuteBatch() methods
    // of DB2Commmand. This class is completely internal and is never exposed to the external world.
    // The principle that we use in implementing these methods is as follows.
    // When the user specifies AddBatch() method, we ask the command object to call the Execute method
    // and send us the results.
    // We DO NOT commit the connection here. We continue to do so for all the statements that are
    // sent via AddBatch() method. When the user calls ExecuteBatch, we first
    // commit the pending transaction and sum up all the row counts in each
    // commit and send the final result back.
    internal sealed class DB2CommandSet
    {
	    private int m_recordsAffected;
	    private int m_commandCount;
	
	    /**
         * This returns the outstanding exception. We cannot wipe out this pending exception if we
         * want to execute another batch. Hence we keep this variable.
         *
         */
	    internal Exception _chainException;
 
	    internal DB2Connection m_conn = null;
	    internal List<DB2Connection> m_connList = null;
	    DB2DataAdapter m_da = null;

	    //Constructor
	    public DB2CommandSet(DB2DataAdapter da)
	    {
	        bool lTracePDEnabled = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
	        UInt64 lStartCount = 0;
	        if (lTracePDEnabled)
	        { DB2Trace.PDEntry(446825706u); }

	        m_da = da;
		    m_commandCount=0;
		    m_recordsAffected = 0;		
		
		    if (lTracePDEnabled)
		    {DB2Trace.PDExit(446825706u, 0, lStartCount);}
	    }

	    public void Dispose()
	    {
	        bool lTracePDEnabled = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
	        UInt64 lStartCount = 0;
	        if (lTracePDEnabled)
	        { DB2Trace.PDEntry(446825707u); }
		
		
		    if(m_connList != null)
		    {  
		        for(int i =0; i < m_connList.Count; i++)
		        {
		            DB2Connection db2conn = m_connList[i];
		            if(db2conn != null)
		            {
		                db2conn._bLockedbyUpdateBatch = false;
				        db2conn._iBatchStatements = 0;
		            }
		        }
		    }
            m_connList = null;
		
		    if (lTracePDEnabled)
		    {DB2Trace.PDExit(446825707u, 0, lStartCount);}
	    }		

	    /// <include file='doc/DB2CommandSet.doc.xml' path='docs/member[@name="commandcount"]/*'/>
        public int CommandCount {
		    get {return m_commandCount;}
	    }

	    /// <include file='doc/DB2CommandSet.doc.xml' path='docs/member[@name="clear"]/*'/>
	    public void Clear () {
	        bool lTracePDEnabled = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
	        UInt64 lStartCount = 0;
	        if (lTracePDEnabled)
	        { DB2Trace.PDEntry(446825708u); }

		    m_commandCount = 0;		

		    if (lTracePDEnabled)
		    {DB2Trace.PDExit(446825708u, 0, lStartCount);}
	    }

	    /// <include file='doc/DB2CommandSet.doc.xml' path='docs/member[@name="append"]/*'/>
        public int Append (DB2Command command)
	    {
	        bool lTracePDEnabled = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
	        UInt64 lStartCount = 0;
	        if (lTracePDEnabled)
	        { DB2Trace.PDEntry(446825709u); }

		    // The batch can span several connections; each distinct one is recorded once so
		    // Dispose and Execute can unlock and end every chain it started.
		    m_conn = command.Connection;
		    if(m_connList == null)
		    {
		        m_connList = new List<DB2Connection>();
		    }
		    if(!m_connList.Contains(m_conn))
		    {
		        m_connList.Add(m_conn);
		    }
		
		    // The connection's m_updatebatchda owner and lock flags are read and changed under its
		    // latch so two adapters cannot claim the same connection.
		    m_conn.GetLatch("DB2CommandSet.Append");
		    try
		    {
			    if (m_conn.m_updatebatchda != null)
			    {
				    //Another DataAdapter could be in Update, lets check
				    if (m_conn.m_updatebatchda != m_da) 
				    {
					    // Only one data adapter may batch on a connection at a time; a second
					    // adapter's update fails instead of joining the first one's chain.
					    throw ADP.ConnectionBusyWithUpdateBatch("Update"); 
				    }
			    }
			    else
			    {
				    //User is trying to use begin chain feature. That is not supported here
				    if (m_conn._bChainStarted)
				    {
					    // A chain the user opened is refused, since Execute would end it and fold
					    // the user's statements into this batch's row count.
					    throw ADP.UpdateNotSupportedWhenChainingOn();        
				    }
				    else
				    {
						m_conn.m_updatebatchda = m_da;
				    }				
			    }
			
			    // The lock flag is cleared only while this command runs and is set again in
			    // finally, even when the execute throws.
			    m_conn._bLockedbyUpdateBatch = false;
			
			    if(!m_conn.Chaining)
				    m_conn.BeginChain();
			
			    //We want to update the records affected field
			    //which is not done by AdpExecuteReader method
			    command.ExecuteNonQuery(); 
	    		
			    // Increment the number of commands in the batch
			    m_commandCount ++;
			    // Per-connection statement count; EndChain compares it with the affected rows to
			    // detect rows that were not updated.
			    m_conn._iBatchStatements++;				
		    }		
		    finally
		    {
			    m_conn._bLockedbyUpdateBatch = true;
			    m_conn.ReleaseLatch("DB2CommandSet.Append");
		    }
		
		    if (lTracePDEnabled)
		    {DB2Trace.PDExit1(446825709u, 0, lStartCount, 13u, 0, m_commandCount);}
		    // Return number of batched commands...
		    return(m_commandCount);
	    }

	    /// <include file='doc/DB2CommandSet.doc.xml' path='docs/member[@name="execute"]/*'/>
        public int Execute () {
	        bool lTracePDEnabled = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
	        UInt64 lStartCount = 0;
	        if (lTracePDEnabled)
	        { DB2Trace.PDEntry(446825710u); }
		
		    // reset recordsAffected
		    m_recordsAffected = 0;

		    try
		    {
		        // Throws NullReferenceException if Append was never called, because m_connList is
		        // still null.
		        System.Data.DBConcurrencyException concurrencyException = null;
		        for(int i =0; i < m_connList.Count; i++)
		        {
		            if(m_connList[i] != null && m_connList[i]._bChainStarted)
		            {
		                // Each connection's EndChain may throw DBConcurrencyException; the first one
		                // is kept and thrown after every connection has its chain ended.
		                try
		                {
		                    m_recordsAffected += this.EndChain(m_connList[i]);
		                }
		                catch(System.Data.DBConcurrencyException e)
		                {
		                    if(concurrencyException == null)
		                        concurrencyException = e;
		                }
		            }
		        }
		        if(concurrencyException != null)
		            throw concurrencyException;

                // This is only traced, not thrown, so the update still returns its row count.
                if (m_da.cmdSelect != null && m_da.cmdSelect._connection != null && m_da.cmdSelect._connection._bChainStarted)
                {
                    // Flow an exception to the user here
                    ADP.TraceException(new Exception("SELECT command has chain started"));
                }
            }
		    finally
		    {
			    if (lTracePDEnabled)
			    {DB2Trace.PDExit1(446825710u, 0, lStartCount, 13u, 0, m_recordsAffected);}
		    }
		    return m_recordsAffected;
	    }

	    /// <summary>
	    /// Ends the chain on one connection and returns its affected rows, throwing
	    /// DBConcurrencyException when a batched statement touched no row.
	    /// </summary>
	    private int EndChain(DB2Connection conn)
	    {
	        bool lTracePDEnabled = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
	        UInt64 lStartCount = 0;
	        if (lTracePDEnabled)
	        { DB2Trace.PDEntry(446825923u); }

	        int returnRecordsAffected = 0;
		    bool throwDBConcurrencyException = false;
		    bool chainFailed = false;
		    if(conn._bChainStarted) 
		    {
			    try 
			    {
				    conn.GetLatch("DB2CommandSet.Execute");
				    if (conn.m_updatebatchda != null)
				    {
					    if (conn.m_updatebatchda != m_da) 
					    {
						    throw ADP.ConnectionBusyWithUpdateBatch("Update");
					    }
				    } else
				    {
					    conn.m_updatebatchda = m_da;
				    }
				
				    conn._bLockedbyUpdateBatch = false;
				
				    //Here if there is an error, we need to store the error and throw it
				    //only after all exceptions are comitted
				    try
				    {					
					    // An EndChain failure is kept in _chainException rather than thrown, so
					    // the finally below still releases ownership and the latch.
					    conn.EndChain();
				    }
				    catch(Exception chainException)
				    {
					    if (lTracePDEnabled)
					    { lStartCount |= (UInt64)0x0000000000000200; }   //traceonly
					    _chainException = chainException;
					    chainFailed = true;
				    }
				
				    // _chainException is kept for the caller; only this connection's own EndChain
				    // failure skips the conflict checks.
				    if(!chainFailed)
				    {
					    //Add our hack to handle OPTIMIZE FOR n ROWS
					    //This because there is no way to track if the chained statement
					    //did not return specific rows
					    if(conn.m_errors.Count> 0)
					    {
						    DB2Error error = (DB2Error)conn.m_errors[0];
						    // A first error of 100 (no row found) means a chained update or delete
						    // matched nothing, which is reported as a concurrency conflict.
						    if (error.NativeError == 100)
						    {
							    throwDBConcurrencyException = true;
							    if (lTracePDEnabled)
							    { lStartCount |= (UInt64)0x0000000000004000; }   //traceonly
						    }							
					    }
					
					    //if still we have not thrown an exception
					    if(!throwDBConcurrencyException && (conn._iRecordsAffected < conn._iBatchStatements))
					    {
						    throwDBConcurrencyException = true;
						    if (lTracePDEnabled)
						    { lStartCount |= (UInt64)0x0000000000008000; }   //traceonly
					    }
				    }
			    } 
			    finally 
			    {
				    // Ownership is dropped only if this adapter holds it, leaving another
				    // adapter's claim intact.
				    if (conn.m_updatebatchda == m_da)
				    {
					    conn.m_updatebatchda = null;
				    }

				    conn._bLockedbyUpdateBatch = true;
				    // The counter restarts at zero so the next batch on this connection compares
				    // against its own statements only.
				    conn._iBatchStatements = 0;
				    conn.ReleaseLatch("DB2CommandSet.Execute");
			    }
			    returnRecordsAffected =  conn._iRecordsAffected;
		    }
		
		    if (throwDBConcurrencyException)
		    {
			    // Thrown after the finally block, so the latch is already released and the
			    // connection is no longer owned.
			    throw new System.Data.DBConcurrencyException();
		    }

		    if (lTracePDEnabled)
		    {DB2Trace.PDExit(446825923u, 0, lStartCount);}
		    return returnRecordsAffected;
	    }	
    }
}	// end namespace IBM.Data.DB2
