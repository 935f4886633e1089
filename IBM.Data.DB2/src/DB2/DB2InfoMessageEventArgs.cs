using System;
using System.Resources;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Represents a subclass of the <see cref="System.EventArgs"/> that provides contextual information
  /// for DB2 InfoMessage events.
  /// </summary>
  ///
  public sealed class DB2InfoMessageEventArgs : EventArgs
  {
    private const uint ErrorsTraceId = 446891705u;

    /// <summary>
    /// Local variable to store the Collection of DB2Errors.
    /// </summary>
    internal DB2ErrorCollection _errors;

    /// <summary>
    /// Internal constructor to initiate the <see cref="DB2ErrorCollection"/>.
    /// </summary>
    /// <param name="errors">
    /// Collection of errors
    /// </param>
    internal DB2InfoMessageEventArgs(DB2ErrorCollection errors)
    {
       // The collection is held as given, not copied.
       _errors = errors;
    }

    /// <summary>
    /// <para>Gets an <see cref="DB2ErrorCollection"/> that contains a list of
    /// warning messages that the data source sends to the client.</para>
    ///
    /// All warnings are informational only.  You should not use this collection
    /// to decide whether to execute subsequent statements.
    ///
    /// </summary>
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

         // Same collection the event was raised with; handlers see changes made to it.
         return _errors;
      }
    }
  }
}
