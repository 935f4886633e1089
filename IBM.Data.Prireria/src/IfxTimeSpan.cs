namespace IBM.Data.Prireria
{
  /// <summary>
  /// Day-to-fraction interval value. It appears only in the signatures of the obsolete
  /// IfxDateTime interval members, which throw before touching it, so it carries no data.
  /// </summary>
  public struct IfxTimeSpan
  {
  }
}
