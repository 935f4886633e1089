/*
 * Factory methods that build the exceptions the provider throws. Each one looks up a resource
 * message through Res.GetString, using the culture from GetCultureInfo, and fills in any argument
 * as text. It then wraps the message with an inherited helper (Argument, InvalidOperation,
 * DataProvider or ArgumentOutOfRange), picked per method.
 */
using System;

namespace IBM.Data.Prireria
{
#region ODC

    sealed internal class ODC : ADP
    {
        /// <summary>
        /// Builds a new CultureInfo from the current culture's LCID on each call, so every message
        /// uses the culture in effect when the exception is created.
        /// </summary>
        static internal System.Globalization.CultureInfo GetCultureInfo()
        {
            return new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.LCID);
        }

        /// <devdoc>Exception factory for client side exceptions based on native</devdoc>

        static internal Exception UnknownSQLType(Ifx32.SQL_TYPE sqltype)
        {
            return Argument(Res.GetString(GetCultureInfo(), "Ifx_UnknownSQLType", sqltype.ToString()));
        }

        static internal Exception ConnectionStringTooLong()
        {
            // The message reports the limit as text, for example "1024" from
            // Ifx32.MAX_CONNECTION_STRING_LENGTH.
            return Argument(Res.GetString(GetCultureInfo(), "IfxConnection_ConnectionStringTooLong", Ifx32.MAX_CONNECTION_STRING_LENGTH.ToString()));
        }

        static internal Exception UnknownURTType(System.Type type)
        {
            return Argument(Res.GetString(GetCultureInfo(), "Ifx_UnknownURTType"));
        }

        /// <summary>
        /// Ifx32.GetDiagErrors throws this when a CLI call returns INVALID_HANDLE, because no
        /// diagnostic records can be read then.
        /// </summary>
        static internal Exception InvalidHandle()
        {
            return Argument(Res.GetString(GetCultureInfo(), "Ifx_InvalidHandle"));
        }

        static internal Exception UnsupportedCommandTypeTableDirect()
        {
            return Argument(Res.GetString(GetCultureInfo(), "Ifx_UnsupportedCommandTypeTableDirect"));
        }

        static internal Exception NegativeArgument()
        {
            return Argument(Res.GetString(GetCultureInfo(), "Ifx_NegativeArgument"));
        }

        static internal Exception InvalidArgument()
        {
            return Argument(Res.GetString(GetCultureInfo(), "Ifx_InvalidArgument"));
        }

        static internal Exception CantSetPropertyOnOpenConnection()
        {
            return InvalidOperation(Res.GetString(GetCultureInfo(), "Ifx_CantSetPropertyOnOpenConnection"));
        }
        /// <summary>
        /// This overload takes the ADO.NET isolation level and goes through Argument; the
        /// Ifx32.SQL_ISOLATION overload below shares the resource key but goes through
        /// DataProvider.
        /// </summary>
        static internal Exception UnsupportedIsolationLevel(System.Data.IsolationLevel isolevel)
        {
            return Argument(Res.GetString(GetCultureInfo(), "Ifx_UnsupportedIsolationLevel", isolevel.ToString()));
        }

        static internal Exception CantEnableConnectionpooling(Ifx32.RETCODE retcode)
        {
            // ConvertRetcodeToString names the listed codes; any other value falls back to the
            // enum's ToString, so NO_DATA gives "NO_DATA" and an undefined 5 gives "5".
            return DataProvider(Res.GetString(GetCultureInfo(), "Ifx_CantEnableConnectionpooling", Ifx32.ConvertRetcodeToString(retcode)));
        }

        static internal Exception CantAllocateEnvironmentHandle(Ifx32.RETCODE retcode)
        {
            return DataProvider(Res.GetString(GetCultureInfo(), "Ifx_CantAllocateEnvironmentHandle", Ifx32.ConvertRetcodeToString(retcode)));
        }

        static internal Exception UnsupportedIsolationLevel(Ifx32.SQL_ISOLATION isolevel)
        {
            return DataProvider(Res.GetString(GetCultureInfo(), "Ifx_UnsupportedIsolationLevel", isolevel.ToString()));
        }

        static internal Exception NotInTransaction()
        {
            return InvalidOperation(Res.GetString(GetCultureInfo(), "Ifx_NotInTransaction"));
        }

        static internal Exception UnknownSQLCType(Ifx32.SQL_C sqlctype)
        {
            return Argument(Res.GetString(GetCultureInfo(), "Ifx_UnknownSQLCType", sqlctype.ToString()));
        }

        static internal Exception UnknownIfxType(IfxType db2type)
        {
            // The type goes into the message as its integer value, not its enum name.
            return ArgumentOutOfRange(Res.GetString(GetCultureInfo(), "Ifx_UnknownIfxType", ((int)db2type).ToString()));
        }

        //
        // Connection String
        //
        internal const string Pwd = "pwd";
    }
#endregion
}//end of namespace
