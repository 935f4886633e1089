/*
 * Combinable bit flags, so each composite member is the union of two others:
 * UseRowVersionInWhereClause is 2|4 = 6 and PrimaryKeyOnlyWhereClause is 16|32 = 48.
 */
using System;

namespace IBM.Data.DB2
{
  [Flags]
  internal enum CommandBuilderBehavior
  {
    Default = 0,
    UpdateSetSameValue = 1,
    UseRowVersionInUpdateWhereClause = 2,
    UseRowVersionInDeleteWhereClause = 4,
    UseRowVersionInWhereClause = 6,
    PrimaryKeyOnlyUpdateWhereClause = 16,
    PrimaryKeyOnlyDeleteWhereClause = 32,
    PrimaryKeyOnlyWhereClause = 48,
  }
}
