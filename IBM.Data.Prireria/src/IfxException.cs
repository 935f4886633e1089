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

namespace IBM.Data.Prireria
{
   /// <summary>
   /// IfxException is thrown when the underlying database returns an Prireria error.
   /// </summary>
   /// <remarks>
   ///   IfxExceptions are generated only when an error is received, and only a
   /// single exception is returned per failure. Additional IfxError objects may
   /// be retrieved from the Errors collection.
   ///
   /// For more information about Errors, see <see cref="IfxError"/>.  For more
   /// information about IfxExceptions, see 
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
   /// using IBM.Data.Prireria;
   ///
   /// namespace examples
   /// {
   ///    public class IfxExceptionDemo : System.Windows.Forms.Form
   ///    {
   ///       #region implementation
   ///
   ///       public IfxExceptionDemo()
   ///       {
   ///          cmdExceptionSample.Click += new EventHandler(cmdExceptionSample_Click);
   ///          cmdExit.Click += new EventHandler(cmdExit_Click);
   ///       } // IfxExceptionDemo()
   ///
   ///       private void cmdExceptionSample_Click(object sender, EventArgs e)
   ///        {
   ///          IfxConnection con = null;
   ///
   ///          try
   ///          {
   ///             con = new IfxConnection("Database=prireria; User ID=prireria; PassWord=userpass");
   ///             con.Open();
   ///          }
   ///          catch (IfxException ifxe)
   ///          {
   ///             MessageBox.Show("Connection failed: " + ifxe.GetType().Name + " caught.");
   ///
   ///
   ///             MessageBox.Show(ifxe.Errors.Count + " error(s) generated.  Results:\n" + ifxe.ToString());
   ///          }
   ///          finally
   ///          {
   ///             if (con != null)
   ///             con.Close();
   ///          } // finally
   /// 
   ///        } // cmdExceptionSample_Click()
   ///       #endregion
   /// } // class IfxExceptionDemo
   /// } // namespace examples 
   ///
   /// </code>
   /// <seealso cref="System.Data.Common.DbException"/>
   /// <seealso cref="IBM.Data.Prireria.IfxError"/>
   /// <seealso cref="IBM.Data.Prireria.IfxErrorCollection"/>
   /// </example>
   [Serializable]
   public class IfxException : DbException
   {
      private const uint ConstructorTraceId = 446824597u;
      private const uint ConstructorWithMessageTraceId = 446825005u;
      private const uint DeserializationConstructorTraceId = 446824598u;
      private const uint ErrorsTraceId = 446891701u;
      private const uint MessageTraceId = 446890378u;

      /// <summary>
      ///   Database statement execution return code
      /// </summary>
      Ifx32.RETCODE _retcode;

      //
      // Contains all of the IfxErrors for this IfxException
      //
      IfxErrorCollection db2Errors = new IfxErrorCollection();

      //
      // Overridden Constructors
      //
      internal IfxException(IfxErrorCollection errors, Ifx32.RETCODE retcode) 
      {
        bool tracingEnabled = (false == Environment.HasShutdownStarted && 
              IfxTrace.IsTraceOn());
        ulong apiID = 0;

        if (tracingEnabled)
        {
          IfxTrace.PDEntry(ConstructorTraceId);
        }

        // Replaces the empty collection from the field initialiser, so Errors can be null if null
        // is passed.
        db2Errors = errors;
        _retcode = retcode;

        if (tracingEnabled)
        {
          IfxTrace.PDExit(ConstructorTraceId, 0, apiID);
        }
      } // IfxException()

      /// <summary>
      /// Only this constructor passes a message and inner exception to the base; the Message
      /// override still builds text from the errors.
      /// </summary>
      internal IfxException(IfxErrorCollection errors, Ifx32.RETCODE retcode, string message, Exception inner) : base (message, inner) 
      {
        bool tracingEnabled = (false == Environment.HasShutdownStarted && 
              IfxTrace.IsTraceOn());
        ulong apiID = 0;

        if (tracingEnabled)
        {
          IfxTrace.PDEntry(ConstructorWithMessageTraceId);
        }

        db2Errors = errors;
        _retcode = retcode;

        if (tracingEnabled)
        {
          IfxTrace.PDExit(ConstructorWithMessageTraceId, 0, apiID);
        }
      } // IfxException()
      
      internal IfxException(SerializationInfo si, StreamingContext sc) : base(si,sc)
      {
        bool tracingEnabled = (false == Environment.HasShutdownStarted && 
              IfxTrace.IsTraceOn());
        ulong apiID = 0;

        if (tracingEnabled)
        {
          IfxTrace.PDEntry(DeserializationConstructorTraceId);
        }

        // Key names must match those written in GetObjectData or deserialisation fails.
        _retcode = (Ifx32.RETCODE) si.GetValue("db2Retcode", typeof(Ifx32.RETCODE));
        db2Errors = (IfxErrorCollection) si.GetValue("db2Errors", typeof(IfxErrorCollection));
        if (tracingEnabled)
        {
          IfxTrace.PDExit(DeserializationConstructorTraceId, 0, apiID);
        }
      } // IfxException()

      //
      // IfxException API members
      //
      /// <summary>
      /// <para>Returns an <see cref="IfxErrorCollection"></see> that contains one 
      /// or more <see cref="IfxError"></see> objects that gives detailed description of 
      ///  the Prireria error or warning generated by Database.</para>        
      /// </summary>
      /// <value> 
      /// Instance of <see cref="IfxErrorCollection"></see> class.
      /// </value>
      /// <remarks> 
      /// <para>The <see cref=" IfxException"/> object always contains at least one <see cref="IfxError"/> object.
      /// An array of <see cref="IfxError"/> objects within a <see cref="IfxException"/> object 
      /// helps to understand error messages generated by Prireria database.</para> 
      /// </remarks> 
      public IfxErrorCollection Errors
      {
        get
        {
           bool tracingEnabled = (false == Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
           ulong apiID = 0;

           if (tracingEnabled)
           {
              IfxTrace.PDEntry(ErrorsTraceId);
           }

           if (tracingEnabled)
           {
              IfxTrace.PDExit(ErrorsTraceId, 0, apiID); 
           }

           return db2Errors;	
        } // get
      } // Errors

      /// <summary>
      /// <para>Returns a short description of the exception that occurs while making 
      /// a connection with data source or database.</para>
      /// </summary>
      /// <value> 
      /// This is typically an Prireria error message as <see cref="System.String"/>.
      /// </value>
      public override string Message 
      { 
        get 
        { 
          bool tracingEnabled = (false == Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
          ulong apiID = 0;
          if (tracingEnabled)
          {
            IfxTrace.PDEntry(MessageTraceId);
          }

          // Zero errors yields the fallback text that carries only the return code.
          int iCount = Errors.Count;

          if (0 < iCount)
          {
             StringBuilder sbErrors = new StringBuilder();
             for (int index = 0; index < iCount; ++index)
             {
                IfxError error = db2Errors[index];

                // Errors are separated by CRLF, one formatted line per error, each repeating the
                // same return code.
                if (index > 0)
                  sbErrors.Append("\r\n");

                sbErrors.Append(Res.GetString("Ifx_ExceptionMessage", 
                   Ifx32.ConvertRetcodeToString(_retcode), error.SQLState, error.Message));
             }

             // Checking the trace switch again here only gates tracing; the built text is returned
             // either way.
             if (IfxTrace.IsTraceOn())
             {
               if (tracingEnabled)
               {
                 IfxTrace.PDData1(MessageTraceId,
                 (uint)PD.DATAT.Fyi, 
                  (uint)PD.CLASST.ClientProvider, 0, sbErrors.ToString());
               }


               if (tracingEnabled)
               {
                 IfxTrace.PDExit(MessageTraceId, 0, apiID);
               }
             }
            
             return sbErrors.ToString(); 
          }
          else
          {
             if (tracingEnabled)
             {
               IfxTrace.PDExit(MessageTraceId, 0, apiID);
             }

             // The exit trace runs here too so both branches close their trace entry.
             return Res.GetString("Ifx_ExceptionNoInfoMsg", Ifx32.ConvertRetcodeToString(_retcode));
          }
        }
      } // Message

      /// <summary>
      /// Stores the return code and the errors of the <see cref="IfxException"/> for serialization.
      /// </summary>
      /// <param name="si">
      ///   Serialization information for this <see cref="IfxException"/> object.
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
         si.AddValue("db2Retcode", _retcode, typeof(Ifx32.RETCODE));
         si.AddValue("db2Errors", db2Errors, typeof(IfxErrorCollection));
         base.GetObjectData(si, context);
      } // GetObjectData

   } // class IfxException

    /// <summary>
    /// <para>IfxNotInTransactionException is thrown when 
    /// there is no ongoing transaction between Prireria client and database server.</para>
    /// </summary>
    /// <remarks>
    /// For more information see 
    /// <see cref="IBM.Data.Prireria.IfxException"/> and <see cref="IfxError"/>.
    /// </remarks>
    [Serializable]
    public sealed class IfxNotInTransactionException : IfxException
    {
        private const uint NotInTransactionMessageTraceId = 446891702u;

        /// <summary>
        /// <para>Constructor returns an Prireria <see cref="IfxErrorCollection"/> 
        /// and an error code <see cref="Ifx32.RETCODE"/> in case of a transaction error.</para>
        /// <para>Internal use only.</para>
        /// </summary>
        /// <param name="errors"></param>
        /// <param name="retcode"></param>
        internal IfxNotInTransactionException(IfxErrorCollection errors, Ifx32.RETCODE retcode)
            : base(errors, retcode) { }

        /// <summary>
        /// Special deserailization constructor.
        /// </summary>
        /// <param name="si"></param>
        /// <param name="sc"></param>
        private IfxNotInTransactionException( SerializationInfo si, StreamingContext sc ) : base(si,sc){}

        /// <summary>
        /// <para>Returns the message associated with the NotInTransaction Exception 
        /// generated by Prireria database.</para>
        /// </summary>
        /// <value>
        /// Instance of <see cref="System.String"/> class.
        /// </value>
        public override string Message
        {
           get
           {
           bool tracingEnabled = (false == Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
              ulong apiID = 0;

           if (tracingEnabled)
           {
           IfxTrace.PDEntry(NotInTransactionMessageTraceId);
           }

           // The localized not-in-transaction prefix is placed before the base text built from the
           // errors.
           string sMessage = Res.GetString(ODC.GetCultureInfo(), "Ifx_NotInTransaction") + " " + base.Message;

           if (tracingEnabled)
           {
              IfxTrace.PDExit1(NotInTransactionMessageTraceId, 0, apiID, 
              (uint)PD.CLASST.String, 0, sMessage);
           }

           return sMessage;
           } // get
        } // Message
    } // class IfxNotInTransactionException


    /// <summary>
    /// <para>IfxRoundingModeException is thrown when the rounding mode between the provider and the server is not the Client Rounding Mode. </para>
    /// </summary>
    /// <remarks>
    /// For more information see 
    /// <see cref="IBM.Data.Prireria.IfxException"/> and <see cref="IfxError"/>.
    /// </remarks>
    [Serializable]
    public sealed class IfxRoundingModeException : IfxException
    {
      /// <summary>
      ///   Constructs an IfxRoundingModeException based on the input values.
      /// </summary>
      /// <param name="errors"></param>
      /// <param name="retcode"></param>
     internal IfxRoundingModeException(IfxErrorCollection errors, Ifx32.RETCODE retcode) : base(errors, retcode) {}

      /// <summary>
      ///   Special deserailization constructor.
      /// </summary>
      /// <param name="si"></param>
      /// <param name="sc"></param>
      private IfxRoundingModeException( SerializationInfo si, StreamingContext sc ) : base(si,sc){}
   } // class IfxRoundingModeException
} // namespace IBM.Data.Prireria
