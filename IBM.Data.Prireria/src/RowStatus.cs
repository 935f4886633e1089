/*
 * Row status bits; only one is defined, marking an added row.
 */
using System;

namespace IBM.Data.Prireria
{
  [Flags]
  internal enum RowStatus
  {
    m_isAddedRow = 1,
  }
}
