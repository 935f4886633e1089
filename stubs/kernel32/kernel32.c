/*
 * Stand-in for the Win32 kernel32 calls the managed code imports, for running under Mono on Linux.
 * Built into libkernel32.so; each assembly that imports kernel32.dll maps it here with
 * <dllmap dll="i:kernel32.dll" target="libkernel32.so"/> in its .config file.
 *
 * Callers:
 *   SetEnvironmentVariable  db2nmpcfg (002 DB2NmpCfg.cs), [DllImport("Kernel32.dll")] with the
 *                           default charset: Mono passes UTF-8 strings and finds the plain name.
 */
#include <stdlib.h>

/* BOOL SetEnvironmentVariable(LPCSTR lpName, LPCSTR lpValue): sets the variable for this process;
 * a NULL value deletes it. Returns nonzero on success, 0 on failure (empty name, name with '='). */
int SetEnvironmentVariable(const char *name, const char *value)
{
    if (value == NULL)
        return unsetenv(name) == 0;
    return setenv(name, value, 1) == 0;
}
