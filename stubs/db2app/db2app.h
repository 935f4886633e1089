/*
 * db2app.h: the execute / prepare / parameter contract between the providers' managed execute
 * workers (IBM.Data.Prireria: IfxCommand.Execute.cs, IfxParameter.MarshalToNative.cs, IfxDataWrapper.MarshalToNative.cs; IBM.Data.DB2 the same under
 * DB2 names) and the native driver stand-in (db2app.c). Nothing in the managed tree fixed it;
 * it is decided here once, from the declared structs (IfxExecDirectParameters.cs,
 * IFXParamInfo.cs, DB2ExecDirectParameters.cs), the DllImports (UnsafeNativeMethods.cs) and the
 * neighbouring callers (IfxCommand.StreamInputParameters, IfxDataReader.NextResult,
 * IfxParameter.GetParamInfo / MarshalToManaged). x86-64 offsets, default (Sequential) packing.
 *
 * ==== Return codes (Ifx32.RETCODE) ====
 *   0 SUCCESS, 1 SUCCESS_WITH_INFO (diagnostics on the handle), -1 ERROR (diagnostics on the
 *   STMT handle, read by SQLGetDiagRecADONET), -2 INVALID_HANDLE, 99 NEED_DATA, 100 NO_DATA.
 *
 * ==== Option bits ====
 *   bfCommandBehavior (ExecDirect, MoreResults) and fOptions (SQLPrepareADONET's 3rd argument)
 *   carry the System.Data.CommandBehavior bits in the low bits (1 SingleResult, 2 SchemaOnly,
 *   4 KeyInfo = "extended describe", 8 SingleRow, 16 SequentialAccess, 32 CloseConnection)
 *   OR-ed with IfxPrepareProperty bits: 0x08000000 RequestOptLockColumns (add the row-id /
 *   row-version columns to the describe), 0x10000000 DescribeInputExtended, 0x20000000
 *   DescribeInputRegular (command builder), 0x40000000 EnableExtendedIndicators.
 *   bfCmdProperties (ExecDirect) carries IfxCmdProperty bits (IfxCmdProperty.cs): 1
 *   ExecNonQuery, 2 ExecReader, 4 Prepared, 8 AbortOnOptValueChg, 16 ExecResultSet, 32
 *   ExecPageReader, 64 ExecRow, 128 DisableCursorHold, 256/512 StatementConcentrator OFF/
 *   LITERALS, 1024 RetrieveXmlInBinaryFormat, 2048 EnableExtendedIndicators, 4096
 *   BlockForNRows, 8192 EnableAtomicArrayInput, 16384 CommitOnEOF, 32768 RequestOptLockColumns.
 *   The stand-in may ignore any bit it does not need; none changes the layouts below.
 *
 * ==== SQLPrepareADONET(hStmt, LPWStr text, int fOptions, int timeout) ====
 *   IN: the adjusted text (UTF-16LE, NUL-terminated, '?' markers, or ':name' markers only when
 *   the connection reported NAMED_PARAMETER_MARKER), fOptions as above, timeout in seconds
 *   (0 = none). Compiles the text on hStmt (closing any open result) and keeps it for later
 *   execution; does not execute. Returns 0 or -1.
 *
 * ==== SQLExecDirectADONET(IfxExecDirectParameters*) ====
 *   IN : iSize (96 for IBM.Data.Prireria, 88 for IBM.Data.DB2: the layout switch), hStmt,
 *        pszStatementText: UTF-16LE, NUL-terminated; NULL = execute the text last prepared on
 *          hStmt by SQLPrepareADONET (the managed worker does this for a prepared command),
 *        iNumParams, pParamInfo: iNumParams records, stride pParamInfo[i].iDb2ParamInfoSize
 *          (64); pParamInfo may be NULL when iNumParams is 0. Record i (0-based, in array
 *          order) binds marker number i + 1, counting the markers of the whole text left to
 *          right (a ';' batch included); the command path sets iCol = i (IfxResultSet's
 *          SQLExecResultSetADONET path puts the source column there, so bind by order),
 *        bfCommandBehavior (SchemaOnly: describe the result without running the statement),
 *        cursorType (the requested IfxCursorType: 0 ForwardOnly, 1 Keyset,
 *          2 Dynamic, 3 Static), bfCmdProperties, commandTimeoutValue (seconds, 0 = none),
 *        iMaxRows (0 = no limit, else the result stops after that many rows),
 *        iChainingOn (0; 1 = part of a chain, not read: the stand-in keeps the chain on the
 *          connection, from "BEGIN COMPOUND NOT ATOMIC STATIC" to "END COMPOUND" (db2app.c
 *          chain_control): the statements between run at once, their error held for END
 *          COMPOUND, which answers with their rows affected in all),
 *        iDataAtExecParams (number of records whose indicator is -2, see below),
 *        iBlockForNRows (0 = off), iArrayBindCount (0 or 1 = one row; n >= 2 = every record
 *          uses the array layout below and the statement runs once per row),
 *        iCommitOnEOF (1 = commit when the result reaches its end; may be ignored),
 *        iRetValForSP (1 = the text is "{?=CALL p(...)}" and record 0 is the return value).
 *   OUT: iRowsAffected: -1 when the statement opened a result set or has no count (DDL,
 *          SELECT), else the rows inserted/updated/deleted (summed over array rows),
 *        cursorType: the cursor type actually opened (ForwardOnly = 0 is always acceptable),
 *        bfFlags: bit 0 (1) = a result set with columns is open on hStmt; bit 1 (2) = that
 *          result is updatable (IfxDataReader.cs NextResult reads bit 1 the same way),
 *        iNumCursorOutputParams: number of cursor-type output parameters (0).
 *   Any other field is left as passed. Before executing, any result still open on hStmt is
 *   closed. Returns:
 *     0/1  executed; the first statement of the text ran (further ';'-separated statements
 *          wait for SQLMoreResultsADONET);
 *     99   NEED_DATA: iDataAtExecParams > 0 and nothing executed yet; the caller runs the
 *          SQLParamDataADONET / SQLPutData loop below;
 *     100  executed, nothing to report (treated by the caller like 0 with no result set);
 *     -1   error (the diagnostics on hStmt).
 *   After 0/1 with bfFlags bit 0 the caller builds an IfxDataReader, which calls
 *   SQLLatchStmtAndGetDDsADONET(hStmt, OUTPUT|COLINFO, ...) and fetches with SQLFetchADONET /
 *   SQLGetNextDataBufferADONET (native-driver.md 2.5, 2.6). The caller also builds the reader
 *   when bit 0 is clear but it wants a reader (ExecuteReader of an UPDATE): then the latch must
 *   report a DD with numVals 0 or a NULL output DD, and the reader steps on with
 *   SQLMoreResultsADONET.
 *
 * ==== SQLExecuteADONET(hStmt, out int rowsAffected) ====
 *   Executes the text prepared on hStmt with no parameters (the managed worker calls it only for
 *   a prepared command whose parameter collection is empty; with parameters it uses ExecDirect
 *   with pszStatementText == NULL). rowsAffected as iRowsAffected above; a result set is found
 *   by latching the DDs (numVals > 0); cursor type ForwardOnly. Returns as ExecDirect (no 99).
 *
 * ==== SQLMoreResultsADONET(hStmt, int bfCommandBehavior, int iMaxRows,
 *                           out int rowsAffected, out int cursorType, out int bfFlags) ====
 *   Closes the current result and executes the next statement of the text (the same bound
 *   parameters apply, by marker number). Outputs as ExecDirect. Returns 0/1 when a next
 *   statement ran, 99 when it needs data-at-exec values (then the ParamData loop), 100 when no
 *   statement is left. SQLMoreResults(hStmt) is the same with the outputs dropped.
 *
 * ==== Data at execution: SQLParamDataADONET / SQLPutData ====
 *   A record asks for data at execution with *piIndicator == -2 and *piDataLength == -2; the
 *   first int32 at pData then holds the record's own iCol, i.e. its index
 *   (IfxParamInfo.SetDataAtExec). With iArrayBindCount >= 2 an element asks for it with its
 *   own indicator and length -2 (its element slot is not read; the caller ignores the token).
 *   SQLParamDataADONET(hStmt, out void* token, out rows, out cursorType, out bfFlags):
 *     returns 99 with token = pData of the next data-at-exec record not yet supplied (in
 *     record order; with iArrayBindCount >= 2, row by row, and within a row record by record),
 *     so Marshal.ReadInt32(token) gives its iCol. The caller then sends the value with zero or
 *     more SQLPutData calls and calls SQLParamDataADONET again. When every value has been
 *     supplied, the statement executes and the call returns like ExecDirect (0/1/100/-1 with
 *     rows, cursorType, bfFlags).
 *   SQLPutData(hStmt, void* data, int cb): appends cb bytes to the value of the record named
 *     by the last token; the bytes are in that record's cType format (WCHAR: UTF-16LE,
 *     BINARY/CHAR: bytes); cb == -1 makes the value NULL; no call at all sends an empty value.
 *     Returns 0, or -1 without a pending token.
 *
 * ==== Output parameters ====
 *   Records with iDirection 2 (InputOutput) or 4 (Output, ReturnValue): when the statement
 *   completes (the final 0/1 of ExecDirect, Execute, ParamData or MoreResults), the driver
 *   writes the value at pData in the record's cType layout (at most iBufferSize bytes),
 *   *piDataLength = byte length of the whole value, *piIndicator = 0 (or -1 for NULL). Input
 *   values of iDirection 4 records are not read. The managed side reads them with
 *   IfxParameter.GetOutputValue after the execute (non-query) or after the reader closes.
 *   The stand-in may refuse output records with HYC00 (no procedures in SQLite).
 *
 * ==== IfxParamInfo (one record per marker) ====
 *   Written by the managed side (IfxParameter.GetParamInfo, MarshalToNative), read by the
 *   driver; the driver writes only *piDataLength, *piIndicator and pData of output records.
 *   iDirection 1 in, 2 inout, 4 out/return; cType (CTypes.cs) says the layout at pData;
 *   ddType (DDTypes.cs, the target SQL type; may be 0 when unknown), iSize (declared size:
 *   characters for strings, bytes for binary), iPrecision/iScale (decimal, timestamp scale),
 *   iBufferSize = bytes available at pData (per element for arrays).
 *   Scalar layout (UseNativeBuffer): piDataLength -> int32, piIndicator -> int32 (8 bytes
 *   after), pData -> the value (16 bytes after).
 *   Indicator: 0 value present, -1 NULL, -2 data at execution (above), -5 DEFAULT (use the
 *   column default), -7 UNASSIGNED (leave the column as if not named); -5/-7 are sent only when
 *   bfCommandBehavior has EnableExtendedIndicators.
 *   *piDataLength: byte length of the value for CHAR, WCHAR, BINARY (-3 = NUL-terminated); for
 *   fixed-size types the size of the C type (the driver need not read it).
 *   Array layout (iArrayBindCount >= 2, UseNativeBuffer(ref p, n, elem, fixed, bulk)):
 *   piIndicator -> int32[n]; piDataLength -> int32[n] for variable-size types, one 8-byte slot
 *   for fixed-size ones; *piCardinality (= iCardinality) = n; element i at pData + i*iBufferSize.
 *
 * ==== Value layouts at pData, by cType (the mirror of IfxParameter.MarshalToManaged) ====
 *    1 CHAR        bytes (XML: UTF-8), length in *piDataLength
 *    2 BINARY      bytes, length in *piDataLength
 *    3 WCHAR       UTF-16LE code units, length in bytes in *piDataLength, no NUL needed
 *    5 SHORT  int16 LE;  6 USHORT uint16;  7 LONG int32;  8 ULONG uint32;
 *    9 BIGINT int64;    10 UBIGINT uint64; 14 FLOAT IEEE single; 15 DOUBLE IEEE double
 *   17 TYPE_DATE       3 x int16: year, month, day
 *   18 TYPE_TIME       3 x int16: hour, minute, second
 *   19 TYPE_TIMESTAMP  6 x int16 (year .. second), uint32 fraction in nanoseconds at +12
 *   35 TYPE_TIMESTAMP_EXT  as 19, uint32 nanoseconds at +12, uint32 picoseconds below the
 *                      nanosecond (0..999) at +16; iScale = fraction digits (0..12)
 *   37 TYPE_TIMESTAMP_EXT_TZ  as 35 (fraction digits from the value), then the offset: int16
 *                      hours at +20, int16 minutes at +22 (both negative west of UTC); 24 bytes
 *   20 DECIMAL_IBM     ASCII decimal text, NUL-terminated (e.g. "-12.50"); only an output form,
 *                      the managed side does not write it
 *   26 DECIMAL_OLEDB   16 bytes, the System.Decimal image: byte 2 scale, byte 3 sign (0x80 =
 *                      negative), uint32 high 32 bits of the 96-bit integer at +4, uint64 low
 *                      64 bits at +8
 *   33 DECIMAL64 / 34 DECIMAL128  8 / 16 bytes: the IEEE 754-2008 decimal interchange
 *                      encoding (densely packed), byte order reversed (little-endian)
 *   Booleans travel as SHORT 0/1; provider decimals (IfxDecimal) and other text forms as
 *   WCHAR.
 *
 * ==== Lifetime of the records ====
 *   The IfxParamInfo array is managed memory, pinned only during ExecDirect and any
 *   ParamData/PutData loop that follows it: the driver copies the records it needs before
 *   returning (values for later statements of a batch included). The native buffers the
 *   records point to (piDataLength, piIndicator, pData) stay valid until the next execution on
 *   the statement. SQLFreeStmt(hStmt, 0 CLOSE) closes the result and any pending batch
 *   statements; the prepared text stays.
 *
 * ==== SQLGetData (LOB columns read as streams: IfxDataStream.Read) ====
 *   SQLGetData(hStmt, short col (1-based), short cType, void* buf, int bufLen, out int ind)
 *   on the current row; cType -2 BINARY, -363 BINARYXML (bytes), -8 WCHAR (UTF-16LE, each
 *   piece ends with a 2-byte NUL counted in bufLen, not in the data). Piecewise, forward only:
 *   ind = bytes left before this call (-4 unknown, -1 NULL); returns 1 (01004) when the piece
 *   filled the buffer and more follows, 0 with the last piece, 100 once nothing is left.
 *
 * ==== LOB, XML and DECFLOAT columns in rows ====
 *   BLOB (DD 103), CLOB/DBCLOB (109, code page 1200) and XML (115, UTF-8) columns have
 *   DDExtDtaLenSize 9: a flag byte and an 8-byte big-endian byte length, then the value (flag 1:
 *   BLOB bytes, CLOB UTF-16BE, XML UTF-8) or, when bfCommandBehavior has SequentialAccess,
 *   flag 3 and an 8-byte reference: the value stays on the row and is read with SQLGetData
 *   (IfxDataBuffer.cs ReadLobOrXml; flag 2, EXTDTA, is never sent). DECFLOAT(16)/(34) (DD 117,
 *   DDlen 8/16): the decimal64/128 encoding most significant byte first (DecimalNumber.cs).
 *
 * ==== Scrollable and updatable cursors (IfxResultSet through IfxDataBuffer.FetchScroll) ====
 *   ExecDirect's cursorType asks for one: 3 Static opens a static cursor, 1 Keyset and 2
 *   Dynamic a keyset cursor (reported as 1), updatable (bfFlags bit 1) when the query reads one
 *   table (its rows keep their rowid); 0 forward-only. The cursor holds every row of the result.
 *   SQLFetchScrollADONET(IfxFetchScrollParameters*), 104 bytes (FetchParameters.cs, IBM.Data.DB2;
 *   96 with the repeat in IBM.Data.Prireria/src/Repeats/, iDataBufferSize 4 bytes at +12): in +0 iSize, +6 sFetchType
 *   (2 First, 3 Last, 5 Absolute: lRowsOffset 0-based, 6 Relative: lRowsOffset from the row
 *   after the last rowset), +8 iRowsToFetch, +24 hStmt, +48 lRowsOffset; out +16
 *   iDataBufferSize, +32 pDataBuffer (the rowset in the row format; a row deleted through the
 *   cursor is 0xFF 0xFF), +40 hRow (handle of the rowset's first row), fetchInfo (+56)
 *   uiRowsFetched (+12) and uiRowsObtained (+40) = rows in the rowset, bfRowStatus (+44) 0.
 *   Returns 0, or 100 before the first / after the last row. SQLFetchADONET and
 *   SQLGetNextDataBufferADONET step through the rows from the same position.
 *   SQLGetWorkingDataSetADONET(IfxGetWorkingDataSetParameters*), 96 bytes: +8 hStmt; out +16
 *   pStmtInfoOut (NULL, nothing latched), +24 pOutputDD, +32 cursor name (NULL), +40..+88 the
 *   seven work areas of SQLFetchADONET in its order. SQLGetFlowDDsADONET is for added rows
 *   (bfRowStatus 1), never reported.
 *   SQLDeleteWcoADONET(IfxDeleteWcoParameters*), 32 bytes: +8 iCommandTimeout, +16 hStmt, +24
 *   hRow: deletes that row from the base table; 24512 if it is gone already.
 *   SQLExecResultSetADONET(IfxExecResultSetParameters*), 56 bytes: +4 sStmtType (15 INSERT,
 *   8 DELETE), +8 iCommandTimeout, +12 iNumParams, out +16 iRowsAffected, +24 hStmt, +40
 *   pszSqlStrIn (UTF-16), +48 rgParamInfo (record i binds marker i + 1): runs the text beside
 *   the cursor, which keeps its rows; a DELETE that finds no row returns 100.
 *   IBM.Data.DB2 uses the same layouts (DB2FetchScrollParameters 104, DB2ExecResultSet 56, DeleteWco 32).
 *
 * ==== Bulk copy (IfxBulkCopy.WriteToServer) ====
 *   SQLBulkCopyFirstRowADONET(IfxBulkCopyFirstRowParameters*): iSize (40), bDisableTimeout
 *     (1 = the caller runs its own abort timer: no statement timeout), iOrgCommandTimeout,
 *     iNumParams, hStmt (+16), pInsertStmt (+24, UTF-16LE "INSERT INTO t (c1, ...) VALUES
 *     (?, ...)"), prgParamInfo (+32, records as above, scalar layout). Prepares the INSERT on
 *     hStmt, starts the copy (a driver transaction when the connection is in autocommit),
 *     inserts the first row. Returns 0/1/-1.
 *   SQLBulkCopyOneRowADONET(IfxBulkCopyOneRowParameters*): iSize (24), iNumParams, hStmt (+8),
 *     prgParamInfo (+16): inserts one more row with the prepared INSERT.
 *   SQLStopBulkCopyADONET(hStmt, iCommandTimeout, bWantCommit): ends the copy, restores the
 *     statement timeout; bWantCommit 1 commits the rows of a driver transaction, 0 rolls them
 *     back (inside a user transaction nothing is ended). SQLCancel from the abort timer makes
 *     the running or next row call fail.
 *
 * ==== Row-side LOB bookkeeping ====
 *   SQLClearDataInfoListADONET(hStmt): called by IfxDataInfoList.Reset before the next row
 *   when the previous row asked for LOB values with SQLFetchLobsADONET (EXTDTA count > 0);
 *   drops what the driver keeps for them. Returns 0. Not reached while no DD reports a LOB
 *   with DDExtDtaLenSize != 9 / flag 2. The nodes linked into db2UCDataInfoList by
 *   IfxDataInfoList.Add are managed-owned memory (nmpAllocMem); the driver reads them only
 *   during SQLFetchLobsADONET and never frees them.
 *
 * ==== IBM.Data.DB2 ====
 *   Same contract and IfxParamInfo layout (IBM.Data.DB2's DB2ParamInfo is not in the tree; its users
 *   mirror IBM.Data.Prireria's; the bulk-copy blocks are the same too). Only the ExecDirect block differs: DB2ExecDirectParameters, 88 bytes, the 16
 *   int32s first (same order), then hStmt, pszStatementText, pParamInfo.
 *
 * Changes after the first version are listed here:
 *   - record i binds marker i + 1 (array order), not iCol + 1 (IfxResultSet's records carry the
 *     source column in iCol); SchemaOnly; lifetime of the records; SQLClearDataInfoListADONET;
 *     SQLGetData; the bulk-copy calls (no managed caller existed when the first version was
 *     written).
 *   - LOB, XML and DECFLOAT columns; C types 33/34 (DECIMAL64/128) bound; scrollable
 *     and updatable cursors; nmpAllocMem takes a NULL pool (IfxDataWrapperCollection); a routine
 *     call (CALL, {CALL ...}, {?=CALL ...}) answers HYC00: SQLite has no stored procedures;
 *     SQLGetCurrentFunctionPathADONET (IBM.Data.DB2's DeriveParameters) answers success with no path
 *     (NULL), so the call goes on to SQLProcedureColumnsW and its HYC00.
 *   - the catalog of databases is the <dsn> entries of db2dsdriver.cfg (a catalogued
 *     alias connects to its file); an ATTACH=TRUE connection without a database opens an
 *     in-memory one for SQLCreateDb / SQLDropDb (an empty file made, or the file deleted);
 *     the procedure and privilege catalogs, SQLProcedureColumnsW and SQLSpecialColumnsW
 *     answer with their columns and no rows; info type 203, the DECFLOAT rounding mode from
 *     the connect on, and the SQLCA (SQLGetDiagFieldW 3037).
 *   - iArrayBindCount >= 2 with bfCmdProperties EnableAtomicArrayInput runs all rows
 *     or none; without it every row runs, and the execution fails if any row did: the records of
 *     a failing row carry its number from 1 in SQLGetDiagRecADONET's RowNumber (-1: no row). A
 *     marker left without a record answers 07002 (unless SchemaOnly). AESEncryptADONET hands out
 *     its cipher text as hexadecimal digits, which AESDecryptADONET takes back.
 *   - commandTimeoutValue also bounds the run time of the execution (HYT00 "Timeout
 *     expired"); ExecDirect returns 1 with a 01000 record when the query plan built an automatic
 *     index (SQLITE_WARNING_AUTOINDEX, native 284); SQLLatchStmtAndGetDDsADONET answers a
 *     COLINFO request (flag 2) with the output descriptor in the column-info slot; the catalog
 *     calls behind KeyInfo (SQLPrimaryKeysW, SQLStatisticsW, read with SQLBindCol / SQLFetch and
 *     SQLFreeStmt UNBIND); the prireria.sys* catalog views behind GetSchema.
 *   - IBM.Data.DB2: CALL SYSIBM.SQLCOLUMNS / SQLPRIMARYKEYS / SQLFOREIGNKEYS / SQLSTATISTICS
 *     answer as SQLTABLES does, with the result columns of the CLI catalog functions (behind
 *     DB2Connection.GetSchema); C type 37 (TYPE_TIMESTAMP_EXT_TZ, DateTimeOffset) bound.
 *   - the column-info DD clears the nullable bit of a NOT NULL column read from a table
 *     (the output DD and the rows stay nullable), an AUTOINCREMENT column is generated by
 *     default; connect reports CHAINING (bit 18) and answers BEGIN COMPOUND / END COMPOUND.
 */
#ifndef DB2APP_H
#define DB2APP_H

#include <stdint.h>
#include <stddef.h>

/* IfxParamInfo (IFXParamInfo.cs), 64 bytes. */
typedef struct IfxParamInfo {
    int32_t iDb2ParamInfoSize;   /* +0  in: 64 (record stride) */
    uint8_t iDirection;          /* +4  in: 1 in, 2 inout, 4 out/return */
    uint8_t cType;               /* +5  in: CTypes.cs, layout at pData */
    int16_t ddType;              /* +6  in: DDTypes.cs target type */
    int32_t iSize;               /* +8  in */
    uint8_t iPrecision;          /* +12 in */
    uint8_t iScale;              /* +13 in */
    uint8_t bHasOwnMemory;       /* +14 managed bookkeeping */
    uint8_t pad1;                /* +15 */
    int32_t iBufferSize;         /* +16 in: bytes at pData (per element) */
    int32_t *piDataLength;       /* +24 in/out (out for iDirection 2/4) */
    int32_t *piIndicator;        /* +32 in/out */
    void *pData;                 /* +40 in/out */
    int32_t iCol;                /* +48 in: 0-based marker number */
    int32_t iCardinality;        /* +52 in: array rows (array layout) */
    int32_t *piCardinality;      /* +56 in: array rows (array layout) */
} IfxParamInfo;

/* IfxExecDirectParameters (IfxExecDirectParameters.cs), 96 bytes. */
typedef struct IfxExecDirectParameters {
    int32_t iSize;               /* +0  in: 96 */
    void *hStmt;                 /* +8  in */
    const uint16_t *pszStatementText; /* +16 in: UTF-16LE, NULL = prepared text */
    int32_t iNumParams;          /* +24 in */
    IfxParamInfo *pParamInfo;    /* +32 in */
    int32_t bfCommandBehavior;   /* +40 in */
    int32_t cursorType;          /* +44 in: requested / out: opened */
    int32_t bfCmdProperties;     /* +48 in */
    int32_t commandTimeoutValue; /* +52 in */
    int32_t iMaxRows;            /* +56 in */
    int32_t iRowsAffected;       /* +60 out */
    int32_t bfFlags;             /* +64 out: 1 result set open, 2 updatable */
    int32_t iChainingOn;         /* +68 in */
    int32_t iDataAtExecParams;   /* +72 in */
    int32_t iNumCursorOutputParams; /* +76 out */
    int32_t iBlockForNRows;      /* +80 in */
    int32_t iArrayBindCount;     /* +84 in */
    int32_t iCommitOnEOF;        /* +88 in */
    int32_t iRetValForSP;        /* +92 in */
} IfxExecDirectParameters;

/* DB2ExecDirectParameters (DB2ExecDirectParameters.cs), 88 bytes: same fields, ints first. */
typedef struct DB2ExecDirectParameters {
    int32_t iSize;               /* +0  in: 88 */
    int32_t iNumParams;          /* +4 */
    int32_t bfCommandBehavior;   /* +8 */
    int32_t cursorType;          /* +12 */
    int32_t bfCmdProperties;     /* +16 */
    int32_t commandTimeoutValue; /* +20 */
    int32_t iMaxRows;            /* +24 */
    int32_t iRowsAffected;       /* +28 out */
    int32_t bfFlags;             /* +32 out */
    int32_t iChainingOn;         /* +36 */
    int32_t iDataAtExecParams;   /* +40 */
    int32_t iNumCursorOutputParams; /* +44 out */
    int32_t iBlockForNRows;      /* +48 */
    int32_t iArrayBindCount;     /* +52 */
    int32_t iCommitOnEOF;        /* +56 */
    int32_t iRetValForSP;        /* +60 */
    void *hStmt;                 /* +64 */
    const uint16_t *pszStatementText; /* +72 */
    IfxParamInfo *pParamInfo;    /* +80 */
} DB2ExecDirectParameters;

/* bfFlags bits returned by ExecDirect / Execute / MoreResults / ParamData. */
#define DB2APP_XF_RESULTSET 1
#define DB2APP_XF_UPDATABLE 2

/* Indicator values in *piIndicator. */
#define DB2APP_IND_NULL (-1)
#define DB2APP_IND_DATA_AT_EXEC (-2)
#define DB2APP_LEN_NTS (-3)
#define DB2APP_IND_DEFAULT (-5)
#define DB2APP_IND_UNASSIGNED (-7)

/* Option bits (IfxPrepareProperty.cs). */
#define DB2APP_OPT_REQUEST_OPTLOCK 0x08000000
#define DB2APP_OPT_DESCRIBE_INPUT_EXT 0x10000000
#define DB2APP_OPT_DESCRIBE_INPUT_REG 0x20000000
#define DB2APP_OPT_EXTENDED_INDICATORS 0x40000000

_Static_assert(sizeof(IfxParamInfo) == 64, "IfxParamInfo is 64 bytes");
_Static_assert(offsetof(IfxParamInfo, piDataLength) == 24, "IfxParamInfo.piDataLength");
_Static_assert(offsetof(IfxParamInfo, iCol) == 48, "IfxParamInfo.iCol");
_Static_assert(sizeof(IfxExecDirectParameters) == 96, "IfxExecDirectParameters is 96 bytes");
_Static_assert(offsetof(IfxExecDirectParameters, bfCommandBehavior) == 40, "ExecDirect behavior");
_Static_assert(offsetof(IfxExecDirectParameters, iRetValForSP) == 92, "ExecDirect iRetValForSP");
_Static_assert(sizeof(DB2ExecDirectParameters) == 88, "DB2ExecDirectParameters is 88 bytes");

/* IfxBulkCopyFirstRowParameters / IfxBulkCopyOneRowParameters (IBM.Data.Prireria), 40 / 24 bytes. */
typedef struct IfxBulkCopyFirstRowParameters {
    int32_t iSize;               /* +0  40 */
    int32_t bDisableTimeout;     /* +4 */
    int32_t iOrgCommandTimeout;  /* +8 */
    int32_t iNumParams;          /* +12 */
    void *hStmt;                 /* +16 */
    const uint16_t *pInsertStmt; /* +24 */
    IfxParamInfo *prgParamInfo;  /* +32 */
} IfxBulkCopyFirstRowParameters;

typedef struct IfxBulkCopyOneRowParameters {
    int32_t iSize;               /* +0  24 */
    int32_t iNumParams;          /* +4 */
    void *hStmt;                 /* +8 */
    IfxParamInfo *prgParamInfo;  /* +16 */
} IfxBulkCopyOneRowParameters;

_Static_assert(sizeof(IfxBulkCopyFirstRowParameters) == 40, "IfxBulkCopyFirstRowParameters");
_Static_assert(sizeof(IfxBulkCopyOneRowParameters) == 24, "IfxBulkCopyOneRowParameters");
_Static_assert(offsetof(DB2ExecDirectParameters, hStmt) == 64, "DB2 ExecDirect hStmt");

#endif
