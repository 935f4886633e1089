/*
 * Exception hierarchy for the provider's value types, rooted in SystemException. All constructors
 * are internal, so only this assembly raises these exceptions. The parameterless constructors take
 * their message from a resource string selected by key, and the string overloads take the message
 * directly.
 */
using System;

using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  public class DB2TypeException : SystemException
  {
    internal DB2TypeException( string message) : base( message ) { }
  } // DB2TypeException

  public class DB2NullValueException : DB2TypeException
  {
    internal DB2NullValueException() : base(Res.GetString("DB2Types_NullValue")) {}
    internal DB2NullValueException( string message) : base ( message ) { }
  } // DB2NullValueException

  public class DB2TruncateException : DB2TypeException
  {
    internal DB2TruncateException() : base(Res.GetString("DB2Types_TruncateValue")) { }
    internal DB2TruncateException( string message) : base ( message ) { }
  } // DB2TruncateException

  public class DB2FormatException : DB2TypeException
  {
    internal DB2FormatException() : base(Res.GetString("DB2Types_InvalidFormat")) { }
    internal DB2FormatException( string message) : base ( message ) { }
  } // DB2FormatException

} // namespace
