namespace IBM.Data.Prireria
{
  /// <summary>
  /// Res keys used by the IfxDescription and IfxCategory attributes of IfxCommand. Each value is
  /// the key's own name, the form every other Res key has.
  /// </summary>
  internal static class IfxResourceId
  {
    internal const string DataCategory_Behavior = "DataCategory_Behavior";
    internal const string DataCategory_Data = "DataCategory_Data";
    internal const string DbCommand_CommandText = "DbCommand_CommandText";
    internal const string DbCommand_CommandTimeout = "DbCommand_CommandTimeout";
    internal const string DbCommand_CommandType = "DbCommand_CommandType";
    internal const string DbCommand_Connection = "DbCommand_Connection";
    internal const string DbCommand_Parameters = "DbCommand_Parameters";
    internal const string DbCommand_Transaction = "DbCommand_Transaction";
    internal const string DbCommand_UpdatedRowSource = "DbCommand_UpdatedRowSource";
    internal const string IfxCommand_DisableCursorHold = "IfxCommand_DisableCursorHold";
    internal const string IfxConnectionStringBuilder_FitHighPrecisionType = "IfxConnectionStringBuilder_FitHighPrecisionType";
    internal const string IfxConnectionStringBuilder_StatementConcentrator = "IfxConnectionStringBuilder_StatementConcentrator";
    internal const string IfxConnectionStringBuilder_RetrieveXmlInBinaryFormat = "IfxConnectionStringBuilder_RetrieveXmlInBinaryFormat";
  }
}
