/*
 * Provides column-name strings for schema result tables. The first group forwards the standard
 * DbMetaDataColumnNames values, and the second group is upper-case literals for table and key
 * columns. All fields are static readonly, so they are set once when the type initializes and
 * cannot be reassigned afterwards.
 */
using System.Data.Common;

namespace IBM.Data.Prireria {
  public sealed class IfxMetaDataColumnNames
    {
		#region Constructors
	    /// <summary>
	    /// Every field is static, so an instance adds nothing and is not needed to read any name.
	    /// </summary>
	    public IfxMetaDataColumnNames() 
        {
        }
		#endregion Constructors


       #region Public Fields
       /// <summary>
       /// Each value in this group is taken from the matching DbMetaDataColumnNames field at type
       /// initialization. It therefore equals whatever the framework defines for that name.
       /// </summary>
       public static readonly string CollectionName = DbMetaDataColumnNames.CollectionName;
       public static readonly string NumberOfRestrictions = DbMetaDataColumnNames.NumberOfRestrictions;
       public static readonly string CompositeIdentifierSeparatorPattern = DbMetaDataColumnNames.CompositeIdentifierSeparatorPattern;
       public static readonly string DataSourceProductName = DbMetaDataColumnNames.DataSourceProductName;
       public static readonly string DataSourceProductVersion = DbMetaDataColumnNames.DataSourceProductVersion;
       public static readonly string DataSourceProductVersionNormalized = DbMetaDataColumnNames.DataSourceProductVersionNormalized;
       public static readonly string GroupByBehavior = DbMetaDataColumnNames.GroupByBehavior;
       public static readonly string IdentifierPattern = DbMetaDataColumnNames.IdentifierPattern;
       public static readonly string IdentifierCase = DbMetaDataColumnNames.IdentifierCase;
       public static readonly string OrderByColumnsInSelect = DbMetaDataColumnNames.OrderByColumnsInSelect;
       public static readonly string ParameterMarkerFormat = DbMetaDataColumnNames.ParameterMarkerFormat;
       public static readonly string ParameterMarkerPattern = DbMetaDataColumnNames.ParameterMarkerPattern;
       public static readonly string ParameterNameMaxLength = DbMetaDataColumnNames.ParameterNameMaxLength;
       public static readonly string ParameterNamePattern = DbMetaDataColumnNames.ParameterNamePattern;
       public static readonly string QuotedIdentifierPattern = DbMetaDataColumnNames.QuotedIdentifierPattern;
       public static readonly string QuotedIdentifierCase = DbMetaDataColumnNames.QuotedIdentifierCase;
       public static readonly string StatementSeparatorPattern = DbMetaDataColumnNames.StatementSeparatorPattern;
       public static readonly string StringLiteralPattern = DbMetaDataColumnNames.StringLiteralPattern;
       public static readonly string SupportedJoinOperators = DbMetaDataColumnNames.SupportedJoinOperators;
       public static readonly string ReservedWord = DbMetaDataColumnNames.ReservedWord;
      
       /// <summary>
       /// Literal column names start here. They are written in upper case with underscores, unlike
       /// the Pascal-case field names that hold them.
       /// </summary>
       public static readonly string TableCatalog = "TABLE_CATALOG";
       public static readonly string TableSchema = "TABLE_SCHEMA";
       public static readonly string TableName = "TABLE_NAME";
       public static readonly string TableType = "TABLE_TYPE";
       public static readonly string Remarks = "REMARKS";
       /// <summary>
       /// From here the field names repeat their upper-case column text. Each PK name has an FK
       /// counterpart with the same suffix, giving three pairs: catalog, schema and table.
       /// </summary>
       public static readonly string PKCATALOG_NAME = "PKCATALOG_NAME";
       public static readonly string PKSCHEMA_NAME = "PKSCHEMA_NAME";
       public static readonly string PKTABLE_NAME = "PKTABLE_NAME";
       public static readonly string FKCATALOG_NAME = "FKCATALOG_NAME";
       public static readonly string FKSCHEMA_NAME = "FKSCHEMA_NAME";
       public static readonly string FKTABLE_NAME = "FKTABLE_NAME";
      #endregion
    }
}
