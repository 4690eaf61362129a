/*
 * Stand-in for the suite's own native NaviStudioDLL.dll, so that NaviStudioCommon's Crc and
 * ExDeviceFile run under Mono on Linux. It holds only the functions they call.
 *
 *  - CRC: one running CRC-16 for the whole process. This uses CRC-16/CCITT (polynomial 0x1021,
 *    starting at 0xFFFF, no reflection, no final XOR); the real DLL's polynomial is not known.
 *  - The card's device file: drive letter X is the folder X (upper case) inside the folder that
 *    the environment variable NAVISTUDIO_DRIVES names, and ReadExDeviceFile reads the text file
 *    "exdevice.txt" there, with lines such as
 *        DEVICENO=0012345
 *        10000001=50331648 2013
 *    (a device information ID in hex, then its version and its year in decimal).
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_ENTRIES 64
#define DEVICE_INFO_ID_UNDEFINED 0xFFFFFFFFu
#define DEVICE_INFO_ID_UNDEFINED_USHORT 0xFFFFu

static uint16_t crc = 0xFFFF;

static struct
{
    uint32_t id;
    uint32_t version;
    uint16_t year;
} entries[MAX_ENTRIES];
static int entry_count;
static char device_no[16];

int InitCRC(void)
{
    crc = 0xFFFF;
    return 1;
}

uint16_t Calc(const uint8_t *data, uint32_t size)
{
    uint32_t i;
    int bit;

    for (i = 0; i < size; i++)
    {
        crc ^= (uint16_t)(data[i] << 8);
        for (bit = 0; bit < 8; bit++)
        {
            crc = (crc & 0x8000) ? (uint16_t)((crc << 1) ^ 0x1021) : (uint16_t)(crc << 1);
        }
    }
    return crc;
}

uint16_t GetCrc(void)
{
    return crc;
}

/* Returns 0 when the drive has no device file; what an earlier read stored is then gone. */
int ReadExDeviceFile(char drive)
{
    const char *drives = getenv("NAVISTUDIO_DRIVES");
    char path[4096];
    char line[256];
    unsigned long id, version, year;
    FILE *file;

    entry_count = 0;
    device_no[0] = '\0';
    if (drives == NULL)
    {
        return 0;
    }
    snprintf(path, sizeof path, "%s/%c/exdevice.txt", drives, toupper((unsigned char)drive));
    file = fopen(path, "r");
    if (file == NULL)
    {
        return 0;
    }
    while (fgets(line, sizeof line, file) != NULL)
    {
        if (strncmp(line, "DEVICENO=", 9) == 0)
        {
            sscanf(line + 9, "%15s", device_no);
        }
        else if (entry_count < MAX_ENTRIES && sscanf(line, "%lx=%lu %lu", &id, &version, &year) == 3)
        {
            entries[entry_count].id = (uint32_t)id;
            entries[entry_count].version = (uint32_t)version;
            entries[entry_count].year = (uint16_t)year;
            entry_count++;
        }
    }
    fclose(file);
    return 1;
}

static int find_entry(uint32_t id)
{
    int i;

    for (i = 0; i < entry_count; i++)
    {
        if (entries[i].id == id)
        {
            return i;
        }
    }
    return -1;
}

uint32_t GetVersioninfo(uint32_t deviceInfoID)
{
    int i = find_entry(deviceInfoID);

    return i < 0 ? DEVICE_INFO_ID_UNDEFINED : entries[i].version;
}

uint16_t GetExYear(uint32_t deviceInfoID)
{
    int i = find_entry(deviceInfoID);

    return i < 0 ? DEVICE_INFO_ID_UNDEFINED_USHORT : entries[i].year;
}

/* The caller's buffer holds 16 characters, its terminating zero included. */
int GetExDeviceNo(char *deviceNo)
{
    if (device_no[0] == '\0')
    {
        return 0;
    }
    memcpy(deviceNo, device_no, strlen(device_no) + 1);
    return 1;
}
