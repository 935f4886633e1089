/*
 * Schema query kinds numbered from 0; None is -1, so a default value of 0 means Tables, not None.
 */
namespace IBM.Data.Prireria
{
  internal enum IfxMetaDataMethods
  {
    None = -1,
    Tables = 0,
    Columns = 1,
    ColumnPrivileges = 2,
    TablePrivileges = 3,
    PrimaryKeys = 4,
    ForeignKeys = 5,
    Statistics = 6,
    GetTypeInfo = 7,
    Procedures = 8,
    ProcedureColumns = 9,
  }
}
