/*
 * Stand-in for the Windows KERNEL32 library: only LoadLibrary and FreeLibrary, as
 * src/SelectConfiguration/Aserep.cs declares them (IntPtr LoadLibrary(LPStr path), int FreeLibrary(IntPtr)),
 * on dlopen/dlclose. Backslashes in the path become slashes. The handle is the dlopen handle
 * (NULL means failure).
 */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

void *LoadLibrary(const char *path)
{
    char *p = strdup(path);
    for (char *c = p; *c; c++)
    {
        if (*c == '\\')
        {
            *c = '/';
        }
    }
    void *h = dlopen(p, RTLD_NOW);
    free(p);
    return h;
}

int FreeLibrary(void *handle)
{
    return handle != NULL && dlclose(handle) == 0;
}
