using System;
using System.Runtime.Serialization;
using System.Resources;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Security.Permissions;
using Microsoft.Win32;
using System.Security;
using System.Transactions;

namespace IBM.Data.DB2
{
   /// <summary>
   /// DB2Exception is thrown when the underlying database returns an DB2 error.
   /// </summary>
   /// <remarks>
   ///   DB2Exceptions are generated only when an error is received, and only a
   /// single exception is returned per failure. Additional DB2Error objects may
   /// be retrieved from the Errors collection.
   ///
   /// For more information about Errors, see <see cref="DB2Error"/>.  For more
   /// information about DB2Exceptions, see 
   /// <see cref="System.Data.Common.DbException"/>
   ///
   /// </remarks>
   /// <example>
   /// Example:
   /// <code>
   /// using System;
   /// using System.Data;
   /// using System.Windows.Forms;
   /// using System.ComponentModel;
   /// using System.Collections;
   /// using System.Drawing;
   /// using System.Text;
   ///
   /// using IBM.Data.DB2;
   ///
   /// namespace examples
   /// {
   ///    public class DB2ExceptionDemo : System.Windows.Forms.Form
   ///    {
   ///       #region implementation
   ///
   ///       public DB2ExceptionDemo()
   ///       {
   ///          cmdExceptionSample.Click += new EventHandler(cmdExceptionSample_Click);
   ///          cmdExit.Click += new EventHandler(cmdExit_Click);
   ///       } // DB2ExceptionDemo()
   ///
   ///       private void cmdExceptionSample_Click(object sender, EventArgs e)
   ///        {
   ///          DB2Connection con = null;
   ///
   ///          try
   ///          {
   ///             con = new DB2Connection("Database=prireria; User ID=prireria; PassWord=userpass");
   ///             con.Open();
   ///          }
   ///          catch (DB2Exception db2e)
   ///          {
   ///             MessageBox.Show("Connection failed: " + db2e.GetType().Name + " caught.");
   ///
   ///
   ///             MessageBox.Show(db2e.Errors.Count + " error(s) generated.  Results:\n" + db2e.ToString());
   ///          }
   ///          finally
   ///          {
   ///             if (con != null)
   ///             con.Close();
   ///          } // finally
   /// 
   ///        } // cmdExceptionSample_Click()
   ///       #endregion
   /// } // class DB2ExceptionDemo
   /// } // namespace examples 
   ///
   /// </code>
   /// <seealso cref="System.Data.Common.DbException"/>
   /// <seealso cref="IBM.Data.DB2.DB2Error"/>
   /// <seealso cref="IBM.Data.DB2.DB2ErrorCollection"/>
   /// </example>
   [Serializable]
   public class DB2Exception : DbException
   {
      private const uint ConstructorTraceId = 446824599u;
      private const uint ConstructorWithMessageTraceId = 446825007u;
      private const uint DeserializationConstructorTraceId = 446824600u;
      private const uint ErrorsTraceId = 446891703u;
      private const uint MessageTraceId = 446890380u;

      /// <summary>
      ///   Database statement execution return code
      /// </summary>
      DB232.RETCODE _retcode;

      //
      // Contains all of the DB2Errors for this DB2Exception
      //
      DB2ErrorCollection db2Errors = new DB2ErrorCollection();

      //
      // Overridden Constructors
      //
      internal DB2Exception(DB2ErrorCollection errors, DB232.RETCODE retcode) 
      {
        bool tracingEnabled = (false == Environment.HasShutdownStarted && 
              DB2Trace.IsTraceOn());
        ulong apiID = 0;

        if (tracingEnabled)
        {
          DB2Trace.PDEntry(ConstructorTraceId);
        }

        // Replaces the empty collection from the field initialiser, so Errors can be null if null
        // is passed.
        db2Errors = errors;
        _retcode = retcode;

        if (tracingEnabled)
        {
          DB2Trace.PDExit(ConstructorTraceId, 0, apiID);
        }
      } // DB2Exception()

      /// <summary>
      /// Only this constructor passes a message and inner exception to the base; the Message
      /// override still builds text from the errors.
      /// </summary>
      internal DB2Exception(DB2ErrorCollection errors, DB232.RETCODE retcode, string message, Exception inner) : base (message, inner) 
      {
        bool tracingEnabled = (false == Environment.HasShutdownStarted && 
              DB2Trace.IsTraceOn());
        ulong apiID = 0;

        if (tracingEnabled)
        {
          DB2Trace.PDEntry(ConstructorWithMessageTraceId);
        }

        db2Errors = errors;
        _retcode = retcode;

        if (tracingEnabled)
        {
          DB2Trace.PDExit(ConstructorWithMessageTraceId, 0, apiID);
        }
      } // DB2Exception()
      
      internal DB2Exception(SerializationInfo si, StreamingContext sc) : base(si,sc)
      {
        bool tracingEnabled = (false == Environment.HasShutdownStarted && 
              DB2Trace.IsTraceOn());
        ulong apiID = 0;

        if (tracingEnabled)
        {
          DB2Trace.PDEntry(DeserializationConstructorTraceId);
        }

        // Key names must match those written in GetObjectData or deserialisation fails.
        _retcode = (DB232.RETCODE) si.GetValue("db2Retcode", typeof(DB232.RETCODE));
        db2Errors = (DB2ErrorCollection) si.GetValue("db2Errors", typeof(DB2ErrorCollection));
        if (tracingEnabled)
        {
          DB2Trace.PDExit(DeserializationConstructorTraceId, 0, apiID);
        }
      } // DB2Exception()

      //
      // DB2Exception API members
      //
      /// <summary>
      /// <para>Returns an <see cref="DB2ErrorCollection"></see> that contains one 
      /// or more <see cref="DB2Error"></see> objects that gives detailed description of 
      ///  the DB2 error or warning generated by Database.</para>        
      /// </summary>
      /// <value> 
      /// Instance of <see cref="DB2ErrorCollection"></see> class.
      /// </value>
      /// <remarks> 
      /// <para>The <see cref=" DB2Exception"/> object always contains at least one <see cref="DB2Error"/> object.
      /// An array of <see cref="DB2Error"/> objects within a <see cref="DB2Exception"/> object 
      /// helps to understand error messages generated by DB2 database.</para> 
      /// </remarks> 
      public DB2ErrorCollection Errors
      {
        get
        {
           bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
           ulong apiID = 0;

           if (tracingEnabled)
           {
              DB2Trace.PDEntry(ErrorsTraceId);
           }

           if (tracingEnabled)
           {
              DB2Trace.PDExit(ErrorsTraceId, 0, apiID); 
           }

           return db2Errors;	
        } // get
      } // Errors

      /// <summary>
      /// <para>Returns a short description of the exception that occurs while making 
      /// a connection with data source or database.</para>
      /// </summary>
      /// <value> 
      /// This is typically an DB2 error message as <see cref="System.String"/>.
      /// </value>
      public override string Message 
      { 
        get 
        { 
          bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
          ulong apiID = 0;
          if (tracingEnabled)
          {
            DB2Trace.PDEntry(MessageTraceId);
          }

          // Zero errors yields the fallback text that carries only the return code.
          int iCount = Errors.Count;

          if (0 < iCount)
          {
             StringBuilder sbErrors = new StringBuilder();
             for (int index = 0; index < iCount; ++index)
             {
                DB2Error error = db2Errors[index];

                // Errors are separated by CRLF, one formatted line per error, each repeating the
                // same return code.
                if (index > 0)
                  sbErrors.Append("\r\n");

                sbErrors.Append(Res.GetString("DB2_ExceptionMessage", 
                   DB232.ConvertRetcodeToString(_retcode), error.SQLState, error.Message));
             }

             // Checking the trace switch again here only gates tracing; the built text is returned
             // either way.
             if (DB2Trace.IsTraceOn())
             {
               if (tracingEnabled)
               {
                 DB2Trace.PDData1(MessageTraceId,
                 (uint)PD.DATAT.Fyi, 
                  (uint)PD.CLASST.ClientProvider, 0, sbErrors.ToString());
               }


               if (tracingEnabled)
               {
                 DB2Trace.PDExit(MessageTraceId, 0, apiID);
               }
             }
            
             return sbErrors.ToString(); 
          }
          else
          {
             if (tracingEnabled)
             {
               DB2Trace.PDExit(MessageTraceId, 0, apiID);
             }

             // The exit trace runs here too so both branches close their trace entry.
             return Res.GetString("DB2_ExceptionNoInfoMsg", DB232.ConvertRetcodeToString(_retcode));
          }
        }
      } // Message

      /// <summary>
      /// Stores the return code and the errors of the <see cref="DB2Exception"/> for serialization.
      /// </summary>
      /// <param name="si">
      ///   Serialization information for this <see cref="DB2Exception"/> object.
      /// </param>
      /// <param name="context"></param>
      [SecurityCritical]
      public override void GetObjectData(SerializationInfo si, StreamingContext context)
      {
         if (null == si)
         {
            throw new ArgumentNullException("si");
         }

         // Retcode and errors are stored under fixed keys read back by the deserialisation
         // constructor.
         si.AddValue("db2Retcode", _retcode, typeof(DB232.RETCODE));
         si.AddValue("db2Errors", db2Errors, typeof(DB2ErrorCollection));
         base.GetObjectData(si, context);
      } // GetObjectData

   } // class DB2Exception

    /// <summary>
    /// <para>DB2NotInTransactionException is thrown when 
    /// there is no ongoing transaction between DB2 client and database server.</para>
    /// </summary>
    /// <remarks>
    /// For more information see 
    /// <see cref="IBM.Data.DB2.DB2Exception"/> and <see cref="DB2Error"/>.
    /// </remarks>
    [Serializable]
    public sealed class DB2NotInTransactionException : DB2Exception
    {
        private const uint NotInTransactionMessageTraceId = 446891704u;

        /// <summary>
        /// <para>Constructor returns an DB2 <see cref="DB2ErrorCollection"/> 
        /// and an error code <see cref="DB232.RETCODE"/> in case of a transaction error.</para>
        /// <para>Internal use only.</para>
        /// </summary>
        /// <param name="errors"></param>
        /// <param name="retcode"></param>
        internal DB2NotInTransactionException(DB2ErrorCollection errors, DB232.RETCODE retcode)
            : base(errors, retcode) { }

        /// <summary>
        /// Special deserailization constructor.
        /// </summary>
        /// <param name="si"></param>
        /// <param name="sc"></param>
        private DB2NotInTransactionException( SerializationInfo si, StreamingContext sc ) : base(si,sc){}

        /// <summary>
        /// <para>Returns the message associated with the NotInTransaction Exception 
        /// generated by DB2 database.</para>
        /// </summary>
        /// <value>
        /// Instance of <see cref="System.String"/> class.
        /// </value>
        public override string Message
        {
           get
           {
           bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
              ulong apiID = 0;

           if (tracingEnabled)
           {
           DB2Trace.PDEntry(NotInTransactionMessageTraceId);
           }

           // The localized not-in-transaction prefix is placed before the base text built from the
           // errors.
           string sMessage = Res.GetString(ODC.GetCultureInfo(), "DB2_NotInTransaction") + " " + base.Message;

           if (tracingEnabled)
           {
              DB2Trace.PDExit1(NotInTransactionMessageTraceId, 0, apiID, 
              (uint)PD.CLASST.String, 0, sMessage);
           }

           return sMessage;
           } // get
        } // Message
    } // class DB2NotInTransactionException


    /// <summary>
    /// <para>DB2RoundingModeException is thrown when the rounding mode between the provider and the server is not the Client Rounding Mode. </para>
    /// </summary>
    /// <remarks>
    /// For more information see 
    /// <see cref="IBM.Data.DB2.DB2Exception"/> and <see cref="DB2Error"/>.
    /// </remarks>
    [Serializable]
    public sealed class DB2RoundingModeException : DB2Exception
    {
      /// <summary>
      ///   Constructs an DB2RoundingModeException based on the input values.
      /// </summary>
      /// <param name="errors"></param>
      /// <param name="retcode"></param>
     internal DB2RoundingModeException(DB2ErrorCollection errors, DB232.RETCODE retcode) : base(errors, retcode) {}

      /// <summary>
      ///   Special deserailization constructor.
      /// </summary>
      /// <param name="si"></param>
      /// <param name="sc"></param>
      private DB2RoundingModeException( SerializationInfo si, StreamingContext sc ) : base(si,sc){}
   } // class DB2RoundingModeException
} // namespace IBM.Data.DB2
