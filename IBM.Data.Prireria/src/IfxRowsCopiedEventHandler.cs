/*
 * Public signature for the bulk copy rows-copied progress event.
 */
namespace IBM.Data.Prireria
{
  public delegate void IfxRowsCopiedEventHandler(object sender, IfxRowsCopiedEventArgs e);
}
