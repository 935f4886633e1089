/*
 * Holds one column or parameter value as a tagged union: m_dwType picks which typed slot carries
 * the value, and m_bDBNull marks null separately from the tag. The plain typed setters retag the
 * wrapper and store a value. The ...Checked setters and SetValue instead require the existing tag
 * to match, and they also clear the default flag and mark the wrapper dirty. Values are read
 * through typed getters that throw an invalid-cast error on a tag mismatch or null, through
 * GetValue for CLR values, or through GetIfxValue for provider types. Stream tags fetch their LOB
 * lazily from the parent's command for column m_iCol, and FillParamInfo copies metadata and the
 * value into a native parameter descriptor.
 */
namespace IBM.Data.Prireria 
{
    using System;
    using System.Data;
    using System.Data.SqlTypes;
    using System.Runtime.InteropServices;
    using System.Text;

    sealed internal partial class IfxDataWrapper
    {
        // Access to its parent's properties
        private IfxDataWrapperCollection m_parent;

        /// <summary>
        /// Null flag, independent of m_dwType. When it is true the typed slots may still hold an
        /// earlier value, so every getter tests it before reading a slot.
        /// </summary>
        private bool m_bDBNull;
        /// <summary>
        /// Default marker set only by SetDefault. It is cleared by the DBNull setter, by SetValue,
        /// by each ...Checked setter once its tag check passes, and by both InitForResultSet
        /// methods. The plain typed property setters leave it alone.
        /// </summary>
        private bool m_bDefault;
        /// <summary>
        /// Change marker. It is set true by SetDefault, the DBNull setter, SetValue and the
        /// ...Checked setters, and reset to false by both InitForResultSet methods. Plain typed
        /// property setters such as Int32Value do not touch it, so a value loaded through them does
        /// not count as a change.
        /// </summary>
        private bool m_bDirty;
        /// <summary>
        /// Consulted only by SaveOriginal to decide whether a snapshot is taken.
        /// </summary>
        private bool m_bKeepOriginal;
        /// <summary>
        /// Shallow snapshot produced by SaveOriginal; null when no snapshot is kept.
        /// </summary>
        private IfxDataWrapper m_originalValue;
        /// <summary>
        /// Value slots for the scalar tags. Only the slot that matches m_dwType is meaningful; the
        /// others keep whatever they last held and are never cleared on retagging.
        /// </summary>
        private short m_Int16Value;
        private int m_Int32Value;
        private long m_Int64Value;
        private float m_SingleValue;
        private double m_DoubleValue;
        private TimeSpan m_TimeSpanValue;
        private int m_XmlStreamLength;

        /// <summary>
        /// m_IfxDateTimeValue is shared by the DateTime, IfxDateTime and IfxDateTimeExt tags. The
        /// DateTimeValue and IfxDateTimeValue getters also overwrite it with a conversion when the
        /// tag is TimeSpan.
        /// </summary>
        private IfxDecimal m_IfxDecimalValue;
        private IfxDecimalFloat m_IfxDecimalFloatValue;
        private IfxDateTime m_IfxDateTimeValue;
        private IfxDateTimeOffset m_IfxDateTimeOffsetValue;
        private IfxReal370 m_IfxReal370Value;

        // Reference to the LOBs of this data wrapper.
        private IfxClob m_IfxClob = null;
        /// <summary>
        /// m_IfxBlob backs the Bytes, RowId and BinaryStream tags, just as m_IfxClob backs String
        /// and CharacterStream. For stream tags a null reference means not loaded yet, and
        /// IfxBlobValue or IfxClobValue fill it on first use.
        /// </summary>
        private IfxBlob m_IfxBlob = null;
        /// <summary>
        /// Backs the XmlBytes and XmlStream tags, with the same lazy-load rule applied by
        /// IfxXmlValue for XmlStream.
        /// </summary>
        private IfxXml m_IfxXml = null;

        // Reference of the type of the data inside this data wrapper.
        private DWTypes m_dwType;

        /// <summary>
        /// Column ordinal handed to the stream readers, so a lazy LOB load reads this wrapper's
        /// column from the command.
        /// </summary>
        internal int m_iCol;

        internal bool IsSetAsDefault() {
            return this.m_bDefault;
        }
        /// <summary>
        /// Marking a value as default also makes it null and dirty. A repeated call changes
        /// nothing, so a wrapper whose dirty flag was cleared after the first call stays clean.
        /// </summary>
        internal void SetDefault() {
            if (false == this.m_bDefault) {
                this.m_bDefault = true;
                this.m_bDirty = true;
                this.m_bDBNull = true;
            }
        }

        // DisposeLob() - Used for internal purpose to basically free the memory resource (sort of GC) 
        //		by dereferencing old LOBs.
        internal void DisposeLob() {
            // Dropping the references lets stream-tagged wrappers load again on the next access,
            // because IfxClobValue, IfxBlobValue and IfxXmlValue only open a stream when their
            // field is null.
            m_IfxClob = null;
            m_IfxBlob = null;
            m_IfxXml = null;
        }
        // CacheData - taken from the parent collection
        internal bool CacheData {
            get {
                // Read from the parent on every access rather than copied, so the collection's
                // current setting governs each LOB created later through IfxClob, IfxBlob or
                // IfxXml.
                return m_parent.CacheData;
            }
        }

        internal IfxCommand Command {
            get {
                // Supplies the command that the stream readers pull LOB data from, and whose
                // connection GetStringValue checks for the server type.
                return m_parent.Command;
            }
        }

        internal bool IsStream {
            get {
                // These three tags are the ones whose data is fetched lazily by IfxClobValue,
                // IfxBlobValue and IfxXmlValue.
                return ((m_dwType == DWTypes.CharacterStream) ||
                        (m_dwType == DWTypes.BinaryStream) ||
                        (m_dwType == DWTypes.XmlStream));
            }
        }

        // MaterializeStream - if the current IfxDataWrapper contain XSC then materialize them into LOB class
        // but leave the LOB data unchanged.
        internal void MaterializeStream() {
            // The result is thrown away; the call is made for its side effect. For stream tags,
            // GetIfxValue goes through IfxClobValue, IfxBlobValue or IfxXmlValue, which create the
            // LOB object and store it in the matching field. Null wrappers are skipped, so no Null
            // LOB gets stored.
            if ((m_bDBNull == false) && (IsStream == true)) {
                Object o = GetIfxValue();
            }
        }

        //
        // KeepOriginal controls whether SaveOriginal keeps a copy of the current value.
        //
        internal bool KeepOriginal {
            get {
                return m_bKeepOriginal;
            }

            set {
                m_bKeepOriginal = value;
            }
        }

        //	only valid when KeepOriginal == true
        internal IfxDataWrapper OriginalValue {
            get {
                // Stays null until SaveOriginal runs with KeepOriginal set, and InitForResultSet
                // resets it to null again.
                return m_originalValue;
            }
        }


        internal short m_testFlag = 0;
        /// <summary>
        /// Captured from the parent at construction and checked by the IfxDateTimeValue setter to
        /// choose between the IfxDateTime and IfxDateTimeExt tags.
        /// </summary>
        private IfxConnection m_connection = null;

        /// <summary>
        /// The parent must be non-null because its m_typeConn is read here. m_dwType is not
        /// assigned, so it keeps the enum's default until a typed setter or DWType sets it.
        /// </summary>
        internal IfxDataWrapper(IfxDataWrapperCollection parent, int iCol) {
            // Tracing is turned off once process shutdown has begun. The flag is computed once so
            // that the entry and exit trace calls stay paired.
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = default(ulong);
            if (bTrace) {
                IfxTrace.PDEntry1(446824672u, 13, 0, iCol);
            }

            m_parent = parent;
            m_iCol = iCol;

            m_connection = m_parent.m_typeConn;

            if (bTrace) {
                IfxTrace.PDExit(446824672u, 0, scopeID);
            }
        }

        /// <summary>
        /// The setter records a null change made by a caller: it clears the default marker and
        /// marks the wrapper dirty, unlike DBNullValue, which only flips the flag.
        /// </summary>
        internal bool DBNull {
            get {
                return m_bDBNull;
            }
            set {
                m_bDBNull = value;
                m_bDefault = false;
                m_bDirty = true;
            }
        }
        /// <summary>
        /// Sets only the null flag and leaves the dirty and default markers untouched, for loading
        /// a value without recording a change.
        /// </summary>
        internal bool DBNullValue {
            set {
                m_bDBNull = value;
            }
        }
        internal bool Dirty {
            get {
                return m_bDirty;
            }
            set {
                m_bDirty = value;
            }
        }
        /// <summary>
        /// True for both XML tags, whether the content is held in memory or still waits in a
        /// stream.
        /// </summary>
        internal bool IsXml {
            get {
                if ((m_dwType == DWTypes.XmlBytes) || (m_dwType == DWTypes.XmlStream)) {
                    return (true);
                }
                else {
                    return (false);
                }
            }
        }

        /// <summary>
        /// The getter throws when the tag differs or the value is null. The setter retags, stores
        /// and clears null, but leaves dirty and default unchanged, unlike SetInt16ValueChecked.
        /// Example: a wrapper tagged Int32 holding 5 becomes tagged Int16 after Int16Value = 3; the
        /// Int32 slot keeps 5 but can no longer be reached.
        /// </summary>
        internal short Int16Value {
            get {
                if (m_dwType != DWTypes.Int16 || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                return m_Int16Value;
            }
            set {
                m_dwType = DWTypes.Int16;
                m_Int16Value = value;
                m_bDBNull = false;
            }
        }
        /// <summary>
        /// Same pattern as Int16Value for the Int32 slot.
        /// </summary>
        internal int Int32Value {
            get {
                if (m_dwType != DWTypes.Int32 || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                return m_Int32Value;
            }
            set {
                m_dwType = DWTypes.Int32;
                m_Int32Value = value;
                m_bDBNull = false;
            }
        }
        /// <summary>
        /// Same pattern as Int16Value for the Int64 slot.
        /// </summary>
        internal long Int64Value {
            get {
                if (m_dwType != DWTypes.Int64 || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                return m_Int64Value;
            }
            set {
                m_dwType = DWTypes.Int64;
                m_Int64Value = value;
                m_bDBNull = false;
            }
        }
        /// <summary>
        /// The getter accepts only the Single tag; the setter retags to Single without touching
        /// dirty or default.
        /// </summary>
        internal float SingleValue {
            get {
                if (m_dwType != DWTypes.Single || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                if (m_dwType == DWTypes.Single) {
                    return m_SingleValue;
                }
                else // (m_dwType == DWTypes.IfxReal370)
                {
                    return (System.Single)(double)m_IfxReal370Value;
                }
            }
            set {
                m_dwType = DWTypes.Single;
                m_SingleValue = value;
                m_bDBNull = false;
            }
        }
        /// <summary>
        /// The getter widens three tags to double: Double is returned directly, IfxReal370 through
        /// its Value, and IfxDecimalFloat through an explicit cast. Any other tag, or null, throws.
        /// </summary>
        internal double DoubleValue {
            get {
                if ((m_dwType != DWTypes.Double && m_dwType != DWTypes.IfxReal370 && m_dwType != DWTypes.IfxDecimalFloat) || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                if (m_dwType == DWTypes.Double) {
                    return m_DoubleValue;
                }
                else if (m_dwType == DWTypes.IfxReal370) {
                    return m_IfxReal370Value.Value;
                }
                else // (m_dwType == DWTypes.IfxDecimalFloat)
                {
                    return (double)m_IfxDecimalFloatValue;
                }
            }
            set {
                // An IfxReal370 tag is kept, and the double is converted and stored through
                // IfxReal370Value. Any other tag is replaced by Double; for example, a wrapper
                // tagged IfxDecimalFloat becomes Double after DoubleValue = 1.5.
                if (m_dwType == DWTypes.IfxReal370) {
                    this.IfxReal370Value = (IfxReal370)value;
                }
                else {
                    m_dwType = DWTypes.Double;
                    m_DoubleValue = value;
                    m_bDBNull = false;
                }
            }
        }
        /// <summary>
        /// Strict accessor for the IfxReal370 slot. The setter retags and clears null without
        /// touching dirty or default.
        /// </summary>
        internal IfxReal370 IfxReal370Value {
            get {
                if (m_dwType != DWTypes.IfxReal370 || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                return m_IfxReal370Value;
            }
            set {
                m_dwType = DWTypes.IfxReal370;
                m_IfxReal370Value = value;
                m_bDBNull = false;
            }
        }
        /// <summary>
        /// Accepts the DateTime, IfxDateTime, IfxDateTimeExt and TimeSpan tags, and reads all of
        /// them through m_IfxDateTimeValue.
        /// </summary>
        internal System.DateTime DateTimeValue {
            get {
                if ((m_dwType != DWTypes.DateTime && m_dwType != DWTypes.IfxDateTime && m_dwType != DWTypes.IfxDateTimeExt && m_dwType != DWTypes.TimeSpan) || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                // A TimeSpan is turned into a time of day on 1200-01-01, keeping only hours,
                // minutes and seconds. Example: 1.02:03:04.500 gives 1200-01-01 02:03:04, so the
                // day and the 500 ms are lost. The slot is overwritten on every read.
                if (m_dwType == DWTypes.TimeSpan) {
                    // Convert TimeSpan into DateTime
                    m_IfxDateTimeValue = new IfxDateTime(1200, 1, 1,
                            m_TimeSpanValue.Hours, m_TimeSpanValue.Minutes, m_TimeSpanValue.Seconds, 0);
                }

                return (System.DateTime)m_IfxDateTimeValue;
            }
        }
        /// <summary>
        /// Both offset tags read the same m_IfxDateTimeOffsetValue slot.
        /// </summary>
        internal System.DateTimeOffset DateTimeOffsetValue {
            get {
                if ((m_dwType != DWTypes.DateTimeOffset && m_dwType != DWTypes.IfxDateTimeOffset) || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                return (System.DateTimeOffset)m_IfxDateTimeOffsetValue;
            }
        }

        /// <summary>
        /// Strict accessor for the TimeSpan slot. The setter retags and clears null without
        /// touching dirty or default.
        /// </summary>
        internal System.TimeSpan TimeSpanValue {
            get {
                if (m_dwType != DWTypes.TimeSpan || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                return m_TimeSpanValue;
            }
            set {
                m_dwType = DWTypes.TimeSpan;
                m_TimeSpanValue = value;
                m_bDBNull = false;
            }
        }
        /// <summary>
        /// calledFrom picks the formatting by exact string comparison. Passing "GetIfxString" gives
        /// the provider types' ToString forms for dates, times and offsets; any other value gives
        /// the CLR or alternate form. Null, or a tag with no branch, throws instead of returning
        /// null.
        /// </summary>
        internal String GetStringValue(string calledFrom)
        {
            String s = null;

            // Don't use IfxClob to optimize
            if (m_bDBNull == false) {
                // The String tag reads the stored clob directly, while CharacterStream goes
                // through IfxClobValue so the stream is loaded on first use.
                if (m_dwType == DWTypes.String) {
                    s = m_IfxClob.Value;
                }
                else if (m_dwType == DWTypes.CharacterStream) {
                    s = this.IfxClobValue().Value;
                }
                else if (m_dwType == DWTypes.Int16) {
                    s = m_Int16Value.ToString();
                }
                else if (m_dwType == DWTypes.Int32) {
                    s = m_Int32Value.ToString();
                }
                else if (m_dwType == DWTypes.Int64) {
                    s = m_Int64Value.ToString();
                }
                else if (m_dwType == DWTypes.Single) {
                    s = m_SingleValue.ToString();
                }
                else if (m_dwType == DWTypes.Double) {
                    s = m_DoubleValue.ToString();
                }
                else if (m_dwType == DWTypes.DateTime) {
                    // The DateTime tag needs Command and its Connection to be present. On an IDS
                    // server, a GetIfxString caller gets IfxDateTime.ToString and any other caller
                    // gets the DateTime from Value formatted by the CLR. Other server types always
                    // get IfxDateTime.ToString.
                    if (Command.Connection.eServerType == IfxServerTypes.Ifx_IDS) {
                        if (calledFrom == "GetIfxString") {
                            IfxDateTime idt = this.m_IfxDateTimeValue;
                            s = idt.ToString();
                        }
                        else {
                            s = this.m_IfxDateTimeValue.Value.ToString();
                        }
                    }
                    else {
                        s = this.m_IfxDateTimeValue.ToString();
                    }
                }
                else if (m_dwType == DWTypes.IfxDateTime ||
                        m_dwType == DWTypes.IfxDateTimeExt) {
                    // Both IfxDateTime tags use ToString for GetIfxString and the
                    // IfxDateTime_GetStringValue property for any other caller.
                    if (calledFrom == "GetIfxString") {
                        s = this.m_IfxDateTimeValue.ToString();
                    }
                    else {
                        s = this.m_IfxDateTimeValue.IfxDateTime_GetStringValue;
                    }
                }
                else if (m_dwType == DWTypes.IfxDateTimeOffset) {
                    if (calledFrom == "GetIfxString") {
                        s = m_IfxDateTimeOffsetValue.ToString();
                    }
                    else {
                        s = m_IfxDateTimeOffsetValue.IfxDateTimeOffset_GetStringValue;
                    }
                }
                else if (m_dwType == DWTypes.TimeSpan) {
                    // With GetIfxString the TimeSpan is wrapped in IfxTime before formatting;
                    // otherwise the CLR form is used, such as "02:03:04" for two hours, three
                    // minutes and four seconds.
                    if (calledFrom == "GetIfxString") {
                        s = new IfxTime(m_TimeSpanValue).ToString();
                    }
                    else {
                        s = m_TimeSpanValue.ToString();
                    }
                }
                else if (m_dwType == DWTypes.Bytes || m_dwType == DWTypes.RowId) {
                    // In-memory binary tags format through the stored blob's ToString;
                    // BinaryStream loads first through IfxBlobValue.
                    s = m_IfxBlob.ToString();
                }
                else if (m_dwType == DWTypes.BinaryStream) {
                    s = this.IfxBlobValue().ToString();
                }
                else if (m_dwType == DWTypes.XmlBytes || m_dwType == DWTypes.XmlStream) {
                    // Both XML tags go through IfxXmlValue, which loads XmlStream content on first
                    // use and returns the stored object for XmlBytes.
                    s = this.IfxXmlValue().GetString();
                }
                else if (m_dwType == DWTypes.IfxDecimal) {
                    s = m_IfxDecimalValue.ToString();
                }
                else if (m_dwType == DWTypes.IfxDecimalFloat) {
                    s = m_IfxDecimalFloatValue.ToString();
                }
                else if (m_dwType == DWTypes.IfxReal370) {
                    s = m_IfxReal370Value.ToString();
                }
                else {
                    throw ADP.InvalidCast();
                }
            }
            else {
                // A null value is reported as an invalid cast instead of being returned as a null
                // string.
                throw ADP.InvalidCast();
            }

            return s;
        }

        /// <summary>
        /// Retags as String and builds the clob with true as the second argument, where
        /// LobStringValue passes the parent's CacheData instead.
        /// </summary>
        internal String StringValue {
            set {
                m_dwType = DWTypes.String;
                m_IfxClob = new IfxClob(value, true);
                m_bDBNull = false;
            }
        }
        /// <summary>
        /// Leaves m_dwType unchanged, so the clob is read back only under the String or
        /// CharacterStream tag. Under CharacterStream, IfxClobValue finds the field non-null and
        /// does not open a stream.
        /// </summary>
        internal String LobStringValue {
            set {
                m_IfxClob = new IfxClob(value, CacheData);
                m_bDBNull = false;
            }
        }
        /// <summary>
        /// Succeeds only for a non-null String or CharacterStream value that is exactly one
        /// character long. For example, "A" gives 'A', while "AB" or "" throws an invalid cast, as
        /// do null and every other tag.
        /// </summary>
        internal char GetCharValue() {
            if (!m_bDBNull) {
                String str;

                if (m_dwType == DWTypes.String) {
                    str = m_IfxClob.Value;
                }
                else if (m_dwType == DWTypes.CharacterStream) {
                    str = this.IfxClobValue().Value;
                }
                else {
                    str = null;
                }

                if (str != null && str.Length == 1) {
                    return str[0];
                }
            }

            throw ADP.InvalidCast();
        }
        /// <summary>
        /// Bytes and RowId return the blob's InternalBytes, and BinaryStream loads through
        /// IfxBlobValue before returning Value. Null, or any other tag, throws.
        /// </summary>
        internal byte[] GetBytesValue() {
            if (!m_bDBNull) {
                if (m_dwType == DWTypes.Bytes || m_dwType == DWTypes.RowId) {
                    return m_IfxBlob.InternalBytes;
                }
                else if (m_dwType == DWTypes.BinaryStream) {
                    return this.IfxBlobValue().Value;
                }
            }

            throw ADP.InvalidCast();
        }
        /// <summary>
        /// Retags as Bytes and attaches the array with true as the flag, where LobBytesValue passes
        /// CacheData.
        /// </summary>
        internal byte[] BytesValue {
            set {
                m_dwType = DWTypes.Bytes;
                m_IfxBlob = new IfxBlob();
                m_IfxBlob.Attach(value, true);
                m_bDBNull = false;
            }
        }
        /// <summary>
        /// Leaves the tag as it is, like LobStringValue, so an attached blob under BinaryStream
        /// stops IfxBlobValue from opening a stream.
        /// </summary>
        internal byte[] LobBytesValue {
            set {
                m_IfxBlob = new IfxBlob();
                m_IfxBlob.Attach(value, CacheData);
                m_bDBNull = false;
            }
        }
        /// <summary>
        /// Retags as XmlBytes, builds an empty IfxXml, then attaches the bytes using the parent's
        /// CacheData setting.
        /// </summary>
        internal byte[] XmlBytesValue {
            set {
                m_dwType = DWTypes.XmlBytes;
                m_IfxXml = new IfxXml((byte[])null);
                m_IfxXml.Attach(value, CacheData);
                m_bDBNull = false;
            }
        }
        /// <summary>
        /// Only retags as a character stream and marks the wrapper non-null; the content is fetched
        /// later by IfxClobValue from column m_iCol.
        /// </summary>
        internal int CharacterStreamLength {
            set {
                m_dwType = DWTypes.CharacterStream;
                m_bDBNull = false;
            }
        }

        /// <summary>
        /// Only retags as a binary stream and marks it non-null; IfxBlobValue fetches the content
        /// later.
        /// </summary>
        internal int BinaryStreamLength {
            set {
                m_dwType = DWTypes.BinaryStream;
                m_bDBNull = false;
            }
        }
        /// <summary>
        /// Retags as XmlStream, records the length and marks the wrapper non-null; IfxXmlValue
        /// fetches the content later.
        /// </summary>
        internal int XmlStreamLength {
            set {
                m_dwType = DWTypes.XmlStream;
                m_XmlStreamLength = value;
                m_bDBNull = false;
            }
        }

        /// <summary>
        /// The getter accepts IfxDecimal and also converts an IfxDecimalFloat through its Value.
        /// The setter takes null from value.IsNull, so assigning IfxDecimal.Null leaves the wrapper
        /// null, unlike the integer setters, which always clear it.
        /// </summary>
        internal IfxDecimal IfxDecimalValue {
            get {
                if ((m_dwType != DWTypes.IfxDecimal && m_dwType != DWTypes.IfxDecimalFloat) || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                if (m_dwType == DWTypes.IfxDecimal) {
                    return m_IfxDecimalValue;
                }
                else // (m_dwType == DWTypes.IfxDecimalFloat)
                {
                    return (IfxDecimal)m_IfxDecimalFloatValue.Value;
                }
            }
            set {
                m_dwType = DWTypes.IfxDecimal;
                m_IfxDecimalValue = value;
                m_bDBNull = value.IsNull;
            }
        }
        /// <summary>
        /// The setter retags as IfxDecimalFloat and takes null from value.IsNull.
        /// </summary>
        internal IfxDecimalFloat IfxDecimalFloatValue {
            get {
                if (m_dwType != DWTypes.IfxDecimalFloat) {
                    throw ADP.InvalidCast();
                }

                return m_IfxDecimalFloatValue;
            }
            set {
                m_dwType = DWTypes.IfxDecimalFloat;
                m_IfxDecimalFloatValue = value;
                m_bDBNull = value.IsNull;
            }
        }
        /// <summary>
        /// Accepts only the DateTime tag and returns a new IfxDate built from the DateTime held in
        /// m_IfxDateTimeValue.
        /// </summary>
        internal IfxDate IfxDateValue {
            get {
                if (m_dwType != DWTypes.DateTime || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                return new IfxDate(m_IfxDateTimeValue.Value);
            }
        }
        /// <summary>
        /// The getter accepts five tags. IfxDateTimeOffset returns the offset's inner IfxDateTime,
        /// TimeSpan is converted to 1200-01-01 plus the time of day, and the other tags return the
        /// slot as stored.
        /// </summary>
        internal IfxDateTime IfxDateTimeValue {
            get {
                if ((m_dwType != DWTypes.IfxDateTime && m_dwType != DWTypes.IfxDateTimeExt && m_dwType != DWTypes.IfxDateTimeOffset && m_dwType != DWTypes.DateTime && m_dwType != DWTypes.TimeSpan) || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                // The TimeSpan conversion is rebuilt into m_IfxDateTimeValue on every read, as
                // DateTimeValue does.
                if (m_dwType == DWTypes.TimeSpan) {
                    // Convert TimeSpan into DateTime
                    m_IfxDateTimeValue = new IfxDateTime(1200, 1, 1,
                            m_TimeSpanValue.Hours, m_TimeSpanValue.Minutes, m_TimeSpanValue.Seconds, 0);
                }
                else if (DWTypes.IfxDateTimeOffset == m_dwType) {
                    return this.m_IfxDateTimeOffsetValue.IntenalIfxDateTime;
                }

                return m_IfxDateTimeValue;
            }
            set {
                // The Ext tag is chosen only when a parent with a command and a captured
                // connection exist and that connection reports VARIABLE_LEN_TIMESTAMP; every other
                // case gets the plain IfxDateTime tag.
                if ((m_parent != null) && (m_parent.Command != null) && (m_connection != null) && (m_connection.ServerSupports(IfxServerFeatures.VARIABLE_LEN_TIMESTAMP))) {
                    m_dwType = DWTypes.IfxDateTimeExt;
                }
                else {
                    m_dwType = DWTypes.IfxDateTime;
                }

                m_IfxDateTimeValue = value;
                m_bDBNull = value.IsNull;
            }
        }
        /// <summary>
        /// Strict accessor for the offset slot. The setter retags and takes null from value.IsNull.
        /// </summary>
        internal IfxDateTimeOffset IfxDateTimeOffsetValue {
            get {
                if (m_dwType != DWTypes.IfxDateTimeOffset || m_bDBNull) {
                    throw ADP.InvalidCast();
                }

                return this.m_IfxDateTimeOffsetValue;
            }
            set {
                m_dwType = DWTypes.IfxDateTimeOffset;
                m_IfxDateTimeOffsetValue = value;
                m_bDBNull = value.IsNull;
            }
        }
        /// <summary>
        /// For BinaryStream, the first call builds the blob from an IfxBinaryStream over column
        /// m_iCol of Command, or stores IfxBlob.Null when the value is null. Later calls return the
        /// same stored object. For Bytes and RowId the stored blob is returned, replaced by
        /// IfxBlob.Null when null. Any other tag throws.
        /// </summary>
        internal IfxBlob IfxBlobValue() {
            if (m_dwType == DWTypes.BinaryStream) {
                if (m_IfxBlob == null) {
                    if (!m_bDBNull) {
                        m_IfxBlob = new IfxBlob(new IfxBinaryStream(m_iCol, Command), CacheData);
                    }
                    else {
                        m_IfxBlob = IfxBlob.Null;
                    }
                }
            }
            else if (m_dwType == DWTypes.Bytes || m_dwType == DWTypes.RowId) {
                if (m_bDBNull) {
                    m_IfxBlob = IfxBlob.Null;
                }
            }
            else {
                throw ADP.InvalidCast();
            }

            return m_IfxBlob;
        }
        /// <summary>
        /// Mirrors IfxBlobValue: CharacterStream opens an IfxCharacterStream for column m_iCol on
        /// the first call and keeps it, String returns the stored clob, and null stores
        /// IfxClob.Null. Other tags throw.
        /// </summary>
        internal IfxClob IfxClobValue() {
            if (m_dwType == DWTypes.CharacterStream) {
                if (m_IfxClob == null) {
                    if (!m_bDBNull) {
                        // Fill in the CLOB
                        m_IfxClob = new IfxClob(new IfxCharacterStream(m_iCol, Command), CacheData);
                    }
                    else {
                        m_IfxClob = IfxClob.Null;
                    }
                }
            }
            else if (m_dwType == DWTypes.String) {
                if (m_bDBNull) {
                    m_IfxClob = IfxClob.Null;
                }
            }
            else {
                throw ADP.InvalidCast();
            }

            return m_IfxClob;
        }
        internal IfxXml IfxXmlValue() {
            if (m_dwType == DWTypes.XmlStream) {
                if (m_IfxXml == null) {
                    if (!m_bDBNull) {
                        // Fill in the XML value, either in binary or in character form
                        if (Command._bRetrieveXmlInBinaryFormat) {
                            // Both branches read through IfxBinaryStream; only the numeric code
                            // passed to it differs, selected by the command's
                            // _bRetrieveXmlInBinaryFormat flag.
                            m_IfxXml = new IfxXml(new IfxBinaryStream(m_iCol, (ushort)131, Command), CacheData);
                        }
                        else {
                            m_IfxXml = new IfxXml(new IfxBinaryStream(m_iCol, (ushort)114, Command), CacheData);
                        }
                    }
                    else {
                        m_IfxXml = IfxXml.Null;
                    }
                }
            }
            else if (m_dwType == DWTypes.XmlBytes) {
                // For XmlBytes the stored object is returned, swapped for IfxXml.Null when the
                // value is null.
                if (m_bDBNull) {
                    m_IfxXml = IfxXml.Null;
                }
            }
            else {
                throw ADP.InvalidCast();
            }

            return m_IfxXml;
        }
        /// <summary>
        /// The setter retags without converting any slot or changing the null, dirty or default
        /// flags. SetValue and the ...Checked setters dispatch on this tag, so it must be set
        /// before they are called.
        /// </summary>
        internal DWTypes DWType {
            get {
                return m_dwType;
            }
            set {
                m_dwType = value;
            }
        }
        // Value property - return a CLS-compliant value stored in an IfxDataWrapper object
        internal Object GetValue() {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = default(ulong);

            if (bTrace) {
                IfxTrace.PDEntry2(446825220u, 13, 0, (int)m_dwType, 34, 0, CacheData);
            }

            try {
                // Null is tested before the tag, so a null wrapper returns DBNull.Value whatever
                // its tag, even an unknown one.
                if (m_bDBNull) {
                    return System.DBNull.Value;
                }

                switch (m_dwType) {
                    case DWTypes.Int16:
                        return m_Int16Value;
                    case DWTypes.Int32:
                        return m_Int32Value;
                    case DWTypes.Int64:
                        return m_Int64Value;
                    case DWTypes.Double:
                        return m_DoubleValue;
                    case DWTypes.IfxReal370:
                        return (double)m_IfxReal370Value;
                    case DWTypes.Single:
                        return m_SingleValue;
                    case DWTypes.IfxDecimal:
                        // Decimals come back through ValueApproximate, and decimal floats through
                        // their own Value.
                        return m_IfxDecimalValue.ValueApproximate;
                    case DWTypes.IfxDecimalFloat:
                        return m_IfxDecimalFloatValue.Value;
                    case DWTypes.DateTime:
                        // The DateTime tag returns the full System.DateTime here, while
                        // GetIfxValue narrows the same tag to an IfxDate.
                        return (System.DateTime)m_IfxDateTimeValue;
                    case DWTypes.IfxDateTime:
                    case DWTypes.IfxDateTimeExt:
                        return (System.DateTime)m_IfxDateTimeValue;
                    case DWTypes.IfxDateTimeOffset:
                        return (System.DateTimeOffset)m_IfxDateTimeOffsetValue;
                    case DWTypes.TimeSpan:
                        return m_TimeSpanValue;
                    case DWTypes.String:
                        return m_IfxClob.Value;
                    case DWTypes.Bytes:
                    case DWTypes.RowId:
                        return m_IfxBlob.Value;
                    case DWTypes.CharacterStream:
                        // The loader's result is not used directly: IfxClobValue stores the loaded
                        // clob in m_IfxClob, which is then read. BinaryStream works the same way
                        // through IfxBlobValue.
                        IfxClob clob = IfxClobValue();
                        return m_IfxClob.Value;
                    case DWTypes.BinaryStream:
                        IfxBlob blob = IfxBlobValue();
                        return m_IfxBlob.Value;
                    case DWTypes.XmlBytes:
                        // XmlBytes reads the stored object directly; XmlStream goes through
                        // IfxXmlValue to load it first.
                        return m_IfxXml.GetString();
                    case DWTypes.XmlStream:
                        IfxXml xml = IfxXmlValue();
                        return xml.GetString();
                    default:
                        // A non-null wrapper whose tag has no case here, such as DateTimeOffset,
                        // throws an invalid cast.
                        throw ADP.InvalidCast();
                }
            }
            finally {
                // The finally block pairs the exit trace with the entry on both the return and the
                // throw paths.
                if (bTrace) {
                    IfxTrace.PDExit(446825220u, 0, scopeID);
                }
            }
        }

        // IfxValue property - return a provider specific value stored in an IfxDataWrapper object
        internal Object GetIfxValue() {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = default(ulong);

            if (bTrace) {
                IfxTrace.PDEntry(446825552u);
            }

            try {
                // Each tag tests null on its own and returns that provider type's Null, so a null
                // wrapper keeps its type information, unlike GetValue.
                switch (m_dwType) {
                    case DWTypes.Int16:
                        if (!m_bDBNull) {
                            return new IfxInt16(m_Int16Value);
                        }
                        else {
                            return IfxInt16.Null;
                        }
                    case DWTypes.Int32:
                        if (!m_bDBNull) {
                            return new IfxInt32(m_Int32Value);
                        }
                        else {
                            return IfxInt32.Null;
                        }
                    case DWTypes.Int64:
                        if (!m_bDBNull) {
                            return new IfxInt64(m_Int64Value);
                        }
                        else {
                            return IfxInt64.Null;
                        }
                    case DWTypes.Double:
                        if (!m_bDBNull) {
                            return new IfxDouble(m_DoubleValue);
                        }
                        else {
                            return IfxDouble.Null;
                        }
                    case DWTypes.IfxReal370:
                        if (!m_bDBNull) {
                            return m_IfxReal370Value;
                        }
                        else {
                            return IfxReal370.Null;
                        }
                    case DWTypes.Single:
                        if (!m_bDBNull) {
                            return new IfxReal(m_SingleValue);
                        }
                        else {
                            return IfxReal.Null;
                        }
                    case DWTypes.IfxDecimal:
                        if (!m_bDBNull) {
                            return m_IfxDecimalValue;
                        }
                        else {
                            return IfxDecimal.Null;
                        }
                    case DWTypes.IfxDecimalFloat:
                        if (!m_bDBNull) {
                            return m_IfxDecimalFloatValue;
                        }
                        else {
                            return IfxDecimalFloat.Null;
                        }
                    case DWTypes.DateTime:
                        if (!m_bDBNull) {
                            // The DateTime tag is narrowed to an IfxDate, so only the date part of
                            // the stored IfxDateTime is carried.
                            return new IfxDate(m_IfxDateTimeValue.Value);
                        }
                        else {
                            return IfxDate.Null;
                        }
                    case DWTypes.IfxDateTime:
                    case DWTypes.IfxDateTimeExt:
                        if (!m_bDBNull) {
                            return m_IfxDateTimeValue;
                        }
                        else {
                            return IfxDateTime.Null;
                        }
                    case DWTypes.IfxDateTimeOffset:
                        if (!m_bDBNull) {
                            return m_IfxDateTimeOffsetValue;
                        }
                        else {
                            return IfxDateTimeOffset.Null;
                        }
                    case DWTypes.TimeSpan:
                        if (!m_bDBNull) {
                            return new IfxTime(m_TimeSpanValue);
                        }
                        else {
                            return IfxTime.Null;
                        }
                    case DWTypes.Bytes:
                        if (!m_bDBNull) {
                            // Bytes and RowId share m_IfxBlob but convert differently, to
                            // IfxBinary and IfxRowId respectively.
                            return m_IfxBlob.ToIfxBinary();
                        }
                        else {
                            return IfxBinary.Null;
                        }
                    case DWTypes.RowId:
                        if (!m_bDBNull) {
                            return m_IfxBlob.ToIfxRowId();
                        }
                        else {
                            return IfxRowId.Null;
                        }
                    case DWTypes.String:
                        if (!m_bDBNull) {
                            return new IfxString(m_IfxClob.Value);
                        }
                        else {
                            return IfxString.Null;
                        }
                    case DWTypes.XmlBytes:
                        if (!m_bDBNull) {
                            return m_IfxXml;
                        }
                        else {
                            return IfxXml.Null;
                        }
                    case DWTypes.XmlStream:
                        if (!m_bDBNull) {
                            // Stream tags return the LOB object itself, loaded and stored on first
                            // use, rather than its contents.
                            return this.IfxXmlValue();
                        }
                        else {
                            return IfxXml.Null;
                        }
                    case DWTypes.CharacterStream:
                        if (!m_bDBNull) {
                            return this.IfxClobValue();
                        }
                        else {
                            return IfxClob.Null;
                        }
                    case DWTypes.BinaryStream:
                        if (!m_bDBNull) {
                            return this.IfxBlobValue();
                        }
                        else {
                            return IfxBlob.Null;
                        }
                    default:
                        // An unrecognised tag returns null here instead of throwing, unlike
                        // GetValue.
                        return null;
                }
            }
            finally {
                if (bTrace) {
                    IfxTrace.PDExit(446825552u, 0, scopeID);
                }
            }
        }


        // Common mapping
        internal void SetValue(Object inValue) {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = default(ulong);

            if (bTrace) {
                IfxTrace.PDEntry1(446825222u, 13, 0, (int)m_dwType);
            }

            try {
                // Handle the (dbnull = from another row) case
                bool bINull = (inValue is INullable);
                // A null reference, an INullable whose IsNull is true, or DBNull all mark the
                // wrapper null without looking at the tag or touching any slot.
                if (inValue == null || (bINull && ((INullable)inValue).IsNull) || inValue is DBNull) {
                    m_bDBNull = true;
                }
                else {
                    m_bDBNull = false;

                    // Non-null input must match the tag's accepted types exactly by GetType; no
                    // widening is done. For example, a boxed short under the Int32 tag, or a float
                    // under the Double tag, throws an invalid cast.
                    switch (m_dwType) {
                        case DWTypes.Int16:
                            if (inValue.GetType() == typeof(IfxInt16)) {
                                m_Int16Value = (short)(IfxInt16)inValue;
                            }
                            else if (inValue.GetType() == typeof(System.Int16)) {
                                m_Int16Value = (short)inValue;
                            }
                            else {
                                throw ADP.InvalidCast();
                            }
                            break;
                        case DWTypes.Int32:
                            if (inValue.GetType() == typeof(IfxInt32)) {
                                m_Int32Value = (int)(IfxInt32)inValue;
                            }
                            else if (inValue.GetType() == typeof(System.Int32)) {
                                m_Int32Value = (int)inValue;
                            }
                            else {
                                throw ADP.InvalidCast();
                            }
                            break;
                        case DWTypes.Double:
                            if (inValue.GetType() == typeof(IfxDouble))
                                m_DoubleValue = (double)(IfxDouble)inValue;
                            else if (inValue.GetType() == typeof(System.Double))
                                m_DoubleValue = (double)inValue;
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.IfxReal370:
                            if (inValue.GetType() == typeof(IfxReal370))
                                m_IfxReal370Value = (IfxReal370)inValue;
                            else if (inValue.GetType() == typeof(System.Double))
                                m_IfxReal370Value = new IfxReal370((double)inValue);
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.Single:
                            if (inValue.GetType() == typeof(IfxReal))
                                m_SingleValue = (float)(IfxReal)inValue;
                            else if (inValue.GetType() == typeof(System.Single))
                                m_SingleValue = (float)inValue;
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.IfxDecimal:
                            if (inValue.GetType() == typeof(IfxDecimal))
                                m_IfxDecimalValue = (IfxDecimal)inValue;
                            else if (inValue.GetType() == typeof(System.Decimal))
                                m_IfxDecimalValue = new IfxDecimal((decimal)inValue);
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.Int64:
                            if (inValue.GetType() == typeof(IfxInt64))
                                m_Int64Value = (long)(IfxInt64)inValue;
                            else if (inValue.GetType() == typeof(System.Int64))
                                m_Int64Value = (long)inValue;
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.DateTime:
                            // An IfxDate or a DateTime is stored as a full IfxDateTime in the
                            // shared date slot.
                            if (inValue.GetType() == typeof(IfxDate))
                                m_IfxDateTimeValue = new IfxDateTime((DateTime)(IfxDate)inValue);
                            else if (inValue.GetType() == typeof(System.DateTime))
                                m_IfxDateTimeValue = new IfxDateTime((DateTime)inValue);
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.IfxDateTime:
                        case DWTypes.IfxDateTimeExt:
                            if (inValue.GetType() == typeof(IfxDateTime))
                                m_IfxDateTimeValue = (IfxDateTime)inValue;
                            else if (inValue.GetType() == typeof(System.DateTime))
                                m_IfxDateTimeValue = new IfxDateTime((DateTime)inValue);
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.TimeSpan:
                            if (inValue.GetType() == typeof(IfxTime))
                                m_TimeSpanValue = (TimeSpan)(IfxTime)inValue;
                            else if (inValue.GetType() == typeof(System.TimeSpan))
                                m_TimeSpanValue = (TimeSpan)inValue;
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.String:
                        case DWTypes.CharacterStream:
                            // Five forms are accepted for text; a Char becomes a one-character
                            // string. Storing a clob under CharacterStream means IfxClobValue will
                            // not read from the command afterwards.
                            if (inValue.GetType() == typeof(IfxString))
                                m_IfxClob = new IfxClob((IfxString)inValue);
                            else if (inValue.GetType() == typeof(String))
                                m_IfxClob = new IfxClob((String)inValue);
                            else if (inValue.GetType() == typeof(Char[]))
                                m_IfxClob = new IfxClob(new String((Char[])inValue));
                            else if (inValue.GetType() == typeof(IfxClob))
                                m_IfxClob = (IfxClob)inValue;
                            else if (inValue.GetType() == typeof(Char))
                                m_IfxClob = new IfxClob(inValue.ToString());
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.Bytes:
                        case DWTypes.BinaryStream:
                            // Byte arrays, IfxBinary and IfxBlob are accepted for both binary
                            // tags; the RowId tag is not covered here.
                            if (inValue.GetType() == typeof(IfxBinary))
                                m_IfxBlob = new IfxBlob((IfxBinary)inValue);
                            else if (inValue.GetType() == typeof(Byte[]))
                                m_IfxBlob = new IfxBlob((Byte[])inValue);
                            else if (inValue.GetType() == typeof(IfxBlob))
                                m_IfxBlob = (IfxBlob)inValue;
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.XmlBytes:
                        case DWTypes.XmlStream:
                            if (inValue.GetType() == typeof(IfxXml))
                                m_IfxXml = (IfxXml)inValue;
                            else if (inValue.GetType() == typeof(Byte[]))
                                m_IfxXml = new IfxXml((Byte[])inValue);
                            else
                                throw ADP.InvalidCast();
                            break;
                        default:
                            // Tags without a case, such as RowId, IfxDecimalFloat and
                            // IfxDateTimeOffset, raise an invalid-operation error rather than an
                            // invalid cast.
                            throw ADP.InvalidOperation("SetValue");
                    }
                }

                // These are reached only after a successful store or the null path, so a throw in
                // the switch leaves dirty and default as they were.
                m_bDefault = false;
                m_bDirty = true;
            }
            finally {
                if (bTrace) {
                    IfxTrace.PDExit(446825222u, 0, scopeID);
                }
            }
        }

        //	Int16            
        internal void SetInt16ValueChecked(short inValue) {
            // Pattern of every ...Checked setter: the tag must already match, otherwise the call
            // throws before any state changes. Then the value is stored, null cleared, the default
            // marker cleared and the wrapper marked dirty.
            if (m_dwType != DWTypes.Int16) {
                throw ADP.InvalidCast();
            }

            m_Int16Value = inValue;
            m_bDBNull = false;
            m_bDefault = false;
            m_bDirty = true;
        }
        internal void SetIfxInt16ValueChecked(IfxInt16 inValue) {
            if (m_dwType != DWTypes.Int16) {
                throw ADP.InvalidCast();
            }

            // For IfxInt16.Null the slot keeps its earlier value, and only the null flag records
            // the change.
            if (!inValue.IsNull) {
                m_Int16Value = inValue.Value;
            }

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }
        //	Int32            
        internal void SetInt32ValueChecked(int inValue) {
            // Same pattern as SetInt16ValueChecked for the Int32 slot.
            if (m_dwType != DWTypes.Int32) {
                throw ADP.InvalidCast();
            }

            m_Int32Value = inValue;
            m_bDBNull = false;
            m_bDefault = false;
            m_bDirty = true;
        }
        internal void SetIfxInt32ValueChecked(IfxInt32 inValue) {
            if (m_dwType != DWTypes.Int32) {
                throw ADP.InvalidCast();
            }

            // For IfxInt32.Null the earlier Int32 value is kept and only the wrapper is marked
            // null.
            if (!inValue.IsNull) {
                m_Int32Value = inValue.Value;
            }

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }
        //	Int64
        internal void SetInt64ValueChecked(Int64 inValue) {
            // Same pattern for the Int64 slot; the value always ends up non-null.
            if (m_dwType != DWTypes.Int64) {
                throw ADP.InvalidCast();
            }

            m_Int64Value = inValue;
            m_bDBNull = false;
            m_bDefault = false;
            m_bDirty = true;
        }
        internal void SetIfxInt64ValueChecked(IfxInt64 inValue)
        {
            // For IfxInt64.Null the earlier Int64 value is kept and only the wrapper is marked
            // null.
            if (m_dwType != DWTypes.Int64) {
                throw ADP.InvalidCast();
            }

            if (!inValue.IsNull) {
                m_Int64Value = inValue.Value;
            }

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }
        //	IfxDecimal     // This will perform automatic data type conversion if required.        
        internal void SetDecimalValueChecked(Decimal inValue) {
            if ((m_dwType != DWTypes.IfxDecimal) && (m_dwType != DWTypes.IfxDecimalFloat)) {
                throw ADP.InvalidCast();
            }

            // The decimal is converted to whichever decimal tag is already set. For example, 12.5m
            // under the IfxDecimalFloat tag is stored as an IfxDecimalFloat, and the IfxDecimal
            // slot is left untouched.
            switch (m_dwType) {
                case DWTypes.IfxDecimalFloat:
                    m_IfxDecimalFloatValue = (IfxDecimalFloat)inValue;
                    break;
                case DWTypes.IfxDecimal:
                    m_IfxDecimalValue = (IfxDecimal)inValue;
                    break;
            }

            m_bDBNull = false;
            m_bDefault = false;
            m_bDirty = true;
        }
        /// <summary>
        /// Stores the value even when it is IfxDecimal.Null, taking the null flag from the value
        /// itself.
        /// </summary>
        internal void SetIfxDecimalValueChecked(IfxDecimal inValue) {
            if (m_dwType != DWTypes.IfxDecimal) {
                throw ADP.InvalidCast();
            }

            m_IfxDecimalValue = inValue;

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }
        /// <summary>
        /// Same as SetIfxDecimalValueChecked, for the decimal-float slot.
        /// </summary>
        internal void SetIfxDecimalFloatValueChecked(IfxDecimalFloat inValue) {
            if (m_dwType != DWTypes.IfxDecimalFloat) {
                throw ADP.InvalidCast();
            }

            m_IfxDecimalFloatValue = inValue;

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }
        //	Single/Float
        internal void SetSingleValueChecked(Single inValue) {
            // Only the Single tag is accepted; unlike SetDoubleValueChecked, no other tag gets a
            // conversion.
            if (m_dwType == DWTypes.Single) {
                m_SingleValue = inValue;
            }
            else {
                throw ADP.InvalidCast();
            }

            m_bDBNull = false;
            m_bDefault = false;
            m_bDirty = true;
        }
        internal void SetIfxRealValueChecked(IfxReal inValue) {
            if (m_dwType != DWTypes.Single) {
                throw ADP.InvalidCast();
            }

            // For IfxReal.Null the earlier float is kept and only the null flag is set.
            if (inValue.IsNull) {
                m_bDBNull = true;
            }
            else {
                m_SingleValue = inValue.Value;
                m_bDBNull = false;
            }
            m_bDefault = false;
            m_bDirty = true;
        }
        /// <summary>
        /// Stores the value as given, null or not, taking the null flag from its IsNull.
        /// </summary>
        internal void SetIfxReal370ValueChecked(IfxReal370 inValue) {
            if (m_dwType != DWTypes.IfxReal370) {
                throw ADP.InvalidCast();
            }

            m_IfxReal370Value = inValue;

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }
        //	Double
        internal void SetDoubleValueChecked(Double inValue) {
            // The same three tags that the DoubleValue getter accepts: Double stores the value as
            // is, while IfxDecimalFloat and IfxReal370 convert it through explicit casts into
            // their own slots.
            if (m_dwType == DWTypes.Double) {
                m_DoubleValue = inValue;
            }
            else if (m_dwType == DWTypes.IfxDecimalFloat) {
                m_IfxDecimalFloatValue = (IfxDecimalFloat)(double)inValue;
            }
            else if (m_dwType == DWTypes.IfxReal370) {
                m_IfxReal370Value = (IfxReal370)(double)inValue;
            }
            else {
                throw ADP.InvalidCast();
            }

            m_bDBNull = false;
            m_bDefault = false;
            m_bDirty = true;
        }

        /// <summary>
        /// Only the Double tag is accepted here; IfxDouble.Null keeps the earlier double and only
        /// sets the null flag.
        /// </summary>
        internal void SetIfxDoubleValueChecked(IfxDouble inValue) {
            if (m_dwType != DWTypes.Double) {
                throw ADP.InvalidCast();
            }

            if (!inValue.IsNull) {
                m_DoubleValue = inValue.Value;
            }

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }

        //	String/IfxString
        internal void SetStringValueChecked(String inValue) {
            if (m_dwType != DWTypes.String && m_dwType != DWTypes.CharacterStream) {
                throw ADP.InvalidCast();
            }

            // The null flag comes from the new clob's IsNull rather than being cleared. Replacing
            // the clob under CharacterStream also stops IfxClobValue from loading from the
            // command.
            m_IfxClob = new IfxClob(inValue);

            m_bDBNull = m_IfxClob.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }
        /// <summary>
        /// Both text tags are accepted; the null flag follows inValue.IsNull.
        /// </summary>
        internal void SetIfxStringValueChecked(IfxString inValue) {
            if (m_dwType != DWTypes.String && m_dwType != DWTypes.CharacterStream) {
                throw ADP.InvalidCast();
            }

            m_IfxClob = new IfxClob(inValue);

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }
        //	Char
        internal void SetCharValueChecked(Char inValue) {
            if (m_dwType != DWTypes.String && m_dwType != DWTypes.CharacterStream) {
                throw ADP.InvalidCast();
            }

            // The character is stored as a one-character string clob, so GetCharValue can read it
            // back.
            m_IfxClob = new IfxClob(inValue.ToString());

            m_bDBNull = false;
            m_bDefault = false;
            m_bDirty = true;
        }
        //  Char[] 
        internal void SetCharsValueChecked(Char[] inValue) {
            if (m_dwType != DWTypes.String && m_dwType != DWTypes.CharacterStream) {
                throw ADP.InvalidCast();
            }


            // A null array marks the wrapper null; otherwise the characters become a new string
            // clob.
            if (inValue != null) {
                m_IfxClob = new IfxClob(new string(inValue));
                m_bDBNull = false;
            }
            else {
                m_IfxBlob = IfxBlob.Null;
                m_bDBNull = true;
            }

            m_bDefault = false;
            m_bDirty = true;
        }
        //	Byte[]  /IfxBinary/IfxRowId
        internal void SetBytesValueChecked(Byte[] inValue) {
            // The null flag comes from the new blob's IsNull, and the RowId tag is rejected.
            if (m_dwType != DWTypes.Bytes && m_dwType != DWTypes.BinaryStream) {
                throw ADP.InvalidCast();
            }

            m_IfxBlob = new IfxBlob(inValue);

            m_bDBNull = m_IfxBlob.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }
        /// <summary>
        /// Unlike SetBytesValueChecked, only the Bytes tag is accepted; BinaryStream throws.
        /// </summary>
        internal void SetIfxBinaryValueChecked(IfxBinary inValue) {
            if (m_dwType != DWTypes.Bytes) {
                throw ADP.InvalidCast();
            }

            m_IfxBlob = new IfxBlob(inValue);

            m_bDBNull = m_IfxBlob.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }
        //	DateTime/IfxDate
        internal void SetDateTimeValueChecked(System.DateTime inValue) {
            // All three date tags store the value as an IfxDateTime in the shared date slot.
            if (m_dwType != DWTypes.DateTime && m_dwType != DWTypes.IfxDateTime && m_dwType != DWTypes.IfxDateTimeExt) {
                throw ADP.InvalidCast();
            }

            m_IfxDateTimeValue = new IfxDateTime(inValue);

            m_bDBNull = false;
            m_bDefault = false;
            m_bDirty = true;
        }

        /// <summary>
        /// Both offset tags store into m_IfxDateTimeOffsetValue, which is read back by
        /// DateTimeOffsetValue and GetIfxValue.
        /// </summary>
        internal void SetDateTimeOffsetValueChecked(System.DateTimeOffset inValue) {
            if ((m_dwType != DWTypes.DateTimeOffset) && (m_dwType != DWTypes.IfxDateTimeOffset)) {
                throw ADP.InvalidCast();
            }

            m_IfxDateTimeOffsetValue = new IfxDateTimeOffset(inValue);
            m_bDBNull = false;
            m_bDefault = false;
            m_bDirty = true;
        }

        /// <summary>
        /// Only the DateTime tag is accepted. IfxDate.Null keeps the earlier date and sets only the
        /// null flag.
        /// </summary>
        internal void SetIfxDateValueChecked(IfxDate inValue) {
            if (m_dwType != DWTypes.DateTime) {
                throw ADP.InvalidCast();
            }

            if (!inValue.IsNull) {
                m_IfxDateTimeValue = new IfxDateTime((DateTime)inValue);
            }

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }
        //	IfxTime/TimeSpan
        internal void SetTimeSpanValueChecked(TimeSpan inValue) {
            // Only the TimeSpan tag is accepted, and the value always ends up non-null.
            if (m_dwType != DWTypes.TimeSpan) {
                throw ADP.InvalidCast();
            }

            m_TimeSpanValue = inValue;

            m_bDBNull = false;
            m_bDefault = false;
            m_bDirty = true;
        }
        /// <summary>
        /// IfxTime.Null keeps the earlier TimeSpan and sets only the null flag.
        /// </summary>
        internal void SetIfxTimeValueChecked(IfxTime inValue) {
            if (m_dwType != DWTypes.TimeSpan) {
                throw ADP.InvalidCast();
            }

            if (!inValue.IsNull) {
                m_TimeSpanValue = (TimeSpan)inValue;
            }

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }
        //	IfxDateTime/DateTime
        internal void SetIfxDateTimeValueChecked(IfxDateTime inValue) {
            // Accepts either IfxDateTime tag and stores the value as given, including its null
            // state.
            if (m_dwType != DWTypes.IfxDateTime && m_dwType != DWTypes.IfxDateTimeExt) {
                throw ADP.InvalidCast();
            }

            m_IfxDateTimeValue = inValue;

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }

        /// <summary>
        /// Stores the offset as given, taking the null flag from its IsNull.
        /// </summary>
        internal void SetIfxDateTimeOffsetValueChecked(IfxDateTimeOffset inValue) {
            if (m_dwType != DWTypes.IfxDateTimeOffset) {
                throw ADP.InvalidCast();
            }

            m_IfxDateTimeOffsetValue = inValue;

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }

        //  IfxXml/Byte[]
        internal void SetIfxXmlValueChecked(IfxXml inValue) {
            // inValue must be a non-null reference because its IsNull is read; IfxXml.Null is the
            // way to pass a null value. Storing an object under XmlStream stops IfxXmlValue from
            // opening a stream.
            if (m_dwType != DWTypes.XmlBytes && m_dwType != DWTypes.XmlStream) {
                throw ADP.InvalidCast();
            }

            m_IfxXml = inValue;

            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }



        /// <summary>
        /// Resets the flags for a fetched row and drops any snapshot, so OriginalValue reads null
        /// until SaveOriginal runs again.
        /// </summary>
        internal void InitForResultSet() {
            // clear all passed-in defaults when used for resultset
            m_bDefault = false;

            // set clean-slate settings for dirty and original 
            //  management
            m_bDirty = false;
            m_originalValue = null;
        }

        /// <summary>
        /// Same reset as InitForResultSet, but it then takes a snapshot, so with KeepOriginal set
        /// the original reflects the freshly fetched, clean row.
        /// </summary>
        internal void InitForResultSetDynCursor() {
            // clear all passed-in defaults when used for resultset
            m_bDefault = false;

            // set clean-slate settings for dirty and original 
            //  management
            m_bDirty = false;
            SaveOriginal();
        }

        /// <summary>
        /// MemberwiseClone is a shallow copy. Value slots are copied, but the LOB fields still
        /// point to the same objects, and replacing a LOB field later leaves the snapshot on the
        /// old one. The clone's own m_originalValue holds the earlier snapshot, because the field
        /// is assigned only after cloning.
        /// </summary>
        internal void SaveOriginal() {
            if (m_bKeepOriginal) {
                m_originalValue = (IfxDataWrapper)MemberwiseClone();
            }         else {
                m_originalValue = null;
            }
        }

        /// <summary>
        /// Fills a native parameter descriptor: type codes, size and precision come from metadata,
        /// or from the value for the special case below. The indicator and data come from the
        /// wrapper, and the direction is always input.
        /// </summary>
        internal static void FillParamInfo(IfxDataWrapper dataWrapper, MetaData metaData,
                ref IfxParamInfo paramInfo) {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = default(ulong);

            if (bTrace) {
                IfxTrace.PDEntry(TraceFillParamInfo);
            }

            try {
                paramInfo.ddType = (byte)metaData.typemap._ddType;

                // MONEY columns take their C type and precision from the decimal float value
                if (paramInfo.ddType / 2 == 58)
                {
                    // The C type is looked up from the decimal float value instead of the column's
                    // type map. The precision is the value's context digit count, and the size is
                    // set equal to it.
                    TypeMap typeMap = null;
                    int testFlag = 0;
                    typeMap = TypeMap.FromValue(dataWrapper.m_IfxDecimalFloatValue, ref testFlag, (IfxConnection)null);
                    paramInfo.cType = (byte)typeMap._cType;

                    paramInfo.iPrecision = dataWrapper.m_IfxDecimalFloatValue.m_context.m_digits;
                    paramInfo.iSize = paramInfo.iPrecision;
                }
                else {
                    // All other types take the C type, size and precision straight from the
                    // metadata, and the precision is narrowed to a byte.
                    paramInfo.cType = (byte)metaData.typemap._cType;
                    paramInfo.iSize = metaData.size;
                    paramInfo.iPrecision = (byte)metaData.precision;
                }

                // Scale always comes from the metadata, and the direction is set to input in every
                // case.
                paramInfo.iScale = (byte)metaData.scale;
                paramInfo.iDirection = (int)ParameterDirection.Input;
                        // A null value sends the SQL_NULL_DATA indicator and skips
                        // MarshalToNative, so no data is marshalled. A non-null value gets
                        // indicator 0, and MarshalToNative then fills the descriptor's data
                        // fields.
                        if (dataWrapper.DBNull)            {
                    paramInfo.iIndicator = CDefine.SQL_NULL_DATA;
                } else {
                    // Marshal the information to the IfxParamInfo fields
                    paramInfo.iIndicator = 0;
                    dataWrapper.MarshalToNative(ref paramInfo);
                }

                // Three trace records log the resolved C and SQL types, the size and precision,
                // and the scale with the wrapper's tag.
                if (bTrace) {
                    IfxTrace.PDData2(TraceFillParamInfo, 10u, 13, 0, (int)paramInfo.cType, 13, 0, (int)paramInfo.ddType);
                }
                if (bTrace) {
                    IfxTrace.PDData2(TraceFillParamInfo, 30u, 13, 0, paramInfo.iSize, 13, 0, (int)paramInfo.iPrecision);
                }
                if (bTrace) {
                    IfxTrace.PDData2(TraceFillParamInfo, 50u, 13, 0, (int)paramInfo.iScale, 13, 0, (int)dataWrapper.DWType);
                }
            }
            catch(Exception e) {
                // Any failure while filling the descriptor is rethrown after being wrapped by
                // ADP.TraceException; the finally block still writes the exit trace.
                throw ADP.TraceException(e);
            }
            finally {
                if (bTrace) {
                    IfxTrace.PDExit(TraceFillParamInfo, 0, scopeID);
                }
            }
        }
    } // end class
}
