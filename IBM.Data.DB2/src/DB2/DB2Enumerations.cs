using System;
using System.Data.Common;
using IBM.Data.DB2;

namespace IBM.Data.DB2
{
  // doctag.group=_enumerations
  // Specifies the type of cursor that the DB2Command object uses.
  // <example>
  // This example shows how to set the cursor's type to Static
  // <code language="c#">
  // c.CursorType = DB2CursorType.Static;
  //
  // c.CommandText = "select * from table1";
  //
  // DB2DataReader dr = c.ExecuteReader();
  // while (dr.Read())
  // {
  //     for (int i = 0; i < dr.FieldCount; i++)
  //      Console.WriteLine(" Value at index " + i + ": " + dr.GetValue(i));
  // }
  //
  // </code>
  // </example>
  public enum DB2CursorType
  {
    ForwardOnly = 0,
    Keyset = 1,
    Dynamic = 2,
    Static = 3,
  }

  /// <summary>
  /// Flags enum: options combine, for example Scrollable | Updatable is 5.
  /// </summary>
  [Flags]
  public enum DB2ResultSetOptions
  {
    None = 0,
    Scrollable = 1,
    Sensitive = 2,
    Updatable = 4,
    SkipDeleted = 8,
  }
}
