/*
 * Holds one command parameter: its name, direction, value, size, precision, scale and a provider
 * type that is either set explicitly or inferred from the value through TypeMap. The getters of
 * DbType, IfxType, DDType and Size infer that type lazily and cache it in m_inferredType. Setters
 * that change the parameter's shape tell the parent IfxParameterCollection through
 * OnSchemaChanging. Before execution GetParamInfo turns this state into an IfxParamInfo record,
 * converting the value to the explicit type where needed and handing it to MarshalToNative. After
 * execution GetOutputValue and MarshalToManaged read output and input-output results from the
 * native buffer back into Value. Clone, ClearBinding and ResetDbType copy or reset the shared type
 * and value state.
 */
namespace IBM.Data.Prireria
{
   using System;
   using System.ComponentModel;
   using System.Data;
   using System.Data.Common;
   using System.Diagnostics.CodeAnalysis;   
   using System.Diagnostics.CodeAnalysis;   
   using System.Runtime.InteropServices;
   using System.Security.Permissions;
   using System.Text;
   using System.Xml;
   using System.Collections.Generic;



    /// <include file='doc/IfxParameter.uex' path='docs/doc[@for="IfxParameter"]/*' />
    /// <internalonly/>
    [TypeConverter(typeof(IfxParameterConverter))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
      "Microsoft.Security", 
      "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public sealed partial class IfxParameter : DbParameter, IDbDataParameter, ICloneable
    {
        private const int USEPUTDATA_THRESHOLD = 32768;

        //our friend
        internal IfxDataReader m_dr = null;

        #region Members

        //our parent
        private IfxParameterCollection m_parent;

        //our direction
        private ParameterDirection m_direction = ParameterDirection.Input;

        //if the parameter is nullable.
        private Boolean m_bNullable;

        //if the size value was specified by the user
        private Boolean m_bUserSpecifiedSize;

        //the parameter name
        private String m_szParameterName = "";

        //the size, -1 implies unknown
        private Int32 m_iSize;

        //the source column is used when this Parameter is bound
        //to a column to determine the value from one of the 
        //given versions of the data.
        private String m_szSourceColumn = string.Empty;

        //the row version from which to get our Value
        private DataRowVersion m_sourceVersion = DataRowVersion.Current;

        //if the value was specified by the user
        private Boolean m_bUserSpecifiedValue;

        //the type as they specified
        private TypeMap m_explicitType;

        //to store the derived type we will apply based
        //on the values
        private TypeMap m_inferredType;

        //is DbType set as System.Object ?
        private Boolean m_dbTypeObject = false;

        //value of the parameter
        internal object m_oValue = null;

        //number of known bytes in the value
        private Int32 m_iValueByteLength = -1;

        //precision, in case of decimal
        internal Byte m_iPrecision;

        //scale, in case of decimal
        internal Byte m_iScale = 0;

        //true if PutData is explictly enabled.    
        private bool m_bEnablePutData = true;

        //length of the array for bulk insert
        private Int32 m_iArrayLength;

        //if the precision value was specified by the user
        private Boolean m_bUserSpecifiedPrecision;

        //if the scale value was specified by the user
        private Boolean m_bUserSpecifiedScale;

        /// <summary>
        /// Backing flag for InternalProperty1, false by default; CopyToInternal does not carry it
        /// to clones.
        /// </summary>
        private bool _bForceStream = false;

        /// <summary>
        /// Ordinal position of the parameter, -1 until OrdinalPosition is assigned; clones start
        /// again at -1.
        /// </summary>
        private Int32 m_iOrdinalPosition = -1;

        // IfxType output parameter - on means output parameter is entire parameter object
        internal ParamOutputType m_fOutputParamType = ParamOutputType.Default;

        #endregion // Members

        #region Constructors

        /// <include file='doc/IfxParameter.uex' path='docs/doc[@for="IfxParameter.IfxParameter"]/*' />
        public IfxParameter () 
        {
            // Every traced member reads the trace switch once into bTrace and skips tracing after
            // runtime shutdown has started; traceData stays 0 and is only handed to the exit call.
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if (bTrace)
            {
                // Entry and exit calls of one member pass the same trace id, so the two records
                // can be paired.
                IfxTrace.PDEntry(446890042u);
            }

            if (bTrace) 
            {
                IfxTrace.PDExit(446890042u, 0, traceData);
            }
        }

        /// <include file='doc/IfxParameter.uex' path='docs/doc[@for="IfxParameter.IfxParameter5"]/*' />
        public IfxParameter(
            System.String szName,
            System.Object oValue)
        {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if (bTrace)
            {
                IfxTrace.PDEntry2(446890043u, 6u, 0, szName, 6u, 0, oValue);
            }

            // Assigns through the properties rather than the fields, so the null-name rule and the
            // Value bookkeeping apply: m_bUserSpecifiedValue is set and any inferred type cleared.
            // No parent exists yet, so OnSchemaChanging does nothing here.
            this.ParameterName  = szName;
            this.Value          = oValue;

            if (bTrace) {
                IfxTrace.PDExit(446890043u, 0, traceData);
            }
        }
        /// <include file='doc/IfxParameter.uex' path='docs/doc[@for="IfxParameter.IfxParameterx"]/*' />
        public IfxParameter(
            System.String szName,
            IfxType db2Type)
        {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if(bTrace){
                IfxTrace.PDEntry2(
                    446890044u,
                    6u, 0, szName,
                    6u, 0, db2Type);
            }
            
            // Setting IfxType builds m_explicitType from the given type and re-enables PutData;
            // from then on the type getters report this explicit type ahead of anything inferred
            // from a value.
            this.ParameterName = szName;
            this.IfxType            = db2Type;

            if(bTrace){
                IfxTrace.PDExit(446890044u, 0, traceData);
            }

        }

        /// <include file='doc/IfxParameter.uex' path='docs/doc[@for="IfxParameter.IfxParameterxn"]/*' />
        public IfxParameter(
            System.String szName,
            IfxType db2Type,
            System.Int32 iSize)
        {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if(bTrace){
                IfxTrace.PDEntry3(
                    446890045u,
                    6u, 0, szName,
                    6u, 0, db2Type,
                    13u, 0, iSize);
            }
            
            this.ParameterName = szName;
            this.IfxType            = db2Type;
            // A negative size other than -1 throws here. A size of 0 equals the field's default,
            // so the setter records nothing, m_bUserSpecifiedSize stays false and Size keeps
            // deriving from the value.
            this.Size               = iSize;

            if(bTrace){
                IfxTrace.PDExit(446890045u, 0, traceData);
            }
        }

        /// <include file='doc/IfxParameter.uex' path='docs/doc[@for="IfxParameter.IfxParametermx"]/*' />
        public IfxParameter(
            System.String szName,
            IfxType db2Type,
            System.Int32 iSize,
            System.String szSourceColumn)
        {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if(bTrace){
                IfxTrace.PDEntry4(
                    446890394u,
                    6u, 0, szName,
                    6u, 0, db2Type,
                    13u, 0, iSize,
                    6u, 0, szSourceColumn);
            }
            
            // Same path as the three-argument constructor plus SourceColumn, whose setter turns
            // null into an empty string.
            this.ParameterName = szName;
            this.IfxType            = db2Type;
            this.Size               = iSize;
            this.SourceColumn       = szSourceColumn;


            if(bTrace){
                IfxTrace.PDExit(446890394u, 0, traceData);
            }
        }

        /// <include file='doc/IfxParameter.uex' path='docs/doc[@for="IfxParameter.IfxParameterfx"]/*' />
        [EditorBrowsable(EditorBrowsableState.Advanced)]    // MDAC 72419
        [SuppressMessage(
            "Microsoft.Design", 
            "CA1059:MembersShouldNotExposeCertainConcreteTypes", 
            MessageId="System.Data.ParameterDirection.#ctor(System.Int32)",
            Justification="This is a generated class")]
        [SuppressMessage(
            "Microsoft.Usage", 
            "CA2214:DoNotCallOverridableMethodsInConstructors", 
            Justification="This is a generated class")]
		public IfxParameter(
            System.String szName,
            IfxType db2Type,
            System.Int32 iSize,
            System.Data.ParameterDirection direction,
            System.Boolean bNullable,
            System.Byte iPrecision,
            System.Byte iScale,
            System.String szSourceColumn,
            System.Data.DataRowVersion sourceVersion,
            System.Object oValue)
        {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if(bTrace){
                IfxTrace.PDEntry7(
                    446890395u,
                    6u, 0, szName,
                    6u, 0, db2Type,
                    13u, 0, iSize,
                    6u, 0, direction,
                    34u, 0, bNullable,
                    13u, 0, iPrecision,
                    13u, 0, iScale);
            }
            // The ten arguments are traced over PDEntry7 and PDData3 under the same trace id.
            if(bTrace){
                IfxTrace.PDData3(
                    446890395u,
                    10u,
                    6u, 0, szSourceColumn,
                    6u, 0, sourceVersion,
                    6u, 0, oValue);
            }
            
            // Each argument goes through its setter, so direction and size are validated. Value is
            // set last, after the explicit type, and clears only the inferred type, not the
            // explicit one.
            this.ParameterName  = szName;
            this.IfxType            = db2Type;
            this.Size           = iSize;
            this.Direction      = direction;
            this.IsNullable     = bNullable;
            // A precision of 0 matches the default and leaves m_bUserSpecifiedPrecision false,
            // while the Scale setter marks the scale as user specified even for 0. For decimal
            // array binding GetParamInfo needs both flags, so passing precision 0 here makes
            // decimal arrays throw later.
            this.Precision      = iPrecision;
            this.Scale          = iScale;
            this.SourceColumn   = szSourceColumn;
            this.SourceVersion  = sourceVersion;
            this.Value          = oValue;

            if(bTrace){
                IfxTrace.PDExit(446890395u, 0, traceData);
            }
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// DbType reports the type from m_explicitType first, then the cached m_inferredType, then
        /// a type inferred now from a user-set value, and VarChar's DbType when nothing is known at
        /// all.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        [IfxDescription("DataParameter_DbType"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IfxCategory("DataCategory_Data")]
        public override DbType DbType
        {
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.DbType"]/get/*"/>
            get {
                //this type is merely cosmetic and converted through
                //other means, so we don't throw a notsupported here.

                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry(446890046u);
                }

                DbType retVal;

                if(m_explicitType != null)
                {
                    retVal = m_explicitType._dbType;
                }
                else if(m_inferredType != null)
                {
                    retVal = m_inferredType._dbType;
                }
                else if(m_bUserSpecifiedValue)
                {
                    // Reading the type has a side effect: the inferred type is computed from the
                    // value, cached in m_inferredType and m_iValueByteLength is updated through
                    // the ref argument. The cache lasts until Value, ArrayLength, ResetDbType or
                    // ClearBinding clears it. The last argument is true only while the parent
                    // command has a positive ArrayBindCount.
                    m_inferredType = TypeMap.FromValue(
                        m_oValue,
                        ref m_iValueByteLength,
                        m_iArrayLength,
                        m_szParameterName,
                        Parent != null && Parent.Command != null &&
                            Parent.Command.ArrayBindCount > 0);
                    retVal = m_inferredType._dbType;
                }
                else
                {
                    // With no explicit type and no assigned value nothing is cached, so a later
                    // Value assignment still decides the type.
                    retVal = TypeMap._VarChar._dbType;
                } 
            
                if(bTrace){
                    IfxTrace.PDExit1(446890046u, 0, traceData,
                        6u, 0, retVal);
                }
                 
                return retVal;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.DbType"]/set/*"/>
            set {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry1(446890047u, 6u, 0, value);
                }

                // Assigning the DbType already in force does nothing, so the parent is not
                // notified again and the PutData flag is left as it is.
                if ((null == m_explicitType) || (m_explicitType._dbType != value))
                {
                    OnSchemaChanging();
                    IfxConnection connection = null;
                    if (null != this.Parent)
                    {
                        connection = this.Parent.Connection;
                    }
                    // The parent's connection is passed to TypeMap.FromDbType when there is one; a
                    // detached parameter passes null. GetParamInfo later rebuilds DateTime and
                    // DateTimeOffset types with the connection known at execution.
                    m_explicitType = TypeMap.FromDbType(value, connection);
                    // m_dbTypeObject marks DbType.Object; GetParamInfo then takes the data
                    // descriptor type from the inferred type instead of this explicit one.
                    m_dbTypeObject = (DbType.Object == value);
                    // Setting DbType turns PutData off, whereas setting IfxType or calling
                    // ResetDbType turns it back on.
                    m_bEnablePutData = false;
                }

                if(bTrace){
                    IfxTrace.PDExit(446890047u, 0, traceData);
                }
            }
        }

        [DefaultValue(ParameterDirection.Input)]
        [IfxDescription("DataParameter_Direction"),]
        [IfxCategory("DataCategory_Data")]
        public override ParameterDirection Direction
        {
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.Direction"]/get/*"/>
            get {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry(446890048u);
                }
                if(bTrace){
                    IfxTrace.PDExit1(
                        446890048u, 0, traceData,
                        6u, 0, m_direction);
                }

                return m_direction;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.Direction"]/set/*"/>
            set {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry1(
                        446890049u,
                        6u, 0, value);
                }

                // Setting the current direction again does nothing. For a new direction the parent
                // is notified first; the value must then be one of the four ParameterDirection
                // members, otherwise ADP.InvalidParameterDirection is thrown with the parameter
                // name.
                if(m_direction != value)
                {
                    OnSchemaChanging();
                    switch (value) 
                    {
                        case ParameterDirection.Input:
                        case ParameterDirection.Output:
                        case ParameterDirection.InputOutput:
                        case ParameterDirection.ReturnValue:
                            break;
                        default:
                            throw ADP.InvalidParameterDirection((int) value, m_szParameterName);
                    }
                    m_direction = value;
                }

                if(bTrace){
                    IfxTrace.PDExit(446890049u, 0, traceData);
                }
            }
        }

        [DefaultValue(false),
        EditorBrowsable(EditorBrowsableState.Advanced),     // MDAC 72419
        DesignOnly(true),
        Browsable(false)]
        [IfxDescription("DataParameter_IsNullable")]
        public override bool IsNullable
        {
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.IsNullable"]/get/*"/>
            get {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry(446890050u);
                }
                if(bTrace){
                    IfxTrace.PDExit1(
                        446890050u, 0, traceData,
                        34u, 0, m_bNullable);
                }
                return m_bNullable;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.IsNullable"]/set/*"/>
            set {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry1(
                        446890051u, 34u, 0, value);
                }

                // Only stored, with no schema notification; CopyToInternal carries it to clones.
                m_bNullable = value;

                if(bTrace){
                    IfxTrace.PDExit(446890051u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// IfxType follows the same order as DbType: explicit type, cached inferred type, a type
        /// inferred now from a user-set value, and VarChar as the fallback. Like DbType, the getter
        /// may cache m_inferredType and update m_iValueByteLength as a side effect.
        /// </summary>
        [DefaultValue(IfxType.Char)]
        [IfxCategory("DataCategory_Data")]
        [RefreshProperties(RefreshProperties.All)]
        [IfxDescription("IfxParameter_IfxType")]
        [DbProviderSpecificTypeProperty(true)]
        public IfxType IfxType
        {
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.IfxType"]/get/*"/>
            get {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace) {
                    IfxTrace.PDEntry(446891704u);
                }

                IfxType retVal;

                if(m_explicitType != null)
                {
                    retVal = m_explicitType._db2Type;
                }
                else if(m_inferredType != null)
                {
                    retVal = m_inferredType._db2Type;
                }
                else if(m_bUserSpecifiedValue)
                {
                    m_inferredType = TypeMap.FromValue(
                        m_oValue,
                        ref m_iValueByteLength,
                        m_iArrayLength,
                        m_szParameterName,
                        Parent != null && Parent.Command != null &&
                            Parent.Command.ArrayBindCount > 0);
                    retVal = m_inferredType._db2Type;
                }
                else
                {
                    retVal = TypeMap._VarChar._db2Type;
                }

                if(bTrace) {
                    IfxTrace.PDExit1(446891704u, 0, traceData, 6u, 0, retVal);
                }
                         
                return retVal;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.IfxType"]/set/*"/>
            set {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry1(
                        446891705u, 6u, 0, value);
                }
                
                // Assigning a different provider type replaces m_explicitType, clears the
                // DbType.Object mark and re-enables PutData; assigning the current one changes
                // nothing and raises no notification.
                if(m_explicitType == null || m_explicitType._db2Type != value)
                {
                    OnSchemaChanging();
                    m_explicitType = TypeMap.FromIfxType(value);
                    m_dbTypeObject = false;
                    m_bEnablePutData = true;
                }

                if(bTrace) {
                    IfxTrace.PDExit(446891705u, 0, traceData);
                }
            }
        }

        [IfxDescription("DataParameter_ParameterName")]
        [DefaultValue("")]
        public override string ParameterName
        {
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.ParameterName"]/get/*"/>
            get {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry(446890052u);
                }
                if(bTrace){
                    IfxTrace.PDExit1(
                        446890052u, 0, traceData,
                        6u, 0, m_szParameterName);
                }

                return m_szParameterName;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.ParameterName"]/set/*"/>
            set {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry1(
                        446890053u, 
                        6u, 0, value);
                }

                // A null name is stored as an empty string, so ParameterName and ToString never
                // return null.
                if (null == value) {
                    value = "";
                }
                // The parent collection's Rename receives the old and the new name before the
                // field changes, and only when the name really differs, so renaming to the same
                // text costs nothing.
                if (m_szParameterName != value) {
                    if (null != m_parent) {
                        m_parent.Rename(m_szParameterName, value);
                    }
                    m_szParameterName = value;
                }

                if(bTrace){
                    IfxTrace.PDExit(
                        446890053u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Back reference set by the owning collection. Through it the parameter reaches the
        /// connection, the command and its ArrayBindCount, and it is the target of
        /// OnSchemaChanging. Clones do not copy it.
        /// </summary>
        internal IfxParameterCollection Parent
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

        // Is the type output parameter set yet?
        internal Boolean IfxTypeOutputNotSet
        {
            // True until IfxTypeOutput is assigned once, whichever value is assigned, because the
            // setter never stores Default.
            get
            {
                return(m_fOutputParamType == ParamOutputType.Default);
            }
        }

        // Do we return the whole parameter type or just the value?
        // If no other direction besides output is set this is ignored
        // for IN and INOUT parameters we return a parameter type with
        // a value inside except when otherwise specified here
        public Boolean IfxTypeOutput
        {
            get
            {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if (bTrace)
                {
                    IfxTrace.PDEntry(446891258u);
                }
                if (bTrace)
                {
                    IfxTrace.PDExit1(446891258u, 0, traceData, 13u, 0, (int)m_fOutputParamType);
                }

                // Reads true only for the IfxType mode; both the Value mode and the untouched
                // Default mode read false.
                return (m_fOutputParamType == ParamOutputType.IfxType);
            }
            set
            {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if (bTrace)
                {
                    IfxTrace.PDEntry1(446891259u, 34u, 0, value);
                }

                // Both true and false leave the Default mode. MarshalToManaged uses the IfxType
                // mode for output records (direction 4) to build provider wrapper types, and
                // GetOutputValue uses it to choose a typed null when no prior value exists.
                m_fOutputParamType = (value == true) ? ParamOutputType.IfxType : ParamOutputType.Value;

                if (bTrace)
                {
                    IfxTrace.PDExit(446891259u, 0, traceData);
                }
            }
        }


        // Since return is typically an output use the same defaults
        // if a user forgets to set it as a return
        [DefaultValue((byte)0)]
        [IfxDescription("DbDataParameter_Precision")]
        [IfxCategory("DataCategory_Data")]
        // MDAC 69508
        public Byte Precision
        {
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.Precision"]/get/*"/>
            get {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry(446890058u);
                }
                if(bTrace){
                    IfxTrace.PDExit1(
                        446890058u, 0, traceData,
                        13u, 0, m_iPrecision);
                }

                return m_iPrecision;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.Precision"]/set/*"/>
            set {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry1(
                        446890059u, 13u, 0, value);
                }

                // m_bUserSpecifiedPrecision follows the value: setting 5 marks it, setting 0 again
                // clears it. GetParamInfo treats precision 0 as unset and picks one itself.
                if(m_iPrecision != value)
                {
                    OnSchemaChanging();
                    m_iPrecision = value;
                    m_bUserSpecifiedPrecision = (0 != m_iPrecision);
                }

                if(bTrace){
                    IfxTrace.PDExit(446890059u, 0, traceData);
                }

            }
        }

        [IfxCategory("DataCategory_Data")]
        [IfxDescription("DbDataParameter_Scale")]
        [DefaultValue((byte)0)]
        public Byte Scale
        {
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.Scale"]/get/*"/>
            get {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry(446890060u);
                }
                if(bTrace){
                    IfxTrace.PDExit1(446890060u, 0, traceData,
                        13u, 0, m_iScale);
                }
                return m_iScale;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.Scale"]/set/*"/>
            set {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry1(
                        446890061u, 13u, 0, value);
                }

                if(m_iScale != value)
                {
                    OnSchemaChanging();
                    m_iScale = value;
                }
                // Unlike Precision, the user-specified flag is set on every assignment, even to 0
                // or to the current scale, so Scale = 0 still counts as an explicit scale for
                // decimal arrays.
                m_bUserSpecifiedScale = true;

                if(bTrace){
                    IfxTrace.PDExit(446890061u, 0, traceData);
                }
            }
        }

        [IfxCategory("DataCategory_Data")]
        [IfxDescription("DbDataParameter_Size")]
        [DefaultValue(0)]
        public override int Size
        {
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.Size"]/get/*"/>
            get {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry(446890062u);
                }
                if(bTrace){
                    IfxTrace.PDData1(446890062u, 10u, 34u, 0,
                        m_bUserSpecifiedSize);
                }

                // A user-set size is returned as stored. Otherwise the size is recomputed on every
                // read: 0 for null or DBNull, else from m_iValueByteLength after inferring the
                // type if none is cached. The result is also written to m_iSize.
                if(!m_bUserSpecifiedSize)
                {
                    //we are figuring this out if:
                    //1) the backing store has no value.
                    //   -> Size = 0
                    //2) the backing store has a value, implicitly
                    //   derive the type (if already not derived)
                    //   and apply it.
                    if(null == m_oValue || System.Convert.IsDBNull(m_oValue))
                    {
                        //backing store has no value
                        m_iSize = 0;
                    }
                    else
                    {
                        //find and apply the type
                        if(m_inferredType == null) {
                            IfxConnection connection = null;
                            bool isBatch = false;
                            if (null != this.Parent)
                            {
                                connection = this.Parent.Connection;
                                if (null != this.Parent.Command)
                                {
                                    isBatch = (this.Parent.Command.ArrayBindCount > 0);
                                }
                            }
                            // This FromValue overload also receives the connection, unlike the
                            // calls in the DbType, IfxType and DDType getters; m_iValueByteLength
                            // is filled through the ref argument.
                            m_inferredType = TypeMap.FromValue(
                                m_oValue,
                                ref m_iValueByteLength,
                                connection,
                                m_iArrayLength,
                                m_szParameterName,
                                isBatch);
                        }

                        // A byte length of -3 leaves m_iSize at whatever it held before.
                        if(-3 != m_iValueByteLength)
                        {
                            //for char and binary types the length is
                            //from the backstore as defined in fromValue
                            if(m_inferredType._cType == CTypes.CLI_C_WCHAR)
                            {
                                // For wide-character values the byte count is halved to a
                                // character count, so a byte length of 8 gives Size 4. Every other
                                // C type reports the byte length unchanged.
                                m_iSize = m_iValueByteLength/2;
                            }
                            else
                            {
                                m_iSize = m_iValueByteLength;
                            }
                        }
                    }
                }

                if(bTrace){
                    IfxTrace.PDExit1(
                        446890062u, 0, traceData, 13u, 0, m_iSize);
                }

                return m_iSize;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.Size"]/set/*"/>
            set {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry1(
                        446890063u, 13u, 0, value);
                }

                // Example: on a fresh parameter Size = 0 matches the field, so nothing is recorded
                // and the size keeps coming from the value, while Size = 20 stores 20 and fixes
                // it. Only -1 is allowed among negatives, and the check runs only for a changed
                // value.
                if(m_iSize != value)
                {
                    OnSchemaChanging();
                    if((value < 0) && (value != -1))
                    {
                        throw ADP.InvalidSizeValue(value);
                    }

                    m_iSize = value;
                    m_bUserSpecifiedSize = true;
                }

                if(bTrace){
                    IfxTrace.PDExit(446890063u, 0, traceData);
                }
            }
        }

        [IfxDescription("DataParameter_SourceColumn")]
        [IfxCategory("DataCategory_Data")]
        [DefaultValue("")]
        public override string SourceColumn
        {
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.SourceColumn"]/get/*"/>
            get {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry(
                        446890054u);
                }
                if(bTrace){
                    IfxTrace.PDExit1(
                        446890054u, 0, traceData,
                        6u, 0, m_szSourceColumn);
                }

                return m_szSourceColumn;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.SourceColumn"]/set/*"/>
            set {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry1(
                        446890055u, 6u, 0, value);
                }

                // Null is stored as an empty string; no schema notification is raised for a new
                // source column.
                if(null == value) {
                    m_szSourceColumn = "";
                } else {
                    m_szSourceColumn = value;
                }
                if(bTrace){
                    IfxTrace.PDExit(
                        446890055u, 0, traceData);
                }
            }
        }

        [IfxDescription("DataParameter_SourceVersion")]
        [IfxCategory("DataCategory_Data")]
        [DefaultValue(DataRowVersion.Current)]
        public override DataRowVersion SourceVersion
        {
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.SourceVersion"]/get/*"/>
            get {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry(
                        446890056u);
                }
                if(bTrace){
                    IfxTrace.PDExit1(
                        446890056u, 0, traceData,
                        6u, 0, m_sourceVersion);
                }
                return m_sourceVersion;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.SourceVersion"]/set/*"/>
            set {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry1(446890057u, 6u, 0, value);
                }
                
                // Accepts only Original, Current, Proposed and Default; any other value throws
                // with the parameter name. The version is stored without notifying the parent.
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

                if(bTrace){
                    IfxTrace.PDExit(
                        446890057u, 0, traceData);
                }
            }
        }

        [IfxDescription("DataParameter_Value")]
        [IfxCategory("DataCategory_Data")]
        [DefaultValue(null)]
        [TypeConverter(typeof(StringConverter))]
        public override object Value
        {
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.Value"]/get/*"/>
            get {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry(446890064u);
                }

                object retVal = null;

                retVal = m_oValue;

                if(bTrace){
                    IfxTrace.PDExit1(446890064u, 0, traceData, 6u, 0, retVal);
                }
                
                return retVal;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.Value"]/set/*"/>
            set {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if(bTrace){
                    IfxTrace.PDEntry1(446890065u, 6u, 0, value);
                }

                // The Unassigned sentinel is kept as a flag; the value itself becomes null.
                if (value == (object)Unassigned)
                {
                    IsUnassigned = true;
                    value = null;
                }

                // The check compares references, so assigning a freshly boxed value such as 5
                // again always counts as a change, while assigning the same object instance does
                // nothing.
                if(m_oValue != value)
                {
                    OnSchemaChanging();
                    m_oValue = value;
                    // Null and DBNull set the byte length to -1, the marker GetParamInfo turns
                    // into a null indicator. For other values the old length stays until FromValue
                    // recomputes it.
                    if((null == value) || System.Convert.IsDBNull(value))
                    {
                        m_iValueByteLength  = -1;
                    }

                    //this will become null, because it doesn't match the new value
                    m_inferredType = null;
                    // Marks the value as assigned, which lets the type getters infer a type from
                    // it, even when the value is null.
                    m_bUserSpecifiedValue = true;
                }

                if(bTrace){
                    IfxTrace.PDExit(446890065u, 0, traceData);
                }
            }
        }

        [IfxDescription("IfxParameter_ArrayLength"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ArrayLength
        {
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.ArrayLength"]/get/*"/>
            get 
            {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if (bTrace)
                {
                    IfxTrace.PDEntry(446891389u);
                }
                if (bTrace)
                {
                    IfxTrace.PDExit1(446891389u, 0, traceData, 13u, 0, m_iArrayLength);
                }
                return m_iArrayLength;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.ArrayLength"]/set/*"/>
            set 
            {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if (bTrace)
                {
                    IfxTrace.PDEntry1(446891390u, 13u, 0, value);
                }

                // A positive per-parameter array length cannot be combined with a command that
                // already uses ArrayBindCount; setting 0 is still allowed there.
                if (  (null != Parent)
                      && (null != Parent.Command)
                      && (0 != Parent.Command.ArrayBindCount)
                      && value > 0
                    )
                {
                    throw ADP.NotSupported(Res.GetString("IfxParameter_ArrayLength_Error"));
                }
                
                // Negative lengths throw only when they differ from the current length. A new
                // length clears the inferred type, because FromValue receives m_iArrayLength and
                // must run again.
                if (m_iArrayLength != value)
                {
                    // don't allow negative parameter sizes
                    if (value < 0) 
                        throw ADP.ArgumentOutOfRange("ArrayLength");

                    OnSchemaChanging();
                    m_iArrayLength = value;
                    m_inferredType = null;
                }

                if (bTrace)
                {
                    IfxTrace.PDExit(446891390u, 0, traceData);
                }
            }
        }
        #endregion // Properties

        #region Public Methods
        
        /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.GetXmlReader"]/*"/>
        public XmlReader GetXmlReader()
        {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if(bTrace){
                IfxTrace.PDEntry(446891074u);
            }

            XmlReader retVal=null;
            Type      type=null;

            // Only parameters that return data can be read as XML, so an Input parameter throws
            // ADP.InvalidParameterDirection with its name.
            if (ParameterDirection.Input == m_direction)
            {
                if(bTrace)
                {
                    IfxTrace.PDExit(446891074u, -1, traceData);
                }
                throw ADP.InvalidParameterDirection((int)m_direction, m_szParameterName);
            }

            //valid casting 
            if (!IfxDataDescriptor.DDTypeValidForXmlReader(DDType))
            {
                if(bTrace)
                {
                    IfxTrace.PDExit1(446891074u, -1, traceData, 6u, 0, DDType.ToString());
                }
                // ODBC .Net will generate System.Data.Odbc.OdbcException
                // and will rely on the callers to deal with it accordingly
                // therefore, we need to keep this behaviour intact.
                // so we keep the current logic for invalid cast.
                throw ADP.InvalidCast();
            }

            //check the value object type
            if (null == m_oValue)
            {
                // A null value, never assigned or cleared, throws InvalidCast, whereas DBNull
                // skips the block below and the method returns null.
                if(bTrace)
                {
                    IfxTrace.PDExit(446891074u, -2, traceData);
                }
                
                // ODBC .Net will generate System.Data.Odbc.OdbcException
                // and will rely on the callers to deal with it accordingly
                // therefore, we need to keep this behaviour intact.
                // so we keep the current logic for invalid cast.
                throw ADP.InvalidCast();
            }

            //get the XmlReader
            if (!System.Convert.IsDBNull(m_oValue))
            {
                type = m_oValue.GetType();
                // An IfxXml value supplies its own reader. Other non-binary types are read as text
                // through IfxTextReader, and the binary types listed below go through IfxStream.
                if (type == typeof(IfxXml))
                {
                    retVal = ((IfxXml)m_oValue).GetXmlReader();
                }
                else if (this.IfxType != IfxType.VarBinary && 
                         this.IfxType != IfxType.LongVarBinary &&
                         this.IfxType != IfxType.Binary &&
                         this.IfxType != IfxType.Byte &&
                        this.IfxType != IfxType.Blob)
                {
                    if(bTrace)
                    {
                        IfxTrace.PDData1(446891074u, 40u, 6u, 0, "PROBE ONLY");
                    }
                    //raid string or some other string type limited to 4k
                    IfxTextReader db2TextReader = new IfxTextReader(m_oValue);
                    retVal = new IfxXmlTextReader(db2TextReader);
                    // Xml Reader to support XML object stored into other Non Xml field is not supported
                    // silently filling Xml Field through parameterized query do not work
                }
                else
                {
                    // For VarBinary, LongVarBinary, Binary, Byte and Blob the value is cast to
                    // byte[], so a value of another runtime type raises InvalidCastException here.
                    if(bTrace)
                    {
                        IfxTrace.PDData2(446891074u, 50u, 6u, 0, this.IfxType, 6u, 0, type.ToString());
                    }
                    //This is required for server side binary/String XML
                    IfxStream db2Stream = new IfxStream((byte[])m_oValue);
                    retVal = new IfxXmlTextReader(db2Stream);
                }
            }

            if(bTrace){
                IfxTrace.PDExit(446891074u, 0, traceData);
            }

            return retVal;
        }
        #endregion //Public Methods

        #region Private Properties
        /// <summary>
        /// Data descriptor type used by GetXmlReader's validity check, with the same precedence and
        /// caching as DbType and IfxType and VarChar as the fallback.
        /// </summary>
        internal DDTypes DDType
        {
            get
            {
                if(m_explicitType != null)
                {
                    return m_explicitType._ddType;
                }
                else if(m_inferredType != null)
                {
                    return m_inferredType._ddType;
                }
                else if(m_bUserSpecifiedValue)
                {
                    m_inferredType = TypeMap.FromValue(
                        m_oValue,
                        ref m_iValueByteLength,
                        m_iArrayLength,
                        m_szParameterName,
                        Parent != null && 
                            Parent.Command != null &&
                            Parent.Command.ArrayBindCount > 0);
                    return m_inferredType._ddType;
                }

                return TypeMap._VarChar._ddType;
            }
        }

        #endregion //Private Properties

        #region Private Methods

        /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.Clone"]/*"/>
        object System.ICloneable.Clone() 
        {
            //create a copy of the current object.
            IfxParameter clone = new IfxParameter();
            // CopyToInternal copies type, value and size state. The clone has no Parent and no
            // data reader, and its output mode, ordinal position, force-stream flag and
            // SourceColumnNullMapping stay at their defaults, so it starts detached.
            CopyToInternal(clone);
            return clone;
        }

        /// <summary>
        /// Drops every type and value decision so the next type read starts from scratch: no
        /// explicit or inferred type, no value, byte length -1 and the size no longer user
        /// specified. Name, direction, precision, scale and the stored m_iSize are kept, though
        /// Size will now report 0 because the value is null.
        /// </summary>
        internal void ClearBinding() 
        {
            m_explicitType          = null;
            m_inferredType          = null;
            m_dbTypeObject          = false;
            m_bEnablePutData        = true;
            
            m_oValue                = null;
            m_dr                    = null;
            m_bUserSpecifiedValue   = false;
            m_iValueByteLength      = -1;

            m_bUserSpecifiedSize    = false;
        }

        /// <summary>
        /// Write-only switch; the DbType and IfxType setters and ResetDbType also change this flag.
        /// </summary>
        internal Boolean EnablePutData 
        {
            set {
                m_bEnablePutData = value;
            }        
        }
        // used by IfxCommand.GetInputParameterInfo
        // fills in the paramInfo structure from the parameter values
        // giving priority to the user specified parameter value
        [System.Security.SecuritySafeCritical]
        internal unsafe void GetParamInfo(int paramPos, ref IfxParamInfo paramInfo)
        {
            // Builds the native parameter record for one execution in stages: check array binding,
            // normalise the value, infer the type, choose the C and data descriptor types, settle
            // size, precision and scale, then fill direction, indicator and buffer. Several stages
            // rewrite m_oValue, m_inferredType, m_iValueByteLength or m_iSize, so Value and Size
            // can read differently after execution.
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if (bTrace)
            {
                IfxTrace.PDEntry1(446825727u, 13u, 0, paramPos);
            }

            // Connection and ArrayBindCount come from the parent chain; a detached parameter works
            // with no connection and no array binding.
            IfxConnection connection = null;
            int arrayBindCount = 0;
            int arrayLength = 0;
            if (null != Parent)
            {
                connection = Parent.Connection;
                if (null != Parent.Command)
                {
                    arrayBindCount = Parent.Command.ArrayBindCount;
                }
            }

            // Per-parameter ArrayLength and command-level ArrayBindCount exclude each other, so
            // both being positive throws before anything is changed.
            if (m_iArrayLength > 0 && arrayBindCount > 0)
            {
                throw ADP.InvalidOperation(Res.GetString("IfxParameter_ArrayLength_ArrayBindCount_Error"));
            }

            // With ArrayBindCount of 2 or more, a value that is neither null nor DBNull must be a
            // one-dimensional array. This guarantees the Array casts further down.
            if ((arrayBindCount >= 2) && (null != m_oValue))
            {
                if( (DBNull.Value != m_oValue) && ( !m_oValue.GetType().IsArray
                    || (((Array)(m_oValue)).Rank > 1) ) )
                {
                    throw ADP.ArrayLength_InvalidParameterValue(m_szParameterName, "IfxCommand.ArrayBindCount");
                }
            }

            // An ArrayBindCount of 1 is not treated as array binding. An array value other than
            // char[] or byte[] collapses to its first element, so new int[] {7, 8} becomes 7 and
            // this replaces the stored value; arrayBindCount then drops to 0 for the rest of the
            // method.
            if ((arrayBindCount > 0) && (arrayBindCount < 2))
            {
                if ((null != m_oValue) &&
                    (DBNull.Value != m_oValue) &&
                    (m_oValue.GetType().IsArray) &&    // type is array
                    (m_oValue.GetType() != typeof(char[])) &&    // not array of char
                    (m_oValue.GetType() != typeof(byte[])))      // not array of bytes
                {
                    // treat arrays as simple values if not under ArrayBind paradigm
                    m_oValue = ((Array)(m_oValue)).GetValue(0);
                }
                arrayBindCount = 0;
            }

            // arrayLength is the row count used from here on: ArrayLength when positive, otherwise
            // the effective ArrayBindCount, which is 0 for a plain scalar.
            arrayLength = (m_iArrayLength > 0) ? m_iArrayLength : arrayBindCount;

            // An explicit DateTime or DateTimeOffset type is rebuilt with the connection known
            // now, instead of the one, possibly none, present when DbType was set.
            if (m_explicitType != null)
            {
                if (m_explicitType._dbType == DbType.DateTime ||
                    m_explicitType._dbType == DbType.DateTimeOffset)
                {
                    if (m_explicitType._dbType == DbType.DateTimeOffset)
                    {
                        m_explicitType = TypeMap.FromDbType(DbType.DateTimeOffset, connection);
                    }
                    else
                    {
                        m_explicitType = TypeMap.FromDbType(DbType.DateTime, connection);
                    }
                }
            }

            // Under array binding a null or DBNull value, or an array shorter than ArrayBindCount,
            // becomes an object[] of that length padded with DBNull: with a count of 3 and value
            // {1, 2} the result is {1, 2, DBNull}. Longer arrays are left as they are.
            if ((arrayBindCount > 0) &&
                (m_oValue == System.DBNull.Value || m_oValue == null ||
                 ((Array)m_oValue).Length < arrayBindCount))
            {
                object[] newValues = new object[arrayBindCount];
                int len = 0;
                if (m_oValue != System.DBNull.Value && m_oValue != null)
                {
                    ((Array)m_oValue).CopyTo(newValues, 0);
                    // Existing elements keep their positions; only the tail from len up to the
                    // count is filled.
                    len = ((Array)m_oValue).Length;
                }
                for (int i = len; i < arrayBindCount; i++)
                {
                    newValues[i] = System.DBNull.Value;
                }
                m_oValue = newValues;
            }

            // The type is inferred here only if no earlier step or getter cached one; Value,
            // ArrayLength, ResetDbType and ClearBinding clear that cache.
            if (m_inferredType == null)
            {
                // we should recalculate our type based on the new value
                m_inferredType = TypeMap.FromValue(
                    m_oValue,
                    ref m_iValueByteLength,
                    connection,
                    m_iArrayLength,
                    m_szParameterName,
                    arrayBindCount > 0);
            }

            // Per-column bulk insert is input only. When the value is null (byte length -1) the
            // buffer is set up for a single element with cardinality 1.
            if(m_iArrayLength > 0)
            { 
                // Bulk Insert per column scenario
                if(m_direction != ParameterDirection.Input)
                {
                    throw ADP.ArrayLength_InvalidParameterDirection("ArrayLength");
                }

                if (-1 == m_iValueByteLength)
                {
                    paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, 1, 1, true, false);
                    paramInfo.Cardinality = 1;

                }
            }
            else if (paramInfo.iCardinality > 0)
            {
                // ArrayBind scenario
                // at this point we don't know the max byte length; so we can't reuse already 
                // allocated parameter memory block; so we have to free previously allocated data
                // block and allocate 512 bytes
                paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, 512);
            }

           	// Array binding is likewise input only. Because a count of 1 was reset to 0 above,
           	// such commands pass this check with any direction.
           	if (arrayBindCount > 0) 
	        {
		        // MDAC 68859
		        if (m_direction != ParameterDirection.Input)
		        {
			        throw ADP.ArrayLength_InvalidParameterDirection("IfxCommand.ArrayBindCount");
		        }
	        }
	

            // check ifthe value is an enum
            if (-1 != m_iValueByteLength)
            {
                // Enum values are resolved before the type codes are written. For arrays the
                // element type is checked, and arrays of enums throw InvalidCast.
                Type type = (0 == arrayLength) ? 
                    m_oValue.GetType() : m_oValue.GetType().GetElementType();  
                if (type.IsEnum)
                {
                    if (arrayLength > 0)
                    {
                        //we don't support enums as array values.
                        throw ADP.InvalidCast();
                    }
                    else 
                    {
                        // A scalar enum is converted with Convert.ChangeType to the explicit
                        // type's runtime type when that differs from the inferred one, or to
                        // VarChar's runtime type when nothing is explicit; the type and byte
                        // length are then inferred again from the converted value.
                        if (m_explicitType != null && m_inferredType != null && 
                            m_explicitType._type != m_inferredType._type)
                        {
                            m_oValue = Convert.ChangeType(m_oValue, m_explicitType._type);
                            m_inferredType = TypeMap.FromValue(
                                 m_oValue,
                                 ref m_iValueByteLength,
                                 connection);
                        }
                        else if (m_explicitType == null)
                        {
                            m_oValue = Convert.ChangeType(
                                m_oValue, TypeMap._VarChar._type);
                            m_inferredType = TypeMap.FromValue(
                                 m_oValue,
                                 ref m_iValueByteLength,
                                 connection);
                        }
                    }
                }
            }

            //First fill in parameters that should be filled irrespective of the
            //direction.
            paramInfo.cType = (byte)m_inferredType._cType;

            // The C type always comes from the inferred type. The data descriptor type comes from
            // the inferred type when nothing is explicit or DbType.Object was chosen, otherwise
            // from the explicit type.
            if (m_explicitType == null || m_dbTypeObject)
            {
                paramInfo.ddType = (short)m_inferredType._ddType;
            }
            else
            {
                // Exception: a scalar float or double value bound to an explicit decimal
                // descriptor keeps the descriptor of its inferred floating type.
                if (0 == arrayLength && 
                ((CTypes.CLI_C_DOUBLE == m_inferredType._cType) || (CTypes.CLI_C_FLOAT == m_inferredType._cType)) &&
                    (DDTypes.SQLDD_NDECIMAL == m_explicitType._ddType))
                {
                    paramInfo.ddType = (short)m_inferredType._ddType;
 
                }
                else
                {
                    paramInfo.ddType = (short)(int)m_explicitType._ddType;
                }

                if ((    paramInfo.ddType == 113 ||
                        paramInfo.ddType == 112 ) &&
                    paramInfo.cType == 3)
                {
                    paramInfo.ddType = 115;
                }


                //for certain C++ data type, we will determine the specific db2 sql data type
                //based on the user's input explicityle or the implicit conversion. 
                if (-1 != m_iValueByteLength)
                {
                    // String-like values (wide-character C type) are parsed into the explicit
                    // type: date, decimal, timestamp or timestamp with time zone. Arrays are
                    // handled element by element; null, DBNull and INullable nulls become DBNull,
                    // and char[] elements are turned into strings first. Each branch then adopts
                    // the explicit type as inferred type, sets a fixed byte length and takes the
                    // explicit C type.
                    if (CTypes.CLI_C_WCHAR == m_inferredType._cType)
                    {
                        Type type = (0 == arrayLength) ? 
                            m_oValue.GetType() : m_oValue.GetType().GetElementType();  
                        if (DDTypes.SQLDD_NDATE == m_explicitType._ddType)
                        {
                            // DateTime.Parse works on the value's ToString form. Text that does
                            // not parse throws FormatException out of this method, since this
                            // branch has no catch, unlike the two timestamp branches below.
                            if(arrayLength == 0)
                                m_oValue = DateTime.Parse(m_oValue.ToString());
                            else
                            {
                                Array arr = (Array)m_oValue;
                                object[] objArray = new object[arrayLength];
                                for(int i=0; i<arrayLength; i++)
                                {
                                    object obj = arr.GetValue(i);
                                    if (obj == null || (obj is System.DBNull) ||
                                        ((obj is INullable) && ((INullable)obj).IsNull))
                                    {
                                        objArray[i] = System.DBNull.Value;
                                    }
                                    else
                                    {
                                        Type valueType = (type == typeof(object)) ? obj.GetType() : type;
                                        objArray[i] = DateTime.Parse(
                                            (valueType == typeof(char[])) ? new string((char[])obj) : 
                                                                                        obj.ToString());
                                    }                                    
                                }
                                m_oValue = objArray;
                            }
                            m_inferredType = m_explicitType;
                            m_iValueByteLength = 6;
                            paramInfo.cType = (byte)m_inferredType._cType;
                        }
                        else if (DDTypes.SQLDD_NDECIMAL == m_explicitType._ddType &&
                            !(m_oValue is IfxDecimal))
                        {
                            // IfxDecimal values skip this branch. A parse that overflows is
                            // rethrown unless the parent command's eFitHighPrecisionType is
                            // AsString, in which case the string value and its types stay as they
                            // were. The branch reads m_parent.Command, so it needs a parent
                            // collection.
                            try
                            {
                                if(arrayLength == 0)
                                    m_oValue = Decimal.Parse(m_oValue.ToString());
                                else
                                {
                                    Array arr = (Array)m_oValue;
                                    object[] objArray = new object[arrayLength];
                                    for(int i=0; i<arrayLength; i++)
                                    {
                                        object obj = arr.GetValue(i);
                                        if (obj == null || (obj is System.DBNull) ||
                                            ((obj is INullable) && ((INullable)obj).IsNull))
                                        {
                                            objArray[i] = System.DBNull.Value;
                                        }
                                        else
                                        {
                                            Type valueType = (type == typeof(object)) ? 
                                                obj.GetType() : type;
                                            objArray[i] = Decimal.Parse((valueType == typeof(char[])) ?
                                                new string((char[])obj) : obj.ToString());
                                        }
                                    }
                                    m_oValue = objArray;
                                }
                                m_inferredType = m_explicitType;
                                m_iValueByteLength = 16;
                                paramInfo.cType = (byte)m_inferredType._cType;
                            }
                            catch (OverflowException e)
                            {
                                if (m_parent.Command.eFitHighPrecisionType != CS_FitHighPrecisionType.AsString)
                                {
                                    throw e;
                                }
                            }
                        }
                        else if (DDTypes.SQLDD_NTIMESTAMP == m_explicitType._ddType)
                        {
                            // Timestamp text is parsed as a DateTimeOffset and only its DateTime
                            // part is kept, so the offset is dropped. The scalar path casts the
                            // value to String. A FormatException leaves the value and types
                            // untouched.
                            try
                            {
                                if(arrayLength == 0)
                                {
                                    DateTimeOffset dtoffset = DateTimeOffset.Parse((String)m_oValue);
                                    m_oValue = dtoffset.DateTime;
                                }
                                else
                                {
                                    Array arr = (Array)m_oValue;
                                    object[] objArray = new object[arrayLength];
                                    for(int i=0; i<arrayLength; i++)
                                    {
                                        object obj = arr.GetValue(i);
                                        if (obj == null || (obj is System.DBNull) ||
                                            ((obj is INullable) && ((INullable)obj).IsNull))
                                        {
                                            objArray[i] = System.DBNull.Value;
                                        }
                                        else
                                        {
                                            Type valueType = (type == typeof(object)) ? 
                                                obj.GetType() : type;
                                            string str = (valueType == typeof(char[])) ?
                                                new string((char[])obj) : obj.ToString();
                                            DateTimeOffset dtoffset = DateTimeOffset.Parse(str);
                                            objArray[i] = dtoffset.DateTime;
                                        }
                                    }
                                    m_oValue = objArray;
                                }
                                
                                m_inferredType = m_explicitType;
                                m_iValueByteLength = 16;
                                paramInfo.cType = (byte)m_inferredType._cType;
                            }
                            catch (FormatException)
                            {
                            }
                        }
                        else if (DDTypes.SQLDD_NTIMESTAMP_TIMEZONE == m_explicitType._ddType)
                        {
                            // Same as the timestamp branch, but the full DateTimeOffset is kept
                            // and the byte length is 24.
                            try
                            {
                                if(arrayLength == 0)
                                    m_oValue = DateTimeOffset.Parse((String)m_oValue);
                                else
                                {
                                    Array arr = (Array)m_oValue;
                                    object[] objArray = new object[arrayLength];
                                    for(int i=0; i<arrayLength; i++)
                                    {
                                        object obj = arr.GetValue(i);
                                        if (obj == null || (obj is System.DBNull) ||
                                            ((obj is INullable) && ((INullable)obj).IsNull))
                                        {
                                            objArray[i] = System.DBNull.Value;
                                        }
                                        else
                                        {
                                            Type valueType = (type == typeof(object)) ? 
                                                obj.GetType() : type;
                                            string str = (valueType == typeof(char[])) ?
                                                new string((char[])obj) : obj.ToString();
                                            objArray[i] = DateTimeOffset.Parse(str);
                                        }
                                    }
                                    m_oValue = objArray;
                                }
                                m_inferredType = m_explicitType;
                                m_iValueByteLength = 24;
                                paramInfo.cType = (byte)m_inferredType._cType;
                            }
                            catch (FormatException)
                            {
                            }
                        }
                        else if ((IfxType.VarChar == m_explicitType._db2Type ||
                                  default(IfxType) == m_explicitType._db2Type)
                            && IfxType.Clob == m_inferredType._db2Type &&
                            m_iValueByteLength > 32767)
                        {
                            // A VarChar or unset explicit type whose value is inferred as Clob and
                            // exceeds 32767 bytes keeps the inferred descriptor: a 40000-byte
                            // string gets it, a 30000-byte one keeps the explicit descriptor.
                            paramInfo.ddType = (short) m_inferredType._ddType;
                        }
                    }
                    else if (DbType.DateTime == m_inferredType._dbType)
                    {
                        #region Entering_Datetime_case

                        // A DateTime value bound to an explicit date or timestamp-with-time-zone
                        // descriptor only has its C type changed; the DateTime itself is not
                        // converted.
                        if (DDTypes.SQLDD_NDATE == m_explicitType._ddType)
                        {
                            //we must enter datetime for SqlDBTypeDate
                            paramInfo.cType = 17;
                        }
                        else if (DDTypes.SQLDD_TIMESTAMP_TIMEZONE == m_explicitType._ddType)
                        {
                            paramInfo.cType = 37;
                        }
                        #endregion Entering_Datetime_case                   
                    }
                    else if (DbType.DateTimeOffset == m_inferredType._dbType)
                    {
                        #region Entering_Datetimeoffset_case
                        // A DateTimeOffset-typed value bound as a plain timestamp takes its C type
                        // from the value's runtime type, IfxDateTimeOffset or DateTimeOffset; any
                        // other runtime type keeps the inferred C type.
                        if (DDTypes.SQLDD_NTIMESTAMP == m_explicitType._ddType)
                        {
                            if (typeof(IfxDateTimeOffset) == m_oValue.GetType())
                                paramInfo.cType = 35;
                            if (typeof(DateTimeOffset) == m_oValue.GetType())
                                paramInfo.cType = 19;
                        }
                        #endregion Entering_Datetimeoffset_case                   
                    }
                    else if (IfxType.VarBinary == m_explicitType._db2Type &&
                             IfxType.Blob == m_inferredType._db2Type &&
                             m_iValueByteLength > 32767)
                    {
                        // The binary counterpart of the Clob rule: VarBinary requested, but more
                        // than 32767 bytes inferred as Blob, keeps both the Blob descriptor and
                        // its C type.
                        paramInfo.ddType = (short) m_inferredType._ddType;
                        paramInfo.cType = (byte) m_inferredType._cType;
                    }
                }
                else 
                {
                    /* The value is null.  
                     * We most likely want the ddType of the 
                     * original column for this param value.
                     */
                    paramInfo.cType = (byte)m_explicitType._cType;
                }
            }   

            // Descriptor 117 writes a size of 34 into m_iSize itself, so the field keeps that
            // value after this call.
            if (paramInfo.ddType == 117)
            {
                m_iSize = 34;
            }
            
            // iSize comes from the field, not the Size getter, so a size that was never read or
            // set is sent as stored, 0 by default.
            paramInfo.iSize = m_iSize;
            paramInfo.iCol = paramPos;

            // Decimal descriptor 33 needs precision and scale. Array values require both to be
            // user specified, meaning Scale assigned and Precision non-zero; otherwise the
            // exception names ArrayBindCount or ArrayLength, whichever made it an array.
            if (paramInfo.ddType == 33)
            {
                if (-1 != m_iValueByteLength)
                {
                    if (arrayLength > 0)
                    {
                        if (!m_bUserSpecifiedPrecision || !m_bUserSpecifiedScale)
                        {
                            string propstr = (arrayBindCount>0) ? "IfxCommand.ArrayBindCount" : "ArrayLength";
                            throw ADP.ArrayLength_InvalidParameterPrecisionOrScale(m_szParameterName, propstr);
                        }
                        paramInfo.iPrecision = m_iPrecision;
                        paramInfo.iScale = m_iScale;
                    }
                    else
                    {
                        Type type = m_oValue.GetType();
                        // A scalar with precision 0 takes an IfxDecimal's own precision, or 29 for
                        // any other value type.
                        if (0 == m_iPrecision)
                        {
                            if (type == typeof(IfxDecimal))
                            {
                                paramInfo.iPrecision = (byte)((IfxDecimal)m_oValue).Precision;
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
                        if (0 == m_iScale)
                        {
                            // With scale 0 and C type 26 the scale is read from the fourth word of
                            // Decimal.GetBits, whose bits 16 to 23 hold it: 12.345m gives 3.
                            // IfxDecimal values supply their own scale; anything else gets 0.
                            if (paramInfo.cType == 26)
                            {
                                paramInfo.iScale = (byte)(((Decimal.GetBits((decimal)m_oValue)[3]) 
                                    & 0x00FF0000) >> 16);
                            }
                            else if (type == typeof(IfxDecimal))
                            {
                                paramInfo.iScale = (byte)((IfxDecimal)m_oValue).Scale;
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
                    // For a null value the precision defaults to 29 when unset, and the scale is
                    // passed as stored.
                    if (0 == m_iPrecision)
                    {
                        paramInfo.iPrecision = 29;
                    }
                    else
                    {
                        paramInfo.iPrecision = m_iPrecision;
                    }
                    paramInfo.iScale = m_iScale;
                }
            }
            else if (paramInfo.ddType == 57)
            {
                paramInfo.cType = 17;
            }

            //now continue filling additional parameter info depedning
            //on the direction.
            switch (m_direction) 
            {
                // Input uses direction code 1. A null value is sent with indicator -1 and no data.
                // A scalar gets indicator 0, and MarshalToNative writes the value using the
                // effective array bind count.
                case ParameterDirection.Input:
                    paramInfo.iDirection = 1;

                    if (-1 == m_iValueByteLength)
                    {
                        paramInfo.iIndicator = -1;
                    }
                    else
                    {
                        if (0 == arrayLength)
                        {
                            paramInfo.iIndicator  = 0;
                        }
                        //Cannot allocate unmanaged memory based on our
                        //estimates. We have to convert the object into
                        //its string representation storing in the 
                        //parameters pData field so that when the memory
                        //gets allocated in the CS with fSqlType == 0, the value
                        //will be sent over correctly.
                        MarshalToNative(ref paramInfo, arrayBindCount);
                    }

                    // Parameter must be input only at this point we can't follow
                    // STREAM protocol to output
                    //                
                    break;
                case ParameterDirection.Output:
                case ParameterDirection.ReturnValue:
                    // Output and ReturnValue send no data (indicator -1) and use the explicit C
                    // type when there is one. For C type 3 the buffer is grown to Size characters
                    // of two bytes, for C type 2 to Size bytes, so Size 50 gives 100 or 50 bytes.
                    paramInfo.iDirection = 4;
                    paramInfo.iIndicator = -1;

                    // Note: Switch to parameter special use
                    if (m_explicitType != null) 
                    {
                        paramInfo.cType = (byte)m_explicitType._cType;
                    }

                    // all "C" data types that require to allocate memory are already
                    // allocated in EnsureAlloc method. We need meore space only for those
                    // for that are less the default size (it's not going to grow anymore
                    if (paramInfo.cType == 3)
                    {
                        paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, m_iSize * sizeof(char));
                    }
                    else if (paramInfo.cType == 2)
                    {
                        paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, m_iSize*sizeof(sbyte));
                    }

                    break;
                case ParameterDirection.InputOutput:
                    // InputOutput with a null value is set up exactly like Output, including the
                    // buffer growth.
                    paramInfo.iDirection = 2;

                    if (-1 == m_iValueByteLength)
                    {
                        paramInfo.iIndicator = -1;
                        // same as ParameterDirection.Output
                        if (m_explicitType != null) 
                        {
                            paramInfo.cType = (byte)m_explicitType._cType;
                        }

                        // all "C" data types that require to allocate memory are already
                        // allocated in EnsureAlloc method. We need meore space only for those
                        // for that are less the default size (it's not going to grow anymore
                        if (paramInfo.cType == 3)
                        {
                            paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, m_iSize * sizeof(char));
                        }
                        else if (paramInfo.cType == 2)
                        {
                            paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, m_iSize*sizeof(sbyte));
                        }
                    }
                    else 
                    {
                        // A non-null InputOutput value is sent with indicator 0. It is converted
                        // only when the explicit and inferred runtime types differ, and never when
                        // an XML value is bound to a byte[] type.
                        paramInfo.iIndicator = 0;

                        // if user enter the data use the datatype to enter it back
                        // MarshalToNative doesn't doesn't update paramInfo.cType
                        // Korea DB2 bug #427; Notesid 1GX2VA0
                        // if user created OleDbParameter with a value, we used
                        // that value and inferred type.  But, when the statement
                        // is prepared, this information is available and we should
                        // use that information and convert the user value to a new type
                        // m_inferredType: is orignial value created when OleDbParameter associate
                        // with OleDbCommand
                        // m_explicitType: The value retrieved from stored procedure - more accurate
                        if (  (null != m_explicitType)
                              && (null != m_inferredType)
                              && (m_explicitType._type != m_inferredType._type)
                              && !(    (typeof(byte[]) == m_explicitType._type) 
                                    && (    (typeof(IfxXml) == m_oValue.GetType()) 
                                         || (typeof(XmlReader) == m_oValue.GetType())
                                         || (m_oValue is XmlReader)
                                       )
                                  )
                            )
                        {

                            // For a string target, byte[] becomes one char per byte except for
                            // descriptors 113 and 112. TimeSpan becomes hours, minutes and seconds
                            // each padded to width 2, so 9:05:03 gives ' 9: 5: 3'. DateTime uses
                            // the yyyy-MM-dd-HH.mm.ss.ffffff pattern. Any other value goes through
                            // Convert.ChangeType, and a failure there becomes ADP.InvalidCast.
                            if (typeof(string) == m_explicitType._type)
                            {
                                //We are using the object type to figure out the 
                                //constructor here.
                                if (m_oValue.GetType() == typeof(byte[]))
                                {
                                    if ((paramInfo.ddType != 113) 
                                        && (paramInfo.ddType != 112))
                                    {
                                        // for LOBS fall through code will take care of it
                                        byte[] myBytes = (byte[])m_oValue;
                                        int length = myBytes.Length;
                                        StringBuilder sb = new StringBuilder(length);
                                        for (int i=0; i<length; i++)
                                        {
                                            sb.Append((char)myBytes[i]);
                                        }
                                        m_oValue = sb.ToString();
                                    }
                                }
                                else if (m_oValue.GetType() == typeof(TimeSpan))
                                {
                                    TimeSpan time = (TimeSpan)m_oValue;
                                    m_oValue = string.Format("{0,2}:{1,2}:{2,2}",
                                        time.Hours, time.Minutes, time.Seconds);
                                }
                                else if (m_oValue.GetType() == typeof(DateTime))
                                {
                                    DateTime tm = (DateTime)m_oValue;
                                    m_oValue = tm.ToString("yyyy-MM-dd-HH.mm.ss.ffffff");
                                }
                                else
                                {
                                    //We should not be considering the binary
                                    //XML type here.
                                    try
                                    {
                                        m_oValue = Convert.ChangeType(m_oValue,
                                            m_explicitType._type);
                                    }
                                    catch (Exception e)
                                    {
                                        if(bTrace){
                                            IfxTrace.PDData3(446825727u, 100u,
                                                6u, 0, m_oValue.GetType().ToString(),
                                                6u, 0, m_explicitType._type.ToString(),
                                                6u, 0, e.ToString());
                                        }
                                        throw ADP.InvalidCast();
                                    }
                                }
                            }
                            else
                            {
                                // convert to the explicit type
                                try
                                {
                                    // Non-string targets always go through Convert.ChangeType; any
                                    // failure is traced and rethrown as ADP.InvalidCast.
                                    m_oValue = Convert.ChangeType(m_oValue, 
                                        m_explicitType._type);
                                }
                                catch (Exception e)
                                {
                                    if(bTrace){
                                        IfxTrace.PDData3(446825727u, 101u,
                                            6u, 0, m_oValue.GetType().ToString(),
                                            6u, 0, m_explicitType._type.ToString(),
                                            6u, 0, e.ToString());
                                    }
                                    throw ADP.InvalidCast();
                                }
                            }

                            //since we are setting the exact value, we shd set the type 
                            //as well based on that .
                            m_inferredType = TypeMap.FromValue(
                                m_oValue, ref m_iValueByteLength, connection);
                            // The C type follows the newly inferred type, so MarshalToNative
                            // receives a record that matches the converted value.
                            paramInfo.cType = (byte)m_inferredType._cType;
                        }

                        // Note that method could fall to this place 
                        // when ChangeType was called, return parameter type could be other then CS expects
                        MarshalToNative(ref paramInfo, 0);
                    }

                    break;
                // Any other direction throws; the Direction setter only accepts the four handled
                // members.
                default:
                    throw ADP.InvalidParameterDirection((int) m_direction, m_szParameterName);
            }

            if(bTrace){
                IfxTrace.PDExit(446825727u, 0, traceData);
            }
        }

        // used by IfxCommand.GetInputParameterInfo
        // fills in the output value of the parameter
        [System.Security.SecuritySafeCritical]
        internal unsafe void GetOutputValue(
                            ref IfxParamInfo paramInfo)
        {
            // Only Output or ReturnValue (4) and InputOutput (2) records carry results back; Input
            // records leave Value untouched. Indicator -1 means a null result.
            if (4 == paramInfo.iDirection || 2 == paramInfo.iDirection)
            {
                if (-1 == paramInfo.iIndicator)
                {
                    // reset the byte length so that we clear out the value.  Bug# 52063.
                    m_iValueByteLength = -1;

                    // Bug fix #38596
                    // we have to preserve the original type when we return null 
                    // value with IfxType return 
                    Type oValType = null;
                    // The previous value decides the type of the null: a provider type such as
                    // IfxInt32 becomes its Null, and any other type becomes DBNull, so an int
                    // input-output parameter reads DBNull after a null result.
                    if (m_oValue != null)
                    {
                        oValType = m_oValue.GetType();
                        
                        // create a new instance of 
                        // the same type with an indicator that the value is null
                        if(typeof(IfxInt16) == oValType)
                        {
                            m_oValue = IfxInt16.Null;
                        }
                        else if(typeof(IfxInt32) == oValType)
                        {
                            m_oValue = IfxInt32.Null;
                        }
                        else if(typeof(IfxInt64) == oValType)
                        {
                            m_oValue = IfxInt64.Null;
                        }
                        else if(typeof(IfxReal) == oValType)
                        {
                            m_oValue = IfxReal.Null;
                        }
                        else if(typeof(IfxReal370) == oValType)
                        {
                            m_oValue = IfxReal370.Null;
                        }
                        else if(typeof(IfxDouble) == oValType)
                        {
                            m_oValue = IfxDouble.Null;
                        }
                        else if(typeof(IfxDecimal) == oValType)
                        {
                            m_oValue = IfxDecimal.Null;
                        }
                        else if(typeof(IfxDate) == oValType)
                        {
                            m_oValue = IfxDate.Null;
                        }
                        else if(typeof(IfxTime) == oValType)
                        {
                            m_oValue = IfxTime.Null;
                        }
                        else if(typeof(IfxDateTime) == oValType)
                        {
                            m_oValue = IfxDateTime.Null;
                        }
                        else if(typeof(IfxBinary) == oValType)
                        {
                            m_oValue = IfxBinary.Null;
                        }
                        else if(typeof(IfxString) == oValType)
                        {
                            m_oValue = IfxString.Null;
                        }
                        else if(typeof(IfxXml) == oValType)
                        {
                            m_oValue = IfxXml.Null;
                        }
                        else if(typeof(IfxBlob) == oValType)
                        {
                            m_oValue = IfxBlob.Null;
                        }
                        else if(typeof(IfxClob) == oValType)
                        {
                            m_oValue = IfxClob.Null;
                        }
                        else if (typeof(IfxRowId) == oValType)
                        {
                            m_oValue = IfxRowId.Null;
                        }
                        else if (typeof(IfxDecimalFloat) == oValType)
                        {
                            m_oValue = IfxDecimalFloat.Null;
                       }
                        else
                        {
                            m_oValue = System.DBNull.Value;
                        }
                    }
                    else
                    {
                        // check if this return parameter is for IFX type:
                        if (ParamOutputType.IfxType == m_fOutputParamType)
                        {
                            // Without a previous value, the IfxType output mode picks a typed null
                            // from the result's data descriptor and falls back to IfxString.Null;
                            // otherwise the result is DBNull.
                            switch ((DDTypes)paramInfo.ddType)
                            {
                                case DDTypes.SQLDD_NINT2_LE:
                                    m_oValue = IfxInt16.Null;
								    break;
                                case DDTypes.SQLDD_NINT4_LE:
                                    m_oValue = IfxInt32.Null;
								    break;
                                case DDTypes.SQLDD_NINT8_LE:
                                    m_oValue = IfxInt64.Null;
								    break;
                                case DDTypes.SQLDD_NFLT4_IEEE_LE:
                                    m_oValue = IfxReal.Null;
								    break;
                                case DDTypes.SQLDD_FLT4_370:
                                    m_oValue = IfxReal370.Null;
								    break;
                                case DDTypes.SQLDD_NFLT8_IEEE_LE:
                                    m_oValue = IfxDouble.Null;
                                    break;
                                case DDTypes.SQLDD_NDECIMAL:
                                    m_oValue = IfxDecimal.Null;
								    break;
                                case DDTypes.SQLDD_NDATE:
                                    m_oValue = IfxDate.Null;
								    break;
                                case DDTypes.SQLDD_NTIME:
                                    m_oValue = IfxTime.Null;
								    break;
                                case DDTypes.SQLDD_NTIMESTAMP:
                                    m_oValue = IfxDateTime.Null;
								    break;
                                case DDTypes.SQLDD_NFCDBCS:
                                case DDTypes.SQLDD_NFCMIXED:
                                case DDTypes.SQLDD_NVCDBCS:
                                case DDTypes.SQLDD_NVCMIXED:
                                case DDTypes.SQLDD_NMIXEDDLINK:
                                    m_oValue = IfxString.Null;
								    break;
                                case DDTypes.SQLDD_NFBYTES:
                                case DDTypes.SQLDD_NVBYTES:
                                    m_oValue = IfxBinary.Null;
                                    break;

                                case DDTypes.SQLDD_NXMLSTR_EXTENC:
                                case DDTypes.SQLDD_NXMLSTR_INTENC:
                                    m_oValue = IfxXml.Null;
                                    break;

                                case DDTypes.SQLDD_NLOBBYTES:
                                    m_oValue = IfxBlob.Null;
                                    break;
                                case DDTypes.SQLDD_NLOBCDBCS:
                                case DDTypes.SQLDD_NLOBCMIXED:
                                    m_oValue = IfxClob.Null;
                                    break;
                                case DDTypes.SQLDD_NROWID:
                                    m_oValue = IfxRowId.Null;
                                    break;

                                default:
                                    m_oValue = IfxString.Null;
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
                    // A non-null result is decoded from the native buffer, which also sets the
                    // size back to derived.
                    MarshalToManaged(ref paramInfo);
                }
            }
        }

        //notify the parent collection that we have changed
        internal void OnSchemaChanging()
        {
            // Detached parameters have no collection to notify, so the call is a no-op for them.
            if(null != m_parent)
            {
                m_parent.OnSchemaChanging();
            }
        }

        //for debugging
        /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.ToString"]/*"/>
        public override string ToString()
        {
            // Returns only the name, which may be empty but is never null.
            return m_szParameterName;
        }

        //Converts native into managed
        [System.Security.SecuritySafeCritical]
        private unsafe void MarshalToManaged(
                                    ref IfxParamInfo paramInfo)
        {
            // Decodes the native result buffer into m_oValue according to paramInfo.cType; pData
            // must point at data laid out for that C type.
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if(bTrace){
                IfxTrace.PDEntry(446825728u);
            }

            // The runtime type of the value held before execution selects the result type, so a
            // parameter that held an IfxInt32 gets an IfxInt32 back. Output records (direction 4)
            // in IfxType mode get the provider type even without a prior value.
            Type type = null;

            //our value is not empty.
            //we already have a backing .NET type. store
            //the value depending on the type we already have.
            if (null != m_oValue) {
                type = m_oValue.GetType();
            }

            if(bTrace){
                IfxTrace.PDData1(446825728u, 10u,
                    13u, 0, paramInfo.cType);
            }

            switch((CTypes) paramInfo.cType)
            {
                case CTypes.CLI_C_LONG :
                    if (type == typeof(IfxInt32) || (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType)) // MDAC 68135
                    {
                        m_oValue = new IfxInt32(
                            *(int*)paramInfo.pData);
                    }
                    else
                    {
                        m_oValue = *(int*)(paramInfo.pData);
                    }
                    break;

                // Courtesy of odbc .net old ODBC driver
                case CTypes.CLI_C_BIGINT:
                    if (type == typeof(IfxInt64) || (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType)) // MDAC 68135
                    {
                        m_oValue = new IfxInt64(
                            *(Int64*)paramInfo.pData);
                    }
                    else
                    {
                        m_oValue = *(Int64*)paramInfo.pData; 
                    }
                    break;

                case CTypes.CLI_C_SHORT :
                    if (type == typeof(IfxInt16) || (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType)) // MDAC 68135
                    {
                        m_oValue = new IfxInt16(
                            *(short*)paramInfo.pData);
                    }
                    else
                    {
                        m_oValue = *(short*)paramInfo.pData;
                    }
                    break;

                case CTypes.CLI_C_FLOAT :
                    if (type == typeof(IfxReal) || (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType)) // MDAC 68135
                    {
                        m_oValue = new IfxReal(
                            *(float*)paramInfo.pData);
                    }
                    else
                    {
                        m_oValue = *(float*)paramInfo.pData;
                    }
                    break;

                // Double results become IfxDouble or IfxReal370 when the prior value had that
                // type. In IfxType output mode descriptor 26 selects IfxReal370 and every other
                // descriptor IfxDouble; otherwise the result is a plain double.
                case CTypes.CLI_C_DOUBLE :
                    // Note: see the issue in pdPError and pdParamReady
                    if (type == typeof(IfxDouble))
                    {
                        m_oValue = new IfxDouble(
                            *(double*)paramInfo.pData);
                    }
                    else if (type == typeof(IfxReal370))
                    {
                        m_oValue = new IfxReal370(
                            *(double*)paramInfo.pData);
                    }
                    else if (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType) 
                    {
                        // try to distinguish certain types here
                        if (paramInfo.ddType == 26)
                        {
                            m_oValue = new IfxReal370(
                                *(double*)paramInfo.pData);
                        }
                        else
                        {
                            m_oValue = new IfxDouble(
                                *(double*)paramInfo.pData);
                        }
                    }
                    else
                    {
                        m_oValue = *(double*)paramInfo.pData;
                    }
                    break;

                // The only reason to have the first type is for OLE DB
                case CTypes.CLI_C_DECIMAL_OLEDB :
                    // The buffer holds a System.Decimal image and is read as its 16 bytes.
                    if (type == typeof(IfxDecimal)  || (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType)) // MDAC 68135
                    {
                        m_oValue = new IfxDecimal(*(decimal*)paramInfo.pData);
                    }
                    else
                    {
                        m_oValue = (decimal) (*(decimal*)paramInfo.pData);
                    }
                    break;

                case CTypes.CLI_C_DECIMAL_IBM :
                    {
                        // This decimal form arrives as ANSI text and is parsed into IfxDecimal or
                        // System.Decimal.
                        string decString = Marshal.PtrToStringAnsi(paramInfo.pData);
                        //if it was contained into a IfxDecimal originally then we
                        //will honor the retutrn and keep it as an IfxDecimal
                        if (type == typeof(IfxDecimal)  || (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType)) // MDAC 68135
                        {
                            m_oValue  = new IfxDecimal(decString);
                        }
                        else
                        {
                            m_oValue  = Decimal.Parse(decString);
                        }
                        break;
                    }

                case CTypes.CLI_C_TYPE_DATE :
                    {
                        // The date buffer holds three shorts, read as year, month and day.
                        short* temp = (short*) paramInfo.pData;
                        if (type == typeof(IfxDate) || (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType)) // MDAC 68135
                        {
                            m_oValue = new IfxDate(
                                new DateTime((int)*temp, (int)*(temp + 1), (int)*(temp + 2)));
                        } 
                        else 
                        {
                            m_oValue = new DateTime(
                                (int)*temp,(int)*(temp + 1), (int)*(temp + 2));
                        }
                        break;
                    }

                case CTypes.CLI_C_TYPE_TIME :
                    {
                        // Three shorts, read as hours, minutes and seconds.
                        short* temp = (short*) paramInfo.pData;
                        if (type == typeof(IfxTime) || (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType)) // MDAC 68135
                        {
                             m_oValue = new IfxTime(
                                new TimeSpan((int)*temp, (int)*(temp + 1), (int)*(temp + 2)));
                        } 
                        else 
                        {
                            m_oValue = new TimeSpan((int)*temp, (int)*(temp + 1), (int)*(temp + 2));
                        }
                    }
                    break;

                case CTypes.CLI_C_TYPE_TIMESTAMP :
                    {
                        short* temp = (short*)paramInfo.pData;
                        // Six shorts, year through second, fill the first 12 bytes, so the
                        // fraction is the uint at index 3. IfxDateTime gets fraction / 1000;
                        // DateTime adds fraction / 100 ticks, so 500000000 adds 5000000 ticks,
                        // half a second.
                        uint* temp2 = (uint*)((uint*)paramInfo.pData + 3);
                        if (type == typeof(IfxDateTime) || (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType)) // MDAC 68135
                        {
                            m_oValue = new IfxDateTime((int)*temp,
                                    (int)*(temp + 1), 
                                    (int)*(temp + 2),
                                    (int)*(temp + 3),
                                    (int)*(temp + 4),
                                    (int)*(temp + 5),
                                    (int)*temp2 / 1000);
                        }
                        else 
                        {
                            m_oValue = (new DateTime((int)*temp,
                                (int)*(temp + 1), 
                                (int)*(temp + 2),
                                (int)*(temp + 3),
                                (int)*(temp + 4),
                                (int)*(temp + 5))).AddTicks(*(temp2) / 100);
                        }
                        break;
                    }
                case CTypes.CLI_C_TYPE_TIMESTAMP_EXT:
                    {
                        short* yearPtr = (short*)paramInfo.pData;
                        uint* millisPtr = (uint*)((uint*)paramInfo.pData + 3);
                        if (type == typeof(IfxDateTime) || (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType)) // MDAC 68135
                        {
                            // The extended form scales the first uint by IfxDateTime.tsPOW[3] and,
                            // for a scale of 10 or more, adds the following uint. The DateTime
                            // path adds only the first uint divided by 100 as ticks.
                            long fraction = *millisPtr * IfxDateTime.tsPOW[3];
                            if (paramInfo.iScale >= 10)
                            {
                                fraction += *((uint*)millisPtr + 1);
                            }
                            m_oValue = new IfxDateTime((int)*yearPtr,
                                    (int)*(yearPtr + 1), 
                                    (int)*(yearPtr + 2),
                                    (int)*(yearPtr + 3),
                                    (int)*(yearPtr + 4),
                                    (int)*(yearPtr + 5),
                                    fraction,
                                    paramInfo.iScale);
                        }
                        else
                        {
                            m_oValue = (new DateTime((int)*yearPtr,
                                (int)*(yearPtr + 1), 
                                (int)*(yearPtr + 2),
                                (int)*(yearPtr + 3),
                                (int)*(yearPtr + 4),
                                (int)*(yearPtr + 5))).AddTicks(*(millisPtr) / 100);
                        }
                        break;
                    }

                case CTypes.CLI_C_WCHAR :
                    {
                        if(bTrace)
                        {
                            IfxTrace.PDData3(446825728u, 30u,
                                6u, 0, (type != null) ? type.ToString() : "null",
                                13u, 0, paramInfo.iDataLength,
                                13u, 0, paramInfo.iBufferSize);
                        }

                        // Only bytes that fit the buffer are read: a data length of 200 with a
                        // 128-byte buffer gives 128 bytes, that is 64 characters.
                        m_iValueByteLength = Math.Min(paramInfo.iDataLength, paramInfo.iBufferSize);

                        if (type == typeof(IfxString)) {
                            m_oValue = new IfxString(Marshal.PtrToStringUni(
                                paramInfo.pData,
                                m_iValueByteLength/2));

                        } else if (type == typeof(IfxClob)) {
                            m_oValue = new IfxClob(
                                Marshal.PtrToStringUni(
                                paramInfo.pData,
                                m_iValueByteLength/2),
                                Parent.Connection.CacheData);
                        } else if (type == typeof(IfxXml) || 
                            (paramInfo.ddType == 115) 
                            || (paramInfo.ddType == 114)) 
                        {
                            //convert it into a Utf8 byte array because
                            //it was already allocated as Utf-16
                            byte[] temp = new byte[m_iValueByteLength];
                            // The native bytes are copied into a managed array of the capped
                            // length and then re-encoded from UTF-16 to UTF-8 for IfxXml.
                            byte* tmpPtr = (byte*)paramInfo.pData;

                            //copy
                            for (int i=m_iValueByteLength-1; i >=0; i--)
                            {
                                temp[i] = *(tmpPtr+i);
                            }
                            byte[] buffer = System.Text.Encoding.Convert(
                                System.Text.Encoding.Unicode,
                                System.Text.Encoding.UTF8,
                                temp,
                                0, m_iValueByteLength);

                            // IfxXml, IfxClob and IfxBlob results read CacheData from the parent
                            // connection, so these branches need a parent collection.
                            m_oValue = new IfxXml(buffer, Parent.Connection.CacheData);
                        }
                        else if (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType)
                        {
                            // In IfxType output mode descriptors 109 and 107 produce an IfxClob
                            // and every other descriptor an IfxString.
                            if ((paramInfo.ddType == 109) ||
                                (paramInfo.ddType == 107))
                            {
                                m_oValue = new IfxClob(
                                Marshal.PtrToStringUni(
                                paramInfo.pData,
                                m_iValueByteLength/2),
                                Parent.Connection.CacheData);
                            } else {
                                m_oValue = new IfxString(Marshal.PtrToStringUni(
                                paramInfo.pData,
                                m_iValueByteLength/2));
                            }
                        }
                        else {
                            m_oValue = Marshal.PtrToStringUni(
                                paramInfo.pData,
                                m_iValueByteLength/2);
                        }
                    }
                    break;

                case CTypes.CLI_C_BINARY : {
                        if(bTrace) {
                            IfxTrace.PDData3(446825728u, 50u, 
                                6u, 0, (type != null) ? type.ToString() : "null",
                                13u, 0, paramInfo.iDataLength,
                                13u, 0, paramInfo.iBufferSize);
                        }

                        //cap the length at final buffer length.  We could have more data available
                        //in OUTPUT and RETURN_VALUE parameters
                        m_iValueByteLength = Math.Min(paramInfo.iDataLength, paramInfo.iBufferSize);
                        //important to figure out if in case of strings, we had a .net
                        //string or ifxstring
                        if (type == typeof(IfxBinary)) {
                            m_oValue = new IfxBinary((byte*)paramInfo.pData,
                                m_iValueByteLength);
                        } else if (type == typeof(IfxBlob)) {
                            m_oValue = new IfxBlob((byte*)(paramInfo.pData),
                                        m_iValueByteLength,
                                        Parent.Connection.CacheData);

                        } else if (type == typeof(IfxRowId)) {
                            m_oValue = new IfxRowId((byte*)(paramInfo.pData),
                                        m_iValueByteLength);
                        }
                        else if (type == typeof(IfxXml) || 
                                (paramInfo.ddType == 115) ||
                                (paramInfo.ddType == 114) ||
                                (paramInfo.ddType == 113) ||
                                (paramInfo.ddType == 112)) 
                        {
                            byte[] temp = new byte[m_iValueByteLength];
                            byte* tmpPtr = (byte*)paramInfo.pData;

                            //copy
                            for (int i=m_iValueByteLength-1; i >=0; i--)
                            {
                                temp[i] = *(tmpPtr+i);
                            }
                            m_oValue = new IfxXml(temp, Parent.Connection.CacheData);
                        }
                        else if (paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType)
                        {
                            if (paramInfo.ddType == 103)
                            {
                                m_oValue = new IfxBlob((byte*)(paramInfo.pData),
                                        m_iValueByteLength,
                                        Parent.Connection.CacheData);
                            } else if (paramInfo.ddType == 55) // MDAC 68135
                            {
                                m_oValue = new IfxRowId((byte*)(paramInfo.pData),
                                        m_iValueByteLength);
                            }
                            else {
                                m_oValue = new IfxBinary((byte*)paramInfo.pData, 
                                        m_iValueByteLength);
                            }
                        }
                        else {
                            byte[] temp = new byte[m_iValueByteLength];
                            byte* tmpPtr = (byte*)paramInfo.pData;

                            //copy
                            for (int i=m_iValueByteLength-1; i >=0; i--)
                            {
                                temp[i] = *(tmpPtr+i);
                            }

                            m_oValue = temp;
                        }
                    }
                    break;

                case CTypes.CLI_C_USHORT :
                    //We don't have to update the value for the downward conversion case
                    if (paramInfo.iDirection == 4 &&
                        m_fOutputParamType == ParamOutputType.IfxType) // MDAC 68135
                    {
                        // Unsigned shorts in IfxType output mode become IfxInt16 through a cast to
                        // Int16; otherwise the ushort itself is stored.
                        m_oValue = new IfxInt16((Int16)(*(ushort*)paramInfo.pData));
                    }
                    else
                    {
                        m_oValue = *(ushort*) paramInfo.pData;
                    }
                    break;

                case CTypes.CLI_C_CURSORHANDLE :
                    // A cursor handle is stored only for direction 4; for any other direction
                    // Value keeps its previous content.
                    if (paramInfo.iDirection == 4)
                    {
                        m_oValue =*(uint*) paramInfo.pData;
                    }
                    break;

                case CTypes.CLI_C_ULONG :
                    if (paramInfo.iDirection == 4 &&
                        m_fOutputParamType == ParamOutputType.IfxType) // MDAC 68135
                    {
                        m_oValue = new IfxInt32((Int32)(*(uint*)paramInfo.pData));
                    }
                    else
                    {
                        m_oValue = *(uint*) paramInfo.pData;
                    }
                    break;

                case CTypes.CLI_C_UBIGINT:
                    if (paramInfo.iDirection == 4 &&
                        m_fOutputParamType == ParamOutputType.IfxType) // MDAC 68135
                    {
                        m_oValue = new IfxInt64((Int64)(*(UInt64*)paramInfo.pData));
                    }
                    else
                    {
                        m_oValue = *(UInt64*)paramInfo.pData;
                    }
                    break;
                case CTypes.CLI_C_CHAR:
                    {
                        // && binds tighter than ||, so the test reads: the prior value is IfxXml,
                        // or this is an output record in IfxType mode. Narrow character data is
                        // accepted only as XML; anything else throws ADP.InvalidCast.
                        if((type == typeof(IfxXml)) ||
                            paramInfo.iDirection == 4 &&
                            m_fOutputParamType == ParamOutputType.IfxType) // MDAC 68135
                        {
                            if(bTrace)
                            {
                                IfxTrace.PDData3(446825728u, 80u, 
                                    6u, 0, (type != null) ? type.ToString() : "null",
                                    13u, 0, paramInfo.iDataLength,
                                    13u, 0, paramInfo.iBufferSize);
                            }

                            m_iValueByteLength = Math.Min(paramInfo.iDataLength, paramInfo.iBufferSize);

                            byte[] temp = new byte[m_iValueByteLength];
                            byte* tmpPtr = (byte*)paramInfo.pData;

                            //copy
                            for (int i=m_iValueByteLength-1; i >=0; i--)
                            {
                                temp[i] = *(tmpPtr+i);
                            }
                            m_oValue = new IfxXml(temp);
                        }
                        else
                        {
                            if(bTrace)
                            {
                                IfxTrace.PDData3(446825728u, 81u,
                                    6u, 0, (type != null) ? type.ToString() : "null",
                                    13u, 0, paramInfo.iDataLength,
                                    13u, 0, paramInfo.iBufferSize);
                            }
                            throw ADP.InvalidCast();

                        }
                        break;
                    }
                case CTypes.CLI_C_DECIMAL64:
                case CTypes.CLI_C_DECIMAL128:
                    {
                        //Don't need to copy data, pData contain required data, construct DecimalNumber from pData and convert
                        //it into IfxDecimalFloat
                        Int32 length = paramInfo.iDataLength;
                        
                        // In the call below, DecimalNumber.constructor expects
                        // big-endian format, but paramInfo returns little-endian format.
                        // So we must perform a byte swap to maintain consistency.
                        byte[] mem = new byte[length];
                        // The decimal floating bytes are copied in reverse into a managed array,
                        // turning the little-endian buffer into the big-endian order DecimalNumber
                        // expects.
                        byte* src = (byte*) paramInfo.pData;
                        DecimalNumber tmp;
                        fixed( byte* tmpptr = mem )
                        {
                            for(int i=length-1; i >=0; i--)
                            {
                                tmpptr[i] = src[length-1-i];
                            }
                            tmp = new DecimalNumber(tmpptr, 0, (ushort)length);
                        }
                        
                        DecimalContext dc;
                        // Eight bytes select the DecFloat16 context; any other length selects
                        // DecFloat34.
                        if (length == 8)
                            dc = DecimalContext.DecFloat16;
                        else
                            dc = DecimalContext.DecFloat34;
                        m_oValue = new IfxDecimalFloat(tmp, dc, false);
                        break;
                    }

                // C types not handled above throw ADP.InvalidCast.
                default :
                    throw ADP.InvalidCast();
            }

            // The size is marked as not user specified, so Size is derived again from the returned
            // value and its byte length.
            m_bUserSpecifiedSize = false;

            if(bTrace){
                IfxTrace.PDExit(446825728u, 0, traceData);
            }
        }

        /// <summary>
        /// Copies field by field without running setters, so no validation or parent notification
        /// happens. A value that implements ICloneable, such as a byte[] array, is cloned; other
        /// values and both TypeMap references are shared with the source.
        /// </summary>
        private void CopyToInternal(IfxParameter destination) {
            destination.m_szParameterName       = m_szParameterName;
            destination.m_direction             = m_direction;
            destination.m_iSize                 = m_iSize;
            destination.m_iPrecision            = m_iPrecision;
            destination.m_iScale                = m_iScale;
            destination.m_szSourceColumn        = m_szSourceColumn;
            destination.m_sourceVersion         = m_sourceVersion;
            destination.m_bNullable             = m_bNullable;
            destination.m_bUserSpecifiedValue   = m_bUserSpecifiedValue;
            destination.m_explicitType          = m_explicitType;
            destination.m_inferredType          = m_inferredType;
            destination.m_dbTypeObject          = m_dbTypeObject;
            destination.m_bEnablePutData        = m_bEnablePutData;

            destination.m_bUserSpecifiedSize    = m_bUserSpecifiedSize;
            destination.m_iValueByteLength      = m_iValueByteLength;
            destination.m_oValue                = m_oValue;
            if(m_oValue is ICloneable) {
                destination.m_oValue = ((ICloneable) m_oValue).Clone();
            }
            destination.m_iArrayLength          = m_iArrayLength;
            destination.m_bUserSpecifiedPrecision  = m_bUserSpecifiedPrecision;
            destination.m_bUserSpecifiedScale   = m_bUserSpecifiedScale;                                                             
        }


        /// <summary>
        /// Exposes _bForceStream under this name; it is hidden from designers and not copied by
        /// clones.
        /// </summary>
        [ Browsable(false) ]
        [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public bool InternalProperty1
        {
            set
            {
                _bForceStream = value;
            }
            get
            {
                return _bForceStream;
            }
        }

        internal Int32 OrdinalPosition
        {
           get
           {
              return m_iOrdinalPosition;
           }
           set
           {
              m_iOrdinalPosition = value;
           }
        }

        [System.Security.SecuritySafeCritical]
        internal void StreamData()
        {
            // Forwards to the three-argument StreamData with the parent's connection and command
            // and the current value, so it needs a parent collection.
            StreamData(m_parent.Connection, m_parent.Command, m_oValue);
        }
        #endregion Private Methods
        
        /// <summary>
        /// Backs SourceColumnNullMapping: a plain flag with no parent notification, and not copied
        /// by CopyToInternal.
        /// </summary>
        private bool m_bSourceColumnNullMapping = false;

        /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.SourceColumnNullMapping"]/*" />
        public override bool SourceColumnNullMapping {
            get {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;
    
                if (bTrace)
                {
                    IfxTrace.PDEntry(
                        446890549u);
                }
                if (bTrace)
                {
                    IfxTrace.PDExit1(
                        446890549u, 0, traceData,
                        34u, 0, m_bSourceColumnNullMapping);
                }

                return m_bSourceColumnNullMapping;
            }
            /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.SourceColumnNullMapping"]/set/*" />
            set {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;

                if (bTrace)
                {
                    IfxTrace.PDEntry1(
                        446891708u,
                        34u, 0, value);
                }
                m_bSourceColumnNullMapping = value;

                if (bTrace)
                {
                    IfxTrace.PDExit(
                        446891708u, 0, traceData);
                }
            }
        }

        /// <include file="doc/IfxParameter.uex" path="docs/doc[@for="IfxParameter.ResetDbType"]/*" />
        public override void ResetDbType()
        {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if (bTrace)
            {
                IfxTrace.PDEntry(
                    446891709u
                    );
            }

            // The parent is notified only when an explicit type existed; PutData is then
            // re-enabled and the DbType.Object mark cleared.
            if (m_explicitType != null) 
            {
                OnSchemaChanging();
                m_explicitType = null;
                m_dbTypeObject = false;
                m_bEnablePutData = true;
            }

            // The inferred type is always dropped, so the next type read infers again from the
            // current value.
            m_inferredType = null;

            if (bTrace)
            {
                IfxTrace.PDExit(
                    446891709u, 0, traceData
                    );
            }
        }

    }
}
