/*
 * Stand-in for the SVI05API.dll USB driver of SVM boards, built as libSVI05API.so for Mono off
 * Windows, with the entry points that SVMctl_I2C_CSharp reaches. No device is touched: each
 * board keeps its FPGA and I2C registers in memory (registers.c) for the life of the process.
 *
 * Setting: the environment variable SVI05API_BOARDS lists the attached boards, separated by
 * spaces, each as "type:code:usb": the board type that OpenEx answers to, the two characters
 * of its FPGA custom code (registers 0x08000010 and 0x08000014) and 3 for USB3.0 or 2 for
 * USB2.0 (bit 15 of the CHECK_ISUSB3 register), read at each Init, which also sets those
 * registers again. Unset, it is "0:SM:3", one board; "none" (or any text without a board) is none.
 */
#include <stdio.h>
#include <stdlib.h>
#include "registers.h"

#define RET_NORMAL 1u
#define RET_ERROR_DEVOPEN 0xF0000001u
#define RET_ERROR_MULTIOPEN 0xF0000002u
#define RET_ERROR_NOOPEN 0xF0000003u

#define CUSTOM_CODE_0 0x08000010u
#define CUSTOM_CODE_1 0x08000014u
#define CHECK_ISUSB3 0xE0000FCCu

#define MAX_BOARDS 16

static int boardTypes[MAX_BOARDS];
static int boardCount;
static int openBoard = -1;

/* The stand-in's own firmware version bytes. */
static const unsigned char versionInfo[4] = { 1, 2, 3, 4 };

/* Reads the setting and gives each board its custom code and USB3 flag. */
void SVI05API_Init(void)
{
    const char *setting = getenv("SVI05API_BOARDS");
    if (setting == NULL)
        setting = "0:SM:3";

    int type, usb, used;
    char code[2];
    for (boardCount = 0; boardCount < MAX_BOARDS && sscanf(setting, " %d:%c%c:%d%n", &type, &code[0], &code[1], &usb, &used) == 4; boardCount++)
    {
        boardTypes[boardCount] = type;
        register_write(boardCount, SPACE_FPGA, 0, CUSTOM_CODE_0, (unsigned char)code[0]);
        register_write(boardCount, SPACE_FPGA, 0, CUSTOM_CODE_1, (unsigned char)code[1]);
        register_write(boardCount, SPACE_FPGA, 0, CHECK_ISUSB3, usb == 3 ? 0x8000 : 0);
        setting += used;
    }
}

void SVI05API_End(void)
{
    openBoard = -1;
}

unsigned int SVI05API_OpenEx(unsigned int appWho, int deviceIndex, int boardType)
{
    if (openBoard >= 0)
        return RET_ERROR_MULTIOPEN;
    if (deviceIndex < 0 || deviceIndex >= boardCount || boardTypes[deviceIndex] != boardType)
        return RET_ERROR_DEVOPEN;
    openBoard = deviceIndex;
    return RET_NORMAL;
}

unsigned int SVI05API_Close(unsigned int appWho)
{
    if (openBoard < 0)
        return RET_ERROR_NOOPEN;
    openBoard = -1;
    return RET_NORMAL;
}

/* FPGA registers are 32 bits, sent and received high byte first. */
unsigned int SVI05API_SPIFpgaRead(unsigned char commdId, unsigned char ssId, unsigned int address, unsigned int len, unsigned char *rcvBuf)
{
    if (openBoard < 0)
        return RET_ERROR_NOOPEN;
    unsigned int value = register_read(openBoard, SPACE_FPGA, 0, address);
    for (unsigned int index = 0; index < len && index < 4; index++)
        rcvBuf[index] = (unsigned char)(value >> (8 * (3 - index)));
    return RET_NORMAL;
}

unsigned int SVI05API_SPIFpgaWrite(unsigned char commdId, unsigned char ssId, unsigned int address, unsigned int len, const unsigned char *sendBuf)
{
    if (openBoard < 0)
        return RET_ERROR_NOOPEN;
    unsigned int value = 0;
    for (unsigned int index = 0; index < len && index < 4; index++)
        value |= (unsigned int)sendBuf[index] << (8 * (3 - index));
    register_write(openBoard, SPACE_FPGA, 0, address, value);
    return RET_NORMAL;
}

unsigned int SVI05API_SVMVersionInfo(unsigned int len, unsigned char *rcvBuf)
{
    if (openBoard < 0)
        return RET_ERROR_NOOPEN;
    for (unsigned int index = 0; index < len && index < sizeof versionInfo; index++)
        rcvBuf[index] = versionInfo[index];
    return RET_NORMAL;
}

unsigned int SVI05API_I2CBlockRead(unsigned int slaveAdr, unsigned int subAdr, unsigned int len, unsigned char *rcvBuf, int word)
{
    if (openBoard < 0)
        return RET_ERROR_NOOPEN;
    for (unsigned int index = 0; index < len; index++)
        rcvBuf[index] = (unsigned char)register_read(openBoard, word ? SPACE_I2C_WORD : SPACE_I2C_BYTE, slaveAdr, subAdr + index);
    return RET_NORMAL;
}

unsigned int SVI05API_I2CBlockWrite(unsigned int slaveAdr, unsigned int subAdr, unsigned int len, const unsigned char *sendBuf, int word)
{
    if (openBoard < 0)
        return RET_ERROR_NOOPEN;
    for (unsigned int index = 0; index < len; index++)
        register_write(openBoard, word ? SPACE_I2C_WORD : SPACE_I2C_BYTE, slaveAdr, subAdr + index, sendBuf[index]);
    return RET_NORMAL;
}
