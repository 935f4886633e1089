using System;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// One row of the DD type table (IfxDataDescriptor.g_DDTypeInfo): what a DD type code maps to
  /// on the provider and .NET side.
  /// </summary>
  internal sealed class DDTypeInfo
  {
    internal readonly IfxType IfxType;
    internal readonly string TypeName;
    internal readonly Type DataType;
    internal readonly DWTypes DWType;
    internal readonly short Precision;
    internal readonly short Scale;

    private readonly bool m_isLong;
    private readonly bool m_isLocator;
    private readonly bool m_isLobOrXml;

    /// <summary>
    /// isLong marks long columns (long varchar, LOB, XML), isLocator the LOB locator types and
    /// isLobOrXml the LOB and XML values that travel as external data.
    /// </summary>
    internal DDTypeInfo(IfxType ifxType, string typeName, Type dataType, DWTypes dwType,
                        bool isLong, bool isLocator, bool isLobOrXml, int precision, int scale)
    {
      IfxType = ifxType;
      TypeName = typeName;
      DataType = dataType;
      DWType = dwType;
      m_isLong = isLong;
      m_isLocator = isLocator;
      m_isLobOrXml = isLobOrXml;
      Precision = (short)precision;
      Scale = (short)scale;
    }

    internal bool IsLong()
    {
      return m_isLong;
    }

    internal bool IsLocator()
    {
      return m_isLocator;
    }

    internal bool IsLobOrXml()
    {
      return m_isLobOrXml;
    }
  }
}
