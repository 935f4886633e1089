namespace IBM.Data.DB2
{
  /// <summary>
  /// Parameter directions as the driver reads them from DB2ParamInfo.iDirection.
  /// </summary>
  internal static class CLI
  {
    internal const int SQL_PARAM_INPUT = (int)DB232.SQL_PARAM.INPUT;
    internal const int SQL_PARAM_INPUT_OUTPUT = (int)DB232.SQL_PARAM.INPUT_OUTPUT;
    internal const int SQL_PARAM_OUTPUT = (int)DB232.SQL_PARAM.OUTPUT;
  }
}
