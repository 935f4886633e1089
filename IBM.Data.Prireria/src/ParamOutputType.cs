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
    /// <summary>
    /// IfxTypeOutput set to false: an output parameter returns its plain value, not an Ifx type.
    /// </summary>
    Value,
  }
}
