/*
 * Stand-in for the Win32 kernel32 calls the managed code imports, for running under Mono on Linux.
 * Built into libkernel32.so; each assembly that imports kernel32.dll maps it here with
 * <dllmap dll="i:kernel32.dll" target="libkernel32.so"/> in its .config file.
 *
 * Callers:
 *   SetEnvironmentVariable  db2nmpcfg (DB2NmpCfg.cs), [DllImport("Kernel32.dll")] with the
 *                           default charset: Mono passes UTF-8 strings and finds the plain name.
 *   LoadLibraryEx           the providers' Init (UnsafeNativeMethods.cs), which loads the
 *                           driver library by its Windows path before the first driver call.
 *   OpenEventW, CloseHandle, LocalFree, GetCurrentThreadId
 *                           the providers' SafeNativeMethods (connection pool, debugger support).
 *                           There are no named Win32 events here: OpenEventW finds none, so the
 *                           debugger-support shared memory stays off.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <sys/syscall.h>

/* BOOL SetEnvironmentVariable(LPCSTR lpName, LPCSTR lpValue): sets the variable for this process;
 * a NULL value deletes it. Returns nonzero on success, 0 on failure (empty name, name with '='). */
int SetEnvironmentVariable(const char *name, const char *value)
{
    if (value == NULL)
        return unsetenv(name) == 0;
    return setenv(name, value, 1) == 0;
}

/* HMODULE LoadLibraryEx(LPCSTR lpFileName, HANDLE hFile, DWORD dwFlags): the Windows path the
 * caller built (backslashes) is turned into a POSIX one and loaded with dlopen; the flags
 * (LOAD_WITH_ALTERED_SEARCH_PATH) have no meaning here. Returns NULL when it cannot be loaded. */
void *LoadLibraryEx(const char *fileName, void *file, uint32_t flags)
{
    (void)file; (void)flags;
    if (fileName == NULL)
        return NULL;
    char *path = strdup(fileName);
    if (path == NULL)
        return NULL;
    for (char *c = path; *c; c++)
        if (*c == '\\')
            *c = '/';
    void *module = dlopen(path, RTLD_NOW | RTLD_GLOBAL);
    free(path);
    return module;
}

/* HANDLE OpenEventW(DWORD access, BOOL inherit, LPCWSTR name): no named events exist here. */
void *OpenEventW(uint32_t access, int inherit, const void *name)
{
    (void)access; (void)inherit; (void)name;
    return NULL;
}

/* BOOL CloseHandle(HANDLE): the only handles handed out here are none; NULL fails. */
int CloseHandle(void *handle)
{
    return handle != NULL;
}

/* HLOCAL LocalFree(HLOCAL): frees a block from malloc; returns NULL on success. */
void *LocalFree(void *mem)
{
    free(mem);
    return NULL;
}

/* DWORD GetCurrentThreadId(void): the kernel's id of the calling thread. */
uint32_t GetCurrentThreadId(void)
{
    return (uint32_t)syscall(SYS_gettid);
}
