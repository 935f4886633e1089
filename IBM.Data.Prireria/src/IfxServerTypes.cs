/*
 * Server kind codes; Ifx_VM is 24, which is 16 plus 8, so a bit test for Ifx_IDS or Ifx_VM_VSE
 * also matches it.
 */
namespace IBM.Data.Prireria
{
  internal enum IfxServerTypes
  {
    Ifx_UNKNOWN = 0,
    Ifx_UW = 1,
    Ifx_390 = 2,
    Ifx_400 = 4,
    Ifx_VM_VSE = 8,
    Ifx_VM = 24,
    Ifx_VSE = 40,
    Ifx_IDS = 16,
  }
}
