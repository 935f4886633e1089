/*
 * One bit per client-information item, 1 to 64; zero means none set.
 */
namespace IBM.Data.Prireria
{
  internal enum IfxNmpSetiInfoSettings
  {
    NO_SETIINFO = 0,
    CLIENTUSER = 1,
    WRKSTNNAME = 2,
    ACCTSTR = 4,
    APPLNAME = 8,
    PRGNAME = 16,
    PRGID = 32,
    CLIENT_CORR_TOKEN = 64,
  }
}
