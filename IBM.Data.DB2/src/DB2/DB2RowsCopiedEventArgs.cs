using System;


namespace IBM.Data.DB2
{
  public class DB2RowsCopiedEventArgs : EventArgs
  {
    /// <summary>
    /// Fixed at construction; only the internal constructor sets it, so handlers can read the count
    /// but never change it.
    /// </summary>
    private int m_rowsCopied;
    /// <summary>
    /// Starts false, so the copy keeps going unless a handler sets Abort to true.
    /// </summary>
    private bool m_Abort = false;
  
    /// <summary>
    /// This constuctor should only called internally
    /// </summary>
    internal DB2RowsCopiedEventArgs(int rowCopied)
    {
      m_rowsCopied = rowCopied;
    }
    /// <summary>
    /// Gets or sets the value of Abort property
    /// </summary>
    public bool Abort
    {
      get
      {
        return m_Abort;
      }
      set
      {
        m_Abort = value;
      }
    }
    public int RowsCopied
    {
      get
      {
        return m_rowsCopied;
      }
    }
  }
}
