/*
 * Keeps a text buffer of "| " markers that reflects call nesting, plus a depth counter; Indent and
 * UnIndent change both together, and ToString adds the current tick count in front when the shared
 * static flag is set.
 */
using System;
using System.Security.Permissions;
using System.Text;
using IBM.Data.DB2;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Indenting string builder for trace output, optionally prefixed with a timestamp
  /// </summary>
  internal class DB2StringBuilderTS
  {
    private const string szIndent = "| ";
    private StringBuilder sb;
    internal static bool bTS = false;

    internal int indentDepth;

    internal DB2StringBuilderTS()
    {
      // The buffer starts with one marker while the depth is zero, so depth n shows n+1 markers.
      sb = new StringBuilder(szIndent);
      indentDepth = 0;
    }

    internal void Indent()
    {
      indentDepth++;
      sb.Append(szIndent);
    }

    internal void UnIndent()
    {
      indentDepth--;
      if (indentDepth < 0)
        indentDepth = 0;
      // Drops the last two characters, whatever they are, so it removes a marker only if the
      // buffer ends in one; a shorter buffer is emptied instead.
      if (sb.Length < szIndent.Length)
        sb.Length = 0;
      else
        sb.Remove(sb.Length - szIndent.Length, szIndent.Length);
    }

    internal void Append(string szData)
    {
      sb.Append(szData);
    }

    internal void Remove(int iStart, int iLen)
    {
      sb.Remove(iStart, iLen);
    }

    internal int CallDepth()
    {
      return indentDepth;
    }

    internal int Length
    {
      get
      {
        // Adds the digit count of the current ticks, such as 18, so the result also covers the
        // timestamp that ToString would put in front.
        return sb.Length + (bTS ? System.DateTime.Now.Ticks.ToString().Length : 0);
      }
    }

    public override string ToString()
    {
      if (!bTS)
        return sb.ToString();
      else
        return System.DateTime.Now.Ticks + " " + sb.ToString();
    }
  }
}
