/*
 * Command property bits, one distinct power of two per member from 1 to 32768, so any set combines
 * with OR. The statement-concentrator, extended-indicator and opt-lock members reappear at other
 * values in separate enums, so never cast between them.
 */
using System;

namespace IBM.Data.Prireria
{
  [Flags]
  internal enum IfxCmdProperty
  {
    ExecNonQuery = 1,
    ExecReader = 2,
    Prepared = 4,
    AbortOnOptValueChg = 8,
    ExecResultSet = 16,
    ExecPageReader = 32,
    ExecRow = 64,
    DisableCursorHold = 128,
    StatementConcentrator_OFF = 256,
    StatementConcentrator_LITERALS = 512,
    RetrieveXmlInBinaryFormat = 1024,
    EnableExtendedIndicators = 2048,
    BlockForNRows = 4096,
    EnableAtomicArrayInput = 8192,
    CommitOnEOF = 16384,
    RequestOptLockColumns = 32768,
  }
}
