using System;
using System.Resources;
using System.Data.Common;
using System.Security.Permissions;
using Microsoft.Win32;
using System.Security;
using System.Transactions;

namespace IBM.Data.Prireria
{
   /// <summary>
   /// IfxError contains information about an error from a connection with
   /// an Prireria database. 
   /// </summary>
   [Serializable]
   public sealed class IfxError
   {
      private const uint MessageTraceId = 446891691u;
      private const uint SQLStateTraceId = 446891692u;
      private const uint NativeErrorTraceId = 446891693u;
      private const uint SourceTraceId = 446891694u;
      private const uint RowNumberTraceId = 446891695u;

      // Reason code reported when a scrollable cursor cannot be obtained
      private const int CanNotGetScrollableCursorReasonCode = 63;

      // Aggregates with other IfxError objects in an IfxErrorCollection 
      internal String _message;
      internal String _state;
      
      // Represented to the user as an IfxError SQLCODE
      internal int _nativeerror;
      internal int _iRowNumber;

      /// <summary>
      /// Type void constructor.
      /// </summary>
      internal IfxError(String message, String state, int nativeerror, int rownumber)
      {
         // Tracing is skipped once the runtime is shutting down, so the trace facility is not
         // touched during teardown.
         bool tracingEnabled = (false == Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
         ulong apiID = 0;

         if (tracingEnabled)
         {
            IfxTrace.PDEntry4(
               (uint)PD.Err.IfxError,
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
               IfxTrace.PDData1(
                  (uint)PD.Err.IfxError,
                  (uint)PD.DATAT.Warning,
                  (uint)PD.CLASST.ClientProvider,
                  0,

                  "PROBE ONLY");
            }
         }

         if (tracingEnabled)
         {
            IfxTrace.PDExit((uint)PD.Err.IfxError, 0, apiID);
         }
      }

      /// <summary>
      /// Type void constructor.
      /// </summary>
      internal IfxError(String message, String state, int nativeerror) : this(message, state, nativeerror, -1) {}

      /// <summary>
      /// Gets a short description of the error.
      ///
      /// This is typically an Prireria error message.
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
         bool tracingEnabled = (false == Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
         ulong apiID = 0;

         if (tracingEnabled)
         {
           IfxTrace.PDEntry(MessageTraceId);
         }

         if (tracingEnabled)
         {
           IfxTrace.PDExit1(MessageTraceId, 0, apiID, 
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
      /// Prireria error.
      /// </value>
      public String SQLState
	  {
		get
		{ 
		  bool tracingEnabled = (false == Environment.HasShutdownStarted && 
			IfxTrace.IsTraceOn());
		  ulong apiID = 0;

		  if (tracingEnabled)
		  {
			IfxTrace.PDEntry(SQLStateTraceId);
		  }

		  if (tracingEnabled)
		  {
			IfxTrace.PDExit1(SQLStateTraceId, 0, apiID, 
			  (uint)PD.CLASST.String, 0, _state);
		  }

		  // May return null when the constructor received five blanks or null.
		  return _state;
		} // get
	  } // SQLState

	  /// <summary>
	  /// Gets a database-specific error code, which different than
	  /// the <see cref="IfxError.SQLState"/>.
	  /// </summary>
	  /// <value>
	  /// A database-specific error code
	  /// </value>
	  /// <remarks>
	  /// Compared to <see cref="IfxError.SQLState"/>, the <see cref="IfxError.NativeError"/>
	  /// property refers to an error code that is specific to the Prireria
	  /// database.  
	  /// </remarks>
	  public int NativeError
	  {
		get
		{
		  bool tracingEnabled = (false == Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
		  ulong apiID = 0;

		  if (tracingEnabled)
		  {
			IfxTrace.PDEntry(NativeErrorTraceId);
		  }

		  if (tracingEnabled)
		  {
			IfxTrace.PDExit1(NativeErrorTraceId, 0, apiID, 
			  (uint)PD.CLASST.Int32, 0, (Object)_nativeerror);
		  }

		  return _nativeerror;
		} // get
	  }

	  /// <summary>
	  /// Gets the name of the Prireria .Net provider.
	  /// </summary>
	  /// <value>
	  /// The namespace name of the provider.
	  /// </value>
	  public string Source 
	  {
		get
		{
		  bool tracingEnabled = (false == Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
		  ulong apiID = 0;

		  if (tracingEnabled)
		  {
			IfxTrace.PDEntry(SourceTraceId);
		  }

		  if (tracingEnabled)
		  {
			IfxTrace.PDExit(SourceTraceId, 0, apiID);
		  }

		  return "IBM.Data.Prireria";
		} // get
	  } // Source

	  /// <summary>
	  /// Gets the position of the parameter in the <see cref="IfxParameterCollection"/>
	  /// that is associated with the <see cref="IfxError"/>, if applicable.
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
           bool tracingEnabled = (false == Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
           ulong apiID = 0;

           if (tracingEnabled)
           {
              IfxTrace.PDEntry(RowNumberTraceId);
           }

           if (tracingEnabled)
           {
              IfxTrace.PDExit1(RowNumberTraceId, 0, apiID, (uint)PD.CLASST.Int32, 0, (Object)_iRowNumber);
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

      internal bool IsFunctionNotSupportedError(int reasonCode)
      {
         // Matches only native error -270 whose message text contains the reason code, e.g. code
         // 63 looks for (Reason code = "63".
         return ((-270 == _nativeerror) && (null != _message) &&
            // no nls, the error message is equal to reason code
            (-1 != _message.IndexOf(String.Format("(Reason code = \"{0}\"", reasonCode))));
      }

      internal bool IsACanNotGetScrollableCursorError
      {
         get
         {
            return IsFunctionNotSupportedError(CanNotGetScrollableCursorReasonCode);
         }
      }

      internal bool IsUpdateDeleteConcurrencyViolation
      {
         get
         {
            // This state alone marks a concurrency violation on update or delete.
            return ("24512" == _state);
         }
      }

      internal bool IsProcessingCanceled
      {
         get
         {
            // Either state counts as a cancelled operation.
            return ("57014" == _state || "HY008" == _state);
         }
      }

   } // class IfxError
} // namespace IBM.Data.Prireria
