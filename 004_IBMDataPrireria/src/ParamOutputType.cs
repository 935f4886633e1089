namespace IBM.Data.Prireria
{
  internal enum ParamOutputType
  {
    /// <summary>
    /// Default is zero, so it is the value of an unset field.
    /// </summary>
    Default,
    DbType,
    IfxType,
  }
}
