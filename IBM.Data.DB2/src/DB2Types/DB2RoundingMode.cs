namespace IBM.Data.DB2Types
{
  public enum DB2RoundingMode
  {
    /// <summary>
    /// This is the zero member, so default(DB2RoundingMode) is HalfEven.
    /// </summary>
    HalfEven,
    HalfUp,
    Down,
    Ceiling,
    Floor,
  }
}
