namespace IBM.Data.DB2 {
    using System;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Column metadata for one result column; ColumnCanBeUsedInWhereClause decides whether the
    /// column may go into an update's WHERE clause.
    /// </summary>
    sealed internal class MetaData {

        internal int                ordinal;
        internal TypeMap            typemap;
        internal int                size;
        internal short              precision;
        internal short              scale;
        internal bool               isAutoIncrement;
        internal bool               isUnique;
        internal bool               isReadOnly;
        /// <summary>
        /// Determines whether this is a nullable column. 
        /// </summary>
        internal bool               isNullable;
        internal bool               isRowVersion;
        internal bool               isLong;
        internal bool               isIdentity;
        internal bool               isKeyColumn;
        internal string             baseSchemaName;
        internal string             baseCatalogName;
        /// <summary>
        ///  Base table name of the column.
        ///  An empty or missing name marks the column as generated.
        /// </summary>
        internal string             baseTableName;
        internal string             baseColumnName;
        /// <summary>
        /// Optimistic lock attribute. 
        /// </summary>
        internal byte               optLock;          // Optimistic lock attribute; 

        /// <summary>
        /// Determine if the column is generated, that is, it has no base table name.
        /// </summary>
        internal bool isGenerated {
            get {
                // Null and empty names are treated the same, so either one marks the column as
                // generated.
                return ((baseTableName == null) || (baseTableName.Length == 0));
            }
        }

        /// <summary>
        /// Single and Double columns, long columns and generated columns are kept out of the WHERE
        /// clause; every other column qualifies.
        /// </summary>
        internal bool ColumnCanBeUsedInWhereClause {
            get {
                if (typemap._dbType != DbType.Single && typemap._dbType != DbType.Double 
                    && !isLong && !isGenerated) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Fields are set one at a time after construction, so typemap is null until assigned and
        /// ColumnCanBeUsedInWhereClause must not be read before then.
        /// </summary>
        public MetaData () {
        }
    }
}//namespace
