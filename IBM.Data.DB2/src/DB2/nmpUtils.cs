using System;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Conversions shared by the connection string, the connection settings and the command.
  /// </summary>
  internal static class nmpUtils
  {
    /// <summary>
    /// Keyword text of a FitHighPrecisionType setting: the member name (ReturnException,
    /// WithTruncate, AsString), or an empty string when it is not set.
    /// </summary>
    internal static string FitHighPrecisionType_GetStringKeyValue(CS_FitHighPrecisionType value)
    {
      if (value == CS_FitHighPrecisionType.UnInitialized)
      {
        return String.Empty;
      }
      return value.ToString();
    }

    /// <summary>
    /// Parses a FitHighPrecisionType keyword value, ignoring case and surrounding blanks. Null
    /// or blank resets the setting; any other text that names no setting is an invalid option.
    /// </summary>
    internal static CS_FitHighPrecisionType FitHighPrecisionType_SetStringKeyValue(string value)
    {
      if (value == null || value.Trim().Length == 0)
      {
        return CS_FitHighPrecisionType.UnInitialized;
      }

      CS_FitHighPrecisionType result;
      if (!EnumTryNameParse<CS_FitHighPrecisionType>(value.Trim(), true, out result)
          || result == CS_FitHighPrecisionType.UnInitialized)
      {
        throw ADP.InvalidConnectionOption("FitHighPrecisionType");
      }
      return result;
    }

    /// <summary>
    /// Like Enum.TryParse, but only member names are accepted: numeric text and comma lists
    /// fail.
    /// </summary>
    internal static bool EnumTryNameParse<T>(string name, bool ignoreCase, out T result) where T : struct
    {
      result = default(T);
      if (name == null)
      {
        return false;
      }

      StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
      foreach (string member in Enum.GetNames(typeof(T)))
      {
        if (String.Equals(member, name, comparison))
        {
          result = (T)Enum.Parse(typeof(T), member);
          return true;
        }
      }
      return false;
    }
  }
}
