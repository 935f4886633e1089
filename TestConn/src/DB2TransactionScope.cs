/*
 * Opens a DB2 connection inside an ambient System.Transactions scope and returns 0 if it opens and
 * closes, or -1 if opening fails. On failure it prints the exception text. When that text contains
 * "SQL0998", it looks up the MSDTC XADLL registry entry for the DB2 client's db2app.dll through
 * Program's registry helpers and prints advice based on what it finds. The scope is completed only
 * after a successful open. The failure path returns from inside the scope, so the scope is
 * disposed without Complete being called.
 */
using System;
using System.Transactions;
using IBM.Data.DB2;
using System.EnterpriseServices;

namespace TestConn
{
    public class DB2TransactionScope
    {
        public int Open(string connstr)
        {
            DB2Connection conn;

            // create a TransactionScope to manage this transaction
            using (System.Transactions.TransactionScope transactionScope =
                   new System.Transactions.TransactionScope())
            {
                // open the DB2 connection within this transaction
                using (conn = new DB2Connection(connstr))
                {
                    // Only the open is guarded: a failure here is reported and turned into the -1
                    // return, while exceptions from later steps still reach the caller.
                    try
                    {
                        conn.Open();
                    }
                    catch (Exception scopeex)
                    {
                        // When using a trusted connection communications 
                        // to the DB2 server from the client is being done thru a service. 
                        // Most likely is the COM+ service under the user SYSTEM. 
                        // This user does not have the necessary rights to do the communications
                        // The follwing is to provide additional info to the user.
                        Console.WriteLine("        DB2TransactionScope: Failed to open connection to database!");
                        String scopeerr = scopeex.ToString();
                        Console.WriteLine(scopeerr);
                        Console.WriteLine();
                        // Only exception text containing "SQL0998" leads to the registry
                        // diagnosis; any other open failure just prints the exception and returns
                        // -1.
                        bool diag = scopeerr.IndexOf("SQL0998") >= 0;
                        if (diag)
                        {
                            String dllNameScope = DB2ConnPool.InternalOperation7();
                            // The string from InternalOperation7 is treated as a directory, and
                            // TrimEnd drops every trailing backslash so the append adds exactly
                            // one, e.g. "C:\SQLLIB\" becomes "C:\SQLLIB\bin\db2app.dll".
                            if (dllNameScope.EndsWith(@"\")) dllNameScope = dllNameScope.TrimEnd(new char[] { '\\' });
                            dllNameScope += @"\bin\db2app.dll";
                            Console.WriteLine("        Looking for XADLL key for " + dllNameScope);
                            String xaKeyRoot = @"SOFTWARE\Microsoft\MSDTC\XADLL";
                            // A null array is reported as the whole XADLL key set being absent;
                            // otherwise the value whose name is the DLL path is read.
                            String[] keys = Program.GetRegistryKeys(xaKeyRoot);
                            if (keys != null)
                            {
                                String keyvalscope = Program.GetRegistryValue(xaKeyRoot, dllNameScope);
                                if (keyvalscope != null)
                                {
                                    // The entry counts as correct only when its value equals its
                                    // own name, the DLL path, compared case-insensitively under
                                    // the invariant culture, so "c:\sqllib\bin\db2app.dll" matches
                                    // "C:\SQLLIB\bin\db2app.dll".
                                    if (String.Compare(keyvalscope, dllNameScope, true, new System.Globalization.CultureInfo("")) == 0)
                                    {
                                        Console.WriteLine("           Correct entry found");
                                        Console.WriteLine("           Check if XA Transactions are enabled:");
                                        Console.WriteLine("              Windows 7, 2008, Vista -");
                                        Console.WriteLine("                Component Services, Computers, My Computer, ");
                                        Console.WriteLine("                Distributed Transaction Coordinator, Local DTC");
                                        Console.WriteLine("                Properties, Security tab, Enable XA Transactions");
                                        Console.WriteLine("              Other windows versions -");
                                        Console.WriteLine("                Component Services, Computers, My computer, Properties");
                                        Console.WriteLine("                MSDTC tab, Security configuration, Enable XA Transactions");
                                    }
                                    else
                                    {
                                        Console.WriteLine("        Incorrect registry entry for " +
                                                          dllNameScope + " in " + xaKeyRoot);
                                        Console.WriteLine("           is: " + keyvalscope +
                                                          ", should be " + dllNameScope);
                                    }
                                }
                                else
                                {
                                    Console.WriteLine("        Missing registry entry for " +
                                                      dllNameScope + " in " + xaKeyRoot);
                                }
                            }
                            else
                            {
                                Console.WriteLine("        Missing registry key set " + xaKeyRoot);
                            }
                        }
                        // Returning here leaves both using blocks, disposing the connection and
                        // then the scope without Complete having been called.
                        return -1;
                    }
                }

                // Reached only after a successful open; marking the scope complete lets its
                // disposal commit instead of rolling back.
                transactionScope.Complete();
            }

            conn.Close();
            Console.WriteLine("        DB2TransactionScope: Connection Closed.");
            return 0;
        }
    }
}
