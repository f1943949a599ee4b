/*
 * Register keeping shared by the two board-driver stand-ins; see registers.h.
 */
#include <stdlib.h>
#include "registers.h"

struct Register
{
    int board;
    enum RegisterSpace space;
    unsigned int slave, address, value;
};

static struct Register *registers;
static size_t registerCount, registerCapacity;

/* Sub addresses wrap at their width: 8 bits in byte mode, 16 bits in word mode. */
static unsigned int wrap(enum RegisterSpace space, unsigned int address)
{
    return space == SPACE_I2C_BYTE ? address & 0xFF : space == SPACE_I2C_WORD ? address & 0xFFFF : address;
}

static struct Register *find(int board, enum RegisterSpace space, unsigned int slave, unsigned int address)
{
    address = wrap(space, address);
    for (size_t index = 0; index < registerCount; index++)
    {
        struct Register *item = &registers[index];
        if (item->board == board && item->space == space && item->slave == slave && item->address == address)
            return item;
    }
    return NULL;
}

unsigned int register_read(int board, enum RegisterSpace space, unsigned int slave, unsigned int address)
{
    struct Register *item = find(board, space, slave, address);
    return item != NULL ? item->value : 0;
}

void register_write(int board, enum RegisterSpace space, unsigned int slave, unsigned int address, unsigned int value)
{
    struct Register *item = find(board, space, slave, address);
    if (item == NULL)
    {
        if (registerCount == registerCapacity)
        {
            registerCapacity = registerCapacity * 2 + 64;
            registers = realloc(registers, registerCapacity * sizeof *registers);
        }
        item = &registers[registerCount++];
        *item = (struct Register){ board, space, slave, wrap(space, address), 0 };
    }
    item->value = value;
}
