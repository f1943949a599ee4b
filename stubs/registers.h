/*
 * Register keeping shared by the two board-driver stand-ins (SVIUSB20.c and SVI05API.c): each
 * board keeps its I2C registers, by slave and sub address, apart for byte and word sub
 * addresses, and its FPGA registers, for the life of the process.
 */
#ifndef REGISTERS_H
#define REGISTERS_H

enum RegisterSpace { SPACE_I2C_BYTE, SPACE_I2C_WORD, SPACE_FPGA };

/* Kept inside each driver library, which exports only the driver's entry points. */
#define HIDDEN __attribute__((visibility("hidden")))

/* The value last written at the address, or 0 when it was never written. */
HIDDEN unsigned int register_read(int board, enum RegisterSpace space, unsigned int slave, unsigned int address);

HIDDEN void register_write(int board, enum RegisterSpace space, unsigned int slave, unsigned int address, unsigned int value);

#endif
