using System;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Splits an SQL statement into tokens for finding the table name of a command. Tokens are
  /// separated by white space; each of { } ( ) , ; and the double quote is a token of its own,
  /// and a single-quoted literal is one token, so words inside it are never matched. Dots stay
  /// inside a token, so a qualified name such as s.t is one token.
  /// </summary>
  internal sealed class CStringTokenizer
  {
    private const string SingleCharTokens = "{}(),;\"";

    private string m_statement = String.Empty;
    private int m_position = 0;

    internal CStringTokenizer()
    {
    }

    /// <summary>
    /// Setting the statement moves the position back to its start.
    /// </summary>
    internal string Statement
    {
      get { return m_statement; }
      set
      {
        m_statement = (value == null) ? String.Empty : value;
        m_position = 0;
      }
    }

    /// <summary>
    /// Index in the statement just after the last token read.
    /// </summary>
    internal int CurrentPosition
    {
      get { return m_position; }
    }

    /// <summary>
    /// Returns the next token, or null at the end of the statement.
    /// </summary>
    internal string NextToken()
    {
      int start;
      return ReadToken(out start);
    }

    /// <summary>
    /// Checks the first token of the statement, whatever the current position is. On a match
    /// the position is left after that token; otherwise it is left unchanged.
    /// </summary>
    internal bool StartsWith(string token, bool ignoreCase)
    {
      int savedPosition = m_position;
      int start;
      m_position = 0;
      string first = ReadToken(out start);
      if (first != null && String.Compare(first, token, ignoreCase, System.Globalization.CultureInfo.InvariantCulture) == 0)
      {
        return true;
      }
      m_position = savedPosition;
      return false;
    }

    /// <summary>
    /// Reads on from the current position to the next token equal to the given one and returns
    /// the index where it starts, leaving the position after it; -1 (position at the end) if
    /// there is none.
    /// </summary>
    internal int FindTokenIndex(string token, bool ignoreCase)
    {
      int start;
      string current;
      while ((current = ReadToken(out start)) != null)
      {
        if (String.Compare(current, token, ignoreCase, System.Globalization.CultureInfo.InvariantCulture) == 0)
        {
          return start;
        }
      }
      return -1;
    }

    private string ReadToken(out int start)
    {
      int length = m_statement.Length;
      while (m_position < length && Char.IsWhiteSpace(m_statement[m_position]))
      {
        m_position++;
      }
      start = m_position;
      if (m_position >= length)
      {
        return null;
      }

      char c = m_statement[m_position];
      if (SingleCharTokens.IndexOf(c) >= 0)
      {
        m_position++;
      }
      else if (c == '\'')
      {
        // A literal runs to the closing quote; a doubled quote inside it is part of the text.
        m_position++;
        while (m_position < length)
        {
          if (m_statement[m_position] == '\'')
          {
            if (m_position + 1 < length && m_statement[m_position + 1] == '\'')
            {
              m_position += 2;
              continue;
            }
            m_position++;
            break;
          }
          m_position++;
        }
      }
      else
      {
        while (m_position < length
               && !Char.IsWhiteSpace(m_statement[m_position])
               && SingleCharTokens.IndexOf(m_statement[m_position]) < 0
               && m_statement[m_position] != '\'')
        {
          m_position++;
        }
      }
      return m_statement.Substring(start, m_position - start);
    }
  }
}
