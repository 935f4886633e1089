/*
 * Labels which kind of object a bulk copy takes its rows from; numbering starts at one, so zero
 * names no member.
 */
namespace IBM.Data.Prireria
{
  internal enum BulkCopySourceType
  {
    DataReader = 1,
    DataRow = 2,
    DataTable = 3,
    DataTableState = 4,
  }
}
