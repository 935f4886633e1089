using System;
using System.Text;
using IBM.Data.DB2;
using System.Security;

namespace IBM.Data.DB2Types {
   /// <summary>
   /// Represents a variable length binary object type.
   /// </summary>
   public struct DB2Binary : INullable {
      #region "Variables"

      private byte[] m_value;
      private bool m_notNull;
      #endregion

      #region "Constructors"
      /// <summary>
      /// Constructs a DB2Binary object from a given unmanaged data source
      /// </summary>
      /// <param name="value"></param>
      [SecuritySafeCritical]
      internal unsafe DB2Binary(byte* value, int byteLen) {
         // A null pointer makes a null value; byteLen is then ignored.
         if(value != null) {
            // This is effectively pinning data since we are making
            // a copy from unmanaged to managed, but no reference to
            // the pointer is lost due to GC.
            // Hence, we don't need to use the fixed keyword
            m_notNull = true;
            // The bytes are copied into a managed array, so the result does not depend on the
            // unmanaged memory once the constructor returns.
            m_value = new byte[byteLen];
            for(int i = byteLen - 1; i >= 0; i--) {
               m_value[i] = value[i];
            }
         }
         else {
            m_value = null;
            m_notNull = false;
         }

      }

      /// <summary>
      /// Constructs a DB2Binary object from a given byte[] array.
      /// </summary>
      /// <param name="value"></param>
      public DB2Binary(byte[] value) {
            using (new DB2TraceAPIScope(DB2TraceAPIType.Public,value?.Length??0))
                {
                m_notNull = !(value == null);
                if(value != null) {
                    m_value = new byte[value.Length];
                    // The caller's array is copied, so later changes to it do not reach this
                    // value.
                    Array.Copy(value, m_value, value.Length);
                }
                else {
                    m_value = null;
                }
            }
      }

      internal DB2Binary(DB2Blob value) {
         m_notNull = !value.IsNull;
         if(m_notNull) {
            // Shares the source's array rather than copying it, so the two values share the same
            // bytes.
            m_value = value.InternalBytes;
         }
         else {
            m_value = null;
         }
      }

      internal DB2Binary(DB2RowId value) {
         m_notNull = !value.IsNull;
         if(m_notNull) {
            m_value = value.InternalBytes;
         }
         else {
            m_value = null;
         }
      }

      #endregion

      #region "Public Properties"

      internal byte[] InternalBytes {
         get {
            return m_value;
         }
      }

      /// <summary>
      /// Return the contents of DB2Binary as a byte[]
      /// </summary>
      public byte [] Value {
         get {
            using(new DB2TraceAPIScope(DB2TraceAPIType.Public)) {
               if(!m_notNull) {using(new DB2TraceAPIScope(DB2TraceAPIType.End, -1L)) {}
                  throw ADP.TraceException(new DB2NullValueException());
               }
               // A fresh copy is returned each time, so callers cannot change the stored bytes.
               int byteLen = m_value.Length;
               byte[] returnArray = new byte[byteLen];
               Array.Copy(m_value, returnArray, byteLen);
               using(new DB2TraceAPIScope(DB2TraceAPIType.End, byteLen)) {}
               return returnArray;
            }
         }
      }

      internal int Length {
         get {
            if(!m_notNull) {
               throw ADP.TraceException(new DB2NullValueException());
            }
            return m_value.Length;
         }
      }

      /// <summary>
      /// Indicates whether DB2Binary contains null.
      /// </summary>
      public bool IsNull {
         get {
            bool result;
            using(new DB2TraceAPIScope(DB2TraceAPIType.Public)) {
               result = !m_notNull;
            }
            using(new DB2TraceAPIScope(DB2TraceAPIType.Public, result)) {
               return result;
            }
         }
      }

      /// <summary>
      /// Represents a null value that can be assigned to DB2Binary.
      /// </summary>
      public static readonly DB2Binary Null = new DB2Binary();

      #endregion
      #region "Operators"
      /// <summary>
      /// Converts a DB2Binary instance to an array of bytes
      /// </summary>
      /// <param name="source">The desired DB2Binary object to convert</param>
      /// <returns></returns>
      public static explicit operator byte[](DB2Binary source) {
         using(new DB2TraceAPIScope(DB2TraceAPIType.Public)) {
            // Goes through Value, so converting a null DB2Binary throws rather than giving a null
            // array.
            var result = source.Value;
            using(new DB2TraceAPIScope(DB2TraceAPIType.End, result?.Length??0)) {}
            return result;
         }
      }

      /// <summary>
      /// Converts a byte[] to a DB2Binary instance.
      /// </summary>
      /// <param name="source">The desired byte[] object to convert</param>
      /// <returns></returns>
      public static implicit operator DB2Binary(byte[] source) {
         using(new DB2TraceAPIScope(DB2TraceAPIType.Public,source?.Length??0)) {
            var result = new DB2Binary(source);
            using(new DB2TraceAPIScope(DB2TraceAPIType.End,result)) {}
            return result;
         }
      }
      #endregion

      #region "Public Methods"

      /// <include file='../../Common/DB2Types/doc/DB2TypeDoc.xml' path='CompleteDoc/DB2BinaryDoc/method[@name="ToString"]/*'/>
      public override string ToString() {
         using(new DB2TraceAPIScope(DB2TraceAPIType.Public)) {
            string result;
         if(!m_notNull) {
            result = "Null";
         } else {
             int len               = m_value.Length;
             // Two hex digits per byte. Example: bytes 0x0A, 0xFF give "0AFF"; an empty array
             // gives "".
             System.Text.StringBuilder builder = new System.Text.StringBuilder(m_value.Length*2);
             for(int i = 0; i < len; i++) {
                builder.Append(m_value[i].ToString("X2"));
             }
            result = builder.ToString();
         }
         using(new DB2TraceAPIScope(DB2TraceAPIType.End, result)) {}
         return result;
         }
      }
      #endregion //Public Methods
   }
}
