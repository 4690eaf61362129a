/*
 * Stand-in for Windows' kernel32.dll, so that NaviStudioCommon's SharedMemory and SDRecognizer
 * run under Mono on Linux. It holds only the functions they call:
 *
 *  - CreateFileMapping, MapViewOfFile, UnmapViewOfFile, CloseHandle and GetLastError, on POSIX
 *    shared memory: a mapping named N is the object /N, so two processes that use SharedMemory
 *    really share it. The object stays until it is removed (rm /dev/shm/N).
 *  - GetDriveType and GetVolumeInformation, on folders: drive letter X is the folder X (upper
 *    case) inside the folder that the environment variable NAVISTUDIO_DRIVES names. Such a
 *    drive is removable, and the first line of the file "filesystem" in it is its file system
 *    name (for example exFAT).
 */
#include <ctype.h>
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_INVALID_HANDLE 6
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_NAME 123
#define ERROR_ALREADY_EXISTS 183
#define DRIVE_NO_ROOT_DIR 1
#define DRIVE_REMOVABLE 2

static __thread int last_error;

/* A mapping handle holds the shared-memory object's descriptor. */
typedef struct
{
    int fd;
} mapping_t;

/* Each view is remembered with its length, which UnmapViewOfFile needs. */
typedef struct view
{
    void *addr;
    size_t size;
    struct view *next;
} view_t;

static view_t *views;
static pthread_mutex_t views_lock = PTHREAD_MUTEX_INITIALIZER;

int GetLastError(void)
{
    return last_error;
}

/* Only a file handle of -1 (memory, no file) and a name are supported. */
void *CreateFileMapping(void *hFile, void *attributes, uint32_t protect,
                        uint32_t sizeHigh, uint32_t sizeLow, const char *name)
{
    char path[256];
    int existed = 0;
    int fd;
    mapping_t *mapping;

    if (hFile != (void *)-1 || name == NULL)
    {
        last_error = ERROR_INVALID_HANDLE;
        return NULL;
    }
    snprintf(path, sizeof path, "/%s", name);
    fd = shm_open(path, O_RDWR | O_CREAT | O_EXCL, 0600);
    if (fd < 0 && errno == EEXIST)
    {
        existed = 1;
        fd = shm_open(path, O_RDWR, 0600);
    }
    if (fd < 0)
    {
        last_error = errno;
        return NULL;
    }
    if (!existed && ftruncate(fd, ((off_t)sizeHigh << 32) | sizeLow) != 0)
    {
        last_error = errno;
        close(fd);
        shm_unlink(path);
        return NULL;
    }
    mapping = malloc(sizeof *mapping);
    mapping->fd = fd;
    last_error = existed ? ERROR_ALREADY_EXISTS : 0;
    return mapping;
}

void *MapViewOfFile(void *hFileMapping, uint32_t access, uint32_t offsetHigh,
                    uint32_t offsetLow, uint32_t bytes)
{
    mapping_t *mapping = hFileMapping;
    view_t *view;
    void *addr;

    if (mapping == NULL)
    {
        last_error = ERROR_INVALID_HANDLE;
        return NULL;
    }
    addr = mmap(NULL, bytes, PROT_READ | PROT_WRITE, MAP_SHARED, mapping->fd,
                ((off_t)offsetHigh << 32) | offsetLow);
    if (addr == MAP_FAILED)
    {
        last_error = errno;
        return NULL;
    }
    view = malloc(sizeof *view);
    view->addr = addr;
    view->size = bytes;
    pthread_mutex_lock(&views_lock);
    view->next = views;
    views = view;
    pthread_mutex_unlock(&views_lock);
    return addr;
}

int UnmapViewOfFile(void *baseAddress)
{
    view_t **link;
    view_t *view = NULL;

    pthread_mutex_lock(&views_lock);
    for (link = &views; *link != NULL; link = &(*link)->next)
    {
        if ((*link)->addr == baseAddress)
        {
            view = *link;
            *link = view->next;
            break;
        }
    }
    pthread_mutex_unlock(&views_lock);
    if (view == NULL)
    {
        last_error = ERROR_INVALID_HANDLE;
        return 0;
    }
    munmap(view->addr, view->size);
    free(view);
    return 1;
}

int CloseHandle(void *handle)
{
    mapping_t *mapping = handle;

    if (mapping == NULL)
    {
        last_error = ERROR_INVALID_HANDLE;
        return 0;
    }
    close(mapping->fd);
    free(mapping);
    return 1;
}

/* The folder that stands for the drive of root ("E:" or "E:\"); 0 when none is set. */
static int drive_folder(const char *root, char *path, size_t size)
{
    const char *drives = getenv("NAVISTUDIO_DRIVES");
    struct stat st;

    if (drives == NULL || root == NULL || !isalpha((unsigned char)root[0]))
    {
        return 0;
    }
    snprintf(path, size, "%s/%c", drives, toupper((unsigned char)root[0]));
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

uint32_t GetDriveType(const char *rootPathName)
{
    char path[4096];

    return drive_folder(rootPathName, path, sizeof path) ? DRIVE_REMOVABLE : DRIVE_NO_ROOT_DIR;
}

int GetVolumeInformation(const char *rootPathName, char *volumeName, uint32_t volumeNameSize,
                         uint32_t *serialNumber, uint32_t maximumComponentLength,
                         uint32_t *fileSystemFlags, char *fileSystemName, uint32_t fileSystemNameSize)
{
    char path[4096];
    char name[64];
    size_t length;
    FILE *file;

    /* As the real one, it takes only a root with the trailing backslash ("E:\"). */
    if (rootPathName == NULL || rootPathName[0] == '\0' || rootPathName[1] != ':'
        || strcmp(rootPathName + 2, "\\") != 0)
    {
        last_error = ERROR_INVALID_NAME;
        return 0;
    }
    if (!drive_folder(rootPathName, path, sizeof path))
    {
        last_error = ERROR_PATH_NOT_FOUND;
        return 0;
    }
    strncat(path, "/filesystem", sizeof path - strlen(path) - 1);
    file = fopen(path, "r");
    if (file == NULL)
    {
        last_error = ERROR_FILE_NOT_FOUND;
        return 0;
    }
    if (fgets(name, sizeof name, file) == NULL)
    {
        name[0] = '\0';
    }
    fclose(file);
    name[strcspn(name, "\r\n")] = '\0';
    length = strlen(name);

    if (volumeName != NULL && volumeNameSize > 0)
    {
        volumeName[0] = '\0';
    }
    if (serialNumber != NULL)
    {
        *serialNumber = 0;
    }
    if (fileSystemFlags != NULL)
    {
        *fileSystemFlags = 0;
    }
    if (fileSystemName != NULL)
    {
        /* Only the name and its terminating zero are written: the caller's buffer may be
           smaller than the size it announces. */
        if (length + 1 > fileSystemNameSize)
        {
            last_error = ERROR_INSUFFICIENT_BUFFER;
            return 0;
        }
        memcpy(fileSystemName, name, length + 1);
    }
    last_error = 0;
    return 1;
}
