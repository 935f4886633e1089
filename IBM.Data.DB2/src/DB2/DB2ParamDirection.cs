namespace IBM.Data.DB2
{
  /// <summary>
  /// Direction of a parameter in DB2ParamInfo.iDirection; the values are the driver's
  /// SQL_PARAM codes.
  /// </summary>
  internal enum DB2ParamDirection
  {
    ptInput = (int)DB232.SQL_PARAM.INPUT,
  }
}
