using System;
using System.Resources;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Represents a subclass of the <see cref="System.EventArgs"/> that provides contextual information
  /// for Prireria InfoMessage events.
  /// </summary>
  ///
  public sealed class IfxInfoMessageEventArgs : EventArgs
  {
    private const uint ErrorsTraceId = 446891703u;

    /// <summary>
    /// Local variable to store the Collection of IfxErrors.
    /// </summary>
    internal IfxErrorCollection _errors;

    /// <summary>
    /// Internal constructor to initiate the <see cref="IfxErrorCollection"/>.
    /// </summary>
    /// <param name="errors">
    /// Collection of errors
    /// </param>
    internal IfxInfoMessageEventArgs(IfxErrorCollection errors)
    {
       // The collection is held as given, not copied.
       _errors = errors;
    }

    /// <summary>
    /// <para>Gets an <see cref="IfxErrorCollection"/> that contains a list of
    /// warning messages that the data source sends to the client.</para>
    ///
    /// All warnings are informational only.  You should not use this collection
    /// to decide whether to execute subsequent statements.
    ///
    /// </summary>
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

         // Same collection the event was raised with; handlers see changes made to it.
         return _errors;
      }
    }
  }
}
