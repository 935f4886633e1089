/*
 * Public event signature for informational messages: sender plus message event args.
 */
namespace IBM.Data.Prireria
{
  public delegate void IfxInfoMessageEventHandler(object sender, IfxInfoMessageEventArgs e);
}
