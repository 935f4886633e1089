using System;
using System.Resources;
using System.Data.Common;
using System.Security.Permissions;
using Microsoft.Win32;
using System.Security;
using System.Transactions;

namespace IBM.Data.DB2
{
   /// <summary>
   /// DB2Error contains information about an error from a connection with
   /// an DB2 database. 
   /// </summary>
   [Serializable]
   public sealed class DB2Error
   {
      private const uint MessageTraceId = 446891693u;
      private const uint SQLStateTraceId = 446891694u;
      private const uint NativeErrorTraceId = 446891695u;
      private const uint SourceTraceId = 446891696u;
      private const uint RowNumberTraceId = 446891697u;

      // Aggregates with other DB2Error objects in an DB2ErrorCollection 
      internal String _message;
      internal String _state;
      
      // Represented to the user as an DB2Error SQLCODE
      internal int _nativeerror;
      internal int _iRowNumber;

      /// <summary>
      /// Type void constructor.
      /// </summary>
      internal DB2Error(String message, String state, int nativeerror, int rownumber)
      {
         // Tracing is skipped once the runtime is shutting down, so the trace facility is not
         // touched during teardown.
         bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
         ulong apiID = 0;

         if (tracingEnabled)
         {
            DB2Trace.PDEntry4(
               (uint)PD.Err.DB2Error,
               (uint)PD.CLASST.ClientProvider,
               0,

               message,
               (uint)PD.CLASST.String,
               0,

               state,
               (uint)PD.CLASST.Int32,
               0,
               (Object)nativeerror,
               (uint)PD.CLASST.Int32,
               0,
               (Object)rownumber);
         }

         _message = message;
         _state = state;
         _nativeerror = nativeerror;
         _iRowNumber = rownumber;

         // A state of five spaces is treated as no state, so SQLState then returns null.
         if (_state == "     ")
         {
            _state = null;

            if (tracingEnabled)
            {
               DB2Trace.PDData1(
                  (uint)PD.Err.DB2Error,
                  (uint)PD.DATAT.Warning,
                  (uint)PD.CLASST.ClientProvider,
                  0,

                  "PROBE ONLY");
            }
         }

         if (tracingEnabled)
         {
            DB2Trace.PDExit((uint)PD.Err.DB2Error, 0, apiID);
         }
      }

      /// <summary>
      /// Type void constructor.
      /// </summary>
      internal DB2Error(String message, String state, int nativeerror) : this(message, state, nativeerror, -1) {}

      /// <summary>
      /// Gets a short description of the error.
      ///
      /// This is typically an DB2 error message.
      /// </summary>
      /// <value>
      /// A short description of the error.
      /// </value>
      /// <remarks>
      /// This is equivalent to <see cref="Exception.Message"/> 
      /// </remarks>
      public String Message
      {
       get
       {
         bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
         ulong apiID = 0;

         if (tracingEnabled)
         {
           DB2Trace.PDEntry(MessageTraceId);
         }

         if (tracingEnabled)
         {
           DB2Trace.PDExit1(MessageTraceId, 0, apiID, 
             (uint)PD.CLASST.String, 0, _message);
         }

         // Never returns null; a missing message becomes an empty string.
         return ((null != _message) ? _message : String.Empty);
       }
      }

      /// <summary>
      /// Gets the five-character error code that follows the SQL standard.
      ///
      /// The characters in this code are made up of numbers and upper-case
      /// letters of the alphabet.
      /// </summary>
      /// <value>
      /// The five-character error code that follows the SQL standard for the 
      /// DB2 error.
      /// </value>
      public String SQLState
	  {
		get
		{ 
		  bool tracingEnabled = (false == Environment.HasShutdownStarted && 
			DB2Trace.IsTraceOn());
		  ulong apiID = 0;

		  if (tracingEnabled)
		  {
			DB2Trace.PDEntry(SQLStateTraceId);
		  }

		  if (tracingEnabled)
		  {
			DB2Trace.PDExit1(SQLStateTraceId, 0, apiID, 
			  (uint)PD.CLASST.String, 0, _state);
		  }

		  // May return null when the constructor received five blanks or null.
		  return _state;
		} // get
	  } // SQLState

	  /// <summary>
	  /// Gets a database-specific error code, which different than
	  /// the <see cref="DB2Error.SQLState"/>.
	  /// </summary>
	  /// <value>
	  /// A database-specific error code
	  /// </value>
	  /// <remarks>
	  /// Compared to <see cref="DB2Error.SQLState"/>, the <see cref="DB2Error.NativeError"/>
	  /// property refers to an error code that is specific to the DB2
	  /// database.  
	  /// </remarks>
	  public int NativeError
	  {
		get
		{
		  bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
		  ulong apiID = 0;

		  if (tracingEnabled)
		  {
			DB2Trace.PDEntry(NativeErrorTraceId);
		  }

		  if (tracingEnabled)
		  {
			DB2Trace.PDExit1(NativeErrorTraceId, 0, apiID, 
			  (uint)PD.CLASST.Int32, 0, (Object)_nativeerror);
		  }

		  return _nativeerror;
		} // get
	  }

	  /// <summary>
	  /// Gets the name of the DB2 .Net provider.
	  /// </summary>
	  /// <value>
	  /// The namespace name of the provider.
	  /// </value>
	  public string Source 
	  {
		get
		{
		  bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
		  ulong apiID = 0;

		  if (tracingEnabled)
		  {
			DB2Trace.PDEntry(SourceTraceId);
		  }

		  if (tracingEnabled)
		  {
			DB2Trace.PDExit(SourceTraceId, 0, apiID);
		  }

		  return "IBM.Data.DB2";
		} // get
	  } // Source

	  /// <summary>
	  /// Gets the position of the parameter in the <see cref="DB2ParameterCollection"/>
	  /// that is associated with the <see cref="DB2Error"/>, if applicable.
	  ///
	  /// This is available for for bound values only.
	  /// </summary>
	  /// <value>
	  /// Row number
	  /// </value>
	  public int RowNumber
      {
        get
        {
           bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
           ulong apiID = 0;

           if (tracingEnabled)
           {
              DB2Trace.PDEntry(RowNumberTraceId);
           }

           if (tracingEnabled)
           {
              DB2Trace.PDExit1(RowNumberTraceId, 0, apiID, (uint)PD.CLASST.Int32, 0, (Object)_iRowNumber);
           }
           return _iRowNumber;
        } // get RowNumber
      } // RowNumber

      /// <summary>
      /// ToString
      /// </summary>
      /// <returns></returns>
      public override string ToString()
      {
         return Message;
      }

      //
      // internal methods and properties
      //

      internal bool IsUpdateDeleteConcurrencyViolation
      {
         get
         {
            // This state alone marks a concurrency violation on update or delete.
            return ("24512" == _state);
         }
      }

   } // class DB2Error
} // namespace IBM.Data.DB2
