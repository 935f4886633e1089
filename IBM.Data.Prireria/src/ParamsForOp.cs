/*
 * Which operation's parameter set is being built, numbered 0 to 3.
 */
namespace IBM.Data.Prireria
{
  internal enum ParamsForOp
  {
    Insert,
    DeleteDynamic,
    UpdateWCO,
    UpdateDynamic,
  }
}
