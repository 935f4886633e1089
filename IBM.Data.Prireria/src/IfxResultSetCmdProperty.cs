/*
 * Concentrator bits renumbered 1 and 2 here, unlike IfxCmdProperty's 256 and 512.
 */
using System;

namespace IBM.Data.Prireria
{
  [Flags]
  internal enum IfxResultSetCmdProperty
  {
    StatementConcentrator_OFF = 1,
    StatementConcentrator_LITERALS = 2,
  }
}
