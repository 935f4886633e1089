/*
 * Builds, without throwing them, the exceptions that the DB2 provider raises. Each static method
 * looks up a localized message by resource key through Res.GetString, using a culture made fresh
 * from the current one. It then wraps the message with one of the ADP factories: Argument,
 * ArgumentOutOfRange, InvalidOperation or DataProvider. Callers throw the returned object
 * themselves, as DB232.GetDiagErrors does with InvalidHandle. Methods that take a RETCODE format
 * it with DB232.ConvertRetcodeToString, so the common codes appear by name.
 */
using System;
using System.Data;
using System.Globalization;
using DB232 = IBM.Data.DB2.DB232;

namespace IBM.Data.DB2
{
    /// <summary>
    ///  The Connection object
    /// </summary>
    sealed internal class ODC : ADP
    {
        /// <summary>
        /// password
        /// </summary>
        internal const string Pwd = "pwd";

        /// <summary>
        /// Get culture info
        /// </summary>
        static internal CultureInfo GetCultureInfo()
        {
            // A new CultureInfo is built from the current culture's LCID on every call, so each
            // message follows the culture in effect when the error is created.
            return new CultureInfo(CultureInfo.CurrentCulture.LCID);
        }

        static internal Exception UnknownSQLType(DB232.SQL_TYPE sqltype)
        {
            return ADP.Argument(Res.GetString(ODC.GetCultureInfo(), "DB2_UnknownSQLType", sqltype.ToString()));
        }        

        static internal Exception ConnectionStringTooLong()
        {
            // The limit appears in the message as a number, 1024, taken from
            // DB232.MAX_CONNECTION_STRING_LENGTH.
            return ADP.Argument(Res.GetString(ODC.GetCultureInfo(), "DB2Connection_ConnectionStringTooLong", DB232.MAX_CONNECTION_STRING_LENGTH.ToString()));
        }

        static internal Exception UnknownURTType(System.Type type)
        {
            return ADP.Argument(Res.GetString(ODC.GetCultureInfo(), "DB2_UnknownURTType"));
        }

        static internal Exception InvalidHandle()
        {
            return ADP.Argument(Res.GetString(ODC.GetCultureInfo(), "DB2_InvalidHandle"));
        }

        static internal Exception UnsupportedCommandTypeTableDirect()
        {
            return ADP.Argument(Res.GetString(ODC.GetCultureInfo(), "DB2_UnsupportedCommandTypeTableDirect"));
        }

        static internal Exception NegativeArgument()
        {
            return ADP.Argument(Res.GetString(ODC.GetCultureInfo(), "DB2_NegativeArgument"));
        }

        static internal Exception InvalidArgument()
        {
            return ADP.Argument(Res.GetString(ODC.GetCultureInfo(), "DB2_InvalidArgument"));
        }

        static internal Exception CantSetPropertyOnOpenConnection()
        {
            return ADP.InvalidOperation(Res.GetString(ODC.GetCultureInfo(), "DB2_CantSetPropertyOnOpenConnection"));
        }

        static internal Exception UnsupportedIsolationLevel(IsolationLevel isolevel)
        {
            return ADP.Argument(Res.GetString(ODC.GetCultureInfo(), "DB2_UnsupportedIsolationLevel", isolevel.ToString()));
        }

        static internal Exception CantEnableConnectionpooling(DB232.RETCODE retcode)
        {
            return ADP.DataProvider(Res.GetString(ODC.GetCultureInfo(), "DB2_CantEnableConnectionpooling", DB232.ConvertRetcodeToString(retcode)));
        }

        static internal Exception CantAllocateEnvironmentHandle(DB232.RETCODE retcode)
        {
            return ADP.DataProvider(Res.GetString(ODC.GetCultureInfo(), "DB2_CantAllocateEnvironmentHandle", DB232.ConvertRetcodeToString(retcode)));
        }

        /// <summary>
        /// This overload takes the driver's SQL_ISOLATION values. It uses the same resource key as
        /// the IsolationLevel overload but goes through ADP.DataProvider rather than ADP.Argument,
        /// and it shows the member name, for example NOCOMMIT.
        /// </summary>
        static internal Exception UnsupportedIsolationLevel(DB232.SQL_ISOLATION isolevel)
        {
            return ADP.DataProvider(Res.GetString(ODC.GetCultureInfo(), "DB2_UnsupportedIsolationLevel", isolevel.ToString()));
        }

        static internal Exception NotInTransaction()
        {
            return ADP.InvalidOperation(Res.GetString(ODC.GetCultureInfo(), "DB2_NotInTransaction"));
        }

        static internal Exception UnknownSQLCType(DB232.SQL_C sqlctype)
        {
            return ADP.Argument(Res.GetString(ODC.GetCultureInfo(), "DB2_UnknownSQLCType", sqlctype.ToString()));
        }

        static internal Exception UnknownDB2Type(DB2Type db2type)
        {
            // The value is formatted as its number rather than its name, so a DB2Type cast from
            // 999 reads "999".
            return ADP.ArgumentOutOfRange(Res.GetString(ODC.GetCultureInfo(), "DB2_UnknownDB2Type", ((int)db2type).ToString()));
        }
    }
}
