// Stand-in for the Windows kernel32 calls on the scanning client's start path (016 WindowsCeApi: the
// single-instance mutex and the process list), built as libwinapi.so and mapped to Kernel32.dll with
// Mono's <dllmap> in Selvirio.Common.dll.config. Linux has no named mutexes: a named mutex is a lock file
// that every holder keeps a shared flock on, so it exists while some process holds a handle. The process
// list is read from /proc; a process's name is its program file's name (under Mono the .exe it runs).
#include <cerrno>
#include <cstdint>
#include <cstdlib>
#include <cstring>
#include <string>
#include <vector>
#include <dirent.h>
#include <fcntl.h>
#include <sys/file.h>
#include <unistd.h>

namespace {
const int ERROR_ALREADY_EXISTS = 183;
const intptr_t INVALID_HANDLE_VALUE = -1;

struct ProcessEntry { int32_t id; std::u16string name; };
struct Snapshot { std::vector<ProcessEntry> entries; size_t next; };

std::string BaseName(const std::string& path)
{
    size_t slash = path.find_last_of('/');
    return slash == std::string::npos ? path : path.substr(slash + 1);
}

// The program a process runs: argv[0]'s file name, or under Mono the first argument naming an .exe.
std::string ProgramName(const std::string& pid)
{
    std::string cmdline;
    FILE* file = fopen(("/proc/" + pid + "/cmdline").c_str(), "rb");
    if (file == nullptr)
        return std::string();
    char buffer[4096];
    size_t read;
    while ((read = fread(buffer, 1, sizeof buffer, file)) > 0)
        cmdline.append(buffer, read);
    fclose(file);
    std::vector<std::string> args;
    for (size_t start = 0; start < cmdline.size();)
    {
        size_t end = cmdline.find('\0', start);
        if (end == std::string::npos)
            end = cmdline.size();
        args.push_back(cmdline.substr(start, end - start));
        start = end + 1;
    }
    if (args.empty())
        return std::string();
    if (BaseName(args[0]).compare(0, 4, "mono") == 0)
        for (size_t i = 1; i < args.size(); i++)
            if (args[i].size() > 4 && args[i].compare(args[i].size() - 4, 4, ".exe") == 0)
                return BaseName(args[i]);
    return BaseName(args[0]);
}

// Fills the desktop PROCESSENTRY32W fields the caller reads: th32ProcessID at 8, szExeFile (UTF-16) at 36.
bool Fill(Snapshot* snapshot, unsigned char* entry)
{
    if (snapshot == nullptr || snapshot->next >= snapshot->entries.size())
        return false;
    const ProcessEntry& process = snapshot->entries[snapshot->next++];
    memcpy(entry + 8, &process.id, 4);
    size_t length = process.name.size() < 259 ? process.name.size() : 259;
    memset(entry + 36, 0, 520);
    memcpy(entry + 36, process.name.data(), length * 2);
    return true;
}
}

extern "C" {

intptr_t CreateMutexW(void* attributes, int initialOwner, const char16_t* name)
{
    std::string path = "/tmp/winapi-mutex-";
    for (const char16_t* c = name; c != nullptr && *c != 0; c++)
        path += (*c < 128 && *c != '/') ? (char)*c : '_';
    int fd = open(path.c_str(), O_RDWR | O_CREAT | O_CLOEXEC, 0666);
    if (fd < 0)
        return 0;
    // Nobody else holds it when the exclusive lock is granted: the mutex is new.
    bool exists = flock(fd, LOCK_EX | LOCK_NB) != 0;
    flock(fd, LOCK_SH);
    errno = exists ? ERROR_ALREADY_EXISTS : 0;
    return fd;
}

// The desktop caller never asks for ownership (bInitialOwner 0): as on Windows, releasing is refused and
// the handle stays open until it is closed or the process ends.
int ReleaseMutex(intptr_t mutex)
{
    return 0;
}

int CloseHandle(intptr_t handle)
{
    return close((int)handle) == 0;
}

intptr_t CreateToolhelp32Snapshot(uint32_t flags, uint32_t processId)
{
    DIR* proc = opendir("/proc");
    if (proc == nullptr)
        return INVALID_HANDLE_VALUE;
    Snapshot* snapshot = new Snapshot();
    snapshot->next = 0;
    while (dirent* item = readdir(proc))
    {
        char* end;
        long id = strtol(item->d_name, &end, 10);
        if (*end != 0 || id <= 0)
            continue;
        std::string name = ProgramName(item->d_name);
        snapshot->entries.push_back(ProcessEntry{ (int32_t)id, std::u16string(name.begin(), name.end()) });
    }
    closedir(proc);
    return (intptr_t)snapshot;
}

int Process32First(intptr_t snapshot, unsigned char* entry)
{
    ((Snapshot*)snapshot)->next = 0;
    return Fill((Snapshot*)snapshot, entry);
}

int Process32Next(intptr_t snapshot, unsigned char* entry)
{
    return Fill((Snapshot*)snapshot, entry);
}

int CloseToolhelp32Snapshot(intptr_t snapshot)
{
    delete (Snapshot*)snapshot;
    return 1;
}

}
