/*
 * Holds one command parameter for the DB2 provider: its name, direction, value and the DB2 type
 * used to bind it. A parameter's type is resolved in a fixed order: first an explicit type set
 * through DbType or DB2Type, then a type inferred lazily from Value and cached in m_inferredType,
 * and finally VarChar. Setters that change the binding shape report to the owning
 * DB2ParameterCollection through OnSchemaChanging. Before execution, GetParamInfo turns this state
 * into a DB2ParamInfo: it resolves array binding, converts values to the explicit type, and sets
 * precision, scale, indicator and direction before marshaling to native memory. After execution,
 * GetOutputValue reads output values back through MarshalToManaged.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Xml;


namespace IBM.Data.DB2
{
  /// <summary>
  /// The DB2Parameter represents the value for an input or output parameter associated
  /// with DB2Command objects.
  /// </summary>
  [TypeConverter(typeof(DB2ParameterConverter))]
  public sealed partial class DB2Parameter : DbParameter, IDbDataParameter, ICloneable
  {
    /// <summary>
    /// Shared sentinel instances, built through the private constructor with exactly one of the two
    /// flags set. Assigning either one to Value stores null and sets IsDefault or IsUnassigned on
    /// the target parameter. As array elements they pass every per-element conversion untouched and
    /// trigger the extended-indicator checks in GetParamInfo.
    /// </summary>
    public static readonly DB2Parameter Default = new DB2Parameter(true, false);
    public static readonly DB2Parameter Unassigned = new DB2Parameter(false, true);

    private const int USEPUTDATA_THRESHOLD = 32768;

    /// <summary>
    /// Read by the Value getter for Cursor-typed parameters and cleared by ClearBinding; it is not
    /// copied to clones.
    /// </summary>
    internal DB2DataReader m_dr = null; // saving DataReader of a REF CURSOR for output later

    /// <summary>
    /// The owning collection, or null while detached. Renames, schema-change notices, and all
    /// access to the command's ArrayBindCount and the connection go through it.
    /// </summary>
    private DB2ParameterCollection m_parent;
    private string m_szParameterName = "";
    private ParameterDirection m_direction = ParameterDirection.Input;
    /// <summary>
    /// Zero means no precision was given. Setting a nonzero value through Precision also sets
    /// m_bUserSpecifiedPrecision.
    /// </summary>
    internal byte m_iPrecision; // user or automatic
    internal byte m_iScale;
    private int m_iSize;
    private string m_szSourceColumn = string.Empty;
    private DataRowVersion m_sourceVersion = DataRowVersion.Current;
    private bool m_bNullable;


    /// <summary>
    /// Set by every Value assignment and cleared only by ClearBinding. The type getters infer from
    /// m_oValue only while this is true; otherwise they report VarChar.
    /// </summary>
    private bool m_bUserSpecifiedValue; // user specified value; it doesn't mean the value is user specified not null

    private bool m_bUserSpecifiedSize;  // user specified size
    /// <summary>
    /// Filled only by the DbType and DB2Type setters and by the connection-aware remap in
    /// GetParamInfo. When present it wins over m_inferredType in every type getter.
    /// </summary>
    private TypeMap m_explicitType;
    /// <summary>
    /// Reset to null by Value, ArrayLength and ResetDbType, so the next type read or GetParamInfo
    /// calls TypeMap.FromValue again. GetParamInfo may also replace it with m_explicitType after a
    /// successful string conversion.
    /// </summary>
    private TypeMap m_inferredType;     // most appropriate type inferred from assigned parameter value
    /// <summary>
    /// True only after DbType is set to DbType.Object. GetParamInfo then takes ddType from the
    /// inferred type even though an explicit type exists.
    /// </summary>
    private bool   m_dbTypeObject = false;
    internal object m_oValue = null;
    /// <summary>
    /// -1 marks a null or DBNull value, and GetParamInfo tests for -1 to choose the null indicator.
    /// Otherwise TypeMap.FromValue fills it through its ref parameter. GetParamInfo overwrites it
    /// with fixed widths after converting strings to dates, decimals, timestamps or Int32, and
    /// MarshalToManaged sets it to the byte count it read.
    /// </summary>
    private int m_iValueByteLength = -1;
    /// <summary>
    /// Cleared by the DbType setter. Set to true by the DB2Type setter, ResetDbType and
    /// ClearBinding, and writable through EnablePutData.
    /// </summary>
    private bool m_bEnablePutData = true;
    private bool _bForceStream = false;

    /// <summary>
    /// Zero means the value binds as a scalar or through ArrayBindCount. A positive value becomes
    /// the binding cardinality, and it cannot be combined with a nonzero ArrayBindCount.
    /// </summary>
    private int m_iArrayLength;
    private bool m_bUserSpecifiedPrecision;  // user specified precision
    private bool m_bUserSpecifiedScale;      // user specified scale
    private int m_iOrdinalPosition = -1;
    /// <summary>
    /// Stays Default until DB2TypeOutput is assigned. DB2Type makes output-only values come back as
    /// DB2Types wrappers instead of plain .NET values.
    /// </summary>
    internal ParamOutputType m_fOutputParamType = ParamOutputType.Default;
    /// <summary>
    /// The IsDefault and IsUnassigned setters keep these two flags from both being true.
    /// </summary>
    private bool m_bUseDefault = false;
    private bool m_bUseUnassiged = false;
    private bool _bSourceColumnNullMapping = false;

    /// <summary>
    /// Both flags start false, so setting one of them here never hits the conflict check in the
    /// other setter.
    /// </summary>
    private DB2Parameter(bool useDefault, bool useUnassigned) {
      IsDefault = useDefault;
      IsUnassigned = useUnassigned;
    }

    /// <summary>
    /// Only traces entry and exit. Every field keeps its initializer: Input direction, an empty
    /// name and no value.
    /// </summary>
    public DB2Parameter()
    {
        // TraceOn is evaluated once per call and is forced false once runtime shutdown has begun,
        // so no trace calls run during shutdown. retcode stays 0 and is only reported on exit.
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
          DB2Trace.PDEntry(446890042u);
        if ( TraceOn ) DB2Trace.PDExit(446890042u, 0, retcode);
    }

    /// <summary>
    /// Assigns through the properties, so the null name becomes "" and m_bUserSpecifiedValue is set
    /// even for a null value. No Rename happens here because m_parent is still null.
    /// </summary>
    public DB2Parameter(string szName, Object oValue)
    {
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
          DB2Trace.PDEntry2(446890043u,
                            6u, 0, szName,
                            6u, 0, oValue);
        ParameterName = szName;
        Value = oValue;

        if ( TraceOn ) DB2Trace.PDExit(446890043u, 0, retcode);
    }

    /// <summary>
    /// Goes through the DB2Type setter, which builds the explicit type without a connection and
    /// turns put-data on.
    /// </summary>
    public DB2Parameter(string szName, DB2Type db2Type)
    {
      bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong retcode = 0;
      if (TraceOn)
        DB2Trace.PDEntry2(446890044u,
                          6u, 0, szName,
                          6u, 0, db2Type);
      ParameterName = szName;
      DB2Type = db2Type;

      if ( TraceOn ) DB2Trace.PDExit(446890044u, 0, retcode);
    }
    
    /// <summary>
    /// Size is set through its setter, so a negative size other than -1 throws, and any other value
    /// marks the size as user-specified.
    /// </summary>
    public DB2Parameter(string szName, 
      DB2Type db2Type, 
      int iSize)
    {
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
            DB2Trace.PDEntry3(446890045u,
                              6u, 0, szName,
                              6u, 0, db2Type,
                              13u, 0, iSize);
        ParameterName = szName;
        DB2Type = db2Type;
        Size = iSize;

        if ( TraceOn ) DB2Trace.PDExit(446890045u, 0, retcode);
    }

    public DB2Parameter(string szName, 
      DB2Type db2Type, 
      int iSize, 
      string szSourceColumn)
    {
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
            DB2Trace.PDEntry4(446890396u,
                              6u, 0, szName,
                              6u, 0, db2Type,
                              13u, 0, iSize,
                              6u, 0, szSourceColumn);
        ParameterName = szName;
        DB2Type = db2Type;
        Size = iSize;
        SourceColumn = szSourceColumn;

        if ( TraceOn ) DB2Trace.PDExit(446890396u, 0, retcode);
    }


    /// <summary>
    /// Assigns the type before Value, so the explicit type already exists when the value is stored.
    /// A Precision of 0 leaves the precision marked unspecified, while Scale marks the scale as
    /// specified even when it is 0.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public DB2Parameter(	    
      string szName, 	
      DB2Type db2Type, 	
      int iSize, 
      ParameterDirection direction, 
      bool bNullable, 
      byte iPrecision, 
      byte iScale, 
      string szSourceColumn, 
      DataRowVersion sourceVersion, 
      Object oValue)
    {
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
            DB2Trace.PDEntry7(446890397u,
                              6u, 0, szName,
                              6u, 0, db2Type,
                              13u, 0, iSize,
                              6u, 0, direction,
                              34u, 0, bNullable,
                              13u, 0, iPrecision,
                              13u, 0, iScale);
        // The remaining three constructor arguments go out as a separate trace data record after
        // the seven-argument entry record.
        if (TraceOn)
            DB2Trace.PDData3(446890397u, 10u,
                             6u, 0, szSourceColumn,
                             6u, 0, sourceVersion,
                             6u, 0, oValue);

        ParameterName = szName; 
        DB2Type = db2Type;
        Size = iSize;
        Direction = direction;
        IsNullable = bNullable;
        Precision = iPrecision;
        Scale = iScale;
        SourceColumn = szSourceColumn;
        SourceVersion = sourceVersion;
        Value = oValue;

        if ( TraceOn ) DB2Trace.PDExit(446890397u, 0, retcode);
    }
    
    /// <summary>
    /// Gets or sets the System.Data.DbType of the parameter.
    /// </summary>
    [
    DB2Category("DataCategory_Data"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    RefreshProperties(RefreshProperties.All),
    Browsable(false),
    DB2Description("DataParameter_DbType"),
    ]
    override public DbType DbType
    {
      // Resolves the type in order: explicit, then cached inferred, then freshly inferred when
      // Value was ever assigned, and finally VarChar. Inference is told it is an array bind when
      // the owning command has a positive ArrayBindCount. This overload passes no connection,
      // unlike the inference in Size and GetParamInfo.
      get
      {
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
          DB2Trace.PDEntry(446890046u);
        DbType dbType;
        if (m_explicitType != null)
        {
          dbType = m_explicitType._dbType;
        }
        else if (m_inferredType != null)
        {
          dbType = m_inferredType._dbType;
        }
        else if (m_bUserSpecifiedValue)
        {
          // Caches the inferred mapping so that repeated reads skip TypeMap.FromValue until Value,
          // ArrayLength or ResetDbType clears it again.
          m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, m_iArrayLength, m_szParameterName, (Parent != null && Parent.Command != null && Parent.Command.ArrayBindCount > 0) ? true : false);
          dbType = m_inferredType._dbType;
        }
        else
        {
          dbType = TypeMap._VarChar._dbType;
        }

        if ( TraceOn ) DB2Trace.PDExit1(446890046u, 0, retcode, 6u, 0, dbType);
        return dbType;
      }
 
      // Does nothing when the explicit type already maps to the same DbType. Otherwise it signals
      // a schema change and builds the mapping with the parent's connection, which is null while
      // the parameter is detached. GetParamInfo later rebuilds DateTime and DateTimeOffset
      // mappings with the live connection.
      set 
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446890047u, 6u, 0, value);
          if (m_explicitType == null || m_explicitType._dbType != value)
          {
              OnSchemaChanging();
              DB2Connection conn = null;
              if (Parent != null)
              {
                  conn = Parent.Connection;   // conn is not null if the DB2Command object has been associated with the DB2Connection object.
              }
              m_explicitType = TypeMap.FromDbType(value, conn);
              // Records a DbType.Object request, which makes GetParamInfo bind with the inferred
              // ddType. Put-data is switched off on this path, whereas the DB2Type setter switches
              // it on.
              m_dbTypeObject = (value == DbType.Object) ? true : false;

              m_bEnablePutData = false;
          }

          if (TraceOn) DB2Trace.PDExit(446890047u, 0, retcode);
      }
    }
    
    /// <summary>
    /// Gets or sets the DB2Type of the parameter.
    /// </summary>
    [
    DefaultValue(DB2Type.Char),
    DB2Category("DataCategory_Data"),
    DB2Description("DB2Parameter_DB2Type"),
    DbProviderSpecificTypeProperty(true),
    RefreshProperties(RefreshProperties.All)
    ]
    public DB2Type DB2Type 
    {
      // Same resolution order as the DbType getter, returning the provider-specific enum from
      // whichever mapping wins.
      get
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry(446891706u);
          DB2Type dPtype;
          if (m_explicitType != null)
          {
              dPtype = m_explicitType._db2Type;
          }
          else if (m_inferredType != null)
          {
              dPtype = m_inferredType._db2Type;
          }
          else if (m_bUserSpecifiedValue)
          {
              m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, m_iArrayLength, m_szParameterName, (Parent != null && Parent.Command != null && Parent.Command.ArrayBindCount > 0) ? true : false);
              dPtype = m_inferredType._db2Type;
          }
          else
          {
              dPtype = TypeMap._VarChar._db2Type;
          }

          if (TraceOn) DB2Trace.PDExit1(446891706u, 0, retcode, 6u, 0, dPtype);
          return dPtype;
      }

      // Re-maps only when the requested DB2Type differs from the current explicit one. This path
      // never records DbType.Object and always re-enables put-data.
      set
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446891707u, 6u, 0, value);
          if (m_explicitType == null || m_explicitType._db2Type != value)
          {
              OnSchemaChanging();
              m_explicitType = TypeMap.FromDB2Type(value);
              m_dbTypeObject = false;

              m_bEnablePutData = true;
          }

          if (TraceOn) DB2Trace.PDExit(446891707u, 0, retcode);
      }
    }
    
    /// <summary>
    /// Gets or sets the name of the DB2Parameter.
    /// </summary>
    [
    DefaultValue(""),
    DB2Description("DataParameter_ParameterName")
    ]
    override public string ParameterName
    {
      get
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry(446890052u);
          if (TraceOn) DB2Trace.PDExit1(446890052u, 0, retcode, 6u, 0, m_szParameterName);
          return m_szParameterName;
      }

      // A null name is stored as "". On a real change, the owning collection's Rename receives the
      // old and new names before the field is updated; for example, renaming "a" to "b" calls
      // Rename("a", "b") while this parameter still reports "a".
      set
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446890053u, 6u, 0, value);

          if (null == value)
          {
              value = "";
          }
          if (m_szParameterName != value)
          {
              if (m_parent != null)
              {
                  m_parent.Rename(m_szParameterName, value);
              }
              m_szParameterName = value;
          }

          if (TraceOn) DB2Trace.PDExit(446890053u, 0, retcode);
      }
    }

    /// <summary>
    /// Plain link to the owning collection. Assigning it triggers no notification and does not
    /// re-infer the type.
    /// </summary>
    internal DB2ParameterCollection Parent
    {
      get
      {
        return m_parent;
      }
      set
      {
        m_parent = value;
      }
    }

    /// <summary>
    /// True until DB2TypeOutput is assigned, with either value.
    /// </summary>
    internal bool DB2TypeOutputNotSet
    {
      get
      {
        return m_fOutputParamType == ParamOutputType.Default;
      }
    }

    /// <summary>
    /// Gets or sets whether output values are returned as provider-specific types.
    /// </summary>
    public bool DB2TypeOutput
    {
      // Returns false both when the flag was never set and when it was set to false.
      get
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry(446891260u);
          if (TraceOn) DB2Trace.PDExit1(446891260u, 0, retcode, 13u, 0, (int)m_fOutputParamType);
          return m_fOutputParamType == ParamOutputType.DB2Type;
      }

      // Assigning false stores NetType rather than Default, so after any assignment
      // DB2TypeOutputNotSet reports false.
      set
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446891261u, 34u, 0, value);
          m_fOutputParamType = value ? ParamOutputType.DB2Type : ParamOutputType.NetType;

          if (TraceOn) DB2Trace.PDExit(446891261u, 0, retcode);
      }
    }
    
    /// <summary>
    /// Gets or sets a value a value indicating whether the DB2Parameter is an input, 
    /// output, or bi-directional parameter, or whether the parameter represents a 
    /// stored procedure return value.
    /// </summary>
    [
    DefaultValue(ParameterDirection.Input),
    DB2Category("DataCategory_Data"),
    DB2Description("DataParameter_Direction")
    ]
    override public ParameterDirection Direction
    {
      get
      { 
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry(446890048u);
          if (TraceOn) DB2Trace.PDExit1(446890048u, 0, retcode, 6u, 0, m_direction);
          return m_direction;
      }

      // Validation runs only when the direction actually changes, and it runs after
      // OnSchemaChanging. A rejected value therefore still produces a schema-change notice before
      // ADP.InvalidParameterDirection is thrown.
      set 
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446890049u, 6u, 0, value);
          if (m_direction != value)
          {
              OnSchemaChanging();

              switch (value)
              {
                case ParameterDirection.Input:
                case ParameterDirection.Output:
                case ParameterDirection.InputOutput:
                case ParameterDirection.ReturnValue:
                  // ok - expected
                  break;
                default:
                  throw ADP.InvalidParameterDirection((int)value, m_szParameterName);
              }
              m_direction = value;
          }

          if (TraceOn) DB2Trace.PDExit(446890049u, 0, retcode);
      }
    }
    
    /// <summary>
    /// Gets or sets a value indicating whether the parameter accepts null values.
    /// </summary>
    [
    EditorBrowsable( EditorBrowsableState.Advanced ),
    Browsable(false),
    DefaultValue(false),
    DB2Description("DataParameter_IsNullable"),
    DesignOnly(true)
    ]
    override public bool IsNullable
    {
      get
      { 
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry(446890050u);
          if (TraceOn) DB2Trace.PDExit1(446890050u, 0, retcode, 34u, 0, m_bNullable);
          return m_bNullable;
      }

      // Only stored and reported back. Nothing in the binding path reads this flag.
      set 
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446890051u, 34u, 0, value);
          m_bNullable = value;

          if (TraceOn) DB2Trace.PDExit(446890051u, 0, retcode);
      }
    }
    
    /// <summary>
    /// Precision is stored as a byte. GetParamInfo substitutes 29 or a DB2Decimal's own precision
    /// when it is 0, except for array bindings, which require it to be set.
    /// </summary>
    [
    DB2Category("DataCategory_Data"),
    DB2Description("DbDataParameter_Precision"),
    DefaultValue((byte)0)
    ]
    override public byte Precision
    {
      get
      { 
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry(446890058u);
          if (TraceOn) DB2Trace.PDExit1(446890058u, 0, retcode, 13u, 0, m_iPrecision);
          return m_iPrecision;
      }

      // Assigning 0 clears m_bUserSpecifiedPrecision again, so an array-bound decimal then fails
      // in GetParamInfo until a nonzero precision is given.
      set 
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446890059u, 13u, 0, value);
          if (m_iPrecision != value)
          {
              OnSchemaChanging();
              m_iPrecision = value;
              m_bUserSpecifiedPrecision = (m_iPrecision == 0)?false:true;
          }

          if (TraceOn) DB2Trace.PDExit(446890059u, 0, retcode);
      }
    }
    
    /// <summary>
    /// Scale is stored as a byte. A zero scale on a scalar decimal is replaced in GetParamInfo by
    /// the scale carried by the value itself.
    /// </summary>
    [
    DB2Category("DataCategory_Data"),
    DB2Description("DbDataParameter_Scale"),
    DefaultValue((byte)0)
    ]
    override public byte Scale
    {
      get
      { 
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry(446890060u);
          if (TraceOn) DB2Trace.PDExit1(446890060u, 0, retcode, 13u, 0, m_iScale);
          return m_iScale;
      }

      // Unlike Precision, every assignment marks the scale as user-specified, including assigning
      // 0 or the current value. The schema-change notice fires only on a real change.
      set 
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446890061u, 13u, 0, value);
          if (m_iScale != value)
          {
              OnSchemaChanging();
              m_iScale = value;
          }
          m_bUserSpecifiedScale = true;

          if (TraceOn) DB2Trace.PDExit(446890061u, 0, retcode);
      }
    }
    
    /// <summary>
    /// Gets or sets the maximum size, in bytes, of the DB2Parameter.
    /// </summary>
    [
    DefaultValue(0),
    DB2Category("DataCategory_Data"),
    DB2Description("DbDataParameter_Size")
    ]
    override public int Size
    {
      // While no size was set, the size is recomputed from the value on each read. A null or
      // DBNull value gives 0. Otherwise the cached or newly inferred type decides: wide-character
      // values report bytes divided by 2, so an inferred length of 10 bytes gives Size 5. An
      // inferred length of -3 leaves the previous m_iSize unchanged.
      get
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry(446890062u);
          if (TraceOn)
              DB2Trace.PDData1(446890062u, 10u, 34u, 0, m_bUserSpecifiedSize);
          if (!m_bUserSpecifiedSize)
          {
              // Infer size from value.
              if (m_oValue == null || Convert.IsDBNull(m_oValue))
              {
                  m_iSize = 0;
              }
              else
              {
                  if (m_inferredType == null)
                  {
                      DB2Connection conn = null;
                      bool isArrayBindOnlyParam = false;
                      if (Parent != null)
                      {
                          conn = Parent.Connection;
                          if (Parent.Command != null )
                              isArrayBindOnlyParam = (Parent.Command.ArrayBindCount > 0 ? true : false);
                      }

                      // Unlike the type getters, this inference passes the parent's connection as
                      // well as the array-bind flag.
                      m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, conn, m_iArrayLength, m_szParameterName, isArrayBindOnlyParam);
                  }
                  if (m_iValueByteLength != -3)
                  {
                      if (CTypes.CLI_C_WCHAR == m_inferredType._cType)
                      {
                          m_iSize = m_iValueByteLength / 2;
                      }
                      else
                      {
                          m_iSize = m_iValueByteLength;
                      }
                  }
              }
          }

          if (TraceOn) DB2Trace.PDExit1(446890062u, 0, retcode, 13u, 0, m_iSize);
          return m_iSize;
      }

      // Accepts 0, any positive value, and -1. Any other negative value throws, after the
      // schema-change notice has already fired. A successful change marks the size as
      // user-specified, so the getter stops inferring until ClearBinding or MarshalToManaged
      // clears that flag.
      set 
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446890063u, 13u, 0, value);
          if (m_iSize != value)
          {
              OnSchemaChanging();
              if (value < 0 && value != -1)
              {
                 throw ADP.InvalidSizeValue(value);
              }

              m_iSize = value;
              m_bUserSpecifiedSize = true;
          }

          if (TraceOn) DB2Trace.PDExit(446890063u, 0, retcode);
      }
    }

    /// <summary>
    /// Stored and returned only; it is not copied by CopyToInternal.
    /// </summary>
    public override bool SourceColumnNullMapping
    {
      get
      { 
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
            DB2Trace.PDEntry(446890551u);
        if ( TraceOn ) DB2Trace.PDExit1(446890551u, 0, retcode, 34u, 0, _bSourceColumnNullMapping);
          return _bSourceColumnNullMapping;
      }

      set 
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446891710u, 34u, 0, value);
          _bSourceColumnNullMapping = value; 

          if (TraceOn) DB2Trace.PDExit(446891710u, 0, retcode);
      }
    }

	/// <summary>
	/// Signals a schema change only when an explicit type existed. The inferred cache is always
	/// dropped, so the next type read infers again from Value.
	/// </summary>
	override public void ResetDbType()
    {
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
            DB2Trace.PDEntry(446891711u);
        if (null != m_explicitType)
        {
            OnSchemaChanging();
            m_explicitType = null;
            m_dbTypeObject = false;
            m_bEnablePutData = true;
        }
        m_inferredType = null;

        if (TraceOn) DB2Trace.PDExit(446891711u, 0, retcode);
    }

	/// <summary>
	/// Setting true while IsUnassigned is true throws InvalidOperationException. Setting false is
	/// always allowed.
	/// </summary>
	public bool IsDefault
    {
      get
      { 
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
            DB2Trace.PDEntry(446891429u);
        if (TraceOn) DB2Trace.PDExit1(446891429u, 0, retcode, 34u, 0, m_bUseDefault);
        return m_bUseDefault;
      }
      set
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446891430u, 34u, 0, value);
          if (true == IsUnassigned && true == value)
          {
              // Cannot have isU == true and isD == true;
              DB2Resources db2Resources = new DB2Resources();
              throw ADP.TraceException(new InvalidOperationException(
                                       db2Resources.GetString("DB2Parameter_Default_Unassigned_Conflict")));
          }
          m_bUseDefault = value;

          if (TraceOn) DB2Trace.PDExit(446891430u, 0, retcode);
      }
    }

	/// <summary>
	/// Setting true while IsDefault is true throws. The Value setter clears the opposite flag
	/// before setting this one, so assigning the sentinels never trips the check.
	/// </summary>
	public bool IsUnassigned
    {
      get
      { 
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
            DB2Trace.PDEntry(446891431u);
        if (TraceOn) DB2Trace.PDExit1(446891431u, 0, retcode, 34u, 0, m_bUseUnassiged);
        return m_bUseUnassiged;
      }
      set
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446891432u, 34u, 0, value);
          if (true == IsDefault && true == value)
          {
              // Cannot have isU == true and isD == true;
              DB2Resources db2Resources = new DB2Resources();
              throw ADP.TraceException( new InvalidOperationException(
                                        db2Resources.GetString("DB2Parameter_Default_Unassigned_Conflict")));
          }
          m_bUseUnassiged = value;

          if (TraceOn) DB2Trace.PDExit(446891432u, 0, retcode);
      }
    }

	[
    DB2Category("DataCategory_Data"),
    DB2Description("DataParameter_SourceColumn"),
    DefaultValue("")
    ]
    override public string SourceColumn
    {
      // null is stored as "". Changing the source column raises no schema-change notice.
      get
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry(446890054u);
          if (TraceOn) DB2Trace.PDExit1(446890054u, 0, retcode, 6u, 0, m_szSourceColumn);
          return m_szSourceColumn;
      }

      set
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446890055u, 6u, 0, value);
          if (value != null)
          {
              m_szSourceColumn = value;
          }
          else
          {
              m_szSourceColumn = "";
          }

          if (TraceOn) DB2Trace.PDExit(446890055u, 0, retcode);
      }
    }
    
    [
    DB2Category("DataCategory_Data"),
    DB2Description("DataParameter_SourceVersion"),
    DefaultValue(DataRowVersion.Current)
    ]
    override public DataRowVersion SourceVersion
    {
      get
      { 
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry(446890056u);
          if (TraceOn) DB2Trace.PDExit1(446890056u, 0, retcode, 6u, 0, m_sourceVersion);
          return m_sourceVersion;
      }

      // Validated on every assignment, not only on change. Only the four listed DataRowVersion
      // members are accepted, and storing one raises no schema-change notice.
      set 
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446890057u, 6u, 0, value);
          switch (value)
          {
            case DataRowVersion.Original:
            case DataRowVersion.Current:
            case DataRowVersion.Proposed:
            case DataRowVersion.Default:
              m_sourceVersion = value;
              break;
            default:
              throw ADP.InvalidDataRowVersion(m_szParameterName, (int) value);
          }

          if (TraceOn) DB2Trace.PDExit(446890057u, 0, retcode);
      }
    }
    
    [
    DefaultValue(null),
    DB2Category("DataCategory_Data"),
    DB2Description("DataParameter_Value"),
    TypeConverter(typeof(StringConverter))
    ]
    override public Object Value
    {
      // For a parameter whose explicit or inferred type is Cursor, returns DBNull as is. Otherwise
      // it returns the saved data reader, or throws when no reader was saved. All other types
      // return m_oValue directly.
      get
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry(446890064u);
          object val = null;
          if ( null != m_explicitType && m_explicitType._db2Type == DB2Type.Cursor ||
               null != m_inferredType && m_inferredType._db2Type == DB2Type.Cursor)
          {
            // REF_CURSOR type
            if (m_oValue == DBNull.Value)
              val = m_oValue;
            else
            {
              if (m_dr == null)
                throw ADP.InvalidOperation(Res.GetString("DB2Parameter_CursorOutparam_ExecNonQuery"));   // ref cursor parameter value cannot be accessed directly unless ExecuteReader is used
              val = m_dr;
            }
          }
          else
            val = m_oValue;

          if ( TraceOn ) DB2Trace.PDExit1(446890064u, 0, retcode, 6u, 0, val);
          return val;
      }

      // The Default and Unassigned sentinels are turned into a null value plus the matching flag.
      // Assigning any other value, null included, does not clear IsDefault or IsUnassigned.
      set 
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446890065u, 6u, 0, value);

          if (value == Unassigned)
          {
            IsDefault = false;
            IsUnassigned = true;
            value = null;
          }
          else if (value == Default)
          {
            IsUnassigned = false;
            IsDefault = true;
            value = null;
          }

          // Compares references, so re-assigning an equal value in a new box, such as 5 boxed
          // twice, still counts as a change, re-notifies and drops the inferred type.
          if ( m_oValue != value )
          {
            OnSchemaChanging();
            
            m_oValue = value;
            // The byte length is reset only for null or DBNull. For other values it stays stale
            // until TypeMap.FromValue recomputes it.
            if (value == null || Convert.IsDBNull(value))
            {
              m_iValueByteLength = -1;
            }

            m_inferredType = null;

            // Set even when the new value is null, so the type getters infer from null instead of
            // falling back to VarChar.
            m_bUserSpecifiedValue = true;
          }

          if (TraceOn) DB2Trace.PDExit(446890065u, 0, retcode);
      }
    }
    
    [DB2Description("DB2Parameter_ArrayLength"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public int ArrayLength
    {
      get
      { 
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry(446891391u);
          if (TraceOn) DB2Trace.PDExit1(446891391u, 0, retcode, 13u, 0, m_iArrayLength);
          return m_iArrayLength;
      }

      // A positive length is rejected while the owning command has a nonzero ArrayBindCount, and
      // this check runs even when the value is unchanged. A real change to a negative value
      // throws. Zero is always accepted. A change drops the inferred type because array length
      // affects inference.
      set 
      {
          bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong retcode = 0;
          if (TraceOn)
              DB2Trace.PDEntry1(446891392u, 13u, 0, value);

          if (Parent != null && Parent.Command != null &&  (0 != Parent.Command.ArrayBindCount) && value > 0)
          {
              throw ADP.NotSupported(Res.GetString("DB2Parameter_ArrayLength_Error"));
          }

          if (m_iArrayLength != value)
          {
              if (value < 0)
              {
                throw ADP.ArgumentOutOfRange("ArrayLength");
              }
              OnSchemaChanging();
              m_iArrayLength = value;
              m_inferredType = null;
          }

          if (TraceOn) DB2Trace.PDExit(446891392u, 0, retcode);
      }
    }

    /// <summary>
    /// Direction Input is rejected, and the resolved DDType must be one that DB2DataDescriptor
    /// accepts for XML. A null value throws InvalidCast, while DBNull returns a null reader. A
    /// DB2Xml value supplies its own reader. Non-binary DB2Types read the value as text, and binary
    /// DB2Types wrap the value, cast to byte[], in a stream.
    /// </summary>
    public XmlReader GetXmlReader()
    {
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
            DB2Trace.PDEntry(446891076u);
        XmlReader xreader = null;
        Type t = null;

        if (m_direction == ParameterDirection.Input)
        {
            if (TraceOn) DB2Trace.PDExit(446891076u, -1, retcode);
            throw ADP.InvalidParameterDirection((int)m_direction, m_szParameterName);
        }

        if (!DB2DataDescriptor.DDTypeValidForXmlReader(this.DDType))
        {
            if (TraceOn) DB2Trace.PDExit1(446891076u, -1, retcode, 6u, 0, DDType.ToString());
            throw ADP.InvalidCast();
        }

        if (m_oValue == null)
        {
            if ( TraceOn ) DB2Trace.PDExit(446891076u, -2, retcode);
            throw ADP.InvalidCast();
        }

        if (!Convert.IsDBNull(m_oValue))
        {
            t = m_oValue.GetType();
            if (t == typeof(IBM.Data.DB2Types.DB2Xml))
            {
                xreader = ((IBM.Data.DB2Types.DB2Xml)m_oValue).GetXmlReader();
            }
            else if ((DB2Type != DB2Type.VarBinary) &&
                     (DB2Type != DB2Type.LongVarBinary) &&
                     (DB2Type != DB2Type.Binary) &&
                     (DB2Type != DB2Type.Byte) &&
                     (DB2Type != DB2Type.Blob))
            {
                if (TraceOn) DB2Trace.PDData1(446891076u, 40u,
                                              6u, 0, "PROBE ONLY");
                DB2TextReader textReader = new DB2TextReader(m_oValue);
                xreader = new DB2XmlTextReader(textReader);
            }
            else
            {
                if (TraceOn) DB2Trace.PDData2(446891076u, 50u,
                                              6u, 0, DB2Type,
                                              6u, 0, t.ToString());
                DB2Stream binStream = new DB2Stream((byte[])m_oValue);
                xreader = new DB2XmlTextReader(binStream);
            }
        }

        if (TraceOn) DB2Trace.PDExit(446891076u, 0, retcode);
        return xreader;
    }

    /// <summary>
    /// Same explicit, inferred, infer-now, VarChar order as the DbType and DB2Type getters,
    /// returning the ddType of the winning mapping.
    /// </summary>
    internal DDTypes DDType
    {
      get
      {        
        if ( m_explicitType != null )
        {
          return m_explicitType._ddType;
        }
        else if ( m_inferredType != null)
        {
          return m_inferredType._ddType;
        }
        else if ( m_bUserSpecifiedValue )
        {
          m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, m_iArrayLength, m_szParameterName, (Parent != null && Parent.Command != null && Parent.Command.ArrayBindCount > 0) ? true : false);
          return m_inferredType._ddType;
        }
        else
        {
          return TypeMap._VarChar._ddType;
        }
      }
    }

    /// <summary>
    /// The clone starts from the public constructor and receives the copied state. It has no
    /// Parent, so it is detached from any collection.
    /// </summary>
    object ICloneable.Clone() 
    {
          DB2Parameter clone = new DB2Parameter();
          CopyToInternal(clone);
          return clone;
    }

    /// <summary>
    /// Drops type, value and inferred size state while keeping the name, direction, precision,
    /// scale, array length and the stored m_iSize. Clearing m_bUserSpecifiedSize makes Size infer
    /// again. No schema-change notice is raised.
    /// </summary>
    internal void ClearBinding()
    {
      m_explicitType = null;
      m_inferredType = null;
      m_dbTypeObject = false;
      m_bEnablePutData = true;

      m_oValue = null;
      m_dr = null;
      m_bUserSpecifiedValue = false;
      m_iValueByteLength = -1;
      m_bUserSpecifiedSize = false;
    }

    internal bool EnablePutData
    {
      set
      {
        m_bEnablePutData = value;
      }
    }

    /// <summary>
    /// Builds the binding description for parameter position paramPos. The steps are: reconcile
    /// ArrayLength and ArrayBindCount, normalize the value to the needed array shape, infer the
    /// type, convert enums and strings to the explicit type, pick cType and ddType, fill in
    /// precision and scale, then set direction, indicator and buffers and marshal input values. It
    /// can rewrite m_oValue, m_inferredType, m_iValueByteLength and m_iSize, and those changes
    /// persist on the parameter.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe void GetParamInfo(int paramPos, ref DB2ParamInfo paramInfo)
    {
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
            DB2Trace.PDEntry1(446825729u, 13u, 0, paramPos);
        DB2Connection conn = null;
        // Taken from the owning command's ArrayBindCount and set to 0 when the parameter is
        // detached. A positive count means one value per row.
        int nDeepElemtsCnt = 0;     // parameter value's iDeepElementsCnt initialized to 0
        int iCardinality = 0;
        if (Parent != null)
        {
            conn = Parent.Connection;
            if (Parent.Command != null)
            {
                nDeepElemtsCnt = Parent.Command.ArrayBindCount;
            }
        }

        // Either ArrayBindCount or ArrayLength
        if (m_iArrayLength > 0 && nDeepElemtsCnt > 0 )
        {
            throw ADP.InvalidOperation(Res.GetString("DB2Parameter_ArrayLength_ArrayBindCount_Error"));
        }

        // With two or more rows, a non-null value must be a one-dimensional array. For example,
        // int[3] passes, while int[2,2] or a plain 5 throws.
        if ( nDeepElemtsCnt >= 2 && m_oValue != null && m_oValue != DBNull.Value && 
             (!m_oValue.GetType().IsArray || ((Array)m_oValue).Rank > 1) )
        {
          throw ADP.ArrayLength_InvalidParameterValue(m_szParameterName, 
                                                      "DB2Command.ArrayBindCount");
        }

        // With exactly one row, an array value is replaced by its first element, unless it is
        // char[] or byte[], which already count as single values. The count then drops to 0. For
        // example, ArrayBindCount 1 with value {7, 8} binds 7.
        if (nDeepElemtsCnt > 0 && nDeepElemtsCnt < 2/*no use of ArrayBindStride<=1 even if ArrayBindCount!=0*/)
        {
          if ( m_oValue != null && m_oValue != DBNull.Value && m_oValue.GetType().IsArray &&
            m_oValue.GetType() != typeof(System.Char[]) && m_oValue.GetType() != typeof(System.Byte[]))
          {
            m_oValue = ((Array)m_oValue).GetValue(0);
          }
          nDeepElemtsCnt = 0;     // unset ArrayBindCount to 0
        }
        
        // The cardinality is ArrayLength when positive, otherwise the row count. Zero means a
        // scalar binding throughout the rest of the method.
        iCardinality = (m_iArrayLength>0)?m_iArrayLength:nDeepElemtsCnt;
        // Rebuilds explicit DateTime and DateTimeOffset mappings with the current connection,
        // because the DbType setter may have built them while the parameter had no parent.
        if ( null != m_explicitType && 
             (m_explicitType._dbType == DbType.DateTime || m_explicitType._dbType == DbType.DateTimeOffset ))
        {
          if (m_explicitType._dbType == DbType.DateTimeOffset )
          {
                m_explicitType = TypeMap.FromDbType(DbType.DateTimeOffset, conn);
          }
          else
          {
                m_explicitType = TypeMap.FromDbType(DbType.DateTime, conn);
          }
        }
        
        // Pads the per-row value to the row count. The existing elements are copied and the rest
        // are filled with DBNull. For example, a count of 4 with {1, 2} becomes {1, 2, DBNull,
        // DBNull}, and a null value becomes four DBNulls. A longer array is left as is.
        if (nDeepElemtsCnt > 0 && ( null == m_oValue ||
           m_oValue == DBNull.Value ||
           ((Array)m_oValue).Length < nDeepElemtsCnt) )
        {
          object[] oValues = new object[nDeepElemtsCnt];
          int nLen = 0;
          if (null != m_oValue && m_oValue != DBNull.Value)
          {
            ((Array)m_oValue).CopyTo(oValues, 0);
            nLen = ((Array)m_oValue).Length;
          }
          for (int i = nLen; i < nDeepElemtsCnt; i++)
          {
            oValues[i] = DBNull.Value;
          }
          m_oValue = oValues;
        }

        // IsDefault or IsUnassigned on an array-bound parameter replaces every row's value with
        // the matching sentinel, discarding any values that were assigned.
        if (nDeepElemtsCnt > 0 && (IsDefault || IsUnassigned)) {
            DB2Parameter[] oValues = new DB2Parameter[nDeepElemtsCnt];
            for (int i = 0; i < nDeepElemtsCnt; i++) {
                oValues[i] = IsDefault ? DB2Parameter.Default : DB2Parameter.Unassigned;
            }
            m_oValue = oValues;
        }

        // Inference uses the live connection and treats the value as array-bound only when rows
        // remain after the single-row collapse.
        if ( m_inferredType == null )
        { // No inferred type set before, do so now.
            m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, conn, m_iArrayLength, m_szParameterName, (nDeepElemtsCnt > 0) ? true : false);
        }

        // ArrayLength binding is input-only. A null value re-allocates paramInfo for a single
        // element with cardinality 1. Without ArrayLength, a paramInfo that still has a
        // cardinality from earlier use is re-allocated through EnsureAlloc.
        if (m_iArrayLength>0)
        {
          if (m_direction != ParameterDirection.Input)
          {
            throw ADP.ArrayLength_InvalidParameterDirection("ArrayLength");
          }

          if (m_iValueByteLength == -1)
          {
            paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, 1, 1, true, false);//deallocate the memory allocated for the last execution to avoid memory leak
            paramInfo.Cardinality = 1;
          }
        }
        else if (paramInfo.iCardinality > 0)
        {
          paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, 512);
        }
        
        // Row-wise binding through ArrayBindCount is likewise input-only.
        if (nDeepElemtsCnt > 0 && m_direction != ParameterDirection.Input)
        {
          throw ADP.ArrayLength_InvalidParameterDirection("DB2Command.ArrayBindCount");
        }


        //The enum needs to be converted explicitly before internal processing.
        if (m_iValueByteLength != -1)
        {
          // Arrays are checked by their element type. Enum arrays are rejected outright. A scalar
          // enum is converted to the explicit type's .NET type when that type differs from the
          // inferred one; with no explicit type it becomes a string, so Color.Red binds as "Red".
          // In both cases the value is then inferred again.
          Type actualType = (iCardinality == 0)?m_oValue.GetType():m_oValue.GetType().GetElementType();
          if (actualType.IsEnum)
          {
            if (iCardinality > 0)
            {
              // User shouldn't be using array enum type parameter value, he should use int.
              throw ADP.InvalidCast();
            }
            else if (null != m_explicitType && null != m_inferredType && m_explicitType._type != m_inferredType._type)
            {
              // User should explicitly use int or string for enum data type value.
              m_oValue = Convert.ChangeType(m_oValue, m_explicitType._type);
              m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, conn);
            }
            else if (null == m_explicitType)
            {    // enum without explicit type is converted to string
              m_oValue = Convert.ChangeType(m_oValue, TypeMap._VarChar._type);
              m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, conn);
            }
          }
        }

        // cType always starts from the inferred mapping. ddType comes from the inferred mapping
        // when there is no explicit type or the explicit type is DbType.Object, and from the
        // explicit mapping otherwise.
        paramInfo.cType = (byte)m_inferredType._cType;
        if (m_explicitType == null || m_dbTypeObject)
        {
          paramInfo.ddType = (short) m_inferredType._ddType;
        }
        else
        {
          // A double or float value bound to an explicit decimal type keeps its inferred ddType.
          if ( iCardinality == 0 && 
               (m_inferredType._cType == CTypes.CLI_C_DOUBLE || m_inferredType._cType == CTypes.CLI_C_FLOAT) && 
               m_explicitType._ddType == DDTypes.SQLDD_NDECIMAL )
          {
                 // A scalar double or float bound to an explicit decimal type keeps the ddType
                 // inferred from the value.
                 paramInfo.ddType = (short) m_inferredType._ddType;
          }
          else
          {
                paramInfo.ddType = (short) m_explicitType._ddType;
          }

          // After the ddType is chosen, one specific ddType and cType pair is remapped to another
          // ddType, and explicit XML binary types force the explicit cType.
          if ( (paramInfo.ddType == 113 || paramInfo.ddType == 112) && 
               paramInfo.cType == 3)
          {
            paramInfo.ddType = 115;
          }
          else if ( (m_explicitType._ddType == DDTypes.SQLDD_XMLBIN ||
                     m_explicitType._ddType == DDTypes.SQLDD_NXMLBIN) )
          {
            paramInfo.cType = (byte)m_explicitType._cType;
          }

          if (m_iValueByteLength != -1)
          {
            // Values inferred as wide characters, which are strings or char arrays, are parsed
            // into the explicit type. A successful parse adopts the explicit mapping, fixes the
            // byte length and resets cType.
            if (m_inferredType._cType == CTypes.CLI_C_WCHAR)
            {
              Type t = (0 == iCardinality)?m_oValue.GetType():m_oValue.GetType().GetElementType();
              // Date targets parse with DateTime.Parse, and the byte length becomes 6. Parse
              // errors here are not caught.
              if (m_explicitType._ddType == DDTypes.SQLDD_NDATE)
              {
                if (0 == iCardinality)
                {
                    m_oValue = System.DateTime.Parse(m_oValue.ToString());
                }
                else
                {
                  // The per-element pattern shared by the conversions below is: null, DBNull or a
                  // null INullable becomes DBNull; sentinels pass through unchanged; char[]
                  // elements are turned into strings first; an object[] value is typed element by
                  // element.
                  Array oValues = (Array)m_oValue;
                  object[] convertedValues = new object[iCardinality];
                  for (int i = 0; i < iCardinality; i++)
                  {
                    object iTypedValue = oValues.GetValue(i);
                    if ( iTypedValue == null || iTypedValue == DBNull.Value ||
                      ( iTypedValue is DB2Types.INullable && ((DB2Types.INullable)iTypedValue).IsNull ) )
                    {
                      convertedValues[i] = DBNull.Value;
                    }
                    else if (iTypedValue == (object)DB2Parameter.Default || iTypedValue == (object)DB2Parameter.Unassigned) {
                        convertedValues[i] = iTypedValue;
                    } else
                    {
                      Type elemType = (t == typeof(System.Object))?iTypedValue.GetType():t;
                      convertedValues[i] = System.DateTime.Parse(
                        (elemType == typeof(System.Char[]))?new string((char[])iTypedValue):iTypedValue.ToString());
                    }
                  }
                  m_oValue = convertedValues;
                }
                m_inferredType = m_explicitType;
                m_iValueByteLength = 6;
                paramInfo.cType = (byte)m_inferredType._cType;
              }
              else if ( m_explicitType._ddType == DDTypes.SQLDD_NDECIMAL && 
                      !(m_oValue is DB2Types.DB2Decimal))
              {
                // Decimal targets that are not already DB2Decimal parse with Decimal.Parse, and
                // the byte length becomes 16. m_oValue is replaced only after every element
                // parses, so a failure leaves the original strings in place.
                try
                {
                  if (0==iCardinality)
                  {
                    m_oValue = Decimal.Parse(m_oValue.ToString());
                  }
                  else
                  {
                    Array oValues = (Array)m_oValue;
                    object[] convertedValues = new object[iCardinality];
                    for (int i = 0; i < iCardinality; i++)
                    {
                      object iTypedValue = oValues.GetValue(i);
                      if ( iTypedValue == null || iTypedValue == DBNull.Value ||
                        ( iTypedValue is DB2Types.INullable && ((DB2Types.INullable)iTypedValue).IsNull ) )
                      {
                        convertedValues[i] = DBNull.Value;
                      } else if (iTypedValue == (object)DB2Parameter.Unassigned || iTypedValue == (object)DB2Parameter.Default) {
                          convertedValues[i] = iTypedValue;
                      } else
                      {
                        Type elemType = (t == typeof(System.Object))?iTypedValue.GetType():t;
                        convertedValues[i] = Decimal.Parse(
                          (elemType == typeof(System.Char[]))?new string((char[])iTypedValue):iTypedValue.ToString());
                      }
                    }
                    m_oValue = convertedValues;
                  }
                  m_inferredType = m_explicitType;
                  m_iValueByteLength = 16;
                  paramInfo.cType = (byte)m_inferredType._cType;
                }
                catch(System.OverflowException oe)
                {
                  // Overflowing values stay as strings when the command asks for it.
                  if (m_parent.Command.eFitHighPrecisionType != CS_FitHighPrecisionType.AsString)
                  {
                    // An overflow, such as a 40-digit string, is rethrown unless the command's
                    // eFitHighPrecisionType is AsString. In that case the value stays a string
                    // with its inferred mapping.
                    throw oe;
                  }
                }
              }
              else if ( m_explicitType._ddType == DDTypes.SQLDD_NTIMESTAMP )
              {
                // Timestamp targets parse as DateTimeOffset and keep only the DateTime part, so
                // the written clock time survives and the offset is dropped. The byte length
                // becomes 16. A FormatException is swallowed and the value stays a string.
                try
                {
                  if (0==iCardinality)
                  {
                    System.DateTimeOffset dtOffsetVal = System.DateTimeOffset.Parse((string)m_oValue);
                    m_oValue = dtOffsetVal.DateTime;
                  }
                  else
                  {
                    Array oValues = (Array)m_oValue;
                    object[] convertedValues = new object[iCardinality];
                    for (int i = 0; i < iCardinality; i++)
                    {
                      object iTypedValue = oValues.GetValue(i);
                      if ( iTypedValue == null || iTypedValue == DBNull.Value ||
                        ( iTypedValue is DB2Types.INullable && ((DB2Types.INullable)iTypedValue).IsNull ) )
                      {
                        convertedValues[i] = DBNull.Value;
                      } else if (iTypedValue == (object)DB2Parameter.Default || iTypedValue == (object)DB2Parameter.Unassigned) {
                          convertedValues[i] = iTypedValue;
                      } else
                      {
                        Type elemType = (t == typeof(System.Object))?iTypedValue.GetType():t;
                        string strTypedValue =
                            (elemType == typeof(System.Char[]))?new string((char[])iTypedValue):iTypedValue.ToString();
                        System.DateTimeOffset dtOffsetVal = System.DateTimeOffset.Parse(strTypedValue);
                        convertedValues[i] = dtOffsetVal.DateTime;
                      }
                    }
                    m_oValue = convertedValues;
                  }
                  m_inferredType = m_explicitType;
                  m_iValueByteLength = 16;
                  paramInfo.cType = (byte)m_inferredType._cType;
                }
                catch (System.FormatException)
                {
                }
              }
              else if ( m_explicitType._ddType == DDTypes.SQLDD_NTIMESTAMP_TIMEZONE )
              {
                // Timestamp-with-time-zone targets keep the full DateTimeOffset, and the byte
                // length becomes 24. Unparsable strings are again left as strings.
                try
                {
                  if (0==iCardinality)
                  {
                    m_oValue = System.DateTimeOffset.Parse((string)m_oValue);
                  }
                  else
                  {
                    Array oValues = (Array)m_oValue;
                    object[] convertedValues = new object[iCardinality];
                    for (int i = 0; i < iCardinality; i++)
                    {
                      object iTypedValue = oValues.GetValue(i);
                      if ( iTypedValue == null || iTypedValue == DBNull.Value ||
                        ( iTypedValue is DB2Types.INullable && ((DB2Types.INullable)iTypedValue).IsNull ) )
                      {
                        convertedValues[i] = DBNull.Value;
                      } else if (iTypedValue == (object)DB2Parameter.Unassigned || iTypedValue == (object)DB2Parameter.Default) {
                          convertedValues[i] = iTypedValue;
                      } else
                      {
                        Type elemType = (t == typeof(System.Object))?iTypedValue.GetType():t;
                        string strTypedValue =
                            (elemType == typeof(System.Char[]))?new string((char[])iTypedValue):iTypedValue.ToString();
                        convertedValues[i] = System.DateTimeOffset.Parse(strTypedValue);
                      }
                    }
                    m_oValue = convertedValues;
                  }
                  m_inferredType = m_explicitType;
                  m_iValueByteLength = 24;
                  paramInfo.cType = (byte)m_inferredType._cType;
                }
                catch (System.FormatException)
                {
                }
              }
              // Long strings bound to VarChar or Char keep the inferred Clob ddType.
              else if ((m_explicitType._db2Type == DB2Type.VarChar || m_explicitType._db2Type == DB2Type.Char) &&
                m_inferredType._db2Type == DB2Type.Clob && m_iValueByteLength > 32767)
              {
                // The 32767-byte limit means a value inferred as Clob keeps its Clob ddType even
                // though VarChar or Char was requested.
                paramInfo.ddType = (short)m_inferredType._ddType;
              }
              else if (m_explicitType._ddType == DDTypes.SQLDD_NINT4_LE && 
                      !(m_oValue is DB2Types.DB2Int32))
              {
                // Int32 targets parse with DB2Int32.Parse, and the byte length becomes
                // sizeof(DB2Int32). A DB2FormatException is swallowed and the value stays a
                // string.
                try
                {
                  if (0 == iCardinality)
                  {
                    m_oValue = DB2Types.DB2Int32.Parse(m_oValue.ToString());
                  }
                  else
                  {
                    Array oValues = (Array)m_oValue;
                    object[] convertedValues = new object[iCardinality];
                    for (int i = 0; i < iCardinality; i++)
                    {
                      object iTypedValue = oValues.GetValue(i);
                      if ( iTypedValue == null || iTypedValue == DBNull.Value ||
                        ( iTypedValue is DB2Types.INullable && ((DB2Types.INullable)iTypedValue).IsNull ) )
                      {
                        convertedValues[i] = DBNull.Value;
                      } else if (iTypedValue == (object)DB2Parameter.Unassigned ||
                                 iTypedValue == (object)DB2Parameter.Default) {
                          convertedValues[i] = iTypedValue;
                      } else
                      {
                        Type elemType = (t == typeof(System.Object))?iTypedValue.GetType():t;
                        convertedValues[i] = DB2Types.DB2Int32.Parse(
                          (elemType == typeof(System.Char[]))?new string((char[])iTypedValue):iTypedValue.ToString());
                      }
                    }
                    m_oValue = convertedValues;
                  }
                  m_inferredType = m_explicitType;
                  m_iValueByteLength = sizeof(DB2Types.DB2Int32);
                  paramInfo.cType = (byte)m_inferredType._cType;
                }
                catch (DB2Types.DB2FormatException)
                {
                }                
              }
            }
            else if (m_inferredType._dbType == DbType.DateTime) {
              // A DateTime value bound to an explicit date or time-zone timestamp type gets a
              // cType chosen for that target, while the ddType stays explicit.
              if (m_explicitType._ddType == DDTypes.SQLDD_NDATE)
                paramInfo.cType = 17;
              else if (m_explicitType._ddType == DDTypes.SQLDD_TIMESTAMP_TIMEZONE)
                paramInfo.cType = 37;
            }
            else if (m_inferredType._dbType == DbType.DateTimeOffset) {
              if ( m_explicitType._ddType == DDTypes.SQLDD_NTIMESTAMP )
              {
                // support for DateTimeOffset overridden by explicit DB2Type.TimeStampOffset assignment
                if ( m_oValue.GetType() == typeof(IBM.Data.DB2Types.DB2TimeStampOffset))
                {
                  paramInfo.cType = 35;
                }

                // support for DateTimeOffset overridden by explicit DB2Type.TimeStamp assignment
                if ( m_oValue.GetType() == typeof(System.DateTimeOffset))
                {
                    paramInfo.cType = 19;
                }
              }
            }
            else if (m_explicitType._db2Type == DB2Type.VarBinary &&
              m_inferredType._db2Type == DB2Type.Blob && m_iValueByteLength > 32767)
            {
              // Values inferred as Blob longer than 32767 bytes keep both the inferred ddType and
              // cType even though VarBinary was requested.
              paramInfo.ddType = (short)m_inferredType._ddType;
              paramInfo.cType = (byte)m_inferredType._cType;
            }
          }
          else
          {
            // With a null value nothing can be inferred from the data, so the explicit cType is
            // used.
            paramInfo.cType = (byte)m_explicitType._cType;
          }
        }

        // For this ddType, m_iSize is overwritten with a fixed size. The override persists, so
        // Size reports it afterwards.
        if (paramInfo.ddType == 117)
        {
          m_iSize = 34;
        }
        paramInfo.iSize = m_iSize;
        paramInfo.iCol = paramPos;
      
        // For the decimal ddType, precision and scale must be supplied to the binding. A null
        // value uses precision 29 when none was given, together with the stored scale.
        if (paramInfo.ddType == 33)
        {
          if ( m_iValueByteLength != -1 )
          {
            // Array bindings have no single value to derive from, so both precision and scale must
            // have been set by the user. Otherwise it throws, naming ArrayBindCount or ArrayLength
            // as the source.
            if ( iCardinality > 0 )
            {
                // Arrays must have explicit precision and scale.
                if (!m_bUserSpecifiedPrecision || !m_bUserSpecifiedScale)
                {
                  throw ADP.ArrayLength_InvalidParameterPrecisionOrScale(
                    m_szParameterName, (nDeepElemtsCnt > 0 ? "DB2Command.ArrayBindCount" : "ArrayLength")); 
                }
                paramInfo.iPrecision = m_iPrecision;
                paramInfo.iScale = m_iScale;
            }
            else
            {
                // A scalar value fills in whatever the user left at 0: precision from a DB2Decimal
                // or a default of 29, and scale as described below.
                Type value_type = m_oValue.GetType();

                if (m_iPrecision == 0)
                {
                    if (value_type == typeof(DB2Types.DB2Decimal))
                    {
                        paramInfo.iPrecision = (byte)(((DB2Types.DB2Decimal)m_oValue).Precision);
                    }
                    else
                    {
                        paramInfo.iPrecision = 29;
                    }
                }
                else 
                {
                    paramInfo.iPrecision = m_iPrecision;
                }

                if (m_iScale == 0)
                {
                    if (paramInfo.cType == 26)
                    { // .Net Decimal type may have 28 or 29 digits.
                        // Bits 16 to 23 of the flags word from decimal.GetBits hold the scale. For
                        // 12.345m the flags are 0x00030000, which gives scale 3.
                        paramInfo.iScale = (byte)((decimal.GetBits((decimal)(m_oValue))[3] & 0x00ff0000) >> 16);
                    }
                    else if (value_type == typeof(DB2Types.DB2Decimal))
                    {
                        paramInfo.iScale = (byte)((DB2Types.DB2Decimal)m_oValue).Scale;
                    }
                    else
                    {
                        paramInfo.iScale = 0;
                    }
                }
                else
                {
                    paramInfo.iScale = m_iScale;
                }
            }
          }
          else 
          {
            if (m_iPrecision == 0) {
                paramInfo.iPrecision = 29;
            } else {
                paramInfo.iPrecision = m_iPrecision;
            }
            paramInfo.iScale = m_iScale;
          }
        }
        else if (paramInfo.ddType == 57)
        {
          paramInfo.cType = 17;
        }

        // Sets the CLI direction and indicator. Input values are marshaled here; output buffers
        // are only sized, because their values are read back later by GetOutputValue.
        switch (m_direction)
        {
        case ParameterDirection.Input:
          paramInfo.iDirection = CLI.SQL_PARAM_INPUT;
          DB2Resources db2Resources = new DB2Resources();
          // When the parameter is detached, extended indicators count as disabled, so any sentinel
          // use throws below.
          bool bExtendedIndicators = false;
          bool bAtLeastOneDUValueFound = false;
          if (Parent != null && Parent.Command != null) {
              bExtendedIndicators = Parent.Command.EnableExtendedIndicators;
          }
          // Scans the rows for the first Default or Unassigned element. Finding one requires
          // EnableExtendedIndicators and server support, and the per-row indicators are then left
          // to MarshalToNative instead of the scalar branches below.
          if (nDeepElemtsCnt > 0) {
              for (int i = 0; i < ((Array)m_oValue).Length; i++) {
                  if (((Array)m_oValue).GetValue(i) == (object)DB2Parameter.Default || ((Array)m_oValue).GetValue(i) == (object)DB2Parameter.Unassigned) {
                      if (!bExtendedIndicators) {
                          // Error if EnableExtendedIndicators false
                          throw ADP.TraceException(new InvalidOperationException(
                              db2Resources.GetString("DB2Parameter_ExtendedIndicatorsNotEnabled")));
                      }
                      if (!Parent.Connection.ServerSupports(DB2ServerFeatures.EXTENDED_INDICATORS)) {
                          // Error if server doesn't support
                          throw ADP.TraceException(new NotSupportedException(
                              db2Resources.GetString("DB2Connection_ExtendedIndicatorsUnsupported")));
                      }
                      bAtLeastOneDUValueFound = true;
                      break;
                  }
              }

          }
          // A scalar IsDefault or IsUnassigned needs the same two checks and sends the special
          // indicator in place of any value.
          if (IsDefault && !bAtLeastOneDUValueFound) {
              if (!bExtendedIndicators) {
                  // Error if EnableExtendedIndicators false
                  throw ADP.TraceException( new InvalidOperationException(
                      db2Resources.GetString("DB2Parameter_ExtendedIndicatorsNotEnabled")));
              }
              if (Parent.Connection.ServerSupports(DB2ServerFeatures.EXTENDED_INDICATORS)) {
                  paramInfo.iIndicator = -5;   // default
              }
              else {
                  // Error if server doesn't support
                  throw ADP.TraceException(new NotSupportedException(
                      db2Resources.GetString("DB2Connection_ExtendedIndicatorsUnsupported")));
              }
          }
          else if (IsUnassigned && !bAtLeastOneDUValueFound) {
              if (!bExtendedIndicators) {
                  // Error if EnableExtendedIndicators false
                  throw ADP.TraceException(new InvalidOperationException(
                      db2Resources.GetString("DB2Parameter_ExtendedIndicatorsNotEnabled")));
              }
              if (Parent.Connection.ServerSupports(DB2ServerFeatures.EXTENDED_INDICATORS)) {
                  paramInfo.iIndicator = -7;   // unassigned
              }
              else {
                  // Error if server doesn't support
                  throw ADP.TraceException(new NotSupportedException(
                      db2Resources.GetString("DB2Connection_ExtendedIndicatorsUnsupported")));
              }
          }
          else if (m_iValueByteLength == -1) {
            paramInfo.iIndicator = -1;   // null
          }
          else 
          {
            // Only a scalar gets indicator 0 here. Array bindings leave their indicators to
            // MarshalToNative, which receives the row count.
            if (iCardinality == 0)
            {
                paramInfo.iIndicator = 0;
            }

            MarshalToNative(ref paramInfo, nDeepElemtsCnt);
          }
          break;
        case ParameterDirection.Output:
        case ParameterDirection.ReturnValue:
          // ReturnValue binds exactly like Output. The indicator starts at -1 so that
          // GetOutputValue can tell whether the server wrote a value.
          paramInfo.iDirection = CLI.SQL_PARAM_OUTPUT;
          paramInfo.iIndicator = -1;   // set to null by default, checked before the value is copied
          if (null != m_explicitType) 
          { 
            // if user's specified the explicit alias type already, override it.
            paramInfo.cType = (byte)m_explicitType._cType;
          }

          // Output buffers are sized from Size: twice Size bytes for cType 3 and Size bytes for
          // cType 2. For example, Size 50 gives 100 and 50 bytes. Other cTypes are not
          // re-allocated here.
          if (paramInfo.cType == 3)
          {
            paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize * 2);
          }
          else if (paramInfo.cType == 2)
          {
            paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize);
          }
          break;
        case ParameterDirection.InputOutput:
          paramInfo.iDirection = CLI.SQL_PARAM_INPUT_OUTPUT;
          // A null InputOutput value is bound like an Output parameter, with the same buffer
          // sizing.
          if ( m_iValueByteLength == -1 )
          {
            paramInfo.iIndicator = -1; // set to null by default, checked before the value is copied
            if (null != m_explicitType) 
            { 
              // if user's specified the explicit alias type already, override it.
              paramInfo.cType = (byte)m_explicitType._cType;
            }
            if (paramInfo.cType == 3)
            {
              paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize * 2);
            }
            else if (paramInfo.cType == 2)
            {
              paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize);
            }
          }
          else
          {
            paramInfo.iIndicator = 0;
            // A non-null value is converted when the explicit .NET type differs from the inferred
            // one, except that an explicit byte[] type leaves DB2Xml and XmlReader values
            // unconverted.
            if ( null != m_explicitType && 
                 m_explicitType._type != m_inferredType._type &&
                 (m_explicitType._type != typeof(byte[]) || // byte[] is treated as binary regardless the other type
                  (
                   m_oValue.GetType() != typeof(DB2Types.DB2Xml)
                   && m_oValue.GetType() != typeof(System.Xml.XmlReader)
                   && !(m_oValue is System.Xml.XmlReader)
                  ) ))
            {
              if (m_explicitType._type == typeof(string))
              {
                if ( m_oValue.GetType() == typeof(byte[]) )
                {
                  if (paramInfo.ddType != 113 && paramInfo.ddType != 112) {
                    // For string targets other than two ddTypes, each byte becomes one char, so
                    // {0x41, 0x42} becomes "AB".
                    byte[] bytes = (byte[])m_oValue;
                    int length = bytes.Length;
                    System.Text.StringBuilder sb = new System.Text.StringBuilder(length);
                    for (int i = 0; i < length; i++)
                    {
                      sb.Append((char)bytes[i]);
                    }
                    m_oValue = sb.ToString();
                  }
                }
                else if ( m_oValue.GetType() == typeof(TimeSpan) )
                {
                  // Each field is padded to width 2 with spaces, so 9:05:30 becomes " 9: 5:30".
                  TimeSpan ts = (TimeSpan)m_oValue;
                  m_oValue = string.Format("{0,2}:{1,2}:{2,2}", ts.Hours, ts.Minutes, ts.Seconds);
                }
                else if ( m_oValue.GetType() == typeof(DateTime) )
                {
                  DateTime dt = (DateTime)m_oValue;
                  // DateTime values are formatted as year-month-day-hour.minute.second with six
                  // fractional digits.
                  m_oValue = dt.ToString("yyyy-MM-dd-HH.mm.ss.ffffff");
                }
                else
                {
                  try
                  {
                  m_oValue = Convert.ChangeType(m_oValue, m_explicitType._type);
                  }
                  catch (Exception e)
                  {
                    if ( TraceOn ) DB2Trace.PDData3(446825729u, 100u,
                                                    6u, 0, m_oValue.GetType().ToString(),
                                                    6u, 0, m_explicitType._type.ToString(),
                                                    6u, 0, e.ToString());
                    throw ADP.InvalidCast();
                  }
                }
              }
              else
              {
                try
                {
                  m_oValue = Convert.ChangeType(m_oValue, m_explicitType._type);
                }
                catch (Exception ex)
                {
                  if ( TraceOn ) DB2Trace.PDData3(446825729u, 101u,
                                                  6u, 0, m_oValue.GetType().ToString(),
                                                  6u, 0, m_explicitType._type.ToString(),
                                                  6u, 0, ex.ToString());
                  throw ADP.InvalidCast();
                }
              }
            
              // Re-infers from the converted value so that the cType and byte length match what
              // MarshalToNative will write.
              m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, conn);
              paramInfo.cType = (byte)m_inferredType._cType;
            }

            MarshalToNative(ref paramInfo, 0);
          }
          break;
        default:
          throw ADP.InvalidParameterDirection((int)m_direction, m_szParameterName);
        }

        if (TraceOn) DB2Trace.PDExit(446825729u, 0, retcode);
    }

    /// <summary>
    /// Runs only for CLI output and input-output parameters; input parameters keep their value.
    /// Indicator -1 means the server returned NULL and a null value is stored; any other indicator
    /// makes MarshalToManaged read the native buffer.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal void GetOutputValue(ref DB2ParamInfo paramInfo)
    {
      if(paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT || paramInfo.iDirection == CLI.SQL_PARAM_INPUT_OUTPUT)
      {
        if(paramInfo.iIndicator == -1)
        {
            m_iValueByteLength = -1;
            Type valType = null;
            if(null != m_oValue)
            {
                // When a value was present, the null keeps its type: a DB2Int32 becomes
                // DB2Int32.Null, and any non-DB2Types value becomes DBNull.
                valType = m_oValue.GetType();
                if (valType == typeof(DB2Types.DB2Int16))
                    m_oValue = DB2Types.DB2Int16.Null;
                else if (valType == typeof(DB2Types.DB2Int32))
                    m_oValue = DB2Types.DB2Int32.Null;
                else if (valType == typeof(DB2Types.DB2Int64))
                    m_oValue = DB2Types.DB2Int64.Null;
                else if (valType == typeof(DB2Types.DB2Real))
                    m_oValue = DB2Types.DB2Real.Null;
                else if (valType == typeof(DB2Types.DB2Real370))
                    m_oValue = DB2Types.DB2Real370.Null;
                else if (valType == typeof(DB2Types.DB2Double))
                    m_oValue = DB2Types.DB2Double.Null;
                else if (valType == typeof(DB2Types.DB2Decimal))
                    m_oValue = DB2Types.DB2Decimal.Null;
                else if (valType == typeof(DB2Types.DB2Date))
                    m_oValue = DB2Types.DB2Date.Null;
                else if (valType == typeof(DB2Types.DB2Time))
                    m_oValue = DB2Types.DB2Time.Null;
                else if (valType == typeof(DB2Types.DB2TimeStamp))
                    m_oValue = DB2Types.DB2TimeStamp.Null;
                else if (valType == typeof(DB2Types.DB2DateTime))
                    m_oValue = DB2Types.DB2DateTime.Null;
                else if (valType == typeof(DB2Types.DB2Binary))
                    m_oValue = DB2Types.DB2Binary.Null;
                else if (valType == typeof(DB2Types.DB2String))
                    m_oValue = DB2Types.DB2String.Null;
                else if (valType == typeof(DB2Types.DB2Xml))
                    m_oValue = DB2Types.DB2Xml.Null;
                else if (valType == typeof(DB2Types.DB2Blob))
                    m_oValue = DB2Types.DB2Blob.Null;
                else if (valType == typeof(DB2Types.DB2Clob))
                    m_oValue = DB2Types.DB2Clob.Null;
                else if (valType == typeof(DB2Types.DB2RowId))
                    m_oValue = DB2Types.DB2RowId.Null;
                else if (valType == typeof(DB2Types.DB2DecimalFloat))
                    m_oValue = DB2Types.DB2DecimalFloat.Null;
                else
                    m_oValue = DBNull.Value;
            }
            else
            {
                // With no prior value, DB2TypeOutput picks a typed null by ddType; for example, an
                // integer ddType gives DB2Int32.Null and unlisted ddTypes give DB2String.Null.
                // Without DB2TypeOutput the value is DBNull.
                if (m_fOutputParamType == ParamOutputType.DB2Type)
                {
                    switch ((DDTypes)paramInfo.ddType)
                    {
                        case DDTypes.SQLDD_NINT2_LE:
                            m_oValue = DB2Types.DB2Int16.Null;
                            break;
                        case DDTypes.SQLDD_NINT4_LE:
                            m_oValue = DB2Types.DB2Int32.Null;
                            break;
                        case DDTypes.SQLDD_NINT8_LE:
                            m_oValue = DB2Types.DB2Int64.Null;
                            break;
                        case DDTypes.SQLDD_NFLT4_IEEE_LE:
                            m_oValue = DB2Types.DB2Real.Null;
                            break;
                        case DDTypes.SQLDD_FLT4_370:
                            m_oValue = DB2Types.DB2Real370.Null;
                            break;
                        case DDTypes.SQLDD_NFLT8_IEEE_LE:
                            m_oValue = DB2Types.DB2Double.Null;
                            break;
                        case DDTypes.SQLDD_NDECIMAL:
                            m_oValue = DB2Types.DB2Decimal.Null;
                            break;
                        case DDTypes.SQLDD_NDATE:
                            m_oValue = DB2Types.DB2Date.Null;
                            break;
                        case DDTypes.SQLDD_NTIME:
                            m_oValue = DB2Types.DB2Time.Null;
                            break;
                        case DDTypes.SQLDD_NTIMESTAMP:
                            m_oValue = DB2Types.DB2TimeStamp.Null;
                            break;
                        case DDTypes.SQLDD_NFCDBCS:
                        case DDTypes.SQLDD_NVCDBCS:
                        case DDTypes.SQLDD_NVCMIXED:
                        case DDTypes.SQLDD_NFCMIXED:
                        case DDTypes.SQLDD_NMIXEDDLINK:
                        case DDTypes.SQLDD_VCDBCS:
                        case DDTypes.SQLDD_VCMIXED:
                            m_oValue = DB2Types.DB2String.Null;
                            break;
                        case DDTypes.SQLDD_NFBYTES:
                        case DDTypes.SQLDD_NVBYTES:
                            m_oValue = DB2Types.DB2Binary.Null;
                            break;
                        case DDTypes.SQLDD_NLOBCDBCS:
                        case DDTypes.SQLDD_NLOBCMIXED:
                            m_oValue = DB2Types.DB2Clob.Null;
                            break;
                        case DDTypes.SQLDD_NLOBBYTES:
                            m_oValue = DB2Types.DB2Blob.Null;
                            break;
                        case DDTypes.SQLDD_NROWID:
                            m_oValue = DB2Types.DB2RowId.Null;
                            break;
                        case DDTypes.SQLDD_NXMLSTR_INTENC:
                        case DDTypes.SQLDD_NXMLSTR_EXTENC:
                            m_oValue = DB2Types.DB2Xml.Null;
                            break;
                        default:
                            m_oValue = DB2Types.DB2String.Null;
                            break;
                    }
                }
                else
                {
                    m_oValue = System.DBNull.Value;
                }
            }
        }
        else
        {
          MarshalToManaged(ref paramInfo);
        }
      }
    }

    /// <summary>
    /// Forwards to the owning collection and does nothing while the parameter is detached.
    /// </summary>
    internal void OnSchemaChanging()
    {
        if (m_parent != null)
        {
          m_parent.OnSchemaChanging();
        }
    }

    /// <summary>
    /// Returns only the parameter name, which is "" when unnamed.
    /// </summary>
    public override string ToString()
    {
        return m_szParameterName;
    }

    /// <summary>
    /// Converts the native buffer at paramInfo.pData by cType. A DB2Types wrapper is produced when
    /// the current value already has that wrapper type, or when the parameter is Output with
    /// DB2TypeOutput; otherwise the result is a plain .NET value. DB2TypeOutput alone therefore
    /// does not affect input-output parameters. At the end m_bUserSpecifiedSize is cleared, so Size
    /// infers from the new value.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    private unsafe void MarshalToManaged(ref DB2ParamInfo paramInfo)
    { // called by Fetch*()
        bool TraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong retcode = 0;
        if (TraceOn)
            DB2Trace.PDEntry(446825730u);

        // The type of the value assigned before execution decides which wrapper comes back.
        Type valType = null; 
        if (null != m_oValue) valType = m_oValue.GetType();
        if (TraceOn) DB2Trace.PDData1(446825730u, 10u,
                                      13u, 0, paramInfo.cType);
        switch ((CTypes)paramInfo.cType)
        {
        case CTypes.CLI_C_LONG:
          {
            if (valType == typeof(DB2Types.DB2Int32) || (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type))
              m_oValue = new DB2Types.DB2Int32((Int32)Marshal.ReadInt32(paramInfo.pData));
            else
              m_oValue = (Int32)Marshal.ReadInt32(paramInfo.pData);
          }
          break;
        case CTypes.CLI_C_BIGINT:
          {
            if (valType == typeof(DB2Types.DB2Int64) || (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type))
              m_oValue = new DB2Types.DB2Int64((Int64)Marshal.ReadInt64(paramInfo.pData));
            else
              m_oValue = (Int64)Marshal.ReadInt64(paramInfo.pData);
          }
          break;
        case CTypes.CLI_C_SHORT:
          {
            if (valType == typeof(DB2Types.DB2Int16) || (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type))
              m_oValue = new DB2Types.DB2Int16((Int16)Marshal.ReadInt16(paramInfo.pData));
            else
              m_oValue = (Int16)Marshal.ReadInt16(paramInfo.pData);
          }
          break;
        case CTypes.CLI_C_FLOAT:
          {
            if (valType == typeof(DB2Types.DB2Real) || (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type))
              m_oValue = new DB2Types.DB2Real((float)Marshal.PtrToStructure(paramInfo.pData, typeof(float)));
            else
              m_oValue = (float)Marshal.PtrToStructure(paramInfo.pData, typeof(float));
            break;
          }
        case CTypes.CLI_C_DOUBLE:
            // The DB2Real370 wrapper is chosen either from the prior value's type or, for typed
            // output, from the ddType.
            if (valType == typeof(DB2Types.DB2Double))
              m_oValue = new DB2Types.DB2Double((double)Marshal.PtrToStructure(paramInfo.pData, typeof(double)));
            else if (valType == typeof(DB2Types.DB2Real370))
              m_oValue = new DB2Types.DB2Real370((double)Marshal.PtrToStructure(paramInfo.pData, typeof(double)));
            else if (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT &&
                     m_fOutputParamType == ParamOutputType.DB2Type) {
              if (paramInfo.ddType == 26)
                m_oValue = new DB2Types.DB2Real370((double)Marshal.PtrToStructure(paramInfo.pData, typeof(double)));
              else
                m_oValue = new DB2Types.DB2Double((double)Marshal.PtrToStructure(paramInfo.pData, typeof(double)));
            }
            else
              m_oValue = (double)Marshal.PtrToStructure(paramInfo.pData, typeof(double));
            break;
        case CTypes.CLI_C_DECIMAL_OLEDB:
          {
            if (valType == typeof(DB2Types.DB2Decimal) || (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type))
              m_oValue = new DB2Types.DB2Decimal((decimal)Marshal.PtrToStructure(paramInfo.pData, typeof(decimal)));
            else
              m_oValue = (decimal)Marshal.PtrToStructure(paramInfo.pData, typeof(decimal));
            break;
          }
        case CTypes.CLI_C_DECIMAL_IBM:
          {
            String smd = Marshal.PtrToStringAnsi(paramInfo.pData);
            if (valType == typeof(DB2Types.DB2Decimal) || (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type))
              m_oValue = new DB2Types.DB2Decimal(smd);
            else
              m_oValue = Decimal.Parse(smd);
          }
          break;
        case CTypes.CLI_C_TYPE_DATE:
          {
            // The buffer holds three consecutive Int16 fields read as year, month and day.
            Int16* pDay = (Int16*)paramInfo.pData;
            if (valType == typeof(DB2Types.DB2Date) || (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type))
              m_oValue = new DB2Types.DB2Date(new DateTime(*pDay, *(pDay + 1), *(pDay + 2)));
            else
              m_oValue = new DateTime(*pDay, *(pDay + 1), *(pDay + 2));
          }
          break;
        case CTypes.CLI_C_TYPE_TIME:
          {
            Int16* pHour = (Int16*)paramInfo.pData;
            if (valType == typeof(DB2Types.DB2Time) || (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type))
              m_oValue = new DB2Types.DB2Time(new TimeSpan(*pHour, *(pHour + 1), *(pHour + 2)));
            else
              m_oValue = new TimeSpan(*pHour, *(pHour + 1), *(pHour + 2));
          }
          break;
        case CTypes.CLI_C_TYPE_TIMESTAMP:
          {
            // Six Int16 fields are followed by a UInt32 fraction at byte offset 12, in
            // nanoseconds. A fraction of 123456789 adds 1234567 ticks to a DateTime, or passes
            // 123456 to the DB2TimeStamp constructor.
            Int16* pDay = (Int16*)paramInfo.pData;
            uint* pFraction = (UInt32*)((Int16*)pDay + 6);
            if (valType == typeof(DB2Types.DB2TimeStamp) || ((paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type) && valType != typeof(DB2Types.DB2DateTime)))
              m_oValue = new DB2Types.DB2TimeStamp(*pDay, *(pDay + 1), *(pDay + 2), *(pDay + 3), *(pDay + 4), *(pDay + 5), (int)*pFraction / 1000);
            else if (valType == typeof(DB2Types.DB2DateTime))
            {
              // A DB2DateTime is built only for the server types checked here; any other server
              // type throws InvalidCast.
              if (Parent.Connection.eServerType == DB2ServerTypes.DB2_IDS || Parent.Connection.eServerType == DB2ServerTypes.DB2_UNKNOWN)
                m_oValue = new DB2Types.DB2DateTime(*pDay, *(pDay + 1), *(pDay + 2), *(pDay + 3), *(pDay + 4), *(pDay + 5), (int)*pFraction / 1000);
              else
              {
                if (TraceOn) DB2Trace.PDData1(446825730u, 20u,
                                              6u, 0, Parent.Connection.eServerType);
                throw ADP.InvalidCast();
              }
            }
            else
              m_oValue = (new DateTime(*pDay, *(pDay + 1), *(pDay + 2), *(pDay + 3), *(pDay + 4), *(pDay + 5)))
                                        .AddTicks(*pFraction / 100);    // 1 tick = 100 nanosecond
          }
          break;
        case CTypes.CLI_C_TYPE_TIMESTAMP_EXT:
          {
            Int16*  pDay = (Int16*)paramInfo.pData;
            UInt32* pFraction = (UInt32*)((Int16*)pDay + 6);

            if (valType == typeof(DB2Types.DB2TimeStamp) || (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type) )
            {
              // The base fraction is scaled by DB2TimeStamp.tsPOW[3]. When the scale is 10 or
              // more, a second UInt32 stored 4 bytes further on is added. The scale goes into the
              // DB2TimeStamp, while the DateTime path uses only the first fraction word.
              long fraction = ((*pFraction) * DB2Types.DB2TimeStamp.tsPOW[6-3]);
              if (paramInfo.iScale >= 10)
                  fraction += *(uint*)((byte*)pFraction + 4);
              m_oValue = new DB2Types.DB2TimeStamp(*pDay, *(pDay + 1), *(pDay + 2), *(pDay + 3), *(pDay + 4), *(pDay + 5), fraction, paramInfo.iScale);
            }
            else
              m_oValue = (new DateTime(*pDay, *(pDay + 1), *(pDay + 2), *(pDay + 3), *(pDay + 4), *(pDay + 5)))
                                        .AddTicks(*pFraction / 100); // 1 tick = 100 nanosecond
          }
          break;
        case CTypes.CLI_C_WCHAR:
          {
            if (TraceOn) DB2Trace.PDData3(446825730u, 30u,
                                          6u, 0, valType!=null?valType.ToString():"null",
                                          13u, 0, paramInfo.iDataLength,
                                          13u, 0, paramInfo.iBufferSize);
            // Never reads past the buffer: with a data length of 300 and a buffer of 200, 200
            // bytes are read, giving 100 UTF-16 chars.
            m_iValueByteLength = Math.Min(paramInfo.iDataLength, paramInfo.iBufferSize);
            if(valType == typeof(DB2Types.DB2String))
              m_oValue = new DB2Types.DB2String(Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength/2));
            else if (valType == typeof(DB2Types.DB2Clob))
              m_oValue = new DB2Types.DB2Clob(Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength/2), Parent.Connection.CacheData);
            else if (valType == typeof(DB2Types.DB2Xml) || paramInfo.ddType == 115 || paramInfo.ddType == 114)
            {
              byte[] bytes = new byte[m_iValueByteLength];
              byte* src = (byte*)paramInfo.pData;
              for (int i = m_iValueByteLength-1; i >= 0; i--) {
                  bytes[i] = src[i];
              }
              // XML values are copied out of native memory and re-encoded from UTF-16 to UTF-8
              // before being wrapped in DB2Xml.
              byte[] converted_bytes = System.Text.Encoding.Convert(
                System.Text.Encoding.Unicode,
                System.Text.Encoding.UTF8,
                bytes, 0, m_iValueByteLength);
              m_oValue = new DB2Types.DB2Xml(converted_bytes, Parent.Connection.CacheData);
            }
            else if ( paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type)
            {
              // For typed output, two ddTypes produce DB2Clob; all others produce DB2String.
              if (paramInfo.ddType == 109 || paramInfo.ddType == 107)
                m_oValue = new DB2Types.DB2Clob(Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength/2), Parent.Connection.CacheData);
              else
                m_oValue = new DB2Types.DB2String(Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength/2));
            }
            else
              m_oValue = Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength/2);
          }
          break;
        case CTypes.CLI_C_BINARY:
          {
            if (TraceOn) DB2Trace.PDData3(446825730u, 50u,
                                          6u, 0, valType!=null?valType.ToString():"null",
                                          13u, 0, paramInfo.iDataLength,
                                          13u, 0, paramInfo.iBufferSize);
            // Like the wide-character case, the byte count is capped at the buffer size.
            m_iValueByteLength = Math.Min(paramInfo.iDataLength, paramInfo.iBufferSize);
            if (valType == typeof(DB2Types.DB2Binary))
                m_oValue = new DB2Types.DB2Binary((byte*)paramInfo.pData, m_iValueByteLength);
            else if (valType == typeof(DB2Types.DB2Blob))
            {
                m_oValue = new DB2Types.DB2Blob((byte*)paramInfo.pData, m_iValueByteLength, Parent.Connection.CacheData);
            }
            else if (valType == typeof(DB2Types.DB2RowId))
                m_oValue = new DB2Types.DB2RowId((byte*)paramInfo.pData, m_iValueByteLength);
            else if (valType == typeof(DB2Types.DB2Xml) || 
                     paramInfo.ddType == 115 || paramInfo.ddType == 114 ||
                     paramInfo.ddType == 113 || paramInfo.ddType == 112 )
            {
              // XML ddTypes keep the raw bytes without re-encoding, unlike the wide-character
              // path.
              byte[] bytes = new byte[m_iValueByteLength];
              byte* src = (byte*)paramInfo.pData;
              for (int i = m_iValueByteLength-1; i >= 0; i--) {
                  bytes[i] = src[i];
              }
              m_oValue = new DB2Types.DB2Xml(bytes, Parent.Connection.CacheData);
            }
            else if (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT &&
                     m_fOutputParamType == ParamOutputType.DB2Type)
            {
              // For typed output the ddType chooses between DB2Blob, DB2RowId and DB2Binary.
              if (paramInfo.ddType == 103)
                m_oValue = new DB2Types.DB2Blob((byte*)paramInfo.pData, m_iValueByteLength, Parent.Connection.CacheData);
              else if (paramInfo.ddType == 55)
                m_oValue = new DB2Types.DB2RowId((byte*)paramInfo.pData, m_iValueByteLength);
              else
                m_oValue = new DB2Types.DB2Binary((byte*)paramInfo.pData, m_iValueByteLength);
            }
            else
            {
              byte[] bytes = new byte[m_iValueByteLength];
              byte* src = (byte*)paramInfo.pData;
              for (int i = m_iValueByteLength-1; i >= 0; i--) {
                  bytes[i] = src[i];
              }
              m_oValue = bytes;
            }
          }
          break;
        case CTypes.CLI_C_USHORT:
          {
            if (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type)
              m_oValue = new DB2Types.DB2Int16((Int16)Marshal.ReadInt16(paramInfo.pData));
            else
              m_oValue = (UInt16)Marshal.ReadInt16(paramInfo.pData);
          }
          break;
        case CTypes.CLI_C_CURSORHANDLE:
          {
              // Only Output parameters read the cursor handle. Other directions keep their current
              // value.
              if (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT )
                  m_oValue = (uint)Marshal.ReadInt32(paramInfo.pData);
          }
          break;
        case CTypes.CLI_C_ULONG:
          {
            if (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type)
              m_oValue = new DB2Types.DB2Int32((Int32)(UInt32)Marshal.ReadInt32(paramInfo.pData));
            else
              m_oValue = (UInt32)Marshal.ReadInt32(paramInfo.pData);
          }
          break;
        case CTypes.CLI_C_UBIGINT:
          {
            if (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type)
              m_oValue = new DB2Types.DB2Int64((Int64)(UInt64)Marshal.ReadInt64(paramInfo.pData));
            else
              m_oValue = (UInt64)Marshal.ReadInt64(paramInfo.pData);
          }
          break;
        case CTypes.CLI_C_CHAR:
          {
            // Single-byte character data is accepted only as XML: either a prior DB2Xml value or
            // typed output. Anything else throws InvalidCast.
            if(valType == typeof(DB2Types.DB2Xml) || (paramInfo.iDirection == CLI.SQL_PARAM_OUTPUT && m_fOutputParamType == ParamOutputType.DB2Type))
            {
              if (TraceOn) DB2Trace.PDData3(446825730u, 80u,
                                            6u, 0, valType!=null?valType.ToString():"null",
                                            13u, 0, paramInfo.iDataLength,
                                            13u, 0, paramInfo.iBufferSize);
              m_iValueByteLength = Math.Min(paramInfo.iDataLength, paramInfo.iBufferSize);
              byte[] bytes = new byte[m_iValueByteLength];
              byte* src = (byte*)paramInfo.pData;
              for (int i = m_iValueByteLength-1; i >= 0; i--) {
                  bytes[i] = src[i];
              }
              m_oValue = new DB2Types.DB2Xml(bytes);
            }
            else
            {
              if (TraceOn) DB2Trace.PDData3(446825730u, 81u,
                                            6u, 0, valType!=null?valType.ToString():"null",
                                            13u, 0, paramInfo.iDataLength,
                                            13u, 0, paramInfo.iBufferSize);
              throw ADP.InvalidCast();
            }
            break;
          }
        case CTypes.CLI_C_DECIMAL64:
        case CTypes.CLI_C_DECIMAL128:
            // The bytes are copied in reverse order before being decoded into a DecimalNumber.
            int decLength = paramInfo.iDataLength;
            byte[] bytesDecFloat = new byte[decLength];
            byte* src2 = (byte*)paramInfo.pData;
            DB2Types.DecimalNumber number;
           fixed (byte* pTo = bytesDecFloat)
            {
               for (int i = decLength-1; i >= 0; i--) {
                  pTo[i] = src2[decLength - 1 - i];
               }
               number = new DB2Types.DecimalNumber(pTo, 0, (ushort)decLength);
            }
            DB2Types.DecimalContext ctx ;
            // An 8-byte value uses the DecFloat16 context; any other length, such as 16, uses
            // DecFloat34.
            if(decLength == 8) 	
                ctx = DB2Types.DecimalContext.DecFloat16;
            else 
                ctx = DB2Types.DecimalContext.DecFloat34;
            m_oValue = new DB2Types.DB2DecimalFloat(number, ctx, false );
            break;
        default:           
            throw ADP.InvalidCast();
        }

        m_bUserSpecifiedSize = false;

        if (TraceOn) DB2Trace.PDExit(446825730u, 0, retcode);
    }

    /// <summary>
    /// Copies binding state field by field. The value is cloned through ICloneable when possible,
    /// so an array value gets a new array whose elements are the same objects. The parent, saved
    /// reader, output type flag, ordinal position, SourceColumnNullMapping and the
    /// InternalProperty1 flag are not copied and keep their defaults.
    /// </summary>
    private void CopyToInternal(DB2Parameter destination)
    {
      destination.m_szParameterName = m_szParameterName;
      destination.m_direction = m_direction;
      destination.m_iSize = m_iSize;
      destination.m_iPrecision = m_iPrecision;
      destination.m_iScale = m_iScale;
      destination.m_szSourceColumn = m_szSourceColumn;
      destination.m_sourceVersion = m_sourceVersion;
      destination.m_bNullable = m_bNullable;
      
      destination.m_bUserSpecifiedValue = m_bUserSpecifiedValue;
      destination.m_explicitType = m_explicitType;
      destination.m_inferredType = m_inferredType;
      destination.m_dbTypeObject = m_dbTypeObject;
      destination.m_bEnablePutData = m_bEnablePutData;
      
      destination.m_bUserSpecifiedSize = m_bUserSpecifiedSize;
      destination.m_oValue = m_oValue;
      destination.m_iValueByteLength = m_iValueByteLength;
      if (m_oValue is ICloneable)
      {
        destination.m_oValue = ((ICloneable)m_oValue).Clone();
      }
      destination.m_iArrayLength = m_iArrayLength;
      destination.m_bUserSpecifiedPrecision = m_bUserSpecifiedPrecision;
      destination.m_bUserSpecifiedScale = m_bUserSpecifiedScale;
      destination.m_bUseDefault = m_bUseDefault;
      destination.m_bUseUnassiged = m_bUseUnassiged;
    }

    /// <summary>
    /// Reads and writes _bForceStream, which CopyToInternal does not carry over to clones.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Boolean InternalProperty1
    {
        set
        {
            _bForceStream = value;
        }
        get
        {
            return(_bForceStream);
        }
    }
    
    /**
     * The original ordinal position of the parameter in the parameter collection.
     */
    internal Int32 OrdinalPosition
    {
        set
        {
            this.m_iOrdinalPosition = value;
        }
        get
        {
            return m_iOrdinalPosition;
        }
    }

    /// <summary>
    /// Passes the parent's connection and command and the current value to the overload, so it
    /// relies on m_parent being set.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal void StreamData()
    {
        StreamData(m_parent.Connection, m_parent.Command, m_oValue);

    }
  }
}
