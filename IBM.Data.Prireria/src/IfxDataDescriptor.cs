/*
 * Turns a native data descriptor into managed per-column metadata and answers type questions about
 * it. The constructor copies the DDHeader from the given pointer and creates one DDEntry per
 * value. FillDDInfo then walks the 24-byte values that follow the header. When the header points
 * to an extension, it also decodes each entry's variable extended data area through
 * ReadDDExtDataArea and GetStringAndAdvance. After construction the descriptor is read through the
 * indexer and key properties, and can be cloned or patched with per-column DDValue overrides for
 * inserted rows, while static helpers map a DD type code through the g_DDTypeInfo table, where the
 * low bit of the code marks nullability.
 */
using System.Runtime.InteropServices;
using System.Data;
using System;
using System.Security.Permissions;

using IBM.Data.Prireria;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Holds the parsed header, the optional extension header and one DDEntry per described value;
    /// FillDDInfo copies what it needs into managed objects, so the other members no longer read
    /// the native descriptor.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Security.SecuritySafeCritical]
    internal sealed class IfxDataDescriptor {
        /// <summary>
        /// Bits of the first 4-byte word of an entry's extended data area; each set bit announces
        /// one optional field, and ReadDDExtDataArea reads the announced fields in its own fixed
        /// order, so a bit's position does not give its read order.
        /// </summary>
        const uint SQLDDEXT_MASK1_NAME = 1U << 0,
                   SQLDDEXT_MASK1_LABEL = 1U << 1,
                   SQLDDEXT_MASK1_COMMENT = 1U << 2,
                   SQLDDEXT_MASK1_UDTCODE = 1U << 3,
                   SQLDDEXT_MASK1_TYPENAME = 1U << 4,
                   SQLDDEXT_MASK1_TYPESCHEMA = 1U << 5,
                   SQLDDEXT_MASK1_TYPECATALOG = 1U << 6,
                   SQLDDEXT_MASK1_BASECOLUMNNAME = 1U << 7,
                   SQLDDEXT_MASK1_COLUMNTABLECORRNAME = 1U << 8,
                   SQLDDEXT_MASK1_BASETABLEORPROCNAME = 1U << 9,
                   SQLDDEXT_MASK1_SCHEMA = 1U << 10,
                   SQLDDEXT_MASK1_CATALOG = 1U << 11,
                   SQLDDEXT_MASK1_GENERATEDCOLUMN = 1U << 12,         // applicable for output columns
                   SQLDDEXT_MASK1_KEYMEMBER = 1U << 13,
                   SQLDDEXT_MASK1_PARAMETERMODE = 1U << 14,           // applicable for parameters
                   SQLDDEXT_MASK1_UPDATABLE = 1U << 15,
                   SQLDDEXT_MASK1_UNNAMED = 1U << 16,
                   SQLDDEXT_MASK1_PARMORDINALPOS = 1U << 17,
                   SQLDDEXT_MASK1_OPT_LCK_TOKEN = 1U << 18,
                   SQLDDEXT_MASK1_OPT_LCK_RID = 1U << 19,
                   SQLDDEXT_MASK1_TYPEMODULE = 1U << 22,
                   SQLDDEXT_MASK1_MODULE = 1U << 23,
                   SQLDDEXT_MASK1_MASK2EXISTS = 1U << 31;

        const ushort SQLDDEXT_UDT_TYPE_NONE = 0,
                     SQLDDEXT_UDT_TYPE_DISTINCT = 1,
                     SQLDDEXT_UDT_TYPE_STRUCTURED = 2,      // structured type
                     SQLDDEXT_UDT_TYPE_REFERENCE = 3;       // reference type

        /// <summary>
        /// Values of DDEntry.GeneratedColumn; ReadDDExtDataArea compares against the expression
        /// value when deciding whether to force Updatable.
        /// </summary>
        internal const ushort SQLDDEXT_GENERATED_NONE = 0,
                     SQLDDEXT_GENERATED_EXPRESSION = 1,
                     SQLDDEXT_GENERATED_IDENTITY = 2,
                     SQLDDEXT_GENERATED_IDENTITY_DFT = 4;
        const ushort SQLDDEXT_GENERATED_ROWID = 3;

        /// <summary>
        /// Values of DDEntry.ParameterMode as read from the extended data area;
        /// GetParameterDirection maps the input-output and output values and treats every other
        /// value as input.
        /// </summary>
        const ushort SQLDDEXT_PARAMETER_NONE = 0,
                     SQLDDEXT_PARAMETER_INPUT = 1,
                     SQLDDEXT_PARAMETER_INPUT_OUTPUT = 2,
                     SQLDDEXT_PARAMETER_OUTPUT = 4;

        /// <summary>
        /// Values stored in DDEntry.OptLock by ReadDDExtDataArea.
        /// </summary>
        internal const byte SQLDDEXT_OPT_LCK_NO = 0,
                          SQLDDEXT_OPT_LCK_TOKEN = 1,
                          SQLDDEXT_OPT_LCK_RID = 2;

        /// <summary>
        /// Raw storage for one Sqlocvcbx conversion control block; GetStringAndAdvance pins it and
        /// reinitializes it before every conversion.
        /// </summary>
        private unsafe byte[] m_convCB = new byte[sizeof(Sqlocvcbx)];
        const int iScratchBufferSize = 256;
        /// <summary>
        /// Destination of each code-page conversion; its size is what ConvertCp is given as the
        /// destination capacity.
        /// </summary>
        byte[] m_scratchBuffer = new byte[iScratchBufferSize];
        /// <summary>
        /// Copy of the native header; numVals sizes m_rgEntries and pExtension decides whether
        /// extended data is read.
        /// </summary>
        DDHeader m_header;
        /// <summary>
        /// Stays null when the header has no extension, which makes KeyType return 0 and leaves
        /// every entry without extended metadata.
        /// </summary>
        DDExtHeader m_extHeader = null;
        /// <summary>
        /// One entry per described value, in descriptor order; the indexer hands these objects out
        /// directly.
        /// </summary>
        DDEntry[] m_rgEntries;
		/// <summary>
		/// Passed to every DDEntry created in the constructor.
		/// </summary>
		IfxConnection conn = null;

        /// <summary>
        /// pSqldd must point to a DDHeader immediately followed by numVals packed 24-byte values;
        /// entries are created before FillDDInfo because it writes into existing objects rather
        /// than allocating them.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal unsafe IfxDataDescriptor(IntPtr pSqldd, IfxConnection Connection) {
            // Trace probes run only while tracing is on and the process is not shutting down;
            // PDEntryRetCode stays 0, so the exit probe reports zero.
            bool processProbing = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong PDEntryRetCode = 0;
            if (processProbing)
            {
                IfxTrace.PDEntry(446824668/*IfxTraceFunctionName.IfxDataDescription_ctor_IntPtr_IfxConnection*/);
            }

            conn = Connection;
            // Marshal.PtrToStructure copies the header into managed memory, so later reads of
            // m_header do not go back to pSqldd.
            m_header = (DDHeader)Marshal.PtrToStructure(pSqldd, typeof(DDHeader));
            // With numVals 0 the array is empty and the loops in FillDDInfo do nothing.
            m_rgEntries = new DDEntry[m_header.numVals];

            for (int i = 0; i < m_header.numVals; i++)
                m_rgEntries[i] = new DDEntry(conn);

            // Runs after the array is filled; on return each entry holds its fixed value and, when
            // an extension exists and its offset is not -1, its extended fields.
            FillDDInfo(pSqldd);


            if (processProbing)
            {
                IfxTrace.PDExit(446824668/*IfxTraceFunctionName.IfxDataDescription_ctor_IntPtr_IfxConnection*/, 0, PDEntryRetCode);
            }

        }

        /// <summary>
        /// Reads the fixed value for each entry in order, and when an extension exists pairs entry
        /// i with the i-th 4-byte offset of the extension's offset array. Example: with three
        /// entries and offsets 0, -1, 40, entry 0's extended data starts at pDataArea, entry 1 gets
        /// none, and entry 2's starts 40 bytes in.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal unsafe void FillDDInfo(IntPtr pSqldd)
        {
            // Start right after the DD-header
            byte* pDataBuffer = (byte*)pSqldd + Marshal.SizeOf(typeof(DDHeader));
            if (IntPtr.Zero != m_header.pExtension) {
                // The extension header is copied, but the offsets and the data area are still read
                // through raw pointers taken from it.
                m_extHeader = (DDExtHeader)Marshal.PtrToStructure(m_header.pExtension, typeof(DDExtHeader));

                // Get pointer to extDtaOffset array
                byte* pExtOffset = (byte*)m_header.pExtension + Marshal.SizeOf(typeof(DDExtHeader)) - Marshal.SizeOf(typeof(int));

                // Get pointer to data area
                byte* pExtBase = (byte*)m_extHeader.pDataArea;
                
                // ReadDDValue moves pDataBuffer forward 24 bytes per call, so values must be read
                // strictly in order; each entry's extended data is instead located by its own
                // offset, independent of where the previous entry's data ended.
                for (int i = 0; i < m_header.numVals; i++) {
                    // Get the DD value for this item
                    ReadDDValue(ref pDataBuffer, m_rgEntries[i]);

                    // Get the EXT offset - there is a one-to-one mapping between
                    // DD values and EXT offsets
                    m_rgEntries[i].ExtOffset = *(int*)pExtOffset;
                    // Offsets are consecutive 4-byte integers, one per entry; -1 marks an entry
                    // with no extended data, leaving its extended fields at their defaults.
                    pExtOffset += 4;

                    // Get the data area for this entry
                    if (-1 != m_rgEntries[i].ExtOffset)
                        ReadDDExtDataArea(pExtBase + m_rgEntries[i].ExtOffset, m_rgEntries[i]);
                }
            }
            else {
                // Without an extension only the fixed values are read, so names, key membership
                // and the other extended fields stay unset.
                for (int i = 0; i < m_header.numVals; i++)
                    ReadDDValue(ref pDataBuffer, m_rgEntries[i]);
            }
        }

		/// <summary>
		/// True when the extension reports a nonzero key type; a descriptor without extension never
		/// reports keys.
		/// </summary>
		internal bool HasKeys {
			get { return KeyType != 0; }	
		}

		/// <summary>
		/// Counts entries flagged as key members, but only when KeyType is nonzero; otherwise it
		/// returns 0 even if entries carry the flag. Example: key type 1 with entries 0 and 2
		/// flagged gives 2.
		/// </summary>
		internal int NumKeys {
			get {
				int numKeys = 0;
				if (KeyType != 0)
				{
					for (int i = 0; i < m_header.numVals; i++) {
						if (m_rgEntries[i].KeyMember)
							numKeys++;
					}
				}
				return numKeys;
			}
		}

		/// <summary>
		/// Key type from the extension header, or 0 when there is no extension.
		/// </summary>
		internal uint KeyType {
			get {
				if(m_extHeader != null)
					return m_extHeader.keyType;
				else
					return 0;
			}
		}

		/// <summary>
		/// Builds a descriptor for inserted rows: a member-wise clone that shares the header,
		/// extension header and both byte buffers with this one but gets its own entry array,
		/// filled from ShallowCopy of each entry. flowDDs must hold at least numVals items. Returns
		/// false when any column lacked a flow description and fell back to a derived input type.
		/// </summary>
		internal bool CreateInsertedRowsDD(DDValue[] flowDDs,  out IfxDataDescriptor insertedRowsDD) {
            bool foundCompleteRowType = true;
            
			insertedRowsDD = (IfxDataDescriptor) this.MemberwiseClone();
			// Replacing the array keeps the per-column edits below out of this descriptor's
			// m_rgEntries array.
			insertedRowsDD.m_rgEntries = new DDEntry[this.numVals];
            
            for (int i = 0; i < this.numVals; i++)
			{
				DDEntry insertedRowsDDEntry = this.m_rgEntries[i].ShallowCopy();
                // A DDtype of 0 marks a column for which flowDDs carries no description.
                if (flowDDs[i].DDtype != (ushort) 0)
                {
				    // All seven fixed value fields come from the flow description, while the
				    // extended fields are left as ShallowCopy returned them.
				    insertedRowsDDEntry.DDExtent = flowDDs[i].DDExtent;
				    insertedRowsDDEntry.DDlen = flowDDs[i].DDlen;
				    insertedRowsDDEntry.DDtype = flowDDs[i].DDtype;
				    insertedRowsDDEntry.DDcodepage = flowDDs[i].DDcodepage;
				    insertedRowsDDEntry.DDExtDtaLenSize = flowDDs[i].DDExtDtaLenSize;
				    insertedRowsDDEntry.DDstringUnitBits = flowDDs[i].DDstringUnitBits;
				    insertedRowsDDEntry.DDflags = flowDDs[i].DDflags;
                }
                else
                {
				    // Fallback: map the current DD type to an IfxType through g_DDTypeInfo, then
				    // take TypeMap's input DD type for that IfxType; length, extent and flags keep
				    // their original values.
				    insertedRowsDDEntry.DDtype = (ushort)TypeMap.FromIfxType(IfxDataDescriptor.DDTypeToIfxType(insertedRowsDDEntry.DDtype))._inputDDtype;
				    insertedRowsDDEntry.DDcodepage = 1200; // docs say application loses control and server assigns a codepage

                    // One such column makes the whole result false, but the loop still finishes so
                    // every position of the new array is set.
                    foundCompleteRowType = false;
                }

				insertedRowsDD.m_rgEntries[i] = insertedRowsDDEntry;
			}

            return foundCompleteRowType;
		}

        /// <summary>
        /// In-place counterpart of CreateInsertedRowsDD: overwrites the fixed fields of each entry
        /// that has a flow description and leaves the others untouched, with no fallback type.
        /// Returns false if any flowDDs item had DDtype 0; flowDDs must hold at least numVals
        /// items.
        /// </summary>
        internal bool UpdateInsertedRowsDD(DDValue[] flowDDs) {
            bool foundCompleteRowType = true;
            for (int i = 0; i < this.numVals; i++) {
                if (flowDDs[i].DDtype != (ushort) 0){
					m_rgEntries[i].DDExtent = flowDDs[i].DDExtent;
					m_rgEntries[i].DDlen = flowDDs[i].DDlen;
					m_rgEntries[i].DDtype = flowDDs[i].DDtype;
					m_rgEntries[i].DDcodepage = flowDDs[i].DDcodepage;
					m_rgEntries[i].DDExtDtaLenSize = flowDDs[i].DDExtDtaLenSize;
					m_rgEntries[i].DDstringUnitBits = flowDDs[i].DDstringUnitBits;
					m_rgEntries[i].DDflags = flowDDs[i].DDflags;
                }
                else{
                    foundCompleteRowType = false;
                }
            }
            return foundCompleteRowType;
		}

        /// <summary>
        /// Reads one fixed 24-byte value in its native layout: extent and length as 4-byte fields;
        /// type, code page, extended-data length size and string unit bits as 2-byte fields; flags
        /// as 4 bytes; then 4 bytes of slack that are skipped. The ref pointer is left at the start
        /// of the next value.
        /// </summary>
        private static unsafe void ReadDDValue(ref byte* pDataBuffer, DDEntry ddEntry) {
            // The exception is handed to ADP.TraceException and not thrown here, so reading goes
            // on even from an address that is not a multiple of 4.
            if (0 != ((int)pDataBuffer & 0x03))
                    ADP.TraceException(new Exception("pDataBuffer is not byte-aligned"));

            ddEntry.DDExtent = *((int*)pDataBuffer); pDataBuffer += 4;
            ddEntry.DDlen = *((uint*)pDataBuffer); pDataBuffer += 4;
            ddEntry.DDtype = *((ushort*)pDataBuffer); pDataBuffer += 2;
            ddEntry.DDcodepage = *((ushort*)pDataBuffer); pDataBuffer += 2;
            ddEntry.DDExtDtaLenSize = *((ushort*)pDataBuffer); pDataBuffer += 2;
            ddEntry.DDstringUnitBits = *((ushort*)pDataBuffer); pDataBuffer += 2;
            ddEntry.DDflags = *((uint*)pDataBuffer); pDataBuffer += 4;

            // unused dd_slack4
            pDataBuffer += 4;
        }

        private bool dummyddentryref(DDEntry ddEntry)
        {
            return ddEntry.Unnamed;
        }

        /// <summary>
        /// Decodes one entry's extended data area: a 4-byte presence mask followed only by the
        /// fields whose bits are set. Strings consume a 2-byte length plus padded text and numeric
        /// fields 2 or 4 bytes, while the key member, updatable, unnamed and lock bits consume
        /// nothing. The read order below must therefore match the native layout exactly, or every
        /// later field shifts.
        /// </summary>
        private unsafe void ReadDDExtDataArea(byte* pDataBuffer, DDEntry ddEntry) {
            if (0 != ((int)pDataBuffer & 0x03))
                    ADP.TraceException(new Exception("pDataBuffer is not byte-aligned"));
            uint ddExtMask1 = GetUInt32AndAdvance(ref pDataBuffer);

            if ((ddExtMask1 & SQLDDEXT_MASK1_NAME) == SQLDDEXT_MASK1_NAME)
                ddEntry.Name = GetStringAndAdvance(ref pDataBuffer);
            if ((ddExtMask1 & SQLDDEXT_MASK1_LABEL) == SQLDDEXT_MASK1_LABEL)
                ddEntry.Label = GetStringAndAdvance(ref pDataBuffer);
            if ((ddExtMask1 & SQLDDEXT_MASK1_COMMENT) == SQLDDEXT_MASK1_COMMENT)
                ddEntry.Comment = GetStringAndAdvance(ref pDataBuffer);
            // Type name, schema, module and catalog are read only when a user-defined type code is
            // present; their bits are ignored otherwise.
            if ((ddExtMask1 & SQLDDEXT_MASK1_UDTCODE) == SQLDDEXT_MASK1_UDTCODE)
            {
                ddEntry.UserDefinedTypeCode = GetUInt16AndAdvance(ref pDataBuffer);

                if ((ddExtMask1 & SQLDDEXT_MASK1_TYPENAME) == SQLDDEXT_MASK1_TYPENAME)
                    ddEntry.TypeName = GetStringAndAdvance(ref pDataBuffer);
                if ((ddExtMask1 & SQLDDEXT_MASK1_TYPESCHEMA) == SQLDDEXT_MASK1_TYPESCHEMA)
                    ddEntry.TypeSchema = GetStringAndAdvance(ref pDataBuffer);
                // The type module string is read between type schema and type catalog, although
                // its bit is higher than both.
                if ((ddExtMask1 & SQLDDEXT_MASK1_TYPEMODULE) == SQLDDEXT_MASK1_TYPEMODULE)
                    ddEntry.TypeModule = GetStringAndAdvance(ref pDataBuffer);
                if ((ddExtMask1 & SQLDDEXT_MASK1_TYPECATALOG) == SQLDDEXT_MASK1_TYPECATALOG)
                    ddEntry.TypeCatalog = GetStringAndAdvance(ref pDataBuffer);
            }
            if ((ddExtMask1 & SQLDDEXT_MASK1_GENERATEDCOLUMN) == SQLDDEXT_MASK1_GENERATEDCOLUMN) {
                ddEntry.GeneratedColumn = GetUInt16AndAdvance(ref pDataBuffer);
            }
            if ((ddExtMask1 & SQLDDEXT_MASK1_KEYMEMBER) == SQLDDEXT_MASK1_KEYMEMBER) {
                ddEntry.KeyMember = true;
            }
            if ((ddExtMask1 & SQLDDEXT_MASK1_PARAMETERMODE) == SQLDDEXT_MASK1_PARAMETERMODE) {
                ddEntry.ParameterMode = GetUInt16AndAdvance(ref pDataBuffer);
            }
            if ((ddExtMask1 & SQLDDEXT_MASK1_UPDATABLE) == SQLDDEXT_MASK1_UPDATABLE) {
                ddEntry.Updatable = true;
            }
            if ((ddExtMask1 & SQLDDEXT_MASK1_UNNAMED) == SQLDDEXT_MASK1_UNNAMED)
            {
                ddEntry.Unnamed = true;
            }

            // When both lock bits are set the token form wins; with neither the entry gets
            // SQLDDEXT_OPT_LCK_NO.
            if ((ddExtMask1 & SQLDDEXT_MASK1_OPT_LCK_TOKEN) == SQLDDEXT_MASK1_OPT_LCK_TOKEN) {
                ddEntry.OptLock = SQLDDEXT_OPT_LCK_TOKEN;
            } else if ((ddExtMask1 & SQLDDEXT_MASK1_OPT_LCK_RID) == SQLDDEXT_MASK1_OPT_LCK_RID) {
                ddEntry.OptLock = SQLDDEXT_OPT_LCK_RID;
            } else {
                ddEntry.OptLock = SQLDDEXT_OPT_LCK_NO;
            }

            // Base column, correlation, base table, schema, module and catalog names follow the
            // flag-only bits; module again comes before catalog.
            if ((ddExtMask1 & SQLDDEXT_MASK1_BASECOLUMNNAME) == SQLDDEXT_MASK1_BASECOLUMNNAME)
                ddEntry.BaseColumnName = GetStringAndAdvance(ref pDataBuffer);
            if ((ddExtMask1 & SQLDDEXT_MASK1_COLUMNTABLECORRNAME) == SQLDDEXT_MASK1_COLUMNTABLECORRNAME)
                ddEntry.ColumnTableCorrelationName = GetStringAndAdvance(ref pDataBuffer);
            if ((ddExtMask1 & SQLDDEXT_MASK1_BASETABLEORPROCNAME) == SQLDDEXT_MASK1_BASETABLEORPROCNAME)
                ddEntry.BaseTableOrProcName = GetStringAndAdvance(ref pDataBuffer);
            if ((ddExtMask1 & SQLDDEXT_MASK1_SCHEMA) == SQLDDEXT_MASK1_SCHEMA)
                ddEntry.Schema = GetStringAndAdvance(ref pDataBuffer);
            if ((ddExtMask1 & SQLDDEXT_MASK1_MODULE) == SQLDDEXT_MASK1_MODULE)
                ddEntry.Module = GetStringAndAdvance(ref pDataBuffer);
            if ((ddExtMask1 & SQLDDEXT_MASK1_CATALOG) == SQLDDEXT_MASK1_CATALOG)
                ddEntry.Catalog = GetStringAndAdvance(ref pDataBuffer);
            // The parameter ordinal position is the last field read and is 4 bytes wide.
            if ((ddExtMask1 & SQLDDEXT_MASK1_PARMORDINALPOS) == SQLDDEXT_MASK1_PARMORDINALPOS)
                ddEntry.ParmOrdinalPos = GetUInt32AndAdvance(ref pDataBuffer);

            // An entry with neither schema nor base table name is marked updatable unless it is a
            // generated expression, even when the updatable bit was clear. Example: such a column
            // with GeneratedColumn 0 becomes updatable; with GeneratedColumn 1 it keeps what the
            // mask said.
            if ((null == ddEntry.Schema) && (null == ddEntry.BaseTableOrProcName) && (SQLDDEXT_GENERATED_EXPRESSION != ddEntry.GeneratedColumn)) {
                ddEntry.Updatable = true;
            }
       }

        /// <summary>
        /// Rounds a byte length up to the next even number: 5 gives 6 and 6 stays 6, matching the
        /// 2-byte padding after each string.
        /// </summary>
        private static int Align2(ushort uiLength)
        {
            return ((uiLength + 1) & ~1);
        }

        /// <summary>
        /// Reads a 2-byte value at the pointer in machine byte order and moves the pointer past it,
        /// with no alignment or bounds check.
        /// </summary>
        private static unsafe ushort GetUInt16AndAdvance(ref byte* pDataBuffer)
        {
            ushort value = *(ushort*)pDataBuffer;
            pDataBuffer += 2;
            return value;
        }

        /// <summary>
        /// Same as GetUInt16AndAdvance for a 4-byte value.
        /// </summary>
        private static unsafe uint GetUInt32AndAdvance(ref byte* pDataBuffer)
        {
            uint value = *(uint*)pDataBuffer;
            pDataBuffer += 4;
            return value;
        }

        /// <summary>
        /// Reads a length-prefixed string from the extended data: a 2-byte byte count, then the
        /// text in the describe code page, padded to an even length. A count of 0 returns null
        /// after consuming only the prefix. Needs m_extHeader, which is set whenever
        /// ReadDDExtDataArea, its only caller here, runs.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private unsafe string GetStringAndAdvance(ref byte* pDataBuffer)
        {
            string s = null;    // represents an actual NULL for nullable string fields
            ushort cbNameSize = *(ushort*)pDataBuffer;
            pDataBuffer += 2;

            if (cbNameSize != 0)
            {
                // Both managed buffers are pinned so their addresses stay fixed while ConvertCp
                // reads and writes them.
                fixed (byte* pScratchBuffer = &(m_scratchBuffer[0]))
                fixed (byte* pConvCB = &(m_convCB[0]))
                {
                    Sqlocvcbx* convCB = (Sqlocvcbx*)pConvCB;
                    // Reset before each conversion so no state carries over from the previous
                    // string.
                    Sqlocvcbx.Initialize(convCB);

                    int iRetCode = 0, iDstBytesUsed, iDstBytesNeeded;
                    // Converts cbNameSize bytes from the extension's describe code page into the
                    // scratch buffer; the result is then read as UTF-16 text.
                    iRetCode = IfxConvUtil.ConvertCp(
                        pDataBuffer,
                        pScratchBuffer,
                        cbNameSize,
                        iScratchBufferSize,
                        &iDstBytesUsed,
                        &iDstBytesNeeded,
                        m_extHeader.describeCP,
                        1202,
                        convCB
                        );

                    // On a nonzero return code s stays null, but the pointer below still advances,
                    // so later fields stay in step. The character count is half the reported byte
                    // count, e.g. 12 bytes give a 6-character string.
                    if (iRetCode == 0)
                        s = Marshal.PtrToStringUni((IntPtr)pScratchBuffer, iDstBytesNeeded / 2);

                    // Advance by the padded length, e.g. a 7-byte name consumes 8 bytes after its
                    // 2-byte prefix.
                    pDataBuffer += Align2(cbNameSize);
                }
            }

            return s;
        }

        /// <summary>
        /// Returns the entry at position i; positions outside 0 to numVals - 1 throw
        /// IndexOutOfRangeException from the array.
        /// </summary>
        internal DDEntry this[int i]
        {
            get { return m_rgEntries[i]; }
        }

        /// <summary>
        /// Header count cast to int; it sizes m_rgEntries and bounds every per-entry loop here.
        /// </summary>
        internal int numVals{
            get {return (int)m_header.numVals; }
        }

        internal uint typDefNam{
            get { return m_header.typDefNam; }
        }

        /// <summary>
        /// Looks up the DW type by halving the DD type code, without the range trace the other
        /// lookups have.
        /// </summary>
        internal static DWTypes DDTypeToDWType(DDTypes ddType)
        {
            return g_DDTypeInfo[((int)ddType)/2].DWType;
        }

        /// <summary>
        /// Maps a DD type code to its IfxType through g_DDTypeInfo; codes 2k and 2k+1 share row k,
        /// e.g. 36 and 37 both read row 18.
        /// </summary>
        internal static IfxType DDTypeToIfxType(ushort ddType)
        {
            // An out-of-range code is only traced here; execution continues to the array access.
            if (ddType < 0 || ddType/2 >= g_DDTypeInfo.Length)
            {
                ADP.TraceException(new Exception("DDTypeToIfxType called with invalid UInt16 ddType - " + ddType));
            }
            return g_DDTypeInfo[ddType/2].IfxType;
        }
		
        /// <summary>
        /// Returns the whole table row for a DD type code, with the same halving and range trace as
        /// DDTypeToIfxType.
        /// </summary>
        internal static DDTypeInfo GetDDTypeInfo(ushort ddType)
        {
            if (ddType < 0 || ddType/2 >= g_DDTypeInfo.Length)
            {
                ADP.TraceException(new Exception("GetDDTypeInfo called with invalid UInt16 ddType - " + ddType));
            }
            return g_DDTypeInfo[ddType/2];
		}

		/// <summary>
		/// The low bit of the code marks the nullable form: 37 gives true and 36 false. The range
		/// trace does not change the result, which depends on that bit alone.
		/// </summary>
		internal static Boolean DDTypeIsNullable(ushort ddType)
		{
			if (ddType < 0 || ddType/2 >= g_DDTypeInfo.Length)
			{
				ADP.TraceException(new Exception("DDTypeIsNullable called with invalid UInt16 ddType - " + ddType));
			}
			return ((ddType & 0x1) == 0x1);
		}

        /// <summary>
        /// Clearing the low bit lets the nullable and non-nullable forms of a code match the same
        /// listed type.
        /// </summary>
        internal static bool DDTypeValidForXmlReader(DDTypes DDType)
        {
            DDTypes baseType = (DDTypes)((int)DDType & ~1);
            return baseType == DDTypes.SQLDD_XMLSTR_EXTENC
                || baseType == DDTypes.SQLDD_XMLSTR_INTENC
                || baseType == DDTypes.SQLDD_FBYTES
                || baseType == DDTypes.SQLDD_VBYTES
                || baseType == DDTypes.SQLDD_LVBYTES
                || baseType == DDTypes.SQLDD_FCSBCS
                || baseType == DDTypes.SQLDD_VCSBCS
                || baseType == DDTypes.SQLDD_LVCSBCS
                || baseType == DDTypes.SQLDD_FCMIXED
                || baseType == DDTypes.SQLDD_VCMIXED
                || baseType == DDTypes.SQLDD_LVCMIXED
                || baseType == DDTypes.SQLDD_LOBBYTES
                || baseType == DDTypes.SQLDD_LOBCMIXED
                || baseType == DDTypes.SQLDD_LOBCSBCS
                || baseType == DDTypes.SQLDD_LOBCLOC
                || baseType == DDTypes.SQLDD_LOBBLOC
                || baseType == DDTypes.SQLDD_BINARY
                || baseType == DDTypes.SQLDD_VARBINARY;
        }

        /// <summary>
        /// Accepts a subset of the DDTypeValidForXmlReader list: the XMLSTR_EXTENC, byte, LOB byte,
        /// LOB BLOC and binary types, without the character, mixed and XMLSTR_INTENC types.
        /// </summary>
        internal static bool DDTypeValidForStream(DDTypes DDType)
        {
            DDTypes baseType = (DDTypes)((int)DDType & ~1);
            return baseType == DDTypes.SQLDD_XMLSTR_EXTENC
                || baseType == DDTypes.SQLDD_FBYTES
                || baseType == DDTypes.SQLDD_VBYTES
                || baseType == DDTypes.SQLDD_LVBYTES
                || baseType == DDTypes.SQLDD_LOBBYTES
                || baseType == DDTypes.SQLDD_LOBBLOC
                || baseType == DDTypes.SQLDD_BINARY
                || baseType == DDTypes.SQLDD_VARBINARY;
        }

        /// <summary>
        /// Takes precision and scale from the third and fourth bytes of DDlen as laid out in
        /// memory; on a little-endian machine these are bits 16-23 and 24-31, so DDlen 0x020F0000
        /// gives precision 15 and scale 2.
        /// </summary>
        internal static unsafe void GetPrecisionAndScale(uint DDlen, out byte precision, out byte scale)
        {
            byte* pLen = (byte*)&DDlen;
            precision = pLen[2];
            scale = pLen[3];
        }

        /// <summary>
        /// Maps ParameterMode to an ADO.NET direction: 2 gives InputOutput, 4 gives Output, and
        /// every other value, including 1 and the 0 left when the mode bit was absent, gives Input.
        /// </summary>
        internal static ParameterDirection GetParameterDirection(DDEntry dd)
        {
            switch (dd.ParameterMode)
            {
                case SQLDDEXT_PARAMETER_INPUT_OUTPUT:
                    return ParameterDirection.InputOutput;
                case SQLDDEXT_PARAMETER_OUTPUT:
                    return ParameterDirection.Output;
                default:
                    return ParameterDirection.Input;
            }
        }
		
        /// <summary>
        /// Type table indexed by DD type code divided by 2, so row k serves codes 2k and 2k+1, the
        /// non-nullable and nullable forms per DDTypeIsNullable; inserting or removing a row shifts
        /// every later lookup. Rows with IfxType.Invalid give no IfxType for their codes.
        /// </summary>
        static DDTypeInfo[] g_DDTypeInfo = { 
                /* SQLDD_ILLEGAL 	0 */   new DDTypeInfo(IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,      0),
                /* SQLDD_INTEGER 	2 */   new DDTypeInfo(IfxType.Integer,   "INTEGER",    typeof(Int32),     DWTypes.Int32,              false,  false,  false,   10,     0),
                /* SQLDD_INTEGER 	3 */   new DDTypeInfo(IfxType.Integer,   "INTEGER",    typeof(Int32),     DWTypes.Int32,              false,  false,  false,   10,     0),
                /* SQLDD_SMALLINT 	4 */   new DDTypeInfo(IfxType.SmallInt,  "SMALLINT",   typeof(Int16),     DWTypes.Int16,              false,  false,  false,   5,      0),
                /* SQLDD_SMALLINT 	5 */   new DDTypeInfo(IfxType.SmallInt,  "SMALLINT",   typeof(Int16),     DWTypes.Int16,              false,  false,  false,   5,      0),
                /* SQLDD_FLOAT 		6 */   new DDTypeInfo(IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,      0),
                /* SQLDD_FLOAT 		7 */   new DDTypeInfo(IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,      0),
                /* SQLDD_SMALLFLT 	8 */   new DDTypeInfo(IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,      0),
                /* SQLDD_SMALLFLT 	9 */   new DDTypeInfo(IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,      0),
                /* SQLDD_DECIMAL 	10 */  new DDTypeInfo( IfxType.Invalid,  null,         null,           DWTypes.Invalid,            false,  false,  false,   0,      0),
                /* SQLDD_DECIMAL 	11 */  new DDTypeInfo(IfxType.Double,   "DOUBLE PRECISION",   typeof(Double),    DWTypes.Double,              false,  false,  false,   15,     0),
                /* SQLDD_FLOAT 		12 */  new DDTypeInfo(IfxType.Double,   "DOUBLE PRECISION", typeof(Double),    DWTypes.Double,              false,  false,  false,   15,     0),
                /* SQLDD_FLOAT 		13 */  new DDTypeInfo(IfxType.Double,   "DOUBLE PRECISION", typeof(Double),    DWTypes.Double,              false,  false,  false,   15,     0),
                /* SQLDD_S370FLOAT 	14 */  new DDTypeInfo( IfxType.Real370,  "REAL",       typeof(Double),    DWTypes.IfxReal370,			false,  false,  false,   15,     0),
                /* SQLDD_SMALLFLT 	15 */  new DDTypeInfo(IfxType.SmallFloat,   "REAL",    typeof(Single),    DWTypes.Single,             false,  false,  false,   7,     0),
                /* SQLDD_SMALLFLT 	16 */  new DDTypeInfo(IfxType.SmallFloat,   "REAL",    typeof(Single),    DWTypes.Single,             false,  false,  false,   7,     0),
                /* SQLDD_DECIMAL 	17 */  new DDTypeInfo( IfxType.Decimal,    "DECIMAL",  typeof(Decimal),    DWTypes.IfxDecimal,         false,  false,  false,   0,     0),
                /* SQLDD_DECIMAL 	18 */  new DDTypeInfo(IfxType.Numeric,  "NUMERIC",      typeof(Decimal),   DWTypes.IfxDecimal,         false,  false,  false,   0,     0),
                /* SQLDD_DECIMAL 	19 */  new DDTypeInfo( IfxType.Numeric,  "NUMERIC",    typeof(Decimal),    DWTypes.IfxDecimal,         false,  false,  false,   0,     0),
                /*	 20 */             new DDTypeInfo(IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,     0), 
                /*	 21 */             new DDTypeInfo(IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,     0), 
                /* SQLDD_INT8 		21 */  new DDTypeInfo(IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,     0),
                /* SQLDD_INT8		22 */  new DDTypeInfo(IfxType.BigInt,    "BIGINT",     typeof(Int64),     DWTypes.Int64,              false,  false,  false,   19,     0),
                /* SQLDD_INT8 		23 */  new DDTypeInfo(IfxType.BigInt,    "BIGINT",     typeof(Int64),     DWTypes.Int64,              false,  false,  false,   19,     0),
                /* SQLDD_BLOB 		24 */  new DDTypeInfo( IfxType.Blob,     "BLOB",      typeof(Byte[]),     DWTypes.BinaryStream,       true,   true,   false,   0,     0),
                /* SQLDD_CLOB 		25 */  new DDTypeInfo( IfxType.Clob,     "CLOB",      typeof(String),     DWTypes.CharacterStream,    true,   true,   false,   0,     0),
                /* SQLDD_DBCLOB 	26 */  new DDTypeInfo( IfxType.DbClob,   "DBCLOB",    typeof(String),     DWTypes.CharacterStream,    true,   true,   false,   0,     0),
                /* SQLDD_ROWID 		27 */  new DDTypeInfo( IfxType.RowId,    "ROWID",     typeof(Byte[]),     DWTypes.RowId,              false,  false,  false,   0,     0),
                /* SQLDD_DATE 		28 */  new DDTypeInfo( IfxType.Date,     "DATE",    typeof(DateTime),     DWTypes.DateTime,           false,  false,  false,   10,     0),
                /* SQLDD_TIME 		29 */  new DDTypeInfo( IfxType.Time,     "TIME",      typeof(TimeSpan),   DWTypes.TimeSpan,           false,  false,  false,   8,     0),
                /* SQLDD_TIMESTAMP 	30 */  new DDTypeInfo( IfxType.Timestamp,"TIMESTAMP", typeof(DateTime),   DWTypes.IfxDateTime,       false,  false,  false,   23,     3),
                /* SQLDD_FBYTES 	31 */  new DDTypeInfo( IfxType.Binary,   "CHAR () FOR BIT DATA",       typeof(Byte[]),   DWTypes.Bytes,              false,  false,  false,   0,     0),
                /* SQLDD_VBYTES 	32 */  new DDTypeInfo( IfxType.VarBinary, "VARCHAR () FOR BIT DATA" ,     typeof(Byte[]),   DWTypes.Bytes,              false,  false,  false,   0,     0),
                /* SQLDD_LVBYTES 	33 */  new DDTypeInfo( IfxType.LongVarBinary, "LONG VARCHAR FOR BIT DATA",typeof(Byte[]),   DWTypes.Bytes,            true,   false,  false,   0,     0),
                /* SQLDD_FVBYTES 	34 */ new DDTypeInfo( IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,     0),
                /* SQLDD_2BYTELENGTH 	35 */ new DDTypeInfo( IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,     0),
                /* SQLDD_FCSBCS 	36 */  new DDTypeInfo( IfxType.Char,     "CHAR",      typeof(String),     DWTypes.String,             false,  false,  false,   0,     0),
                /* SQLDD_VCSBCS 	37 */  new DDTypeInfo( IfxType.VarChar,     "VARCHAR",   typeof(String),     DWTypes.String,             false,  false,  false,   0,     0),
                /* SQLDD_LVCSBCS 	38 */  new DDTypeInfo( IfxType.LVarChar,    "LONG VARCHAR",   typeof(String),    DWTypes.String,             true,   false,  false,   0,     0),
                /* SQLDD_FCMIXED 	39 */  new DDTypeInfo( IfxType.Graphic,    "GRAPHIC",    typeof(String),     DWTypes.String,             false,  false,  false,   0,     0),
                /* SQLDD_VCMIXED 	40 */  new DDTypeInfo( IfxType.VarGraphic,    "VARGRAPHIC",    typeof(String),     DWTypes.String,             false,  false,  false,   0,     0),
                /* SQLDD_LVCMIXED 	41 */  new DDTypeInfo( IfxType.LongVarGraphic,    "LONG VARGRAPHIC",   typeof(String),    DWTypes.String,             true,   false,  false,   0,     0),
                /* SQLDD_CHAR 	    42 */  new DDTypeInfo( IfxType.Char,     "CHAR",      typeof(String),     DWTypes.String,             false,  false,  false,   0,     0),
                /* SQLDD_VARCHAR 	43 */  new DDTypeInfo( IfxType.VarChar,  "VARCHAR",   typeof(String),     DWTypes.String,             false,  false,  false,   0,     0),
                /* SQLDD_LVARCHAR 	44 */  new DDTypeInfo( IfxType.LVarChar,"LONG VARCHAR",   typeof(String),     DWTypes.String,             true,   false,  false,   0,     0),
                /* SQLDD_SLOB 		45 */  new DDTypeInfo( IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,     0), 
				/* SQLDD_PLOB		46 */  new DDTypeInfo( IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,     0),
				/* SQLDD_INT8		47 */  new DDTypeInfo( IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,     0),
				/* SQLDD_DBCSET 	48 */  new DDTypeInfo( IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,     0),
				/* SQLDD_DATALINK	50 */  new DDTypeInfo( IfxType.Datalink,	"DATALINK",  typeof(String),     DWTypes.String,             false,  false,  false,   0,     0),
                /* SQLDD_DATALINK	51 */  new DDTypeInfo(IfxType.Datalink,	"DATALINK",  typeof(String),     DWTypes.String,                          false,  false,  false,   0,     0),
                /* SQLDD_BLOB_DSC 	52 */  new DDTypeInfo( IfxType.Blob,     "BLOB",      typeof(Byte[]),     DWTypes.BinaryStream,       true,   false,   true,   0,     0),
                /* SQLDD_CLOB_DSC 	53 */  new DDTypeInfo( IfxType.Clob,     "CLOB",      typeof(String),     DWTypes.CharacterStream,    true,   false,   true,   0,     0),
                /* SQLDD_DBCLOB_DSC 54 */  new DDTypeInfo( IfxType.DbClob,   "DBCLOB",    typeof(String),     DWTypes.CharacterStream,    true,   false,   true,   0,     0),
                /* SQLDD_NCLOB_DSC 	55 */  new DDTypeInfo( IfxType.Clob,     "CLOB",      typeof(String),     DWTypes.CharacterStream,    true,   false,   true,   0,     0),
                /*   56 */               new DDTypeInfo(IfxType.Invalid,   null,         null,           DWTypes.Invalid,            false,  false,  false,   0,     0),
                /* SQLDD_XMLSTR_INTENC 57 */  new DDTypeInfo( IfxType.Xml,      "XML",      typeof(Byte[]),     DWTypes.XmlBytes,           true,   false,  true,    0,     0),
                /* SQLDD_XMLSTR_EXTENC 58 */  new DDTypeInfo( IfxType.Xml,      "XML",      typeof(String),     DWTypes.XmlBytes,           true,   false,  true,    0,     0),
                /* SQLDD_DECFLT 	59 */    new DDTypeInfo( IfxType.DecimalFloat,"DECFLOAT",typeof(Decimal),    DWTypes.IfxDecimalFloat,    false,  false,  false,   0,     0),
                /* 60 */  new DDTypeInfo( IfxType.Binary,   "BINARY"        ,typeof(Byte[]),   DWTypes.Bytes,      false,  false,  false,   0,     0),
                /* 61 */  new DDTypeInfo( IfxType.VarBinary, "VARBINARY"    ,typeof(Byte[]),   DWTypes.Bytes,      false,  false,  false,   0,     0),
                /* 62 */  new DDTypeInfo( IfxType.Invalid, ""      ,typeof(Byte[]),   DWTypes.Invalid,    false,  false,  false,   0,     0),
				/* 63 */  new DDTypeInfo( IfxType.Invalid, ""      ,typeof(Int32),   DWTypes.Int32,    false,  false,  false,   0,     0),
				/* 64 */  new DDTypeInfo( IfxType.Invalid, ""      ,typeof(Int32),   DWTypes.Int32,    false,  false,  false,   0,     0),
                /* 65 */  new DDTypeInfo( IfxType.Invalid, ""      ,typeof(Boolean),   DWTypes.Invalid,    false,  false,  false,   0,     0),
                /* SQLDD_XMLFVL_INTENC 66 */  new DDTypeInfo( IfxType.Invalid,      "XML",      typeof(Byte[]),     DWTypes.XmlBytes,           true,   false,   true,    0,     0),
                /* SQLDD_TIMESTAMPTZ 67*/     new DDTypeInfo( IfxType.Invalid,  "TIMESTAMP WITH TIME ZONE",typeof(DateTimeOffset),DWTypes.IfxDateTimeOffset,    false,  false,  false,    0,     0)
                };
    }
}
