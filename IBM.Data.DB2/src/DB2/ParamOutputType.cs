namespace IBM.Data.DB2
{
  internal enum ParamOutputType
  {
    /// <summary>
    /// Default is zero, so it is the value of an unset field.
    /// </summary>
    Default,
    DbType,
    DB2Type,
    /// <summary>
    /// DB2TypeOutput set to false: an output parameter returns its plain .NET value, not a DB2 type.
    /// </summary>
    NetType,
  }
}
