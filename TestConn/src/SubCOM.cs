/*
 * Opens a DB2 connection from inside a COM+ serviced component that requires a transaction,
 * returning 0 if the connection opens and closes and -1 if opening fails. Its failure path matches
 * DB2TransactionScope.Open: the exception text is printed and, when it contains "SQL0998", the
 * MSDTC XADLL registry entry for db2app.dll is checked and the result printed.
 */
using System;
using System.EnterpriseServices;
using IBM.Data.DB2;

namespace TestConn
{
    /// <summary>
    /// TransactionOption.Required makes COM+ run the component in a transaction, joining the
    /// caller's if there is one or starting a new one, so Open runs under it.
    /// </summary>
    [Transaction(TransactionOption.Required)]
    public class SubCOM : ServicedComponent
    {
        public int Open(string connstr)
        {
            DB2Connection conn = new DB2Connection(connstr);
            try
            {
                // Only the open is guarded; a failure here becomes the -1 return instead of an
                // exception.
                conn.Open();
                Console.WriteLine("\n        SubCOM: Connected to database.");
            }
            catch (Exception comex)
            {
                // When using a trusted connection communications 
                // to the DB2 server from the client is being done thru a service. 
                // Most likely is the COM+ service under the user SYSTEM. 
                // This user does not have the necessary rights to do the communications
                // The follwing is to provide additional info to the user.
                Console.WriteLine("        SubCOM: Failed to open connection to database!");
                String comerr = comex.ToString();
                Console.WriteLine(comerr);
                Console.WriteLine();
                // Open failures without "SQL0998" in their text skip the registry check and return
                // -1 after printing the exception.
                bool diag = comerr.IndexOf("SQL0998") >= 0;
                if (diag)
                {
                    String dllName = DB2ConnPool.InternalOperation7();
                    // Trailing backslashes are removed before appending, e.g. "C:\SQLLIB\" gives
                    // "C:\SQLLIB\bin\db2app.dll".
                    if (dllName.EndsWith(@"\")) dllName = dllName.TrimEnd(new char[] { '\\' });
                    dllName += @"\bin\db2app.dll";
                    Console.WriteLine("        Looking for XADLL key for " + dllName);
                    String xaKeyRoot = @"SOFTWARE\Microsoft\MSDTC\XADLL";
                    // A null result is reported as the key set missing; otherwise the value whose
                    // name is the DLL path is fetched.
                    String[] keys = Program.GetRegistryKeys(xaKeyRoot);
                    if (keys != null)
                    {
                        String keyval = Program.GetRegistryValue(xaKeyRoot, dllName);
                        if (keyval != null)
                        {
                            // Correct means the value equals the DLL path itself, ignoring case
                            // under the invariant culture.
                            if (String.Compare(keyval, dllName, true, new System.Globalization.CultureInfo("")) == 0)
                            {
                                Console.WriteLine("           Correct entry found");
                                Console.WriteLine("           Check if XA Transactions are enabled:");
                                Console.WriteLine("              Windows 7, 2008, Vista -");
                                Console.WriteLine("                Component Services, Computers, My Computer, Distributed Transaction Coordinator, Local DTC");
                                Console.WriteLine("                Properties, Security tab, Enable XA Transactions");
                                Console.WriteLine("              Other windows versions -");
                                Console.WriteLine("                Component Services, Computers, My computer, Properties");
                                Console.WriteLine("                MSDTC tab, Security configuration, Enable XA Transactions");
                            }
                            else
                            {
                                Console.WriteLine("        Incorrect registry entry for " + dllName + " in " + xaKeyRoot);
                                Console.WriteLine("           is: " + keyval + ", should be " + dllName);
                            }
                        }
                        else
                        {
                            Console.WriteLine("        Missing registry entry for " + dllName + " in " + xaKeyRoot);
                        }
                    }
                    else
                    {
                        Console.WriteLine("        Missing registry key set " + xaKeyRoot);
                    }
                }
                return -1;
            }

            // Reached only after a successful open; an exception from Close is not caught and
            // reaches the caller.
            conn.Close();
            Console.WriteLine("        SubCOM: Connection Closed.");
            return 0;
        }
    }
}
