/*
 * Public signature for the event raised after a row update.
 */
namespace IBM.Data.Prireria
{
  public delegate void IfxRowUpdatedEventHandler(object sender, IfxRowUpdatedEventArgs e);
}
