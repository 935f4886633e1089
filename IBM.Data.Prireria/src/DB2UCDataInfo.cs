using System;
using System.Data.Common;
using System.Security;
using System.Security.Permissions;

#pragma warning disable 1591, 1570

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Bit flags for db2UCDataAppInfo.bfFlags; each value is a distinct power of two, so they combine
  /// with bitwise OR and must stay that way.
  /// </summary>
  internal enum db2UCDataAppInfoFlags
  {
    Ifx_UC_DATAAPPINFO_FLAG_TRUNC_WARNING = 0x01,
    Ifx_UC_DATAAPPINFO_FLAG_REPORT_NO_TOTAL = 0x02,
    Ifx_UC_DATAAPPINFO_FLAG_INTERNAL_BUFFER_BINDOUT = 0x04,
    Ifx_UC_DATAAPPINFO_FLAG_SKIP_APP_BUFFER_BINDOUT = 0x08,
  };

  /// <summary>
  /// Bit flags for db2UCDataSourceInfo.bfFlags; values are single bits up to 0x80, so all of them
  /// fit in one byte if that field is ever narrowed.
  /// </summary>
  internal enum db2UCDataSourceInfoFlags
  {
    DB2_UC_DATASOURCEINFO_FLAG_BUFFER_CSM = 0x01,
    DB2_UC_DATASOURCEINFO_FLAG_PROCESSED = 0x02,
    DB2_UC_DATASOURCEINFO_FLAG_ZERO_LENGTH = 0x04,
    DB2_UC_DATASOURCEINFO_FLAG_NULL_VALUE = 0x08,
    DB2_UC_DATASOURCEINFO_FLAG_BUFFER_EXCESS_DATA = 0x10,
    DB2_UC_DATASOURCEINFO_FLAG_PRGREF_FREED = 0x20,
    DB2_UC_DATASOURCEINFO_FLAG_COLUMN_NOT_BOUND = 0x40,
    DB2_UC_DATASOURCEINFO_FLAG_PRGREF_LAST_CHUNK_RETURNED = 0x80,
  };

  // SQLJ constant Values
  internal enum SQLJ
  {
    /// <summary>
    /// Several members share a value (FRIENDLY_NULL and ROW_NULL_INPUT_ERROR are both 254, SQLCAM
    /// and ROW_NULL_FRIENDLY are both 2), so converting a number back to a name with ToString() or
    /// Enum.GetName can give either one; compare numbers, not names.
    /// </summary>
    SQLJ_DDM_NULL = 255,                 // 0xFF,
    SQLJ_DDM_FRIENDLY_NULL = 254,        // 0xFE,
    SQLJ_DDM_NOT_NULL = 0,               // 0x00,
    SQLJ_DDM_SQLCAL = 1,                 // 0x01,
    SQLJ_DDM_SQLCAM = 2,                 // 0x02,
    SQLJ_DDM_ROW_NULL_FRIENDLY = 2,      // 0x02,
    SQLJ_DDM_ROW_NULL_MIA = 4,           // 0x04,
    SQLJ_DDM_ROW_NULL_INPUT_ERROR = 254, // 0xFE,
    SQLJ_DDM_ROW_NULL_INPUT_DONE = 253,  // 0xFD,
    SQLJ_DDM_NULL_CALLINPUT = 128,       // 0x80,
    /// <summary>
    /// TRUE and FALSE reuse the numbers of RLSCONV_TERM and RLSCONV_NO and of KEEP_CMT and
    /// DROP_ALL, so only the context of the field says which meaning applies.
    /// </summary>
    SQLJ_DDM_TRUE = 241,                 // 0xF1,
    SQLJ_DDM_FALSE = 240,                // 0xF0,
    SQLJ_DDM_NULL_IND_SIZE = 1,          // 0x01,
    SQLJ_DDM_LLCP = 4,                   // 0x04,
    /// <summary>
    /// Lengths at or above 0x8000 have the high bit set, which marks an extended length; the low
    /// bits give the size of the length field that follows, e.g. 0x8008 - 0x8000 = 8 bytes for a
    /// 32-bit extended length.
    /// </summary>
    SQLJ_DDM_EXTENDEDLEN_IND = 32768,    // 0x8000,
    SQLJ_DDM_32BIT_EXTENDEDLEN_LL = 32776, // 0x8008,
    SQLJ_DDM_64BIT_EXTENDEDLEN_LL = 32786, // 0x8012,
    SQLJ_DDM_STREAMED_LOB_LL = 32772,    // 0x8004,
    SQLJ_CMMTYP_COMMIT = 1,              // 0x0001,
    SQLJ_CMMTYP_ROLLBACK = 2,            // 0x0002,
    SQLJ_DDM_OPNROWLMT_DEFAULT = 64,     // 0x40,
    SQLJ_DDM_PACKET_DEFAULT_SZ = 1000,   // 0x3E8,
    SQLJ_DDM_IDENT_MAXSIZE = 255,        // 0xFF,
    SQLJ_BNDOPTNM_MAXSIZE = 255,         // 0xFF,
    SQLJ_BNDOPTVL_MAXSIZE = 32767,       // 0x7FFF,
    SQLJ_DDM_BYTESTR_MAXSIZE = 255,      // 0xFF,
    SQLJ_DDM_CRRTKN_MAXSIZE = 255,       // 0xFF,
    SQLJ_DDM_DFTRDBCOL_MAXSIZE = 18,     // 0x12,
    SQLJ_DDM_DFTRDBCOL_LONG_MAXSIZE = 255, // 0xFF,
    SQLJ_DDM_EXTNAM_MAXSIZE = 255,       // 0xFF,
    SQLJ_DDM_PASSWORD_MAXSIZE = 255,     // 0xFF,
    SQLJ_DDM_USRREGNM_MAXSIZE = 255,     // 0xFF,
    SQLJ_DDM_PKGOWNID_MAXSIZE = 8,       // 0x08,
    SQLJ_DDM_PKGOWNID_LONG_MAXSIZE = 255, // 0xFF,
    SQLJ_DDM_PKGNAM_SCL_FIELD_MAXSIZE = 255, // 0xFF,
    SQLJ_DDM_PKGRPLVRS_MAXSIZE = 254,    // 0xFE,
    SQLJ_DDM_PRDDTA_MAXSIZE = 255,       // 0xFF,
    SQLJ_DDM_PRCNAM_MAXSIZE = 255,       // 0xFF,
    SQLJ_DDM_PRDID_MAXSIZE = 8,          // 0x08,
    SQLJ_DDM_RDBNAM_MAXSIZE = 255,       // 0xFF,
    SQLJ_DDM_RSCNAM_MAXSIZE = 20,        // 0x14,
    SQLJ_DDM_QRYBLKSZ_SQLAM6_MAXSIZE = 32767, // 0x7FFF,
    SQLJ_DDM_SQLCCOMMENTS_MAXSIZE = 255, // 0xFF,
    SQLJ_DDM_SQLCLABEL_SQLAM6_MAXSIZE = 30, // 0x1E,
    SQLJ_DDM_SQLCLABEL_MAXSIZE = 255,    // 0xFF,
    SQLJ_DDM_SQLCNAME_SQLAM6_MAXSIZE = 30, // 0x1E,
    SQLJ_DDM_SQLCNAME_MAXSIZE = 255,     // 0xFF,
    SQLJ_DDM_SQLCSCHEMA_MAXSIZE = 255,   // 0xFF,
    SQLJ_DDM_SQLCMODULE_MAXSIZE = 255,   // 0xFF,
    SQLJ_DDM_SRVCLSNM_MAXSIZE = 255,     // 0xFF,
    SQLJ_DDM_SRVDGN_MAXSIZE = 255,       // 0xFF,
    SQLJ_DDM_SRVNAM_MAXSIZE = 255,       // 0xFF,
    SQLJ_DDM_SQLRSNAME_MAXSIZE = 30,     // 0x1E,
    SQLJ_DDM_SRVRLSLV_MAXSIZE = 255,     // 0xFF,
    SQLJ_DDM_TITLE_MAXSIZE = 255,        // 0xFF,
    SQLJ_DDM_USRID_MAXSIZE = 255,        // 0xFF,
    SQLJ_DDM_USRORGID_MAXSIZE = 1024,    // 0x400,
    SQLJ_DDM_TCPHOST_MAXSIZE = 256,      // 0x100,
    SQLJ_DDM_VRSNAM_MAXSIZE = 254,       // 0xFE,
    SQLJ_DDM_XIDDATA_MAXSIZE = 128,      // 0x80,
    SQLJ_DDM_SQLNAME_MAXSIZE = 255,      // 0xFF,
    SQLJ_DDM_DIAGNAME_MAXSIZE = 255,     // 0xFF,
    SQLJ_DDM_CLIENTLOC_SIZE = 1,         // 0x01,
    SQLJ_DDM_CNNTKN_SIZE = 4,            // 0x04,
    SQLJ_DDM_IPADDR_SIZE = 6,            // 0x06,
    SQLJ_DDM_LOGNAME_SIZE = 18,          // 0x12,
    SQLJ_DDM_LOGTSTMP_SIZE = 18,         // 0x12,
    SQLJ_DDM_PKGCNSTKN_SIZE = 8,         // 0x08,
    SQLJ_DDM_PKGID_SIZE = 18,            // 0x12,
    SQLJ_DDM_QRYBLKSZ_MINSIZE = 512,     // 0x200,
    SQLJ_DDM_RDBCOLID_SIZE = 18,         // 0x12,
    SQLJ_DDM_RDBNAM_SIZE = 18,           // 0x12,
    SQLJ_DDM_RSYNCTYP_SIZE = 1,          // 0x01,
    SQLJ_DDM_PKGSN_SIZE = 2,             // 0x02,
    SQLJ_DDM_SCLDTALEN_SIZE = 2,         // 0x02,
    SQLJ_DDM_TYPDEFNAM_SIZE = 9,         // 0x09,
    SQLJ_DDM_UOWID_SIZE = 25,            // 0x19,
    SQLJ_DDM_UOWSTATE_SIZE = 1,          // 0x01,
    SQLJ_DDM_XID_SIZE = 12,              // 0x0C,
    SQLJ_DDM_PRGREF_SIZE = 8,            // 0x08,
    SQLJ_DFTRDBCOL_MAXSIZE = 18,         // 0x12,
    SQLJ_PKGOWNID_MAXSIZE = 8,           // 0x08,
    /// <summary>
    /// 32767 is the largest positive signed 16-bit value, so these character limits fit a two-byte
    /// length field.
    /// </summary>
    SQL_DRDA1_LONGMAX = 32767,           // 0x7fff
    SQL_DRDA1_MAXCHAR = 32767,           // 0x7fff
    SQL_DRDA1_MAXVCHAR = 32767,          // 0x7fff
    SQL_DRDA1_MAXCSTR = 32767,           // 0x7fff
    /// <summary>
    /// Graphic limits are half the character limits (16383 = 32767 / 2) because each graphic
    /// character takes two bytes.
    /// </summary>
    SQL_DRDA1_GRAPHMAX = 16383,          // 0x3fff
    SQL_DRDA1_LONGGRMAX = 16383,         // 0x3fff
    SQLJ_LEN_PRDID = 8,                  // 0x08,
    SQLJR_MAX_RSNAMELEN = 30,            // 0x1E,
    SQLJ_DDM_IDENT_LEN = 30,             // 0x1E,
    SQLJ_DDM_MGRLVL_LEVEL3 = 3,          // 0x03,
    SQLJ_DDM_MGRLVL_LEVEL4 = 4,          // 0x04,
    SQLJ_DDM_MGRLVL_LEVEL5 = 5,          // 0x05,
    SQLJ_DDM_MGRLVL_LEVEL6 = 6,          // 0x06,
    SQLJ_DDM_MGRLVL_LEVEL7 = 7,          // 0x07,
    SQLJ_DDM_MGRLVL_LEVEL8 = 8,          // 0x08,
    SQLJ_DDM_MGRLVL_LEVEL9 = 9,          // 0x09,
    SQLJ_DDM_MGRLVL_LEVEL10 = 10,        // 0x0A,
    SQLJ_DDM_MGRLVL_LEVEL11 = 11,        // 0x0B,
    SQLJ_DDM_UOWDSP_COMMIT = 1,          // 0x01,
    SQLJ_DDM_UOWDSP_ROLLBACK = 2,        // 0x02,
    SQLJ_DDM_PKGATHRUL_REQUESTER = 0,    // 0x00,
    SQLJ_DDM_PKGATHRUL_OWNER = 1,        // 0x01,
    SQLJ_DDM_PKGATHRUL_INV_REQ = 2,      // 0x02,
    SQLJ_DDM_PKGATHRUL_INV_OWN = 3,      // 0x03,
    SQLJ_DDM_PKGATHRUL_DEF_REQ = 4,      // 0x04,
    SQLJ_DDM_PKGATHRUL_DEF_OWN = 5,      // 0x05,
    /// <summary>
    /// INVOKER and DEFINER reuse the values of INV_REQ and INV_OWN, so a switch over this enum
    /// cannot have a separate case for each name.
    /// </summary>
    SQLJ_DDM_PKGATHRUL_INVOKER = 2,      // 0x02,
    SQLJ_DDM_PKGATHRUL_DEFINER = 3,      // 0x03,
    SQLJ_DDM_XIDSHR_PARTIAL = 0,         // 0x00,
    SQLJ_DDM_XIDSHR_COMPLETE = 1,        // 0x01,
    SQLJ_DDM_ATMIND_ATOMIC = 0,          // 0x00,
    SQLJ_DDM_ATMIND_NONATOMIC = 1,       // 0x01,
    SQLJ_DDM_ENDCHNTYP_TERMINATE = 0,    // 0x00,
    SQLJ_DDM_ENDCHNTYP_ABORT = 1,        // 0x01,
    SQLJ_DDM_DECPRC_15 = 15,             // 0x0F,
    SQLJ_DDM_DECPRC_31 = 31,             // 0x1F,
    SQLJ_DDM_QRYSCRREL_ORN = 1,          // 0x01,
    SQLJ_DDM_QRYSCRABS_ORN = 2,          // 0x02,
    SQLJ_DDM_QRYSCRAFT_ORN = 3,          // 0x03,
    SQLJ_DDM_QRYSCRBEF_ORN = 4,          // 0x04,
    SQLJ_DDM_QRYUNK_ATT = 0,             // 0x00,
    SQLJ_DDM_QRYRDO_ATT = 1,             // 0x01,
    SQLJ_DDM_QRYDEL_ATT = 2,             // 0x02,
    SQLJ_DDM_QRYUPD_ATT = 4,             // 0x04,
    /// <summary>
    /// QRYINS_ATT shares 1 with QRYRDO_ATT; the QRYUNK, QRYRDO, QRYDEL and QRYUPD values form a
    /// separate set of bits from the QRYSNS values.
    /// </summary>
    SQLJ_DDM_QRYINS_ATT = 1,             // 0x01,
    SQLJ_DDM_QRYSNSSTC_ATT = 2,          // 0x02,
    SQLJ_DDM_QRYSNSDYN_ATT = 3,          // 0x03,
    SQLJ_DDM_QRYSNSPRT_ATT = 4,          // 0x04,
    SQLJ_DDM_QRYSNSPRD_ATT = 5,          // 0x05,
    SQLJ_DDM_QRYCLSIMP_ATT_DFT = 0,      // 0x00,
    SQLJ_DDM_QRYCLSIMP_ATT_YES = 1,      // 0x01,
    SQLJ_DDM_QRYCLSIMP_ATT_NO = 2,       // 0x02,
    SQLJ_DDM_QRYCLSIMP_ATT_YES_MAY_COMMIT = 3, // 0x03,
    SQLJ_DDM_QRYCLSRLS_ATT_NO = 0,       // 0x00,
    SQLJ_DDM_QRYCLSRLS_ATT_YES = 1,      // 0x01,
    SQLJ_DDM_RTNSETSTT_NO = 0,           // 0x00,
    SQLJ_DDM_RTNSETSTT_YES = 1,          // 0x01,
    SQLJ_DDM_RLSCONV_NO = 240,           // 0xF0,
    SQLJ_DDM_RLSCONV_TERM = 241,         // 0xF1,
    SQLJ_DDM_RLSCONV_REUSE = 242,        // 0xF2,
    SQLJ_DDM_RLSCONV_NOKD = 243,         // 0XF3,
    SQLJ_DDM_OUTOVRDFT = 0,              // 0x00,
    SQLJ_DDM_OUTOVRFRS = 1,              // 0X01,
    SQLJ_DDM_OUTOVRANY = 2,              // 0x02,
    SQLJ_DDM_OUTOVRNON = 3,              // 0x03,
    SQLJ_DDM_RTNEXTDFT = 0,              // 0x00,
    SQLJ_DDM_RTNEXTROW = 1,              // 0x01,
    SQLJ_DDM_RTNEXTALL = 2,              // 0x02,
    SQLJ_DDM_DROP_ALL = 240,             // 0xF0,
    SQLJ_DDM_KEEP_CMT = 241,             // 0xF1,
    SQLJ_DDM_KEEP_RLBK = 242,            // 0xF2,
    SQLJ_DDM_KEEP_ALL = 243,             // 0xF3,
    SQLJ_DDM_NO_RETURN = 0,              // 0x00,
    SQLJ_DDM_RETURN_CALLER = 1,          // 0x01,
    SQLJ_DDM_RETURN_CLIENT = 2,          // 0x02,
    SQLJ_DDM_QRYBLKTYP_EXACT = 0,        // 0x00,
    SQLJ_DDM_QRYBLKTYP_FLEXIBLE = 1,     // 0x01,
    SQLJ_DDM_DDF_MODE_UNAVAILABLE = 0,   // 0x00,
    SQLJ_DDM_DDF_MODE_QRYDTA = 1,        // 0x01,
    SQLJ_DDM_DDF_MODE_EXTDTA = 2,        // 0x02,
    SQLJ_DDM_DDF_MODE_PRGREF = 3,        // 0x03,
    SQLJ_DDM_FRERFLCHK = 1,              // 0x01,
    SQLJ_DDM_FREREFNOW = 2,              // 0x02,
    SQLJ_DDM_FREREFNOT = 3,              // 0x03,
    /// <summary>
    /// 0x7FFFFFFF is int.MaxValue, the largest length a 32-bit signed field can hold.
    /// </summary>
    SQLJ_DDM_GETNXTLEN_MAX = 2147483647, // 0x7FFFFFFF,
    SQLJ_DDM_SMLDTASZ_MIN = 0,           // 0x00,
    /// <summary>
    /// 10485760 bytes is 10 MiB; the medium-data default of 1048576 is 1 MiB.
    /// </summary>
    SQLJ_DDM_SMLDTASZ_MAX = 10485760,    // 0xA00000,
    SQLJ_DDM_SMLDTASZ_DEFAULT = 32767,   // 0x7FFF,
    SQLJ_DDM_MEDDTASZ_MIN = 0,           // 0x00,
    SQLJ_DDM_MEDDTASZ_MAX = 2147483647,  // 0x7FFFFFFF,
    SQLJ_DDM_MEDDTASZ_DEFAULT = 1048576, // 0x100000,
    SQLJ_DDM_INJOPTLCK_NO = 0,           // 0x00,
    SQLJ_DDM_INJOPTLCK = 1,              // 0x01,
    SQLJ_DDM_INJOPTLCK_NO_FALSE = 2,     // 0x02,
    SQLJ_DDM_DFTFMTXML_DEFAULT = 0,      // 0x00,
    SQLJ_DDM_DFTFMTXML_XMLBIN = 1,       // 0x01,
  };


  /// <summary>
  /// Native layout filled in during conversion; field order and types must match the unmanaged
  /// structure exactly, because values are read through pointers and not by name.
  /// </summary>
  [SecuritySafeCritical]
  internal unsafe struct db2UCDataAppInfo
  {
    /// <summary>
    /// Points into memory the struct does not own; it is valid only while the caller's buffer is
    /// alive and pinned.
    /// </summary>
    internal byte* pDataBuffer;                         /* A pointer to application's data buffer
                                                        to store the converted string */
    internal byte* pDataLength;                         /* A pointer to application's data length
                                                        buffer to store the length of converted string
                                                        if pDataLength is NULL, the length of the converted
                                                        string has to be determined by the application itself */
    internal int iConvFunction;                       /* Conversion object used for the last conversion
                                                        (up to which the truncation has been done) */
    internal int iConv;                                /* Value of the conv field in db2UCSourceInfo structure
                                                        when first row is converted */
    internal int iDataBufferSize;                      /* Total data buffer size of the PD3 DML statement parameter.
                                                        Will be in bytes. */
    internal uint uiDataLenSize;                        /* Total length size of the PD3 DML statement parameter.
                                                        Will be in bytes. */
    internal int iBytesWritten;                        /* Actual bytes written to app buffer */
    /// <summary>
    /// Can be larger than iBytesWritten when the buffer was too small; the difference is the part
    /// that was truncated.
    /// </summary>
    internal int iTotalLength;                         /* Actual length of the converted data */
    internal uint uiCharCodePage;                       /* String encoding for char and varchar */
    internal uint uiGraphicCodePage;                    /* String encoding for graphic and vargraphic */
    internal uint uiWCharCodePage;                      /* WTR6862c. String encoding for nchar and nvarchar */
    internal uint uiFileModeCreate;                     /* File access mode to be used while creating a new file
                                                        If set to 0, use the default file mode (O_TRUNC) */
    internal uint uiFileModeAppend;                     /* File access mode to be used while creating a new file or
                                                        appending data to an existing file
                                                        If set to 0, use the default file mode (O_APPEND) */
    internal uint uiCurFileMode;                        /* File mode used currently */
    internal uint bfFlags;                              /* authorized Objects */
    internal uint bfBoParmsFlags;                       /* binary_out supplemental parameters. */
    /// <summary>
    /// Terminator sizes are signed bytes, so they can only hold values from -128 to 127.
    /// </summary>
    internal sbyte iNtsSb;                             /* NULL Terminator size for SBCS characters(bytes) */
    internal sbyte iNtsDb;                             /* NULL Terminator size for DBCS characters(bytes) */
    internal sbyte iBytesToNullTerm;                   /* #Bytes to add for NULL Terminator */
    /// <summary>
    /// Stored inline, not by pointer, so db2UCDataFileInfo's size counts toward this struct's size.
    /// </summary>
    internal db2UCDataFileInfo fileInfo;              /* External file information, used if
                                                        DB2_UC_DATAAPPINFO_SET_EXTERNAL_FILENAME is set */
  };

  /// <summary>
  /// Native description of an external target file; every pointer refers to caller-owned storage.
  /// </summary>
  [SecuritySafeCritical]
  internal unsafe struct db2UCDataFileInfo
  {
    internal byte* pFileName;                           /* Target file name */
    /// <summary>
    /// Only one of the two length pointers is expected to be used, depending on the integer width
    /// of the target length column.
    /// </summary>
    internal short* pi16FileNameLength;               /* Target file name length buffer if SMALLINT */
    internal int* pi32FileNameLength;                 /* Target file name length buffer if BIGINT */
    internal uint* pFileOptions;                        /* File options */
    internal uint iMaxFileNameLength;                   /* Maximum target file name length */
    internal long* pi64Offset;                         /* File offset */
    internal uint* pui32DataLength;                     /* Length of data written to the file */
    internal uint uiTotalBytesWritten;                  /* Total bytes written to the file */
  };

  /// <summary>
  /// Two 32-bit values stored together as a fixed pair, one per file-mode setting.
  /// </summary>
  [SecuritySafeCritical]
  internal unsafe struct db2UCDataFileMode
  {
    internal uint element0;
    internal uint element1;
  }

  /// <summary>
  /// Node in two separate singly linked lists at once; each list has its own next pointer, so
  /// removing a node from one list does not remove it from the other.
  /// </summary>
  [SecuritySafeCritical]
  internal unsafe struct db2UCDataInfo
  {
    internal db2UCDataInfo* pNextExtDta;
    internal db2UCDataInfo* pNextBoundPrgRef;
    internal db2UCDataSourceInfo sourceInfo;
    internal db2UCDataAppInfo appInfo;
  };

  /// <summary>
  /// Holds the head and tail of each list; an empty list is expected to have both pointers null,
  /// and adding a node must update the tail too.
  /// </summary>
  [SecuritySafeCritical]
  internal unsafe struct db2UCDataInfoList
  {
    internal db2UCDataInfo* pFirstExtDta;
    internal db2UCDataInfo* pLastExtDta;
    internal db2UCDataInfo* pFirstBoundPrgRef;
    internal db2UCDataInfo* pLastBoundPrgRef;
    internal int iAllocated;
    internal int iUsed;
    internal int iCurrent;                             /* Index into the ExtDta array
                                                        where a call to db2UCRetrieveExtDTA
                                                        will get stored  */
    internal db2UCDataInfo info;          /* info structure to be passed
                                          as an input to data access library
                                          when asking for the external data */
  };

  /// <summary>
  /// Eight separate byte fields make an inline 8-byte handle that matches SQLJ_DDM_PRGREF_SIZE
  /// without needing a fixed buffer.
  /// </summary>
  [SecuritySafeCritical]
  internal unsafe struct db2UCDataPrgRef
  {
    internal byte element0;
    internal byte element1;
    internal byte element2;
    internal byte element3;
    internal byte element4;
    internal byte element5;
    internal byte element6;
    internal byte element7;
  }

  [SecuritySafeCritical]
  internal unsafe struct db2UCDataSourceInfo
  {
    internal byte* pFirstCDB;                           /* First conversion descriptor block */
    internal byte* pLastCDB;                            /* Last conversion descriptor block */
    internal byte* pXMLDecl;                            /* Source XML Encoded string */
    internal int iXMLDeclLength;                      /* Length of the XML encoded in string */
    internal int iRow;                                 /* Current row number */
    internal int iCol;                                 /* Current column number */
    internal int iArrayElement;                        /* Array element */
    internal db2UCDataPrgRef prgRef;                    /* Program reference handle */
    /// <summary>
    /// 64-bit lengths allow source data larger than 2 GB, unlike the 32-bit lengths in
    /// db2UCDataAppInfo.
    /// </summary>
    internal long iSourceLength;                       /* Length of the source data */
    internal long iSourceBytesReceived;                /* Total length until now */
    internal long iConvertedSourceLength;              /* Length after conversion */
    internal uint bfFlags;                              /* Program Reference is Needed,
                                                        or LOB length is requested */
    internal byte uiMode;                               /* Transfer mode */
    /// <summary>
    /// Inline conversion control block; its layout decides where every following field ends up,
    /// which makes it part of this struct's native size.
    /// </summary>
    internal Sqlocvcbx convCB;
  };
} // namespace IBM.Data.Prireria
