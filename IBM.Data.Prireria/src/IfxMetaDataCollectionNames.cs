/*
 * Exposes schema collection names as static strings. The first five reuse the standard
 * DbMetaDataCollectionNames values, and the rest are plain literals naming further collections.
 * The class holds no instance state, so an instance gives nothing beyond these static fields.
 */
using System.Data.Common;

namespace IBM.Data.Prireria {
    public sealed class IfxMetaDataCollectionNames
      {
        #region Constructors
	    /// <summary>
	    /// All members are static, so constructing this object is never needed to read them.
	    /// </summary>
	    public IfxMetaDataCollectionNames() 
        {
		}
        #endregion Constructors

        #region Public Fields
       public static readonly string MetaDataCollections = DbMetaDataCollectionNames.MetaDataCollections;
       public static readonly string DataSourceInformation = DbMetaDataCollectionNames.DataSourceInformation;
       public static readonly string DataTypes =DbMetaDataCollectionNames.DataTypes;
       public static readonly string Restrictions = DbMetaDataCollectionNames.Restrictions;
       public static readonly string ReservedWords = DbMetaDataCollectionNames.ReservedWords;
       /// <summary>
       /// From here on the names are literal strings, so any lookup must match these exact
       /// spellings.
       /// </summary>
       public static readonly string Procedures = "Procedures";
       public static readonly string ProcedureParameters = "ProcedureParameters";
       public static readonly string Tables = "Tables";
       public static readonly string Columns = "Columns";
       public static readonly string ColumnPrivileges = "ColumnPrivileges";
       public static readonly string TablePrivileges = "TablePrivileges";
       public static readonly string PrimaryKeys = "PrimaryKeys";
       public static readonly string ForeignKeys = "ForeignKeys";
       public static readonly string Indexes = "Indexes";
       public static readonly string Schemas = "Schemas";
       public static readonly string Catalogs = "Catalogs";
#endregion
      }
      
}
