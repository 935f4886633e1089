using System;
using System.IO;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// A TextReader over a character value, used to build an IfxXmlTextReader. The source is
  /// either a value held in memory (a parameter value) or a character column of the current
  /// row of an IfxDataReader, read piece by piece with GetChars. For a reader column with both
  /// root tags set (IfxDataReader.RootTagStart/RootTagEnd), the text is wrapped in them the way
  /// IfxStream wraps byte columns: a leading XML declaration found in the first 100 characters
  /// stays in front of the start tag.
  /// </summary>
  internal sealed class IfxTextReader : TextReader
  {
    private const int INIT_BUFFER_SIZE = 100;

    private const uint CtorValueTraceId = 446824448u + (uint)TraceID.SQLT_NMP_IfxTextReader_IfxTextReader1;
    private const uint CtorReaderTraceId = 446824448u + (uint)TraceID.SQLT_NMP_IfxTextReader_IfxTextReader2;
    private const uint ReadTraceId = 446824448u + (uint)TraceID.SQLT_NMP_IfxTextReader_Read;

    // reader column source
    private IfxDataReader m_datareader = null;
    private int m_iCol;
    private bool m_bCloseDataReader;

    // in-memory source
    private string m_value = null;

    // characters already taken from the source
    private long m_iSourcePos = 0;
    private bool m_bEOF = false;

    // text to hand out before the rest of the source, and after its end
    private string m_prefix = null;
    private int m_iPrefixPos = 0;
    private string m_suffix = null;
    private int m_iSuffixPos = 0;
    private bool m_bInitialized = false;

    /// <summary>
    /// Reads the text of a value: a string or char[] as is, anything else as its ToString().
    /// </summary>
    internal IfxTextReader(object value)
    {
      bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bIfxTraceOn)
        IfxTrace.PDEntry1(CtorValueTraceId, 1u, 0, value);

      if (value == null || value is DBNull)
        throw ADP.ArgumentNull("value");

      if (value is char[])
        m_value = new string((char[])value);
      else
        m_value = value.ToString();

      if (bIfxTraceOn)
        IfxTrace.PDExit(CtorValueTraceId, 0, 0);
    }

    /// <summary>
    /// Reads a character column of the reader's current row. With bCloseDR the reader is closed
    /// once the text has been read to its end, or when this reader is closed.
    /// </summary>
    internal IfxTextReader(IfxDataReader reader, int column, bool bCloseDR)
    {
      bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bIfxTraceOn)
        IfxTrace.PDEntry3(CtorReaderTraceId, 1u, 0, reader, 13u, 0, column, 34u, 0, bCloseDR);

      if (null == reader)
        throw ADP.ArgumentNull("reader");
      if (column < 0 || column >= reader.FieldCount)
        throw ADP.IndexOutOfRange(column);
      // only character columns; byte and xml columns are read through IfxStream
      if (reader.GetFieldType(column) != typeof(string))
        throw ADP.NotSupported();

      m_datareader = reader;
      m_iCol = column;
      m_bCloseDataReader = bCloseDR;

      if ((null != reader.RootTagStart) && (null != reader.RootTagEnd))
      {
        m_prefix = reader.RootTagStart;
        m_suffix = reader.RootTagEnd;
      }

      if (bIfxTraceOn)
        IfxTrace.PDExit(CtorReaderTraceId, 0, 0);
    }

    public override int Read()
    {
      char[] one = new char[1];
      return (Read(one, 0, 1) == 0) ? -1 : one[0];
    }

    public override int Read(char[] buffer, int index, int count)
    {
      bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bIfxTraceOn)
        IfxTrace.PDEntry2(ReadTraceId, 13u, 0, index, 13u, 0, count);

      if (buffer == null)
        throw ADP.ArgumentNull("buffer");
      if (index < 0)
        throw ADP.ArgumentOutOfRange("index");
      if (count < 0 || count > buffer.Length - index)
        throw ADP.ArgumentOutOfRange("count");

      if (!m_bInitialized)
      {
        m_bInitialized = true;
        if (m_prefix != null)
        {
          // The first characters of the source go into the prefix, so an XML declaration
          // among them can be put before the start tag.
          char[] head = new char[INIT_BUFFER_SIZE];
          int headLen = ReadSource(head, 0, INIT_BUFFER_SIZE);
          string headStr = new string(head, 0, headLen);
          int declEnd = 0;
          int startDecl = headStr.IndexOf("<?");
          int endDecl = headStr.IndexOf("?>");
          if (startDecl != -1 && endDecl != -1)
            declEnd = endDecl + 2;
          m_prefix = headStr.Substring(0, declEnd) + m_prefix + headStr.Substring(declEnd);
        }
      }

      int total = 0;

      if (m_prefix != null && m_iPrefixPos < m_prefix.Length && count > 0)
      {
        int n = Math.Min(count, m_prefix.Length - m_iPrefixPos);
        m_prefix.CopyTo(m_iPrefixPos, buffer, index, n);
        m_iPrefixPos += n;
        index += n;
        count -= n;
        total += n;
      }

      if (count > 0)
      {
        int n = ReadSource(buffer, index, count);
        index += n;
        count -= n;
        total += n;
      }

      if (m_bEOF && m_suffix != null && m_iSuffixPos < m_suffix.Length && count > 0)
      {
        int n = Math.Min(count, m_suffix.Length - m_iSuffixPos);
        m_suffix.CopyTo(m_iSuffixPos, buffer, index, n);
        m_iSuffixPos += n;
        total += n;
      }

      if (bIfxTraceOn)
        IfxTrace.PDExit(ReadTraceId, total, 0);
      return total;
    }

    /// <summary>
    /// Copies up to count characters from the source; fewer than asked means the end was
    /// reached, and the reader is then closed if this object owns it.
    /// </summary>
    private int ReadSource(char[] buffer, int index, int count)
    {
      if (m_bEOF || count == 0)
        return 0;

      int n;
      if (m_datareader != null)
      {
        n = unchecked((int)m_datareader.GetChars(m_iCol, m_iSourcePos, buffer, index, count));
      }
      else
      {
        n = (int)Math.Min((long)count, m_value.Length - m_iSourcePos);
        m_value.CopyTo((int)m_iSourcePos, buffer, index, n);
      }
      m_iSourcePos += n;

      if (n < count)
      {
        m_bEOF = true;
        CloseDataReader();
      }
      return n;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
        CloseDataReader();
      base.Dispose(disposing);
    }

    private void CloseDataReader()
    {
      if (m_bCloseDataReader == true && m_datareader != null)
      {
        m_datareader.Close();
      }
      m_datareader = null;
      m_bEOF = true;
    }
  }
}
