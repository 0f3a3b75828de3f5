/*
 * Stand-in for the three Windows system calls that RENSANEX.Common's ProcessUtility declares:
 * OpenProcess and CloseHandle (KERNEL32.DLL) and NtQueryInformationProcess (NTDLL.DLL).
 * RENSANEX.Common.dll.config maps both library names to this one under Mono. A "handle" is the
 * process id itself; the parent id comes from /proc/<pid>/stat.
 */
#include <stdio.h>
#include <string.h>
#include <unistd.h>

#define STATUS_SUCCESS        0
#define STATUS_INVALID_HANDLE ((int)0xC0000008)
#define STATUS_INFO_LENGTH_MISMATCH ((int)0xC0000004)

/* PROCESS_BASIC_INFORMATION as ProcessUtility declares it: six 32-bit fields. */
typedef struct
{
    int ExitStatus, PebBaseAddress, AffinityMask, BasePriority;
    int UniqueProcessId, InheritedFromUniqueProcessId;
} PROCESS_BASIC_INFORMATION;

static int proc_exists(int pid)
{
    char path[64];
    snprintf(path, sizeof path, "/proc/%d/stat", pid);
    return pid > 0 && access(path, R_OK) == 0;
}

int OpenProcess(int dwDesiredAccess, int bInheritHandle, int dwProcessId)
{
    (void)dwDesiredAccess; (void)bInheritHandle;
    return proc_exists(dwProcessId) ? dwProcessId : 0;
}

int CloseHandle(int hObject)
{
    return hObject != 0;
}

int NtQueryInformationProcess(int hProcess, int pic, PROCESS_BASIC_INFORMATION *pbi, int cb, int *pSize)
{
    char path[64], buf[512], *p;
    int ppid = 0;
    FILE *f;
    if (pic != 0 || pbi == NULL || cb < (int)sizeof *pbi) return STATUS_INFO_LENGTH_MISMATCH;
    snprintf(path, sizeof path, "/proc/%d/stat", hProcess);
    if ((f = fopen(path, "r")) == NULL) return STATUS_INVALID_HANDLE;
    p = fgets(buf, sizeof buf, f);
    fclose(f);
    /* "pid (comm) state ppid ...": comm may hold blanks, so read after its closing ')'. */
    if (p == NULL || (p = strrchr(buf, ')')) == NULL || sscanf(p + 1, " %*c %d", &ppid) != 1) return STATUS_INVALID_HANDLE;
    memset(pbi, 0, sizeof *pbi);
    pbi->UniqueProcessId = hProcess;
    pbi->InheritedFromUniqueProcessId = ppid;
    if (pSize != NULL) *pSize = sizeof *pbi;
    return STATUS_SUCCESS;
}
