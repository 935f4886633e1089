using System;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// One described column or parameter: the DD value read from the driver's descriptor block
  /// plus the optional extension data (names, schema, key and lock flags). IfxDataDescriptor
  /// creates the entries first and then fills their fields in place, so this is a class, and
  /// DDlen is a field because the readers take its address to pick precision and scale out of
  /// it.
  /// </summary>
  internal sealed class DDEntry
  {
    // DD value (24 bytes in the descriptor block, see IfxDataDescriptor.ReadDDValue)
    internal int DDExtent;
    internal uint DDlen;
    internal ushort DDtype;
    internal ushort DDcodepage;
    internal ushort DDExtDtaLenSize;
    internal ushort DDstringUnitBits;
    internal uint DDflags;

    /// <summary>
    /// Offset of this entry's extension data from DDExtHeader.pDataArea, -1 for none.
    /// </summary>
    internal int ExtOffset = -1;

    // Extension data (see IfxDataDescriptor.ReadDDExtDataArea); strings stay null when absent.
    internal string Name;
    internal string Label;
    internal string Comment;
    internal ushort UserDefinedTypeCode;
    internal string TypeName;
    internal string TypeSchema;
    internal string TypeModule;
    internal string TypeCatalog;
    internal ushort GeneratedColumn;
    internal bool KeyMember;
    internal ushort ParameterMode;
    internal bool Updatable;
    internal bool Unnamed;
    internal byte OptLock;
    internal string BaseColumnName;
    internal string ColumnTableCorrelationName;
    internal string BaseTableOrProcName;
    internal string Schema;
    internal string Module;
    internal string Catalog;
    internal uint ParmOrdinalPos;

    private IfxConnection m_connection;

    internal DDEntry(IfxConnection connection)
    {
      m_connection = connection;
    }

    /// <summary>
    /// Member-wise copy; the strings are shared, which is safe because they are never changed in
    /// place.
    /// </summary>
    internal DDEntry ShallowCopy()
    {
      return (DDEntry)this.MemberwiseClone();
    }

    /// <summary>
    /// Blob, clob and dbclob values and their locators.
    /// </summary>
    internal bool IsLob
    {
      get
      {
        IfxType ifxType = IfxDataDescriptor.DDTypeToIfxType(DDtype);
        return ifxType == IfxType.Blob || ifxType == IfxType.Clob || ifxType == IfxType.DbClob;
      }
    }

    internal bool IsXml
    {
      get { return IfxDataDescriptor.DDTypeToDWType((DDTypes)DDtype) == DWTypes.XmlBytes; }
    }

    /// <summary>
    /// True for values that may not fit their .NET type and so are truncated when fetched with
    /// FitHighPrecisionType=WithTruncate: decimals of more than 28 digits, every decimal float,
    /// and timestamps with more than 7 fraction digits (DDlen - 20 of them).
    /// </summary>
    internal bool IsHighPrecisionType
    {
      get
      {
        byte precision, scale;
        switch ((DDTypes)(DDtype & ~1))
        {
          case DDTypes.SQLDD_DECIMAL:
          case DDTypes.SQLDD_ZONED:
          case DDTypes.SQLDD_ZONED2:
            IfxDataDescriptor.GetPrecisionAndScale(DDlen, out precision, out scale);
            return precision > 28;
          case DDTypes.SQLDD_DECFLOAT:
            return true;
          case DDTypes.SQLDD_TIMESTAMP:
            return (int)DDlen - 20 > 7;
          default:
            return false;
        }
      }
    }

    /// <summary>
    /// Declared size of the column: the schema's column size, and the precision of character
    /// columns. A decimal's precision (DDlen packs it with the scale); characters for a character
    /// type sent as UTF-16 (code page 1200), whose DDlen counts bytes; else DDlen.
    /// </summary>
    internal uint MaxLength
    {
      get
      {
        byte precision, scale;
        switch ((DDTypes)(DDtype & ~1))
        {
          case DDTypes.SQLDD_DECIMAL:
          case DDTypes.SQLDD_ZONED:
          case DDTypes.SQLDD_ZONED2:
            IfxDataDescriptor.GetPrecisionAndScale(DDlen, out precision, out scale);
            return precision;
          case DDTypes.SQLDD_FCSBCS:
          case DDTypes.SQLDD_VCSBCS:
          case DDTypes.SQLDD_LVCSBCS:
          case DDTypes.SQLDD_FCMIXED:
          case DDTypes.SQLDD_VCMIXED:
          case DDTypes.SQLDD_LVCMIXED:
          case DDTypes.SQLDD_LOBCSBCS:
          case DDTypes.SQLDD_LOBCMIXED:
            return DDcodepage == IfxConvUtil.SQL_CP_UTF16BE ? DDlen / 2 : DDlen;
          default:
            return DDlen;
        }
      }
    }

    /// <summary>
    /// A result column the server had to name itself, such as an expression without AS.
    /// </summary>
    internal bool IsExpressionColumn
    {
      get { return Unnamed; }
    }

    internal bool IsIdentityColumn
    {
      get
      {
        return GeneratedColumn == IfxDataDescriptor.SQLDDEXT_GENERATED_IDENTITY
            || GeneratedColumn == IfxDataDescriptor.SQLDDEXT_GENERATED_IDENTITY_DFT;
      }
    }
  }
}
