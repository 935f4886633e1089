namespace IBM.Data.Prireria
{
  /// <summary>
  /// Year-to-month interval value. It appears only in the signatures of the obsolete
  /// IfxDateTime interval members, which throw before touching it, so it carries no data.
  /// </summary>
  public struct IfxMonthSpan
  {
  }
}
