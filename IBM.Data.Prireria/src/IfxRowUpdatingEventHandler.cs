/*
 * Public signature for the event raised before a row update.
 */
namespace IBM.Data.Prireria
{
  public delegate void IfxRowUpdatingEventHandler(object sender, IfxRowUpdatingEventArgs e);
}
