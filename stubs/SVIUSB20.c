/*
 * Stand-in for the SVIUSB20.dll USB driver of SVI-03 boards, built as libSVIUSB20.so for Mono
 * off Windows, with the entry points that SVIctl_CSharp reaches. No device is touched: each
 * board keeps its I2C registers in memory (registers.c) for the life of the process.
 *
 * Setting: the environment variable SVIUSB20_BOARDS gives how many boards are attached
 * (default 1), read at each enumeration; board i (from 0) has the number (i + 1) << 16,
 * listed as "0001", "0002", ...
 *
 * A one-block write carries the sub address as its first byte (byte mode) or first two bytes
 * (word mode), then the data; a read is preceded by a write of the sub address alone. The
 * frame does not say its mode, so its data is kept under both readings (a write in one mode
 * also shows in the other, at the sub address that its first bytes spell there), and a frame
 * of two bytes waits for what follows: before a read it is a word sub address, else a
 * byte-mode write of one byte.
 */
#include <stdlib.h>
#include "registers.h"

#define RET_NORMAL 1u
#define RET_ERROR_DEVOPEN 0xF0000001u
#define RET_ERROR_MULTIOPEN 0xF0000002u
#define RET_ERROR_NOOPEN 0xF0000003u

static int boardCount;
static int selectedBoard = -1;
static int openBoard = -1;

/* The sub address frame ahead of a read: its slave, length and bytes. */
static unsigned int frameSlave, frameLength;
static unsigned char frameBytes[2];

/* A two-byte frame that was not followed by a read is a byte-mode write of one byte. */
static void commit_frame(void)
{
    if (frameLength == 2)
        register_write(openBoard, SPACE_I2C_BYTE, frameSlave, frameBytes[0], frameBytes[1]);
    frameLength = 0;
}

static unsigned int board_number(int board)
{
    return (unsigned int)(board + 1) << 16;
}

void SVIUSB20_Init(void)
{
}

void SVIUSB20_End(void)
{
    commit_frame();
    openBoard = -1;
    selectedBoard = -1;
}

unsigned int SVIUSB20_EnumDevice(unsigned int appWho, unsigned int *boardNum, unsigned int *boardTable)
{
    const char *setting = getenv("SVIUSB20_BOARDS");
    boardCount = setting != NULL ? atoi(setting) : 1;
    *boardNum = (unsigned int)boardCount;
    for (int board = 0; boardTable != NULL && board < boardCount; board++)
        boardTable[board] = board_number(board);
    return RET_NORMAL;
}

void SVIUSB20_DeviceSelect(unsigned int boardNo)
{
    selectedBoard = -1;
    for (int board = 0; board < boardCount; board++)
        if (board_number(board) == boardNo)
            selectedBoard = board;
}

unsigned int SVIUSB20_Open(unsigned int appWho)
{
    if (openBoard >= 0)
        return RET_ERROR_MULTIOPEN;
    if (selectedBoard < 0)
        return RET_ERROR_DEVOPEN;
    openBoard = selectedBoard;
    return RET_NORMAL;
}

unsigned int SVIUSB20_Close(unsigned int appWho)
{
    if (openBoard < 0)
        return RET_ERROR_NOOPEN;
    commit_frame();
    openBoard = -1;
    return RET_NORMAL;
}

void SVIUSB20_DeviceRelease(void)
{
    selectedBoard = -1;
}

unsigned int SVIUSB20_I2COneBlockWrite(unsigned int slaveAdr, unsigned int len, unsigned int writeMode, const unsigned char *sendBuf)
{
    if (openBoard < 0)
        return RET_ERROR_NOOPEN;
    commit_frame();

    /* A longer frame carries data in either mode; a shorter one waits in frameBytes. */
    if (len > 2)
        for (unsigned int index = 1; index < len; index++)
            register_write(openBoard, SPACE_I2C_BYTE, slaveAdr, sendBuf[0] + index - 1, sendBuf[index]);
    for (unsigned int index = 2; index < len; index++)
        register_write(openBoard, SPACE_I2C_WORD, slaveAdr, (sendBuf[0] << 8 | sendBuf[1]) + index - 2, sendBuf[index]);

    frameSlave = slaveAdr;
    frameLength = len <= 2 ? len : 0;
    for (unsigned int index = 0; index < frameLength; index++)
        frameBytes[index] = sendBuf[index];
    return RET_NORMAL;
}

unsigned int SVIUSB20_I2COneBlockRead(unsigned int slaveAdr, unsigned int len, unsigned int readMode, unsigned char *rcvBuf)
{
    if (openBoard < 0)
        return RET_ERROR_NOOPEN;

    enum RegisterSpace space = SPACE_I2C_BYTE;
    unsigned int subAddress = 0;
    if (frameLength > 0 && frameSlave == slaveAdr)
    {
        space = frameLength == 2 ? SPACE_I2C_WORD : SPACE_I2C_BYTE;
        subAddress = frameLength == 2 ? (unsigned int)(frameBytes[0] << 8 | frameBytes[1]) : frameBytes[0];
        frameLength = 0;
    }
    else
        commit_frame();

    for (unsigned int index = 0; index < len; index++)
        rcvBuf[index] = (unsigned char)register_read(openBoard, space, slaveAdr, subAddress + index);
    return RET_NORMAL;
}
