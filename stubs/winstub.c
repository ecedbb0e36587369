/*
 * Stand-in for Windows (setupapi.dll, kernel32.dll, hid.dll) and for the USB bridge devices, so
 * that FlashBurner's own P/Invoke declarations run unchanged under Mono on Linux. build.sh builds
 * it as libwinstub.so and links libsetupapi.so, libkernel32.so and libhid.so to it, the names Mono
 * looks for; the dynamic loader maps the one file once, so all three share this state.
 *
 * The devices are read from the text file named by STUB_DEVICES (devices.txt says the format).
 * Strings are char *, as Mono marshals CharSet.Auto on Linux; the last error is errno, which Mono
 * reads after a call declared with SetLastError. Plain file paths do the real file work.
 */
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

typedef int BOOL;
#define TRUE 1
#define FALSE 0
#define INVALID_HANDLE_VALUE ((void *)(intptr_t)-1)

#define ERROR_INVALID_FUNCTION 1
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_DATA 13
#define ERROR_GEN_FAILURE 31
#define ERROR_FILE_EXISTS 80
#define ERROR_INVALID_PARAMETER 87
#define ERROR_DISK_FULL 112
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_IO_DEVICE 1117

#define CR_SUCCESS 0x00
#define CR_INVALID_DEVNODE 0x05
#define CR_NO_SUCH_DEVNODE 0x0D
#define CR_BUFFER_SMALL 0x1A

#define IOCTL_DISK_GET_DRIVE_GEOMETRY_EX 0x000700A0
#define IOCTL_DISK_DELETE_DRIVE_LAYOUT 0x0007C100
#define IOCTL_STORAGE_GET_DEVICE_NUMBER 0x002D1080
#define IOCTL_SCSI_PASS_THROUGH_DIRECT 0x0004D014
#define IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS 0x00560000
#define FSCTL_DISMOUNT_VOLUME 0x00090020

#define FLASH_SIZE 65536
#define PARTITION_OFFSET 1048576

typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;

static const GUID class_guids[] = {
    { 0x53F56307, 0xB6BF, 0x11D0, { 0x94, 0xF2, 0x00, 0xA0, 0xC9, 0x1E, 0xFB, 0x8B } }, /* disk */
    { 0x53F5630D, 0xB6BF, 0x11D0, { 0x94, 0xF2, 0x00, 0xA0, 0xC9, 0x1E, 0xFB, 0x8B } }, /* volume */
    { 0x4D1E55B2, 0xF16F, 0x11CF, { 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 } }, /* HID */
};
enum { KIND_DISK, KIND_VOLUME, KIND_HID, KIND_COUNT };
static const char *kind_names[] = { "disk", "volume", "hid" };

typedef struct {
    int cbSize;
    GUID InterfaceClassGuid;
    int Flags;
    uintptr_t Reserved;
} SP_DEVICE_INTERFACE_DATA;

typedef struct {
    uint32_t cbSize;
    GUID ClassGuid;
    uint32_t DevInst;
    uintptr_t Reserved;
} SP_DEVINFO_DATA;

typedef struct {
    uint16_t Length;
    uint8_t ScsiStatus, PathId, TargetId, Lun, CdbLength, SenseInfoLength, DataIn;
    uint32_t DataTransferLength;
    uint32_t TimeOutValue;
    uint8_t *DataBuffer;
    uint32_t SenseInfoOffset;
    uint8_t Cdb[16];
} SCSI_PASS_THROUGH_DIRECT;

typedef struct {
    int kind;
    char path[512], id[512], parent[512];
    char name[256], desc[256], cls[64], driver[256];
    int disk;
    long long size;
    unsigned pid, fw, speed;
    char flash[1024], volume[256], mount[256], feature[64];
    int unlocked;
} device;

#define MAX_DEVICES 64
static device devices[MAX_DEVICES];
static int ndevices = -1;

/* A handle is HANDLE_BASE + its index here: a device, or a plain file kept by path and position. */
typedef struct { int device; char *path; long long position; } handle;
#define HANDLE_BASE 0x40000000
static handle *handles;
static int nhandles;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void set_field(device *d, const char *key, const char *value, const char *dir)
{
#define COPY(field) snprintf(d->field, sizeof d->field, "%s", value)
    if (!strcmp(key, "kind")) {
        for (int k = 0; k < KIND_COUNT; k++)
            if (!strcmp(value, kind_names[k])) d->kind = k;
    }
    else if (!strcmp(key, "path")) COPY(path);
    else if (!strcmp(key, "id")) COPY(id);
    else if (!strcmp(key, "parent")) COPY(parent);
    else if (!strcmp(key, "name")) COPY(name);
    else if (!strcmp(key, "desc")) COPY(desc);
    else if (!strcmp(key, "class")) COPY(cls);
    else if (!strcmp(key, "driver")) COPY(driver);
    else if (!strcmp(key, "volume")) COPY(volume);
    else if (!strcmp(key, "mount")) COPY(mount);
    else if (!strcmp(key, "feature")) COPY(feature);
    else if (!strcmp(key, "disk")) d->disk = atoi(value);
    else if (!strcmp(key, "size")) d->size = atoll(value);
    else if (!strcmp(key, "pid")) d->pid = strtoul(value, NULL, 16);
    else if (!strcmp(key, "fw")) d->fw = strtoul(value, NULL, 16);
    else if (!strcmp(key, "speed")) d->speed = strtoul(value, NULL, 16);
    else if (!strcmp(key, "flash")) {
        if (value[0] == '/') COPY(flash);
        else snprintf(d->flash, sizeof d->flash, "%s/%s", dir, value);
    }
#undef COPY
}

static void load(void)
{
    pthread_mutex_lock(&lock);
    if (ndevices < 0) {
        ndevices = 0;
        const char *file = getenv("STUB_DEVICES");
        FILE *f = file ? fopen(file, "r") : NULL;
        if (f) {
            char dir[1024], line[4096];
            snprintf(dir, sizeof dir, "%s", file);
            char *slash = strrchr(dir, '/');
            if (slash) *slash = 0; else strcpy(dir, ".");
            while (fgets(line, sizeof line, f) && ndevices < MAX_DEVICES) {
                line[strcspn(line, "\r\n")] = 0;
                if (line[0] == 0 || line[0] == '#') continue;
                device *d = &devices[ndevices++];
                memset(d, 0, sizeof *d);
                d->kind = -1;
                d->disk = -1;
                for (char *field = strtok(line, "|"); field; field = strtok(NULL, "|")) {
                    char *eq = strchr(field, '=');
                    if (!eq) continue;
                    *eq = 0;
                    set_field(d, field, eq + 1, dir);
                }
            }
            fclose(f);
        }
    }
    pthread_mutex_unlock(&lock);
}

static int win_error(int e)
{
    switch (e) {
    case ENOENT: case ENOTDIR: return ERROR_FILE_NOT_FOUND;
    case EACCES: case EPERM: case EISDIR: return ERROR_ACCESS_DENIED;
    case EEXIST: return ERROR_FILE_EXISTS;
    case ENOSPC: return ERROR_DISK_FULL;
    default: return ERROR_GEN_FAILURE;
    }
}

static void *new_handle(int dev, const char *path)
{
    pthread_mutex_lock(&lock);
    handles = realloc(handles, (nhandles + 1) * sizeof *handles);
    handles[nhandles].device = dev;
    handles[nhandles].path = path ? strdup(path) : NULL;
    handles[nhandles].position = 0;
    void *h = (void *)(intptr_t)(HANDLE_BASE + nhandles++);
    pthread_mutex_unlock(&lock);
    return h;
}

static handle *get_handle(void *h)
{
    intptr_t i = (intptr_t)h - HANDLE_BASE;
    pthread_mutex_lock(&lock);
    handle *found = (i >= 0 && i < nhandles) ? &handles[i] : NULL;
    pthread_mutex_unlock(&lock);
    return found;
}

/* A device instance is (line + 1) * 16 plus its level: 0 the node itself, 1 its parent, then the
 * root hub and the root of the tree. */
static device *device_of_devinst(uint32_t devinst, int *level)
{
    int line = (int)(devinst / 16) - 1;
    *level = devinst % 16;
    if (line < 0 || line >= ndevices || *level > 3) return NULL;
    return &devices[line];
}

static int kind_of_guid(const GUID *g)
{
    for (int k = 0; k < KIND_COUNT; k++)
        if (!memcmp(g, &class_guids[k], sizeof *g)) return k;
    return -1;
}

/* ---------------------------------------------------------------------------------------------
 * setupapi.dll
 * -------------------------------------------------------------------------------------------*/

void *SetupDiGetClassDevs(const GUID *class_guid, const char *enumerator, void *parent, uint32_t flags)
{
    load();
    return (void *)(intptr_t)(0x5E700 + kind_of_guid(class_guid) + 1);
}

BOOL SetupDiEnumDeviceInterfaces(void *set, void *devinfo, const GUID *class_guid, int index, SP_DEVICE_INTERFACE_DATA *data)
{
    int kind = (int)((intptr_t)set - 0x5E700) - 1;
    for (int i = 0; i < ndevices; i++) {
        if (devices[i].kind == kind && index-- == 0) {
            data->InterfaceClassGuid = *class_guid;
            data->Flags = 1; /* SPINT_ACTIVE */
            data->Reserved = i + 1;
            return TRUE;
        }
    }
    errno = ERROR_NO_MORE_ITEMS;
    return FALSE;
}

BOOL SetupDiGetDeviceInterfaceDetail(void *set, SP_DEVICE_INTERFACE_DATA *data, char *detail, int size, int *required, SP_DEVINFO_DATA *devinfo)
{
    if (data->Reserved < 1 || data->Reserved > (uintptr_t)ndevices) {
        errno = ERROR_INVALID_PARAMETER;
        return FALSE;
    }
    device *d = &devices[data->Reserved - 1];
    int need = 4 + (int)strlen(d->path) + 1; /* cbSize, then the path */
    if (required) *required = need;
    if (devinfo) {
        devinfo->ClassGuid = data->InterfaceClassGuid;
        devinfo->DevInst = (uint32_t)data->Reserved * 16;
    }
    if (!detail || size < need) {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return FALSE;
    }
    strcpy(detail + 4, d->path);
    return TRUE;
}

BOOL SetupDiGetDeviceRegistryProperty(void *set, SP_DEVINFO_DATA *devinfo, int property, int *type, char *buffer, int size, int *required)
{
    int level;
    device *d = device_of_devinst(devinfo->DevInst, &level);
    const char *value = NULL;
    if (d && level == 0) {
        switch (property) {
        case 0x00: value = d->desc; break;   /* SPDRP_DEVICEDESC */
        case 0x07: value = d->cls; break;    /* SPDRP_CLASS */
        case 0x09: value = d->driver; break; /* SPDRP_DRIVER */
        case 0x0C: value = d->name; break;   /* SPDRP_FRIENDLYNAME */
        }
    }
    if (!value || !value[0]) {
        errno = ERROR_INVALID_DATA;
        return FALSE;
    }
    int need = (int)strlen(value) + 1;
    if (type) *type = 1; /* REG_SZ */
    if (required) *required = need;
    if (!buffer || size < need) {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return FALSE;
    }
    strcpy(buffer, value);
    return TRUE;
}

int CM_Get_Parent(uint32_t *parent, uint32_t devinst, int flags)
{
    int level;
    if (!device_of_devinst(devinst, &level) || level >= 3) {
        *parent = 0;
        return CR_NO_SUCH_DEVNODE;
    }
    *parent = devinst + 1;
    return CR_SUCCESS;
}

int CM_Get_Device_ID(uint32_t devinst, char *buffer, uint32_t length, int flags)
{
    int level;
    device *d = device_of_devinst(devinst, &level);
    if (!d) return CR_INVALID_DEVNODE;
    const char *ids[] = { d->id, d->parent, "USB\\ROOT_HUB30\\4&1C0F7A4&0&0", "HTREE\\ROOT\\0" };
    if (strlen(ids[level]) + 1 > length) return CR_BUFFER_SMALL;
    strcpy(buffer, ids[level]);
    return CR_SUCCESS;
}

/* ---------------------------------------------------------------------------------------------
 * kernel32.dll
 * -------------------------------------------------------------------------------------------*/

BOOL GetVolumeNameForVolumeMountPoint(const char *mount_point, char *name, int length)
{
    load();
    for (int i = 0; i < ndevices; i++) {
        device *d = &devices[i];
        size_t n = strlen(d->path);
        int by_path = !strncasecmp(mount_point, d->path, n) && !strcmp(mount_point + n, "\\");
        if (d->kind == KIND_VOLUME && (by_path || (d->mount[0] && !strcmp(mount_point, d->mount)))) {
            if ((int)strlen(d->volume) + 1 > length) {
                errno = ERROR_INSUFFICIENT_BUFFER;
                return FALSE;
            }
            strcpy(name, d->volume);
            return TRUE;
        }
    }
    errno = ERROR_FILE_NOT_FOUND;
    return FALSE;
}

void *CreateFile(const char *name, uint32_t access, uint32_t share, void *security, uint32_t disposition, uint32_t flags, void *template_file)
{
    load();
    if (!strncmp(name, "\\\\?\\", 4) || !strncmp(name, "\\\\.\\", 4)) {
        for (int i = 0; i < ndevices; i++) {
            device *d = &devices[i];
            if (!strcasecmp(name, d->path) || (d->kind == KIND_VOLUME && d->mount[0] && !strcmp(name + 4, d->mount)))
                return new_handle(i, NULL);
        }
        errno = ERROR_FILE_NOT_FOUND;
        return INVALID_HANDLE_VALUE;
    }

    char path[4096];
    snprintf(path, sizeof path, "%s", name);
    for (char *c = path; *c; c++)
        if (*c == '\\') *c = '/';
    int write = (access & (0x40000000 | 0x10000000 | 0x2)) != 0; /* GENERIC_WRITE, GENERIC_ALL, FILE_WRITE_DATA */
    int read = (access & (0x80000000 | 0x10000000 | 0x1)) != 0;
    int mode = write ? (read ? O_RDWR : O_WRONLY) : O_RDONLY;
    static const int creation[] = { 0, O_CREAT | O_EXCL, O_CREAT | O_TRUNC, 0, O_CREAT, O_TRUNC };
    if (disposition < 1 || disposition > 5) {
        errno = ERROR_INVALID_PARAMETER;
        return INVALID_HANDLE_VALUE;
    }
    int fd = open(path, mode | creation[disposition], 0666);
    if (fd < 0) {
        errno = win_error(errno);
        return INVALID_HANDLE_VALUE;
    }
    close(fd);
    return new_handle(-1, path);
}

BOOL WriteFile(void *h, const void *buffer, int count, int *written, void *overlapped)
{
    handle *e = get_handle(h);
    if (!e || e->device >= 0) {
        errno = ERROR_INVALID_HANDLE;
        return FALSE;
    }
    int fd = open(e->path, O_WRONLY);
    ssize_t n = fd < 0 ? -1 : pwrite(fd, buffer, count, e->position);
    int error = errno;
    if (fd >= 0) close(fd);
    if (n < 0) {
        errno = win_error(error);
        return FALSE;
    }
    e->position += n;
    if (written) *written = (int)n;
    return TRUE;
}

/* The flash file of a bridge; a missing one is a blank chip. */
static int open_flash(device *d)
{
    int fd = open(d->flash, O_RDWR);
    if (fd < 0 && errno == ENOENT) {
        fd = open(d->flash, O_RDWR | O_CREAT, 0666);
        uint8_t blank[FLASH_SIZE];
        memset(blank, 0xFF, sizeof blank);
        if (fd >= 0 && write(fd, blank, sizeof blank) != sizeof blank) {
            close(fd);
            fd = -1;
        }
    }
    return fd;
}

static BOOL answer(SCSI_PASS_THROUGH_DIRECT *s, unsigned value)
{
    if (s->DataTransferLength < 2) {
        errno = ERROR_INVALID_PARAMETER;
        return FALSE;
    }
    s->DataBuffer[0] = value & 0xFF;
    s->DataBuffer[1] = (value >> 8) & 0xFF;
    s->DataTransferLength = 2;
    return TRUE;
}

/* The bridge's vendor commands, 0xE1 to 0xE7. */
static BOOL scsi(device *d, SCSI_PASS_THROUGH_DIRECT *s)
{
    s->ScsiStatus = 0;
    switch (s->Cdb[0]) {
    case 0xE1: /* flash unlock */
        d->unlocked = 1;
        s->DataTransferLength = 0;
        return TRUE;
    case 0xE2: { /* flash erase, once per unlock */
        int fd = d->unlocked ? open_flash(d) : -1;
        d->unlocked = 0;
        off_t size = fd < 0 ? -1 : lseek(fd, 0, SEEK_END);
        uint8_t blank[4096];
        memset(blank, 0xFF, sizeof blank);
        for (off_t at = 0; size > 0 && at < size; at += sizeof blank)
            if (pwrite(fd, blank, size - at < (off_t)sizeof blank ? size - at : sizeof blank, at) < 0) size = -1;
        if (fd >= 0) close(fd);
        if (size < 0) {
            s->ScsiStatus = 2; /* CHECK CONDITION */
            errno = ERROR_IO_DEVICE;
            return FALSE;
        }
        s->DataTransferLength = 0;
        return TRUE;
    }
    case 0xE3: return answer(s, d->pid);
    case 0xE4: return answer(s, d->fw);
    case 0xE5: return answer(s, d->speed);
    case 0xE6: /* device reset */
        d->unlocked = 0;
        s->DataTransferLength = 0;
        return TRUE;
    case 0xE7: { /* read flash: big-endian address in bytes 1-4, size in byte 5 */
        uint32_t address = (uint32_t)s->Cdb[1] << 24 | s->Cdb[2] << 16 | s->Cdb[3] << 8 | s->Cdb[4];
        uint32_t size = s->Cdb[5] < s->DataTransferLength ? s->Cdb[5] : s->DataTransferLength;
        int fd = open_flash(d);
        ssize_t n = fd < 0 ? -1 : pread(fd, s->DataBuffer, size, address);
        if (fd >= 0) close(fd);
        if (n < 0) {
            s->ScsiStatus = 2;
            errno = ERROR_IO_DEVICE;
            return FALSE;
        }
        s->DataTransferLength = (uint32_t)n;
        return TRUE;
    }
    }
    s->ScsiStatus = 2;
    errno = ERROR_INVALID_FUNCTION;
    return FALSE;
}

static BOOL output(void *out, int out_size, const void *data, int size, int *returned)
{
    if (out_size < size) {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return FALSE;
    }
    memcpy(out, data, size);
    if (returned) *returned = size;
    return TRUE;
}

static long long disk_size(int disk)
{
    for (int i = 0; i < ndevices; i++)
        if (devices[i].kind == KIND_DISK && devices[i].disk == disk) return devices[i].size;
    return 0;
}

BOOL DeviceIoControl(void *h, uint32_t code, void *in, int in_size, void *out, int out_size, int *returned, void *overlapped)
{
    handle *e = get_handle(h);
    if (!e) {
        errno = ERROR_INVALID_HANDLE;
        return FALSE;
    }
    if (returned) *returned = 0;
    device *d = e->device >= 0 ? &devices[e->device] : NULL;

    if (d && d->kind == KIND_DISK) {
        switch (code) {
        case IOCTL_DISK_GET_DRIVE_GEOMETRY_EX: {
            struct { long long Cylinders; int MediaType, TracksPerCylinder, SectorsPerTrack, BytesPerSector; long long DiskSize; } g =
                { d->size / (255 * 63 * 512), 12 /* FixedMedia */, 255, 63, 512, d->size };
            return output(out, out_size, &g, sizeof g, returned);
        }
        case IOCTL_STORAGE_GET_DEVICE_NUMBER: {
            int number[3] = { 7 /* FILE_DEVICE_DISK */, d->disk, 0 };
            return output(out, out_size, number, sizeof number, returned);
        }
        case IOCTL_DISK_DELETE_DRIVE_LAYOUT:
            return TRUE;
        case IOCTL_SCSI_PASS_THROUGH_DIRECT: {
            if (in_size < (int)sizeof(SCSI_PASS_THROUGH_DIRECT) || out_size < (int)sizeof(SCSI_PASS_THROUGH_DIRECT)) {
                errno = ERROR_INVALID_PARAMETER;
                return FALSE;
            }
            SCSI_PASS_THROUGH_DIRECT s;
            memcpy(&s, in, sizeof s);
            BOOL ok = scsi(d, &s);
            int error = errno;
            memcpy(out, &s, sizeof s);
            if (returned) *returned = sizeof s;
            errno = error;
            return ok;
        }
        }
    }
    else if (d && d->kind == KIND_VOLUME) {
        switch (code) {
        case IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS: {
            long long size = disk_size(d->disk);
            struct { int NumberOfDiskExtents; struct { int DiskNumber; long long StartingOffset, ExtentLength; } Extents[1]; } x =
                { 1, { { d->disk, PARTITION_OFFSET, size > PARTITION_OFFSET ? size - PARTITION_OFFSET : 0 } } };
            return output(out, out_size, &x, sizeof x, returned);
        }
        case FSCTL_DISMOUNT_VOLUME:
            return TRUE;
        case IOCTL_STORAGE_GET_DEVICE_NUMBER: {
            int number[3] = { 7, d->disk, 1 };
            return output(out, out_size, number, sizeof number, returned);
        }
        }
    }
    errno = ERROR_INVALID_FUNCTION;
    return FALSE;
}

/* ---------------------------------------------------------------------------------------------
 * hid.dll
 * -------------------------------------------------------------------------------------------*/

void HidD_GetHidGuid(GUID *guid)
{
    *guid = class_guids[KIND_HID];
}

unsigned char HidD_GetFeature(void *h, uint8_t *report, int length)
{
    handle *e = get_handle(h);
    device *d = e && e->device >= 0 ? &devices[e->device] : NULL;
    if (!d || d->kind != KIND_HID) {
        errno = ERROR_INVALID_HANDLE;
        return FALSE;
    }
    int n = (int)strlen(d->feature) / 2;
    if (n == 0) {
        errno = ERROR_INVALID_FUNCTION;
        return FALSE;
    }
    if (length < 1 + n) {
        errno = ERROR_INVALID_PARAMETER;
        return FALSE;
    }
    for (int i = 0; i < n; i++) {
        char byte[3] = { d->feature[2 * i], d->feature[2 * i + 1], 0 };
        report[1 + i] = (uint8_t)strtoul(byte, NULL, 16);
    }
    return TRUE;
}
