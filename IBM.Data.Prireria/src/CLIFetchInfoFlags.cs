/*
 * Two fetch-position markers, before the first row and after the last, valued 1 and 2.
 */
namespace IBM.Data.Prireria
{
  internal enum CLIFetchInfoFlags
  {
    BeforeFirst = 1,
    AfterLast = 2,
  }
}
