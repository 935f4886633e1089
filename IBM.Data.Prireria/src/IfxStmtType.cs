/*
 * Statement kinds; Delete and DeleteSearched share 8, and Update and UpdateSearched share 19, so
 * each pair compares equal.
 */
namespace IBM.Data.Prireria
{
  internal enum IfxStmtType
  {
    Undefined = 0,
    Delete = 8,
    DeleteSearched = 8,
    Insert = 15,
    Select = 18,
    Update = 19,
    UpdateSearched = 19,
    UpdatePositioned = 20,
    Call = 24,
  }
}
