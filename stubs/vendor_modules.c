/*
 * Stand-in, not the real thing: replaces the vendor's Windows modules that the DrariLixModule
 * classes load through kernel32's LoadLibrary and GetProcAddress: ALCMProxy.dll (update library
 * loader), ALSTS.dll (statistics), ALUpdate.dll (update) and ALAD.dll (banner ads). Those are ad,
 * statistics and update services and are not rebuilt: the banner calls draw nothing and report
 * success, the statistics and update calls report success. Any other module name gets no handle,
 * any other entry point no address.
 *
 * Build: gcc -shared -fPIC -o stubs/libvendor_modules.so stubs/vendor_modules.c
 * Use:   LD_PRELOAD=/abs/path/libvendor_modules.so (Mono maps kernel32.dll to the process's own
 *        symbols, so the C# DllImports find LoadLibrary and GetProcAddress here).
 */
#include <stddef.h>
#include <stdint.h>
#include <string.h>
#include <strings.h>

typedef int BOOL;

/* Handles are small numbers: the C# passes them on as Int32. */
enum { MODULE_NONE, MODULE_ALCMPROXY, MODULE_ALSTS, MODULE_ALUPDATE, MODULE_ALAD, MODULE_COUNT };
static const char *const module_names[MODULE_COUNT] = { "", "ALCMProxy.dll", "ALSTS.dll", "ALUpdate.dll", "ALAD.dll" };

/* A path such as "<folder>\ALAD.dll" is matched by its file name, without case. */
static intptr_t module_handle(const char *path)
{
    const char *name;
    int i;

    if (path == NULL)
        return MODULE_NONE;
    name = strrchr(path, '\\');
    name = name ? name + 1 : path;
    for (i = MODULE_ALCMPROXY; i < MODULE_COUNT; i++)
        if (strcasecmp(name, module_names[i]) == 0)
            return i;
    return MODULE_NONE;
}

/* ALCMProxy.dll */
static intptr_t LoadUpdateLibraryW(const char *prodname, void *prodSize, const char *filename, void *bufSize)
{
    return module_handle(filename);
}

static BOOL FreeUpdateLibrary(intptr_t hmodule) { return 1; }

/* ALSTS.dll */
static int ALSTS_Initialize(const char *AppName) { return 1; }
static BOOL ALSTS_ExecuteAction(int stsID, const char *appVer) { return 1; }
static void ALSTS_Finalize(void) { }

/* ALUpdate.dll */
static int ALUpdate_Init(const char *AppName) { return 1; }
static int ALUpdate_Exit(const char *AppName) { return 1; }

/* ALAD.dll */
static int ALBanner_Initialize(void) { return 1; }
static BOOL ALBanner_Execute(int areaId, void *hWnd) { return 1; }
static BOOL ALBanner_DeleteArea(int areaId) { return 1; }
static BOOL ALBanner_Finalize(void) { return 1; }
static BOOL ALBanner_BannerResize(int areaId, int width, int height) { return 1; }
static BOOL ALBanner_GetPropertyStr(int displayID, int propID) { return 1; }
static BOOL ALBanner_GetPropertyInt(int displayID, int propID, void *prop) { return 1; }

static const struct { int module; const char *name; void *proc; } entry_points[] = {
    { MODULE_ALCMPROXY, "LoadUpdateLibraryW", (void *)LoadUpdateLibraryW },
    { MODULE_ALCMPROXY, "FreeUpdateLibrary", (void *)FreeUpdateLibrary },
    { MODULE_ALSTS, "ALSTS_Initialize", (void *)ALSTS_Initialize },
    { MODULE_ALSTS, "ALSTS_ExecuteAction", (void *)ALSTS_ExecuteAction },
    { MODULE_ALSTS, "ALSTS_Finalize", (void *)ALSTS_Finalize },
    { MODULE_ALUPDATE, "ALUpdate_Init", (void *)ALUpdate_Init },
    { MODULE_ALUPDATE, "ALUpdate_Exit", (void *)ALUpdate_Exit },
    { MODULE_ALAD, "ALBanner_Initialize", (void *)ALBanner_Initialize },
    { MODULE_ALAD, "ALBanner_Execute", (void *)ALBanner_Execute },
    { MODULE_ALAD, "ALBanner_DeleteArea", (void *)ALBanner_DeleteArea },
    { MODULE_ALAD, "ALBanner_Finalize", (void *)ALBanner_Finalize },
    { MODULE_ALAD, "ALBanner_BannerResize", (void *)ALBanner_BannerResize },
    { MODULE_ALAD, "ALBanner_GetPropertyStr", (void *)ALBanner_GetPropertyStr },
    { MODULE_ALAD, "ALBanner_GetPropertyInt", (void *)ALBanner_GetPropertyInt },
};

/* kernel32.dll */
intptr_t LoadLibrary(const char *lpLibFileName)
{
    return module_handle(lpLibFileName);
}

void *GetProcAddress(int hModule, const char *lpProcName)
{
    size_t i;

    if (lpProcName == NULL)
        return NULL;
    for (i = 0; i < sizeof(entry_points) / sizeof(entry_points[0]); i++)
        if (entry_points[i].module == hModule && strcmp(entry_points[i].name, lpProcName) == 0)
            return entry_points[i].proc;
    return NULL;
}
