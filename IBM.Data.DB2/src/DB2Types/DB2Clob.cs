using System;
using System.Text;
using System.Data;
using System.Runtime.InteropServices;
using System.IO;
using System.Security;

using IBM.Data.DB2;

namespace IBM.Data.DB2Types {
   /// <summary>
   /// Represents a large character object type.
   /// </summary>
   public class DB2Clob : DB2SmartLOB, INullable {

      #region "Variables"

      private string m_value = null;
      private DB2CharacterStream m_stream = null;
      private bool m_IsNull = true;
      /// <summary>
      /// Records whether Value or GetChars was first used on a non-cached Clob, so the other one
      /// can be refused.
      /// </summary>
      private GetFunctions m_getFunctionUsed = GetFunctions.None;
      private bool m_bIsOutOfScope = false;
      /// <summary>
      /// -1 means nothing has been read yet; Read treats it as offset 0. Otherwise it is one past
      /// the last char copied.
      /// </summary>
      private int m_iLastPos = -1;
      private bool m_cacheData = false;
      /// <summary>
      /// Only read by InternalOperation1; nothing in this class sets it away from zero.
      /// </summary>
      internal short m_testFlag = 0;
      #endregion "Variables"

      #region "Constructors"

      internal DB2Clob(DB2CharacterStream stream, bool cacheData) {
         using(new DB2TraceAPIScope(DB2TraceAPIType.ProviderInternal, cacheData)) {
            // Constructor used internally; the data is either cached
            // right away or kept as a stream.
            m_cacheData = cacheData;
            // Non-cached keeps the stream for one forward pass; cached reads the whole text now
            // and drops the stream.
            if(!cacheData) {
               m_stream = stream;
            }
            else {
               m_value = stream.GetString();
            }
            // Set even when the stream holds no chars, so an empty stream gives an empty, non-null
            // Clob.
            m_IsNull = false;
         }
      }

      /// <summary>
      /// Constructs a DB2Clob value from a given string data type.
      /// </summary>
      public DB2Clob(string value) {
         // A null string leaves m_IsNull true, giving a null Clob rather than an empty one.
         using(new DB2TraceAPIScope(DB2TraceAPIType.Public, value?.Length??0)) {
            if(value != null) {
               m_value = value;
               m_cacheData = true;
               m_IsNull = false;
            }
         }
      }

      /// <summary>
      /// Unlike the public string constructor, this one lets the caller keep the value marked
      /// non-cached, so the one-pass rules in Value and GetChars still apply to an in-memory
      /// string.
      /// </summary>
      internal DB2Clob(string value, bool cacheData) {
         using(new DB2TraceAPIScope(DB2TraceAPIType.ProviderInternal)) {
            if(value != null) {
               m_value = value;
               m_cacheData = cacheData;
               m_IsNull = false;
            }
         }
      }

      internal DB2Clob(DB2String value) {
         using(new DB2TraceAPIScope(DB2TraceAPIType.ProviderInternal)) {
            m_IsNull = value.IsNull;
            if(!m_IsNull) {
               m_cacheData = true;
               m_value = value.Value;
            }
         }
      }

      /// <summary>
      /// Constructs a null instance.
      /// </summary>
      internal DB2Clob() {
         using(new DB2TraceAPIScope(DB2TraceAPIType.ProviderInternal)) {
         }
      }

      #endregion "Constructors"

      #region "Properties"

      internal int Length {
         get {
            // Null Clobs throw here, so Size and EstimatedSize also throw on a null value.
            if(m_IsNull) {
               throw ADP.TraceException(new DB2NullValueException());
            }
            if(m_stream != null) {
               return m_stream.Length;
            }
            return m_value.Length;
         }
      }

      /// <summary>
      /// Indicates whether Clob contains a value.
      /// </summary>
      public override bool IsNull {
         get {
            bool result;
            using(new DB2TraceAPIScope(DB2TraceAPIType.Public)) {
               result = m_IsNull;
            }
            using(new DB2TraceAPIScope(DB2TraceAPIType.Public, result)) {
               return result;
            }
         }
      }

      internal void RequestCacheData() {
         if(!m_cacheData) {
            // Caching is allowed only before any read; after Value or GetChars the stream is
            // partly or fully used, so the request is ignored.
            if(m_getFunctionUsed == GetFunctions.None) {
               m_cacheData = true;
               if(m_stream != null) {
                  m_value = m_stream.GetString();
                  // The stream is dropped so later reads take the cached branch and are no longer
                  // forward-only.
                  m_stream = null;
               }
            }
         }
      }

      /// <summary>
      /// Indicates whether Clob data has been cached by
      /// the .NET provider.
      /// </summary>
      public bool CacheData {
         get {
            bool result;
            using(new DB2TraceAPIScope(DB2TraceAPIType.Public)) {
               result = m_cacheData;
            }
            using(new DB2TraceAPIScope(DB2TraceAPIType.Public, result)) {
               return result;
            }
         }
      }

      internal bool OutOfScope {
         set {
            m_bIsOutOfScope = value;
            // Cached data lives on in m_value and stays readable; non-cached data is released
            // because the stream no longer belongs to the current row.
            if(m_bIsOutOfScope && !m_cacheData) {
               m_stream = null;
               m_value = null;
            }
         }

         get {
            return m_bIsOutOfScope;
         }
      }
      #endregion "Properties"

      #region "Methods"

      /// <include file='../../Common/DB2Types/doc/DB2TypeDoc.xml' path='CompleteDoc/DB2ClobDoc/method[@name="ToString"]/*'/>
      public override string ToString() {
         using(new DB2TraceAPIScope(DB2TraceAPIType.Public)) {
            // A null Clob gives the text "Null" rather than throwing, unlike Value.
            return m_IsNull ? "Null" : Value;
         }
      }

      /// <summary>
      /// Gets the contents of this Clob as a String.
      ///
      /// This method does not support a null Clob or an Out of Scope
      /// non-cached DB2Clob.
      ///
      /// </summary>
      public string Value {
         get {
            using(new DB2TraceAPIScope(DB2TraceAPIType.Public)) {
               using(new DB2TraceAPIScope(DB2TraceAPIType.Public, m_bIsOutOfScope, m_cacheData)) {
                  try {
                     if(m_IsNull) {
                        throw ADP.TraceException(new DB2NullValueException());
                     }
                     // A cached Clob can be read through Value any number of times and mixed
                     // freely with GetChars.
                     if(m_cacheData) {
                        // Simply return the String value in case the
                        // data is cached.
                        return m_value;
                     }
                     else {
                        if(m_bIsOutOfScope) {
                           throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
                        }
                        else {
                           // Value reads the whole stream in one go, so a second call or a later
                           // GetChars has nothing left and throws.
                           if(m_getFunctionUsed == GetFunctions.None) {
                              // Since this Clob supports only one of the two methods
                              // GetChars() or Value, set the base property
                              // to remember what was used the first time round in
                              // order to throw an exception when one of the methods is
                              // used or called a second time.
                              m_getFunctionUsed = GetFunctions.NonStreaming;
                              string rc = null;
                              if(m_stream != null) {
                                 rc = m_stream.GetString();
                                 // This is a non-cached object. Release the reference
                                 // to the stream object.
                                 m_stream = null;
                              }
                              else if(m_value != null) {
                                 rc = m_value;
                              }
                              return rc;
                           }
                           else {
                              throw ADP.DB2_NoMoreData();
                           }
                        }
                     }
                  } finally {
                     // Traces the length of m_value, which on the streamed path is still null even
                     // when text was returned.
                     using(new DB2TraceAPIScope(DB2TraceAPIType.End, m_value?.Length.ToString()??"is null")) {}
                  }
               }
            }
         }
      }

      /// <summary>
      /// Copies text from the Clob to a char array.
      /// Note that this method treats the non-cached Clob as a non-seeking stream, and
      /// requires that all reads be sequential, even if the buffer offset changes.
      /// For example, reading from position 100 to position 200 implies that the next
      /// read be at position 200 or greater.
      /// </summary>
      /// <param name="dataIndex">The index in the Clob to read from</param>
      /// <param name="buffer">The char[] to write the data into. If null,
      /// the total size of the Clob is returned</param>
      /// <param name="bufferIndex">The position in buffer to write to</param>
      /// <param name="length">The number of chars to move</param>
      /// <returns>The total number of chars read out (not the index into the Clob).
      /// Always 0 if length is 0</returns>
      public long GetChars(long dataIndex, char[] buffer, int bufferIndex, int length) {
         using(new DB2TraceAPIScope(DB2TraceAPIType.Public, dataIndex, buffer, bufferIndex, length)) {
            using(new DB2TraceAPIScope(DB2TraceAPIType.Public, m_bIsOutOfScope, m_cacheData, m_iLastPos)) {
               long rc = 0;

               try {
                  if(m_IsNull) {
                     throw ADP.TraceException(new DB2NullValueException());
                  }
                  // The index is narrowed to int below, so larger offsets are refused first.
                  if(dataIndex > Int32.MaxValue) {
                     throw ADP.InvalidSourceBufferIndex(0, dataIndex);
                  }
                  if(bufferIndex < 0) {
                     throw ADP.ArgumentOutOfRange(nameof(bufferIndex));
                  }
                  if(length < 0) {
                     throw ADP.ArgumentOutOfRange(nameof(length));
                  }
                  // The null-buffer size query comes before the length and bufferIndex checks, so
                  // those arguments are not checked against any buffer.
                  if(buffer == null) {
                     return Length;
                  }
                  // A zero length returns before any read, so it neither moves m_iLastPos nor
                  // claims the streaming mode.
                  if(length == 0) {
                     return 0;
                  }
                  if(bufferIndex >= buffer.Length) {
                     throw ADP.ArgumentOutOfRange(nameof(bufferIndex));
                  }
                  int index = (int)dataIndex;

                  if(m_cacheData) {
                     // Here data has already been cached, so copy data from the
                     // m_value to buffer.
                     if(index < 0 || index > m_value.Length) {
                        throw ADP.ArgumentOutOfRange(nameof(dataIndex));
                     }
                     // The copy is clipped to what is left. Example: 250 chars, index 200, length
                     // 100 gives rc = 50 and m_iLastPos = 250.
                     rc = Math.Min(m_value.Length - index, length);
                     m_value.CopyTo(index, buffer, bufferIndex, (int)rc);

                     // Remember the last read position
                     m_iLastPos = index + (int)rc;
                  }
                  else {
                     if(m_bIsOutOfScope) {
                        // The calling object is out of scope, what*ever
                        // the reason. Throw exception since the data is
                        // obviously lost.
                        throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
                     }
                     else {
                        // Repeated GetChars calls are allowed, but only after no Value call has
                        // used the stream up.
                        if(m_getFunctionUsed == GetFunctions.None || m_getFunctionUsed == GetFunctions.Streaming) {
                           m_getFunctionUsed = GetFunctions.Streaming;
                           if(m_stream != null) {
                              rc = m_stream.ReadChars(index, buffer, bufferIndex, length);
                              // Remember the last read position
                              m_iLastPos = index + (int)rc;
                           }
                           else {
                              if(m_value != null) {
                                 // LOB whose data has been already read in again.
                                 // Check to see that the user is requesting for a seq.
                                 // read. If not, throw error, since this is a forward
                                 // e-only stream.

                                 if(index >= m_iLastPos) {
                                    rc = Math.Min(m_value.Length - index, length);
                                    m_value.CopyTo(index, buffer, bufferIndex, (int)rc);
                                    // Remember the last read position
                                    m_iLastPos = index + (int)rc;
                                 }
                                 else {
                                    throw ADP.NonSeqByteAccess(index, m_iLastPos, nameof(GetChars));
                                 }
                              }
                              else {
                                 // This only traces; no exception is thrown here, so the method
                                 // returns 0.
                                 ADP.TraceException(new Exception("m_value == null"));
                              }
                           }
                        }
                        else {
                           throw ADP.DB2_NoMoreData();
                        }
                     }
                  }
               }
               finally {
                  using(new DB2TraceAPIScope(DB2TraceAPIType.End, rc)) {}
               }

               return rc;
            }
         }
      }

      #endregion "Methods"

      /// <summary>
      /// Represents a null value that can be assigned to a Clob.
      /// </summary>
      public static readonly DB2Clob Null = new DB2Clob();

      //# Internal functions to test the behaviors of the .NET provider
      public short InternalOperation1() {
        return(m_testFlag);
      }

      //# End of internal functions

      // The following definitions are for LOB Support.
      // They have been added to support the generation of
      // Smart LOB-based ADO .NET Objects.

      // Methods not available to .NET Managed Providers
      // Throw a NotImplementedException

      // As Clobs are retrieved non-Smart now,
      // a IsOpen() method is sufficient.
      public override bool IsOpen {
         get {
            // Depends only on the scope flag; a null Clob still reports open.
            return !m_bIsOutOfScope;
         }
      }

      public override long EstimatedSize {
         // The setter is empty; assigned values are ignored and the getter always reports the
         // actual length.
         set {
         }
         get {
            return Length;
         }
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override int ExtentSize {
         get {
            throw new NotImplementedException();
         }
         set {
            throw new NotImplementedException();
         }
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override long MaxBytes {
         get {
            throw new NotImplementedException();
         }
         set {
            throw new NotImplementedException();
         }
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override string SBSpace {
         get {
            throw new NotImplementedException();
         }
         set {
            throw new NotImplementedException();
         }
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override long Position {
         get {
            throw new NotImplementedException();
         }

         set {
            throw new NotImplementedException();
         }
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override long Seek(long offset, DB2SmartLOBWhence whence) {
         throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override int LastAccessTime {
         get {
            throw new NotImplementedException();
         }
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override int LastChangeTime {
         get {
            throw new NotImplementedException();
         }
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override int LastModificationTime {
         get {
            throw new NotImplementedException();
         }
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override int ReferenceCount {
         get {
            throw new NotImplementedException();
         }
      }

      public override long Size {
         get {
            return Length;
         }
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override void Truncate(long offset) {
         throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override string ToFile(string filename, System.IO.FileMode mode, DB2SmartLOBFileLocation fileLocation) {
         throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override void FromFile(string filename, bool appendToSmartLOB, DB2SmartLOBFileLocation fileLocation) {
         throw new NotImplementedException();
      }

      /// <summary>
      /// Empty constructor that creates a null and invalidDB2Clob
      /// </summary>
      public DB2Clob(DB2Connection connection) {
         // The connection is not used; the result is the same as Null.
         m_IsNull = true;
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public DB2Clob(DB2Connection connection, DB2SmartLOBLocator locator) {
         throw new NotImplementedException();
      }

      /// <summary>
      /// Read the next part of LOB data into DB2Clob
      /// </summary>
      /// <param name="buff"></param>
      /// <returns></returns>
      public long Read(char[] buff) {
         // Reads the rest from the last position, clipped to the buffer size. Example: length
         // 1000, last position 400, buffer 256 gives 256 chars; the next call starts at 656.
         long length = Math.Min(buff.Length, Length - (m_iLastPos == -1 ? 0 : m_iLastPos));
         return GetChars(m_iLastPos == -1 ? 0 : m_iLastPos, buff, 0, (int)length);
      }

      public long Read(char[] buff, long buffOffset, long numCharsToRead, long smartLOBOffset, DB2SmartLOBWhence whence) {
         long dataIndex = 0;
         switch(whence) {
            case DB2SmartLOBWhence.Begin:
               dataIndex = smartLOBOffset;
               break;
            case DB2SmartLOBWhence.Current:
               // Current is measured from m_iLastPos, or from 0 before the first read.
               dataIndex = smartLOBOffset + (m_iLastPos == -1 ? 0 : m_iLastPos);
               break;
            case DB2SmartLOBWhence.End:
               // End adds Length, so only zero or negative offsets give a position within the
               // text.
               dataIndex = smartLOBOffset + Length;
               break;
         }
         // Offsets and counts are cut to int without checks; GetChars then checks the range it is
         // given.
         return GetChars(dataIndex, buff, (int)buffOffset, (int)numCharsToRead);
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public long Write(char[] buff) {
         throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public long Write(char[] buff, long buffOffset, long numCharsToWrite, long smartLOBOffset, DB2SmartLOBWhence whence) {
         throw new NotImplementedException();
      }
   }
}
