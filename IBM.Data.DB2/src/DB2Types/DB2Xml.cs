/*
 * Wraps an XML column value, held either as a byte array or as a DB2BinaryStream, and hands it out
 * as bytes, as a UTF-8-decoded string or as an XmlReader. With caching on, the bytes stay in the
 * object and every getter can be called again. With caching off, the first getter pulls the stream
 * into memory and m_getFunctionUsed ties later calls to that same kind of access, so a different
 * getter then throws DB2_NoMoreData. Once OutOfScope is set, uncached objects drop their data and
 * refuse reads, while cached ones stay readable.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Data;
using System.Data.SqlTypes;

using IBM.Data.DB2;

namespace IBM.Data.DB2Types {
    public class DB2Xml : INullable
    {
        /// <summary>
        /// Raw column bytes, read as UTF-8 by GetString and GetXmlReader. This is null for a null
        /// value, while the data still sits in m_stream, or after an uncached getter has consumed
        /// it.
        /// </summary>
        private byte[] m_value=null;
	    /// <summary>
	    /// Index of the last byte handed out by the emulated streaming in GetBytes(Int64, ...). It
	    /// starts at -1, so the first read may begin at index 0.
	    /// </summary>
	    private Int32 m_iLastPos=-1;
	    /// <summary>
	    /// Decoded string, filled only when caching is on, so later GetString calls skip decoding.
	    /// </summary>
	    private String m_stringValue=null;
	    private Boolean m_isNull=false;
        /// <summary>
        /// Source that is read lazily when caching is off. It is set to null as soon as its bytes
        /// are copied into m_value, so later calls take the byte-array path.
        /// </summary>
        private DB2BinaryStream m_stream=null;
	    /// <summary>
	    /// True makes the value re-readable: getters keep m_value, and OutOfScope does not clear
	    /// it.
	    /// </summary>
	    private Boolean m_cacheData=false;
        /// <summary>
        /// Records which kind of access an uncached object has served. Only Streaming may repeat;
        /// any other second access throws DB2_NoMoreData.
        /// </summary>
        private GetFunctions m_getFunctionUsed=GetFunctions.None;
        /// <summary>
        /// Set through OutOfScope. When true and caching is off, every getter throws
        /// DB2_ObjectNotAccessibleFromCurrentRow.
        /// </summary>
        private Boolean m_bIsOutOfScope = false;
        /// <summary>
        /// Only read back by InternalOperation1.
        /// </summary>
        internal Int16 m_testFlag = 0;

        /// <summary>
        /// Shared null instance. Its m_isNull is true, so every getter throws
        /// DB2NullValueException.
        /// </summary>
        public static readonly DB2Xml Null = new DB2Xml((byte[])null);

        /// <summary>
        /// A null inputValue yields a null instance, whose getters all throw DB2NullValueException.
        /// Caching stays off.
        /// </summary>
        internal DB2Xml( byte[] inputValue )
        {
            
            // Tracing is skipped once shutdown has started. The flag is computed once, so the
            // entry and exit records always pair up.
            bool f_tracing = ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn());
            // Each branch ORs its own bit in here, and the mask goes into the exit record to show
            // which path ran.
            ulong localDefect = 0;

            if (f_tracing)
            { DB2Trace.PDEntry(DB2TraceLoc.XmlObjectCctor1); }


            if ( inputValue != null )
            {
                
                if (f_tracing)
                { localDefect |= 0x0001; }
                
                this.m_value=inputValue;
            }
            else
            {
                
                if (f_tracing)
                { localDefect |= 0x0002; }
                
                this.m_isNull=true;
            }
            
            if (f_tracing)
            { DB2Trace.PDExit(DB2TraceLoc.XmlObjectCctor1, 0, localDefect); }

        }

        /// <summary>
        /// Same as the one-argument constructor, but it also sets the caching mode.
        /// </summary>
        internal DB2Xml(byte[]  inputValue ,Boolean cacheData)
        {
            
            bool f_tracing = ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn());
            ulong localDefect = 0;

            if (f_tracing)
            { DB2Trace.PDEntry(DB2TraceLoc.XmlObjectCctor2); }

            if ( inputValue != null )
            {
                
                if (f_tracing)
                { localDefect |= 0x0001; }

                this.m_value=inputValue;
            }
            else
            {
                
                if (f_tracing)
                { localDefect |= 0x0002; }
                
                this.m_isNull=true;
            }
            
            this.m_cacheData=cacheData;

            if (f_tracing)
            { DB2Trace.PDExit(DB2TraceLoc.XmlObjectCctor2, 0, localDefect); }

        }

        /// <summary>
        /// Never marks the value null. With caching it reads the whole stream into m_value and
        /// closes it at once; without caching it keeps the stream for the first getter to read.
        /// </summary>
        internal DB2Xml(DB2BinaryStream dataStream ,Boolean cacheData)
        {
            bool f_tracing = ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn());
            ulong localDefect = 0;

            if (f_tracing)
            { DB2Trace.PDEntry(DB2TraceLoc.XmlObjectCctor3); }

            this.m_cacheData=cacheData;

            if (!cacheData)
            {
                
                if (f_tracing)
                { localDefect |= 0x0001; }

                this.m_stream = dataStream;
            }
            else
            {
                
                if (f_tracing)
                { localDefect |= 0x0002; }

                // Done eagerly so that the cached bytes outlive the stream, which is closed on the
                // next line.
                this.m_value=dataStream.GetBytes() ;
                dataStream.Close();
                this.m_stream=null;
            }
            
            if (f_tracing)
            { DB2Trace.PDExit(DB2TraceLoc.XmlObjectCctor3, 0, localDefect); }
        }

        /// <summary>
        /// Rebinds this object to new bytes. Only m_value, m_cacheData and m_isNull change; the
        /// access record, the read position, m_stream, m_stringValue and the scope flag carry over.
        /// </summary>
        internal void Attach(byte[] inputValue ,Boolean cacheData)
        {
            this.m_value=inputValue;
            this.m_cacheData=cacheData;

            if ( inputValue  != null )
            {
                this.m_isNull=false;
            }
            else
            {
                this.m_isNull=true;
            }
        }

        /// <summary>
        /// Only reports the flag set by a constructor or by Attach. Emptied data after an uncached
        /// read does not make it true.
        /// </summary>
        public Boolean IsNull
        {	
            get
            {
                bool f_tracing = ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn());
                ulong localDefect = 0;

                if (f_tracing)
                { DB2Trace.PDEntry1(DB2TraceLoc.XmlObjectIsNull, 34, 0, m_isNull); }

				
                if (f_tracing)
                { DB2Trace.PDExit(DB2TraceLoc.XmlObjectIsNull, 0, localDefect); }

                return m_isNull;
            }
        }


        //--------------------------------------------------------------------
    
        internal byte[] InternalBytes
        {
            // Builds an exception for ADP.TraceException when a stream is still attached, but does
            // not throw it, and returns m_value as it stands.
            get {
                if ( m_stream != null )
                {
                    ADP.TraceException( new Exception("m_stream != null"));
                }
                return m_value;

            }
        }
        //-------------------------------------------------------------------
    
        internal Int64 GetBytes(Int64 dataIndex, byte[] buffer, Int32 bufferIndex, Int32 length)
        {
            
            bool f_tracing = ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn());
            ulong localDefect = 0;

            if (f_tracing)
            { 
                DB2Trace.PDEntry5(DB2TraceLoc.XmlObjectGetBytes1, 
                                    34, 0, m_bIsOutOfScope,
                                    6, 0, dataIndex.ToString(),
                                    1, 0, buffer,
                                    13, 0, bufferIndex,
                                    13, 0, length); 
            }
            
            if (f_tracing)
            {
                DB2Trace.PDData3(DB2TraceLoc.XmlObjectGetBytes1, 10,
                                    34, 0, m_cacheData,
                                    13, 0, m_iLastPos,
                                    1, 0, m_value);
            }




            // Count of bytes copied. It is also written to the exit trace in the finally block,
            // where it reads 0 if an exception was thrown.
            Int64 lengthRead = 0;
            try
            {

                if(m_isNull )
                {
                    throw ADP.TraceException(new DB2NullValueException() );   

                }

                // Rejects indexes that cannot fit in Int32, so the cast below cannot wrap.
                if (dataIndex > Int32.MaxValue)
                {
                    throw ADP.InvalidSourceBufferIndex(0, dataIndex);
                }

                if (bufferIndex < 0)
                {
                    throw ADP.ArgumentOutOfRange("bufferIndex");
                }

                if (length < 0)
                {
                    throw ADP.ArgumentOutOfRange("length");
                }


                // A null buffer asks only for the size. It returns Length without copying: the
                // stream length if a stream is held, otherwise the array length, or -1 when
                // neither is held.
                if (buffer == null)
                {
                    
                    return this.Length;
                }
                else if (length == 0)
                {
                    // A zero-length request returns before bufferIndex is checked against the
                    // buffer size.
                    return 0;
                }

                else if (bufferIndex >= buffer.Length)
                {
                    throw ADP.ArgumentOutOfRange("bufferIndex");
                }


                // Safe because dataIndex was capped at Int32.MaxValue above. A negative dataIndex
                // stays negative here.
                Int32 uDataIndex = (Int32)dataIndex;
                if (m_cacheData)
                {
                    
                    if (f_tracing)
                    { localDefect |= 0x0001; }

                    //** Data is there, and we have a choice, copy it out
                    if (null != m_value)
                    {
                        
                        // An index equal to m_value.Length is allowed and copies 0 bytes.
                        if (uDataIndex < 0 || uDataIndex > m_value.Length)
                        {
                            throw ADP.ArgumentOutOfRange("dataIndex");

                        }

                        // Reads at most up to the end of the data. For example, with 100 bytes,
                        // dataIndex 90 and length 50, it copies 10 bytes.
                        lengthRead = Math.Min(m_value.Length - uDataIndex, length);
                        
                        if ( f_tracing)
                        {
                            DB2Trace.PDData1(DB2TraceLoc.XmlObjectGetBytes1, 50, 13, 0, lengthRead);
                        }

                        // Array.Copy throws ArgumentException if the buffer has fewer than
                        // lengthRead slots after bufferIndex.
                        System.Array.Copy(m_value, uDataIndex, buffer, bufferIndex, (Int32)lengthRead);
                    }
                        //** data is null, throw exception
                    else
                    {
                        throw ADP.TraceException(new DB2NullValueException());

                    }
                }
                else
                {
                    if (!m_bIsOutOfScope)
                    {
                        GetFunctions getFunctionUsed = m_getFunctionUsed;

                        // Streaming may be repeated across calls, but any earlier whole-value
                        // getter blocks it.
                        if(getFunctionUsed == GetFunctions.None ||
                            getFunctionUsed ==GetFunctions.Streaming )
                        {
                            m_getFunctionUsed = GetFunctions.Streaming;

                            // if stream is there, use it
                            if (m_stream != null)
                            {
                                
                                if (f_tracing)
                                { localDefect |= 0x0002; }

                                // The stream itself handles positioning and reports how many bytes
                                // it delivered.
                                lengthRead = m_stream.ReadBytes(uDataIndex, buffer, bufferIndex, length);
                            }

                            // else value must be there already, and what client is
                            // really asking is a streaming not a quick copy
                            // Emulate streaming the same way we do it in other column
                            // like varchar
                            else
                            {
                                
                                if (f_tracing)
                                { localDefect |= 0x0004; }

                                if (null != m_value)
                                {
                                    // Forward-only access is emulated over the array. For example,
                                    // reading 10 bytes at index 0 sets m_iLastPos to 9; a later
                                    // call at index 10 or beyond succeeds, while one at index 5
                                    // throws NonSeqByteAccess.
                                    if (uDataIndex > m_iLastPos)
                                    {

                                        lengthRead = Math.Min(m_value.Length - uDataIndex, length);


                                        if (f_tracing)
                                        {
                                            DB2Trace.PDData1(
                                                DB2TraceLoc.XmlObjectGetBytes1, 60, 13, 0, lengthRead);
                                        }


                                        System.Array.Copy(m_value, uDataIndex , buffer, bufferIndex, (Int32)lengthRead);
                                        // Advances the read position so that the next call must
                                        // start past the bytes already delivered.
                                        m_iLastPos = uDataIndex + (Int32)lengthRead - 1;
                                    }
                                    else
                                    {
                                        throw ADP.NonSeqByteAccess(uDataIndex, m_iLastPos, "GetBytes");
                                    }
                                }
                                else
                                {
                                    throw ADP.TraceException(new DB2NullValueException());
                                }
                            }
                        }
                            // Other get functions are in use. May be it is GetString,
                            // GetXmlReader 
                        else
                        {
                            // An earlier GetBytes(), GetString or GetXmlReader already consumed
                            // the uncached value.
                            throw ADP.DB2_NoMoreData();
                        }
                    }
                    else
                    {
                        // Uncached objects cannot be read once OutOfScope is set.
                        throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
                    }
                }
            }
            finally
            {
                if (f_tracing)
                {
                    DB2Trace.PDExit1(DB2TraceLoc.XmlObjectGetBytes1, 0, localDefect, 13, 0, lengthRead);
                }
            }

            return lengthRead;
        }


        // By default copy all the bytes to an array and return to user
        // Any previous getbytes or streaming getbytes usage would not allow
        // access on this object
        // Any previous GetString, GetSqlXml  or GetXmlReader usage 
        // would also make this to not work

        public byte[] GetBytes()
        {
            
            // Returns the whole value as a new array, so changes made by the caller never touch
            // m_value. Uncached, it works only as the first access and pulls the stream in;
            // afterwards m_value is dropped.
            bool f_tracing = ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn());
            ulong localDefect = 0;

            if (f_tracing)
            { DB2Trace.PDEntry(DB2TraceLoc.XmlObjectGetBytesOnce); }

            if(f_tracing)
            {
                DB2Trace.PDData2(DB2TraceLoc.XmlObjectGetBytesOnce, 10,
                                    34, 0, m_bIsOutOfScope,
                                    34, 0, m_cacheData);
            }

            try
            {

                if(m_isNull )
                {
                    throw ADP.TraceException(new DB2NullValueException() );   

                }

                if(!m_bIsOutOfScope)
                {

                    // Cached bytes are already in m_value, so nothing needs to be loaded.
                    if(m_cacheData )
                    {
                        
                        if (f_tracing)
                        { localDefect |= 0x0001; }
                        // Value must be already there and caching is on.
                        // Will end up using that value.
                    }
                    else
                    {
                        // Claims the object for this getter before reading. Any later uncached
                        // access, including a second GetBytes(), then throws DB2_NoMoreData.
                        if (m_getFunctionUsed == GetFunctions.None)
                        {
                            m_getFunctionUsed = GetFunctions.GetBytes;
                            //Value is null. Read from Stream
                            if (m_stream != null)
                            {
                                
                                if (f_tracing)
                                { localDefect |= 0x0002; }

                                // Reads the whole stream and drops the reference, so the copy
                                // below works from memory.
                                m_value = m_stream.GetBytes();
                                m_stream=null;
                            }

                        }
                        else
                            throw ADP.DB2_NoMoreData();
                    }

                }
                else
                {
                    // Out of scope only matters without caching, because cached bytes were never
                    // released.
                    if (m_cacheData)
                    {
                        // CacheData is true so nothing of wrong with this call
                        
                        if (f_tracing)
                        { localDefect |= 0x0008; }
                    }
                    else
                    {
                        throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
                    }
                }


                byte[] lengthRead = null;
                // copy value data to buffer
                if (null != m_value)
                {
                    // A fresh copy, so the returned array and the cached one never share storage.
                    // The result is null when no bytes are held.
                    lengthRead = new Byte[m_value.Length];
                    System.Array.Copy(m_value, lengthRead, m_value.Length);
                }

                // If cachedata is on, do NOT delete m_value
                // Let it be cached. Only release the memory stream

                if (!m_cacheData)
                {
                    // In uncached mode the value is handed out once, so the internal bytes are
                    // released.
                    m_value = null;
                }


                return lengthRead;
            }
            finally
            {
                if (f_tracing)
                {
                    DB2Trace.PDExit(DB2TraceLoc.XmlObjectGetBytesOnce, 0, localDefect);
                }
            }
        }



	// gets the entire column in one raw array assuming that it is UTF8 encoded.
	// returns string
        //-------------------------------------------------------------------
	
        public string GetString()
        {
            // Decodes m_value as UTF-8. Cached, the result is kept in m_stringValue and later
            // calls return it. Uncached, it works only as the first access, and the bytes are
            // dropped afterwards.
            bool f_tracing = ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn());
            ulong localDefect = 0;

            if (f_tracing)
            { DB2Trace.PDEntry(DB2TraceLoc.XmlObjectGetString); }


            if(f_tracing)
            {
                DB2Trace.PDData2(DB2TraceLoc.XmlObjectGetString, 10,
                                    34, 0, m_bIsOutOfScope,
                                    34, 0, m_cacheData);
            }


            try
            {

                if(m_isNull  )
                {
                    throw ADP.TraceException(new DB2NullValueException() );   

                }


                if(!m_bIsOutOfScope)
                {

                    if(m_cacheData)
                    {
                        
                        // Reuses the earlier decode, so repeated calls return the same string
                        // instance.
                        if (null != m_stringValue )
                        {
                            
                            if (f_tracing)
                            { localDefect |= 0x0001; }

                       
                            return m_stringValue;

                        }
                        // this converts UTF8 coded data in array of bytes to single string
                        else
                        {
                            
                            if (f_tracing)
                            { localDefect |= 0x0002; }


                            // UTF-8 to chars, then through UTF-16 bytes and back. The round trip
                            // gives the same characters as the UTF-8 decode alone.
                            byte[] unicodeBytes = System.Text.Encoding.Unicode.GetBytes(System.Text.Encoding.UTF8.GetChars(m_value)); 

                            m_stringValue =  System.Text.Encoding.Unicode.GetString(unicodeBytes);

                                 
                           return m_stringValue;

                        }

                    }
                    else
                    {

                        // This means that getbytes() method is yet to be called
                        if (m_getFunctionUsed == GetFunctions.None)
                        {
                            
                            if (f_tracing)
                            { localDefect |= 0x0008; }


                            // Pulls the stream in first, because decoding needs the whole value in
                            // memory.
                            if (m_stream != null)
                            {
                                m_value = m_stream.GetBytes();
                                m_stream=null;
                            }


                            byte[] unicodeBytes = System.Text.Encoding.Unicode.GetBytes(System.Text.Encoding.UTF8.GetChars(m_value)); 

                            string s =  System.Text.Encoding.Unicode.GetString(unicodeBytes);

                            // Recorded only after the decode succeeds, and the bytes are then
                            // released, so no other getter can read them.
                            m_getFunctionUsed = GetFunctions.GetString;
                            m_value = null;
                            return s;

                        }
                        else
                        {
                            throw ADP.DB2_NoMoreData();
                        }
                    }
                }
                else
                {
                    // A cached value stays decodable after going out of scope, giving the same
                    // result as the in-scope branch.
                    if(m_cacheData)
                    {
                        if (null != m_stringValue )
                        {
                            // string has already been converted from raw bytes
                            
                            if (f_tracing)
                            { localDefect |= 0x0020; }
                        

                            return m_stringValue;

                        }
                        else
                        {
                            // To be compatible with case above let us  convert it to string again
                            
                            if (f_tracing)
                            { localDefect |= 0x0040; }

                            byte[] unicodeBytes = System.Text.Encoding.Unicode.GetBytes(System.Text.Encoding.UTF8.GetChars(m_value)); 

                            m_stringValue =  System.Text.Encoding.Unicode.GetString(unicodeBytes);

                                 
                           return m_stringValue;




                        }
                    }
                    else
                    {
                        throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
                    }
                }
            }
            finally
            {
                if (f_tracing)
                {
                    DB2Trace.PDExit(DB2TraceLoc.XmlObjectGetString, 0, localDefect);
                }
            }
        }

	// returns the XML reader;
	// assumes that the column contains the UTF8 encoded XML
        public XmlReader GetXmlReader()
        {
            
            // Builds a DB2XmlTextReader over a DB2Stream made from the bytes in m_value. Uncached,
            // this must be the first access; the stream is loaded first, and m_value is released
            // after the reader is built.
            bool f_tracing = ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn());
            ulong localDefect = 0;

            if (f_tracing)
            { DB2Trace.PDEntry(DB2TraceLoc.XmlObjectGetXmlReader); }


            if (f_tracing)
            {
                DB2Trace.PDData2(DB2TraceLoc.XmlObjectGetXmlReader, 10,
                                    34, 0, m_bIsOutOfScope,
                                    34, 0, m_cacheData);
            }

            try
            {

                if(m_isNull  )
                {
                    throw ADP.TraceException(new DB2NullValueException() );   

                }


                if(!m_bIsOutOfScope)
                {

                    if(m_cacheData)
                    {
                        if (f_tracing)
                        { localDefect |= 0x0001; }
                        // Value must be already there and caching is on.
                        // Will end up using that value.
                    }
                    else
                    {
                        if (m_getFunctionUsed == GetFunctions.None)
                        {
                            if (f_tracing)
                            { localDefect |= 0x0002; }

                            //Value is null. Read from Stream
                            if (m_stream != null)
                            {
                                m_value = m_stream.GetBytes();
                                m_stream=null;
                            }

                            // Unlike GetString, this records the access before the reader is
                            // built, so a failure below still blocks other getters.
                            m_getFunctionUsed = GetFunctions.GetXmlReader;

                        }
                        else
                        {
                            throw ADP.DB2_NoMoreData();
                        }
                    }

                }
                else
                {
                    if (m_cacheData)
                    {
                        if (f_tracing)
                        { localDefect |= 0x0008; }
                        // CacheData is true so nothing of wrong with this call
                    }
                    else
                    {
                        throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
                    }
                }


                // The reader is built over the same m_value reference that the object holds at
                // this point.
                DB2Stream rawUTF8Stream = new DB2Stream(m_value);
                XmlReader reader = new DB2XmlTextReader(rawUTF8Stream);

                // If cachedata is on, do NOT delete m_value
                // Let it be cached

                if (!m_cacheData)
                {
                    // Drops only this object's reference; the reader built above was given the
                    // array before this.
                    m_value = null;
                }

                return reader;
            }
            finally
            {
                if (f_tracing)
                {
                    DB2Trace.PDExit(DB2TraceLoc.XmlObjectGetXmlReader, 0, localDefect);
                }
            }

        }

        // Called when sqlxml.value() method is going to be 
        // called called so that the data can be cached
        // by the caller
        internal void RequestCacheData()
        {
            // Switches to caching only if no getter has run yet. After any read, including
            // streaming GetBytes, the call does nothing.
            if (!m_cacheData)
            {
                // Setting cache to true is only effective if
                // client has not yet read data using 
                // getbytes, getstring or getxmlreader
                if (m_getFunctionUsed == GetFunctions.None)
                {
                    // From here on, getters keep the bytes, and OutOfScope no longer clears them.
                    m_cacheData = true;
                    // Value is null. Read data from stream object
                    if (m_stream!=null)
                    {
                        // Materializes the stream now, so the cached bytes do not depend on it
                        // staying open.
                        m_value = m_stream.GetBytes();
                        m_stream=null;
                    }
                }
            }
        }
	// CacheData property definition:
        public Boolean CacheData
        {
            // Only reports the mode. It is set by the constructors, by Attach or by
            // RequestCacheData.
            get{
                bool f_tracing = ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn());
                ulong localDefect = 0;

                if (f_tracing)
                { DB2Trace.PDEntry(DB2TraceLoc.XmlObjectCacheData_get); }

                
                if (f_tracing)
                { DB2Trace.PDExit1(DB2TraceLoc.XmlObjectCacheData_get, 0, localDefect, 34, 0, m_cacheData); }

                return this.m_cacheData;
            }
        }



	// QFE-2791: We cannot allow access to the object

        internal Boolean OutOfScope
        {
            get
            {
                return m_bIsOutOfScope;
            }
            // Setting this to true without caching drops both the stream and the bytes. Setting it
            // back to false does not restore them, so later getters find no data.
            set
            {
                m_bIsOutOfScope=value;

                if (m_bIsOutOfScope && !m_cacheData)
                {
                    // Next two lines ensure that ref count to the stream 
                    // variable is down to zero so that stream gets gc'ed

                    // QFE-3167 - m_bIsOutOfScope is set to disallow
                    // customer action on new resultset because the
                    // stream is not closed.
                    m_stream=null;
                    m_value=null;

                }
            }

        }

        /// <summary>
        /// Prefers the stream length while a stream is held, then the array length; -1 means no
        /// data is held.
        /// </summary>
        internal int Length
        {
            get
            {
                if (m_stream != null)
                {
                    return m_stream.Length;
                }
                else if (m_value != null)
                {
                    return m_value.Length;
                }
                else
                    return -1;
            }
        }

        // Method used for xml smokes 
        // to get internal state of DB2Xml object
        public Int16 InternalOperation1()
        {
            // Returns m_testFlag unchanged; it starts at 0.
            return m_testFlag;
        }


    }
}
