using System;
using System.Data.Common;

namespace IBM.Data.DB2
{
  // Delegate declaration.
  // doctag._summary An event handler that captures information messages from the DB2Connection\r\n
  // <remarks>An information message is any message from a database manager that does not generate an error.</remarks>
  // <param term='sender'>The source of the event.</param>
  // <param term='e'>DB2infoMessageEventArgs</param>
  public delegate void DB2InfoMessageEventHandler(object sender, DB2InfoMessageEventArgs e);

  // <summary>
  // RowsCopiedEventHandler
  // </summary>
  // <param name="sender">The source of the event.</param>
  // <param name="e">The RowsCopiedEventArgs that contains the event data.</param>
  public delegate void DB2RowsCopiedEventHandler(object sender, DB2RowsCopiedEventArgs e);

  // <summary>
  // RowUpdatedEventHandler
  // </summary>
  // <param name="sender">The source of the event.</param>
  // <param name="e">The DB2RowUpdatedEventArgs that contains the event data.</param>
  public delegate void DB2RowUpdatedEventHandler(object sender, DB2RowUpdatedEventArgs e);

  // <summary>
  // RowUpdatingEventHandler
  // </summary>
  // <param name="sender">The source of the event.</param>
  // <param name="e">The DB2RowUpdatingEventArgs that contains the event data.</param>
  public delegate void DB2RowUpdatingEventHandler(object sender, DB2RowUpdatingEventArgs e);
}
