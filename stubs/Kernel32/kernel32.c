/*
 * Stand-in for the Windows KERNEL32 library: only LoadLibrary and FreeLibrary, as
 * src/SelectConfiguration/Aserep.cs declares them (int LoadLibrary(LPStr path), int FreeLibrary(int)),
 * on dlopen/dlclose. Backslashes in the path become slashes. The handle is an int, so the
 * dlopen handles are kept in a table and LoadLibrary returns index + 1 (0 means failure).
 */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

#define MAX_HANDLES 64

static void *handles[MAX_HANDLES];

int LoadLibrary(const char *path)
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
    if (!h)
    {
        return 0;
    }
    for (int i = 0; i < MAX_HANDLES; i++)
    {
        if (__sync_bool_compare_and_swap(&handles[i], NULL, h))
        {
            return i + 1;
        }
    }
    dlclose(h);
    return 0;
}

int FreeLibrary(int handle)
{
    if (handle < 1 || handle > MAX_HANDLES || !handles[handle - 1])
    {
        return 0;
    }
    int ok = dlclose(handles[handle - 1]) == 0;
    handles[handle - 1] = NULL;
    return ok;
}
