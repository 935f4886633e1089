using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Security.Permissions;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;

namespace IBM.Data.Prireria
{  
public class IfxResource : IEnumerator {
  // Constants
  private const string DEFAULT_RESOURCE_FILE_NAME = "db2vsnls.xml";
  internal const string Ifx_PATH_KEY = @"SOFTWARE\IBM\DB2";

  // private variables
  private XmlNode m_topNode, m_currNode;
  
  // constructors
  public IfxResource() : this(System.Globalization.CultureInfo.CurrentCulture, null, null) {}
  public IfxResource(String szResFileName)             
     : this(System.Globalization.CultureInfo.CurrentCulture, szResFileName, null) {}
  public IfxResource(String szResFileName, String szMsgPath)
     : this(System.Globalization.CultureInfo.CurrentCulture, szResFileName, szMsgPath) {}
  public IfxResource(System.Globalization.CultureInfo cultureInfo, string szResFileName)
     : this(cultureInfo, szResFileName, null) {}

  [System.Security.SecuritySafeCritical]   // auto-generated
  public IfxResource(System.Globalization.CultureInfo cultureInfo, String szResFileName, String szMsgPath) {
    
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry3(446891162u, 
                        6u, 0, cultureInfo,
                        6u, 0, szResFileName,
                        6u, 0, szMsgPath);
    // End Debug Trace

    if (szResFileName == null)
      szResFileName = DEFAULT_RESOURCE_FILE_NAME;

    // we need to find the msg directory, which should be
    // located from where the provider was loaded
    if (szMsgPath == null)
      szMsgPath = GetMsgPath(cultureInfo, szResFileName);
    
    // Construct Path from Message path and File Name.
    String fullXmlFileName = Path.Combine(szMsgPath, szResFileName);

    FileStream fs = null;
    // Since the XML files are considered to be a part of Resource file.
    // throw a IOException if they can't be read.
    FileIOPermission fIOperm = new FileIOPermission(FileIOPermissionAccess.Read, fullXmlFileName);
    // The assert covers only reading this one file and is reverted in the finally block, so the
    // load works even when callers lack file permission.
    fIOperm.Assert();
    try {
      try {
        fs = new FileStream(fullXmlFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
      }
      catch (IOException) {
        // Only IOException is rewrapped with the file name; other failures, such as access being
        // denied, pass through unchanged.
        throw new IOException("SQL0035N  The file \"" + fullXmlFileName + "\" cannot be opened.");
      }
      // handle Ifx nls type
      XmlDocument xdoc = new XmlDocument();
      // No resolver, so DTDs and external entities named in the file are not fetched while
      // loading.
      xdoc.XmlResolver = null;
      xdoc.Load(fs);
      fs.Close();

      string xpath = "/NLS_STRINGS";
        
      // store the top node
      m_topNode = xdoc.SelectSingleNode(xpath);
    
      // Initialize the Current Node for MoveNext
      m_currNode = m_topNode;
    }
    finally {
      System.Security.CodeAccessPermission.RevertAssert();

      // Debug Trace
      if (dbTraceOn)
        IfxTrace.PDExit(446891162u, 0, startTime);
    } // end try..finally
    // End Debug Trace
  }
  

  //helper function for retrieving Registry SubKey
  //we open the subKey in HKEY_LOCAL_MACHINE
  [System.Security.SecuritySafeCritical]  // auto-generated
  internal static String GetRegistryValue(string subKey, string keyName) {
    RegistryKey parentKey = Registry.LocalMachine;
    RegistryKey childKey = null;

    String value = null;

    String pKeyName = parentKey.Name;
    String regKeyName = pKeyName + "\\" + subKey;

    // The read assert is scoped to this one key and reverted in the finally block.
    RegistryPermission rPermission = new RegistryPermission(RegistryPermissionAccess.Read, regKeyName);
    rPermission.Assert();
    try {
      childKey = parentKey.OpenSubKey(subKey);
      if (childKey != null) {
        // Returns null when the key or the value is missing; the cast throws if the value is not a
        // string.
        value = (String)childKey.GetValue(keyName);
        childKey.Close();
      }
    }
    finally {
      System.Security.CodeAccessPermission.RevertAssert();
    }

    return value;
  }
 
  //helper function for retrieving Registry SubKeys
  //we open the subKey of HKEY_LOCAL_MACHINE
  [System.Security.SecuritySafeCritical]  // auto-generated
  internal static String[] GetRegistryKeys(string subKey) {
    RegistryKey parentKey = Registry.LocalMachine;
    RegistryKey childKey = null;
    
    String[] value = null;

    String pKeyName = parentKey.Name;
    String regKeyName = pKeyName + "\\" + subKey;

    RegistryPermission rPermission = new RegistryPermission(RegistryPermissionAccess.Read, regKeyName);
    rPermission.Assert();
    try {
      childKey = parentKey.OpenSubKey(subKey);
      if (childKey != null) {
        // Returns null, not an empty array, when the subkey does not exist.
        value = childKey.GetSubKeyNames();
        childKey.Close();
      }
    }
    finally {
      System.Security.CodeAccessPermission.RevertAssert();
    }

    return value;
  }

  //helper function for retrieving NLS file location
  [System.Security.SecuritySafeCritical]  // auto-generated
  private static String GetMsgPath(System.Globalization.CultureInfo cultureInfo, String szResFileName) {
    // DB2 provider
    String szMsgPath; // return value
    String szProviderPath = null;
    IfxConnPool connPool = null;

    // If the DB2 Provider has not been loaded yet:
    if (UnsafeNativeMethods.IfxInterop.szLoadedIfxPath == null)
      // Load the DB2 Provider
      connPool = new IfxConnPool();

    szProviderPath = UnsafeNativeMethods.IfxInterop.szLoadedIfxPath;

    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn) {
      IfxTrace.PDEntry(446825627u);
      IfxTrace.PDData1(446825627u,
                       10u, 
                       6u, 
                       0, 
                       szProviderPath); 
    }
    // End Debug Trace

    if (szProviderPath != null) {
      // Makes sure the path ends in a separator so "msg" is not joined onto the last folder name.
      if (szProviderPath.EndsWith("\\") == false)
        szProviderPath += Path.DirectorySeparatorChar;

      // szProviderPath ends with the correct directory separator

      // we need to find the msg directory which should be
      // located from where the provider was loaded

      // First Try the directory associated with the passed in culture Info
      SecurityPermission secPerm = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
      secPerm.Assert();
      try {
        // Maps the culture's LCID to the locale folder name under msg; the cast keeps only the low
        // 16 bits of the LCID.
        IntPtr pLocale = UnsafeNativeMethods.IfxLocale.sqloGetNormalizedLangFromLangId((short)cultureInfo.LCID);
        String sLocale = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pLocale);

        szMsgPath = (szProviderPath
          + "msg"
          + Path.DirectorySeparatorChar
          + sLocale);

        // Falls back to en_US without checking that it exists; if it is missing the constructor
        // fails when opening the file.
        if (File.Exists(Path.Combine(szMsgPath, szResFileName)) == false)
          // If the Full File Name is not there then try the en_US dir.
          szMsgPath = (szProviderPath
            + "msg" + Path.DirectorySeparatorChar
            + "en_US");
      }
      finally {
        System.Security.CodeAccessPermission.RevertAssert();
      } // end try..finally
    } // end if
    else {
      // With no provider path the file name is combined with an empty directory, so it is looked
      // up relative to the current directory.
      szMsgPath = "";
    } // end else

    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit1(446825627u, 0, startTime, 
                       6u, 0, szMsgPath);
    // End Debug Trace

    return szMsgPath;
  } //end GetMsgPath
  
  public String GetString(String stringID) {
    return GetString(stringID, null);
  }

  /// <summary>
  /// Gets the localized string corresponding to the given string ID value
  /// with the given substring replacements
  /// </summary>
  /// <param name="stringID">string ID of localized string to be retrieved</param>
  /// <param name="subStrings">the replacements for %1, %2, ...</param>
  public String GetString(String stringID, String[] subStrings) {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry2(446891719u, 
                        6u, 0, stringID,
                        6u, 0, subStrings);
    // End Debug Trace
    
    try {
      // Mapping IFX identifiers back to DB2 identifiers for the lookup ("Ifx" to "DB2", "Prireria" to "DB2Types")
      stringID = stringID.Replace("Ifx", "DB2");
      // The file's keys use the other product's names, so incoming "Ifx" and "Prireria" are
      // rewritten first; "Ifx" goes before "Prireria" so the longer name is not split. Example:
      // "IfxConnection_Open" looks up "DB2Connection_Open".
      stringID = stringID.Replace("Prireria", "DB2Types");
      
      // pull out the node corresponding to the string ID
      XmlNode xnode = m_topNode.SelectSingleNode(stringID);
      
      // get the inner text and trim it
      String hr = xnode.InnerText.Trim();

      // Changing DB2 Error Messages to IFX Error Messages in .NET
      if (hr != null) {
        // Line breaks inside the XML text are removed, and every "DB2" in the message text is
        // shown as "Ifx", so messages read with the product name this provider exposes.
        hr = hr.Replace("\r\n", ""); // getting rid of "\r\n"
        hr = hr.Replace("DB2", "Ifx");
      }

      // if no sub strings, then just return the message
      if (subStrings == null)
        return hr;

      for (int i = 0; i < subStrings.Length; i++)
      {
        String subString = subStrings[i];

        // Placeholders are filled in order %1, %2, and so on, with plain text replacement, so with
        // ten or more substrings "%1" also matches the start of "%10" and overwrites it first.
        hr = hr.Replace("%" + (i + 1), subString);
      }
      return hr;
    }
    catch (System.Exception) {
      // Any failure, including a missing node (null InnerText), a bad XPath from the ID or a null
      // stringID, becomes this one generic exception; callers in CNLS map it to "UnknownID".
      throw new System.Exception("SQL10007N Message \"" + stringID + "\" could not be retrieved.  Reason code: \"4\".");
    } // end try..catch
    finally {
      // Debug Trace
      if (dbTraceOn)
        IfxTrace.PDExit(446891719u, 0, startTime);
      // End Debug Trace
    }
  }
 
  public Object Current {
    get {
      // Debug Trace
      bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
      ulong startTime = 0;
      if (dbTraceOn)
        IfxTrace.PDEntry(446891720u);
      // End Debug Trace
      if (m_currNode == m_topNode || m_currNode == null) {
        // Debug Trace
        if (dbTraceOn)
          IfxTrace.PDExit(446891720u, -1, startTime);
        // End Debug Trace
        throw new System.InvalidOperationException();
      }
      // Debug Trace
      if (dbTraceOn)
        IfxTrace.PDExit(446891720u, 0, startTime);
      // End Debug Trace
      return m_currNode.Name + ": " + m_currNode.InnerText.Trim();
    }
  }

  public bool MoveNext()
  {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry(446891721u);
    // End Debug Trace
    bool moved;
    // A null current node means the walk has ended or no NLS_STRINGS root was found, so it stays
    // ended until Reset.
    if (m_currNode != null) {
      // Point the Current Node to the Next String Message XmlNode (skip #comment node types)
      if (m_currNode != m_topNode)
        m_currNode = m_currNode.NextSibling;
      else
        m_currNode = m_topNode.FirstChild; 

      // Only comment nodes are skipped; whitespace or other non-element siblings would still be
      // returned by Current.
      while (m_currNode != null && m_currNode.Name == "#comment") 
          m_currNode = m_currNode.NextSibling;

      if (m_currNode != null) {
          moved = true;
      }
      else {
          moved = false;
      }
    }
    else {
        moved = false;
    }
    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit1(446891721u, 0, startTime, 
                       34u, 0, moved);
    // End Debug Trace
    return moved;

  }

  public void Reset()
  {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry(446891722u);
    // End Debug Trace
    // Reset Current Node back to Top Node
    m_currNode = m_topNode;
    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit(446891722u, 0, startTime);
    // End Debug Trace
  }

  public IEnumerator GetEnumerator() {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry(446891723u); 
    // End Debug Trace
    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit(446891723u, 0, startTime); 
    // End Debug Trace
    return this;
  }
}
  
/// <summary>
/// Holds one process-wide resource built lazily from the locale, file name and location set
/// beforehand; setters called after the first load have no effect.
/// </summary>
public class CNLS
{
  public static IfxResource m_resource;
  private static String m_locale;
  private static String m_localeFileName;
  private static String m_location;
  
  public static void SetLocale(String locale) {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry1(446891724u,
                        6u, 0, 
                        locale);
    // End Debug Trace
    CNLS.m_locale = locale;
    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit(446891724u, 0, startTime);
    // End Debug Trace
  }
  
  public static void SetLocaleFileName(String fileName) {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry1(446891725u,
                        6u, 0, 
                        fileName);
    // End Debug Trace
    m_localeFileName = fileName;
    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit(446891725u, 0, startTime);
    // End Debug Trace
  }
  
  public static void SetLocaleFileLocation(String location) {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry1(446891726u,
                        6u, 0, 
                        location);
    // End Debug Trace
    m_location = location;
    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit(446891726u, 0, startTime);
    // End Debug Trace
  }
  
  public static void Initialize()
  {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry(446891727u);
    // End Debug Trace
    if (m_resource == null) {
        if (m_locale == null) {
            m_resource = new IfxResource(m_localeFileName, m_location);
        }
        else {
            // A locale name the runtime does not recognize makes the CultureInfo constructor throw
            // here, before any lookup.
            m_resource = new IfxResource(new System.Globalization.CultureInfo(m_locale), m_localeFileName, m_location);
        }
    }
    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit(446891727u, 0, startTime);
    // End Debug Trace
  }
  
  /// <summary>
  ///   Loads a string based on localization and string id.  If an error occurs,
  ///   "UnknownID" is returned.
  /// </summary>
  public static String loadString(String stringID)
  {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry1(446891728u,
                        6u, 0,
                        stringID);
    // End Debug Trace
    if (m_resource == null)
      Initialize();

    String hr;
    try {
        // Lookup failures become "UnknownID", but a failure while building the resource in
        // Initialize is not caught and reaches the caller.
        hr = m_resource.GetString(stringID);
    }
    catch {
        hr = "UnknownID";
    }
    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit1(446891728u, 0, startTime, 
                       6u, 0, hr);
    // End Debug Trace
    return hr;
  }

  public static String loadString(String stringID, String[] subStrings)
  {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry2(446891728u, 
                        6u, 0, stringID,
                        6u, 0, subStrings);
    // End Debug Trace
    if (m_resource == null)
      Initialize();

    String hr;
    try {
        hr = m_resource.GetString(stringID, subStrings);
    }
    catch {
        hr = "UnknownID";
    }
    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit1(446891728u, 0, startTime, 
                       6u, 0, hr);
    // End Debug Trace
    return hr;
  }

  public static String loadStringControlText(String stringID, Control control) 
  {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry2(446891729u,
                        6u, 0, stringID,
                        6u, 0, control);
    // End Debug Trace
    if (m_resource == null)
      Initialize();

    try {
        // The control text gets either the message or "UnknownID"; a null control throws.
        control.Text = m_resource.GetString(stringID);
    }
    catch {
        control.Text = "UnknownID";
    }
     // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit1(446891729u, 0, startTime, 
                       6u, 0, control.Text);
    // End Debug Trace
   return control.Text;
  }
}

/// <summary>
/// Keeps one loaded resource per culture, all from the same file, so each culture's XML is parsed
/// only once.
/// </summary>
public class IfxResources : IEnumerator
{
  private const String IfxNMP_RESOURCE_FILE = "db2nmp.xml";
  private String m_resFileName = IfxNMP_RESOURCE_FILE;
  private System.Collections.Generic.Dictionary<System.Globalization.CultureInfo, IfxResource> m_resourceTable = new System.Collections.Generic.Dictionary<System.Globalization.CultureInfo, IfxResource>();
  private System.Globalization.CultureInfo m_defaultCulture = System.Globalization.CultureInfo.CurrentCulture;

  public IfxResources()
  {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry(446891730u);
    // End Debug Trace
    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit(446891730u, 0, startTime);
    // End Debug Trace
  }
  
  public IfxResources(System.Globalization.CultureInfo cultureInfo)
  {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry1(446891731u, 
                        6u, 0, cultureInfo);
    // End Debug Trace
    m_defaultCulture = cultureInfo;
    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit(446891731u, 0, startTime);
    // End Debug Trace
  }

  public IfxResources(String resFileName)
  {
    // Debug Trace
    bool dbTraceOn = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
    ulong startTime = 0;
    if (dbTraceOn)
      IfxTrace.PDEntry1(446891732u, 
                        6u, 0, resFileName);
    // End Debug Trace
    m_resFileName = resFileName;
    // Debug Trace
    if (dbTraceOn)
      IfxTrace.PDExit(446891732u, 0, startTime);
    // End Debug Trace
  }

  public String GetString(String stringID)
  {
    return (GetResource(m_defaultCulture).GetString(stringID, null));
  }

  public String GetString(String stringID, String[] tokens)
  {
    return (GetResource(m_defaultCulture).GetString(stringID, tokens));
  }

  public String GetString(System.Globalization.CultureInfo cultureInfo, String stringID)
  {
    return (GetResource(cultureInfo).GetString(stringID, null));
  }

  public String GetString(System.Globalization.CultureInfo cultureInfo, String stringID, String[] tokens)
  {
    return (GetResource(cultureInfo).GetString(stringID, tokens));
  }

  private IfxResource GetResource(System.Globalization.CultureInfo cultureInfo)
  {
    IfxResource resource;
    // Reads and adds happen under one lock, so only one thread builds a given culture's resource
    // and no read meets a write. The dictionary is not made for reads during a write.
    lock (this) {
      if (m_resourceTable.ContainsKey(cultureInfo)) {
        resource = (IfxResource)m_resourceTable[cultureInfo];
      }
      else {
        resource = new IfxResource(cultureInfo, m_resFileName);
        m_resourceTable.Add(cultureInfo, resource);
      }
    } // end lock
    return resource; 
  }

  public Object Current {
    get {
      // Enumeration always uses the default culture's resource, whose position is shared by every
      // caller of this object.
      return GetResource(m_defaultCulture).Current;
    }
  }
  
  public bool MoveNext()
  {
    return GetResource(m_defaultCulture).MoveNext();
  }

  public void Reset()
  {
    GetResource(m_defaultCulture).Reset();
  }

  public IEnumerator GetEnumerator() {
    return this;
  }
}
} // namespace IBM.Data.Prireria
