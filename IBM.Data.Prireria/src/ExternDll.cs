namespace IBM.Data.Prireria
{
   /// <summary>
   /// Names of the native libraries used by the provider.
   /// </summary>
   internal class ExternDll
   {
      /// <summary>
      /// Names of native DLLs referenced by the provider; renaming one changes which library is
      /// loaded.
      /// </summary>
      public const string Kernel = "kernel32.dll";
      public const string IfxAPP = "db2app.dll";
      public const string IfxLocale = "db2locale.dll";
      public const string IfxSys = "db2sys.dll";
      public const string IfxOLEDB = "ibmdadb2.dll";
      public const string Advapi = "advapi32.dll";
   } // class ExternDll
} // namespace IBM.Data.Prireria
