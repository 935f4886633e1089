namespace IBM.Data.DB2
{
  internal enum GetFunctions
  {
    /// <summary>
    /// None is zero, so it is the value of an unset field.
    /// </summary>
    None = 0,
    Streaming = 1,
    NonStreaming = 2,
    GetBytes = 3,
    GetString = 4,
    GetXmlReader = 5,
  }
}
