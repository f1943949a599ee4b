/*
 * Wraps a native board-control DLL so the forms can read and write FPGA registers, run I2C block
 * transfers and list attached boards. By default, each SVIControl operation opens the device,
 * copies data through an unmanaged CoTaskMem buffer, calls the native function, frees the buffer
 * and closes again. The static driverOpenFlag is shared by every open and close path and decides
 * whether Close is sent. GetBoardInformationList probes device ids, reads two FPGA registers and
 * the version bytes, then lets GetBoardName choose a name from them. NativeMethods holds the
 * P/Invoke declarations and the status codes every result is checked against.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace SVMctl_I2C_CSharp
{
    /// <summary>
    /// Filled by GetBoardInformationList; DeviceId and BoardType are the pair passed back into each
    /// SVIControl call to reach the same board again.
    /// </summary>
    public class BoardInformation
    {
        public int DeviceId { get; set; }
        public int BoardType { get; set; }
        public string BoardName { get; set; }
        public bool IsUSB3 { get; set; }
    }

    public static class SVIControl
    {
        /// <summary>
        /// True only between a successful OpenEx and the next DeviceClose. DeviceClose calls Close
        /// only while it is set, but calls End every time.
        /// </summary>
        private static bool driverOpenFlag = false;

        /// <summary>
        /// ドライバをオープンする
        /// </summary>
        public static void DeviceOpen(int deviceId, int boardType)
        {
            // Closing first ends any earlier session, so a repeated DeviceOpen starts from a
            // closed driver.
            DeviceClose();

            NativeMethods.Init();

            uint ret = NativeMethods.OpenEx(NativeMethods.APP_WHO_CTL, deviceId, boardType);
            // On failure the flag stays false, so the later DeviceClose skips Close and only calls
            // End.
            if (ret == NativeMethods.RET_NORMAL)
            {
                driverOpenFlag = true;
            }
        }

        /// <summary>
        /// ドライバを閉じる
        /// </summary>
        public static void DeviceClose()
        {
            if (driverOpenFlag)
            {
                NativeMethods.Close(NativeMethods.APP_WHO_CTL);
                driverOpenFlag = false;
            }

            // End runs even when nothing was opened, pairing with the Init that each DeviceOpen
            // and DeviceConnectionCheck call makes.
            NativeMethods.End();
        }

        /// <summary>
        /// デバイス接続確認（戻り値がNULLなら失敗）
        /// </summary>
        public static uint? DeviceConnectionCheck(int deviceId, int boardType)
        {
            DeviceClose();

            NativeMethods.Init();

            uint? ret = NativeMethods.OpenEx(NativeMethods.APP_WHO_CTL, deviceId, boardType);
            // The flag is set whatever OpenEx returned, so the DeviceClose in either branch below
            // calls Close as well as End.
            driverOpenFlag = true;

            // Returns RET_NORMAL (1) on success and null otherwise; the device is closed on both
            // paths, so a check never leaves a session open.
            if (ret != NativeMethods.RET_NORMAL)
            {
                DeviceClose();
                return null;
            }
            else
            {
                DeviceClose();
                return ret;
            }
        }

        /// <summary>
        /// dllのバージョンを取得する
        /// </summary>
        public static string GetDllVersion()
        {
            // No Init or open is done here; the 256-character buffer is returned as text only when
            // the call reports RET_NORMAL, otherwise null.
            StringBuilder stringBuilder = new StringBuilder(256);
            uint? ret = NativeMethods.GetVersion(stringBuilder);

            if (ret == NativeMethods.RET_NORMAL)
            {
                return stringBuilder.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// FPGAレジスタ値を読みだす
        /// </summary>
        public static uint? FpgaRegisterRead(int deviceId, int boardType, uint address, bool checkIsUsb3 = false, bool boardInitEnd = true)
        {
            // checkIsUsb3 only switches the command id from 7 to 9; GetBoardInformationList sets
            // it just for the CHECK_ISUSB3 address.
            byte commandId = 7;
            if (checkIsUsb3)
            {
                commandId = 9;
            }

            byte[] readBuffer = new byte[4];
            // With boardInitEnd true the device is opened here and closed below. With false, no
            // open or close happens, so the read uses whatever session the caller opened with
            // DeviceOpen and leaves it open.
            if (boardInitEnd)
            {
                DeviceOpen(deviceId, boardType);
            }

            IntPtr unmanagedArray = Marshal.AllocCoTaskMem(4);
            uint? retVal = NativeMethods.FpgaRegisterRead(commandId, 0x99, address, 4, unmanagedArray);

            // The bytes are copied out and the unmanaged block freed before the status is checked,
            // so the memory is released on success and failure alike.
            Marshal.Copy(unmanagedArray, readBuffer, 0, 4);
            Marshal.FreeCoTaskMem(unmanagedArray);

            if (boardInitEnd)
            {
                DeviceClose();
            }

            if (retVal == NativeMethods.RET_NORMAL)
            {
                // The four bytes are combined most significant first: {0x12, 0x34, 0x56, 0x78}
                // gives 0x12345678. The int result of the shifts is cast back to uint, which keeps
                // the top bit.
                return (uint)(readBuffer[0] << 24 | readBuffer[1] << 16 | readBuffer[2] << 8 | readBuffer[3]);
            }
            // Any status other than RET_NORMAL discards the copied bytes and returns null.
            return null;
        }

        /// <summary>
        /// FPGAレジスタ値を書き込む
        /// </summary>
        public static uint? FpgaRegisterWrite(int deviceId, int boardType, uint address, uint data, bool checkIsUsb3 = false, bool boardInitEnd = true)
        {
            byte commandId = 8;
            if (checkIsUsb3)
            {
                commandId = 10;
            }

            byte[] writeBuffer = new byte[4];
            IntPtr unmanagedArray = Marshal.AllocCoTaskMem(4);

            if (boardInitEnd)
            {
                DeviceOpen(deviceId, boardType);
            }

            //レジスタ入力値計算
            for (int i = 0; i < 4; i++)
            {
                // Splits data most significant byte first: i = 0 shifts by 24, i = 3 by 0, so
                // 0x12345678 becomes {0x12, 0x34, 0x56, 0x78}, the inverse of FpgaRegisterRead.
                writeBuffer[i] = (byte)((data >> (8 * (3 - i))) & 0xFF);
            }

            Marshal.Copy(writeBuffer, 0, unmanagedArray, 4);
            uint retVal = NativeMethods.FpgaRegisterWrite(commandId, 0x99, address, 4, unmanagedArray);
            Marshal.FreeCoTaskMem(unmanagedArray);

            if (boardInitEnd)
            {
                DeviceClose();
            }

            if (retVal == NativeMethods.RET_NORMAL)
            {
                // Success returns RET_NORMAL (1) itself, so callers can either compare with
                // RET_NORMAL or just test for null.
                return retVal;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// SVMボードのバージョンを取得する
        /// </summary>
        public static byte[] SVMVersionInfo(int deviceId, int boardType, bool boardInitEnd = true)
        {
            // GetBoardName reads the first three of these four bytes as major, minor and develop
            // version numbers.
            const int readLen = 4;
            byte[] readBuffer = new byte[readLen];

            if (boardInitEnd)
            {
                DeviceOpen(deviceId, boardType);
            }

            IntPtr unmanagedArray = Marshal.AllocCoTaskMem(readLen);
            uint retVal = NativeMethods.SVMVersionInfo(readLen, unmanagedArray);
            Marshal.Copy(unmanagedArray, readBuffer, 0, readLen);
            Marshal.FreeCoTaskMem(unmanagedArray);

            // The device is closed on both branches before returning when this call opened it.
            if (retVal == NativeMethods.RET_NORMAL)
            {
                if (boardInitEnd)
                {
                    DeviceClose();
                }
                return readBuffer;
            }
            else
            {
                if (boardInitEnd)
                {
                    DeviceClose();
                }
                return null;
            }
        }

        public static byte[] I2C_BlockRead(int deviceId, int boardType, uint slaveAddress, uint subAddress, uint dataLen, bool wordAccess, bool boardInitEnd = true)
        {
            // The native read always asks for at least 4 bytes. For dataLen 2, readLen is 4 and
            // the first 2 bytes are returned; for dataLen 0 an empty array comes back on success;
            // for dataLen 10, readLen is 10.
            const int minReadLen = 4;
            uint readLen = minReadLen;
            if (dataLen > minReadLen)
            {
                readLen = dataLen;
            }
            byte[] readBuffer = new byte[readLen];
            byte[] data = new byte[dataLen];

            if (boardInitEnd)
            {
                DeviceOpen(deviceId, boardType);
            }

            IntPtr unmanagedArray = Marshal.AllocCoTaskMem((int)readLen);
            uint retVal = NativeMethods.I2CBlockRead(slaveAddress, subAddress, readLen, unmanagedArray, wordAccess);

            Marshal.Copy(unmanagedArray, readBuffer, 0, (int)readLen);
            Marshal.FreeCoTaskMem(unmanagedArray);

            if (retVal == NativeMethods.RET_NORMAL)
            {
                // Only the first dataLen bytes of the larger read buffer are handed back.
                Array.Copy(readBuffer, 0, data, 0, dataLen);
                if (boardInitEnd)
                {
                    DeviceClose();
                }
                return data;
            }
            else
            {
                if (boardInitEnd)
                {
                    DeviceClose();
                }
                return null;
            }
        }

        public static uint? I2C_BlockWrite(int deviceId, int boardType, uint slaveAddress, uint subAddress, byte[] data, bool wordAccess, bool boardInitEnd = true)
        {
            // A null array returns null before any memory is allocated or the device is opened.
            if (data == null)
            {
                return null;
            }

            var dataLen = data.Length;

            // The unmanaged buffer is exactly data.Length bytes, and that length is also passed as
            // ulLen to the native write.
            IntPtr unmanagedArray = Marshal.AllocCoTaskMem(dataLen);

            if (boardInitEnd)
            {
                DeviceOpen(deviceId, boardType);
            }

            Marshal.Copy(data, 0, unmanagedArray, dataLen);
            uint retVal = NativeMethods.I2CBlockWrite(slaveAddress, subAddress, (uint)dataLen, unmanagedArray, wordAccess);
            Marshal.FreeCoTaskMem(unmanagedArray);

            if (retVal == NativeMethods.RET_NORMAL)
            {
                if (boardInitEnd)
                {
                    DeviceClose();
                }
                return retVal;
            }
            else
            {
                if (boardInitEnd)
                {
                    DeviceClose();
                }
                return null;
            }
        }

        public static List<BoardInformation> GetBoardInformationList()
        {
            List<BoardInformation> list = new List<BoardInformation>();
            // Device ids 0 to 15 are probed in order, so the list is sorted by DeviceId.
            for (int deviceId = 0; deviceId < 16; deviceId++)
            {
                BoardInformation item = new BoardInformation();
                int? boardType = null;
                uint[] customCode = new uint[2];
                // Board type 0 is tried before 1, and each check opens and closes the device by
                // itself; an id that answers to neither type is skipped.
                if (DeviceConnectionCheck(deviceId, 0) == NativeMethods.RET_NORMAL)
                {
                    boardType = 0;
                }
                else if (DeviceConnectionCheck(deviceId, 1) == NativeMethods.RET_NORMAL)
                {
                    boardType = 1;
                }
                else
                {
                    continue;
                }

                // A board whose custom code or firmware version can't be read is skipped.
                uint? customCode0 = FpgaRegisterRead(deviceId, boardType.Value, 0x08000010, boardInitEnd : true);
                // The values read from these two addresses become customCode[0] and customCode[1],
                // which GetBoardName compares with single characters.
                uint? customCode1 = FpgaRegisterRead(deviceId, boardType.Value, 0x08000014, boardInitEnd: true);
                if (customCode0 == null || customCode1 == null)
                {
                    continue;
                }
                customCode[0] = customCode0.Value;
                customCode[1] = customCode1.Value;

                // GetBoardName opens and closes the device again for its own version read; a null
                // name drops the board.
                item.BoardName = GetBoardName(deviceId, boardType.Value, customCode);
                if (item.BoardName == null)
                {
                    continue;
                }
                // A failed read gives null, which passes through & and >> and makes null == 1
                // false. Otherwise (v & 0x8000) >> 15 is 0 or 1, so IsUSB3 is true exactly when
                // bit 15 is set: 0x00008001 gives true, 0x00000001 gives false.
                item.IsUSB3 = ((FpgaRegisterRead(deviceId, boardType.Value, NativeMethods.CHECK_ISUSB3, checkIsUsb3: true, boardInitEnd: true) & 0x00008000) >> 15) == NativeMethods.RET_NORMAL;
                // Only boards that passed the connection check, both custom code reads and naming
                // reach this point.
                item.DeviceId = deviceId;
                item.BoardType = boardType.Value;
                list.Add(item);
            }
            return list;
        }

        public static string GetBoardName(int deviceId, int boardType, uint[] customCode)
        {
            string boardName;
            // A board whose version read fails gets no name (null).
            var versionData = SVIControl.SVMVersionInfo(deviceId, boardType, boardInitEnd: true);
            if (versionData == null)
            {
                return null;
            }
            byte fw_ver_major = versionData[0];
            byte fw_ver_minor = versionData[1];
            byte fw_ver_develop = versionData[2];
            // Each uint is compared with the character code of the literal. The first matching
            // branch wins, so the order of these tests decides the name.
            if (customCode[0] == 'K')
            {
                if (customCode[1] == 'R')
                {
                    boardName = "SVI-09 (LAN)";
                }
                else
                {
                    boardName = "SVI-09 (UVC)";
                }
            }
            else if (customCode[0] == 'U')
            {
                if (customCode[1] == 'b')
                {
                    boardName = "SVM-06 Updater";
                }
                else
                {
                    boardName = "SVM-06";
                }
            }
            else if (customCode[0] == 'S' || customCode[0] == 'R' || customCode[0] == 'T')
            {
                if (customCode[1] == 'U' || customCode[1] == 'u')
                {
                    boardName = "SVM-03U-MIPI (UVC)";
                }
                else if (customCode[1] == 'b')
                {
                    boardName = "SVO Updater";
                }
                else if (customCode[1] == 'O' || customCode[1] == 'H')
                {
                    boardName = "SVO-MIPI";
                }
                else
                {
                    boardName = "SVM-03-MIPI (HDMI)";
                }
            }
            else if (customCode[0] == 'X')
            {
                boardName = "SVM-03W-MIPI";
            }
            else if (customCode[1] == 'W')
            {
                boardName = "SVM-03W";
            }
            else if (customCode[1] == 'U' || customCode[1] == 'u')
            {
                // Reached only when customCode[0] is none of K, U, S, R, T or X and customCode[1]
                // is not W. For example, {'O', 'U'} ends here as "SVM-03U (UVC)" before either 'O'
                // test runs.
                boardName = "SVM-03U (UVC)";
            }
            else if (customCode[0] == 'O' && customCode[1] == 'V')
            {
                // This test has to come before the plain 'O' test below, or {'O', 'V'} would be
                // named "SVO-03".
                boardName = "SVO-03 (HDMI-UVC)";
            }
            else if (customCode[0] == 'O')
            {
                boardName = "SVO-03";
            }
            else if (customCode[1] == 'M')
            {
                boardName = "SVM-03 (HDMI)";
            }
            else if (fw_ver_minor <= 1 && fw_ver_develop == 0)
            {
                // When no custom code matches, the version bytes decide. Minor 0 or 1 with develop
                // 0 takes this branch first, whatever the major number is.
                boardName = "UB3-01 (?)";
            }
            else if (fw_ver_major < 90 || fw_ver_major >= 200)
            {
                // For example, major 95, minor 2, develop 1 fails the tests above and here, and
                // falls to "SVI-05U (?)". Major 150 ends as "SVM-03 (?)", and major 50 or 210 ends
                // here.
                boardName = "SVM-03U (?)";
            }
            else if (fw_ver_major < 100)
            {
                boardName = "SVI-05U (?)";
            }
            else
            {
                boardName = "SVM-03 (?)";
            }
            return boardName;
        }
    }

    /// <summary>
    /// SVIControl compares each status these functions return with RET_NORMAL; any other value is
    /// treated as failure.
    /// </summary>
    public static class NativeMethods
    {
        const string dllName = "SVI05API.dll";
        /// [ RET ] 正常終了(SVI05 API は戻り値が０以外を正常とする)
        public const uint RET_NORMAL = 1;
        /// [ RET ] エラー ERROR_DEVICE(SVI05 API は戻り値が０以外を正常とする)
        public const uint RET_ERROR_DEVICE = 0xe0000000;
        /// [ RET ] エラー   ERROR_DEVOPEN
        public const uint RET_ERROR_DEVOPEN = 0xf0000001;
        /// [ RET ] エラー       ERROR_MULTIOPEN
        public const uint RET_ERROR_MULTIOPEN = 0xf0000002;
        /// [ RET ] エラー  ERROR_NOOPEN
        public const uint RET_ERROR_NOOPEN = 0xf0000003;
        /// [ RET ] エラー        ERROR_PARAMETER
        public const uint RET_ERROR_PARAMETER = 0xf0000004;
        /// [ RET ] エラー        ERROR_NOIDLE
        public const uint RET_ERROR_NOIDLE = 0xf0000006;
        /// [ RET ] エラー ERROR_SVI -- check the status.
        public const uint RET_ERROR_SVI = 0xf0101000;

        /// [ STS ] (0x0001) 実行完了
        public const uint STS_SUCCESS = 0x00000001;
        /// [ STS ] (0x0002) フレーム待機中
        public const uint STS_FRAMEPENDING = 0x00000002;
        /// [ STS ] (0x0003) キャプチャキャンセル
        public const uint STS_CAPCANCELED = 0x00000003;
        /// [ STS ] (0x0011) 前コマンド実行中
        public const uint STS_BUSY = 0x00000011;
        /// [ STS ] (0x0012) リカバリーモード
        public const uint STS_RECOVERYMODE = 0x00000012;
        /// [ STS ] (0x0013) I2C処理実行中
        public const uint STS_I2CACTIVE = 0x00000013;
        /// [ STS ] (0x0101) コマンド不正
        public const uint STS_CMD_INVALID = 0x00000101;
        /// [ STS ] (0x0102) 引数不正
        public const uint STS_PRM_INVALID = 0x00000102;
        /// [ STS ] (0x0103) コマンドシーケンスが正しくない
        public const uint STS_SEQ_INVALID = 0x00000103;
        /// [ STS ] (0x0601) I2C タイムアウト（Acknowledge）
        public const uint STS_I2C_ACKTIMEOUT = 0x00000601;
        /// [ STS ] (0x0602) Bulkデータ受信前のI2C処理中タイムアウト
        public const uint STS_I2C_PRETIMEOUT = 0x00000602;
        /// [ STS ] (0x0603) Bulkデータ受信後のI2C処理中タイムアウト
        public const uint STS_I2C_POSTTIMEOUT = 0x00000603;
        /// [ STS ] (0x0f01) 内部エラー
        public const uint STS_INTERNAL_ERROR = 0x00000f01;
        /// [ STS ] (0x0f02) リソース確保エラー
        public const uint STS_RESOURCE_ERROR = 0x00000f02;
        /// [付加情報]　SDKバージョン1.x以上必要
        public const uint CHECK_ISUSB3 = 0xe0000fcc;
        /// [  Open ]  録画用ソフトマーク
        public const uint APP_WHO_REC = 0x00000001;
        /// [  Open ]  コントロールソフトマーク
        public const uint APP_WHO_CTL = 0x00000002;

        /// <summary>
        /// SVIControl calls Init before every OpenEx and End in every DeviceClose, so each Init is
        /// matched by an End.
        /// </summary>
        [DllImport(dllName, EntryPoint = "SVI05API_Init")]
        public static extern void Init();
        [DllImport(dllName, EntryPoint = "SVI05API_End")]
        public static extern void End();
        [DllImport(dllName, EntryPoint = "SVI05API_Open")]
        public static extern uint Open(uint ulAppWho,int deviceIndex);
        /// <summary>
        /// deviceIndex and boardType are the id (0 to 15) and type (0 or 1) that
        /// GetBoardInformationList probes. SVIControl passes APP_WHO_CTL here and the same value to
        /// Close.
        /// </summary>
        [DllImport(dllName, EntryPoint = "SVI05API_OpenEx")]
        public static extern uint OpenEx(uint ulAppWho, int deviceIndex, int boardType);
        [DllImport(dllName, EntryPoint = "SVI05API_Close")]
        public static extern uint Close(uint ulAppWho);

        /// <summary>
        /// SVMControlドライバーの詳細バージョンを読み出す
        /// </summary>
        [DllImport(dllName, EntryPoint = "SVI05API_GetVersion")]
        public static extern uint GetVersion([MarshalAs(UnmanagedType.LPStr)]StringBuilder pcVerBuf);
        /// <summary>
        /// pucRcvBuf must point to at least ulLen bytes; SVIControl passes a 4-byte CoTaskMem block
        /// and reads it back in byte order.
        /// </summary>
        [DllImport(dllName, EntryPoint = "SVI05API_SPIFpgaRead")]
        public static extern uint FpgaRegisterRead(byte ucCommdId, byte ucSSId, uint ulAddress, uint ulLen, IntPtr pucRcvBuf);
        [DllImport(dllName, EntryPoint = "SVI05API_SPIFpgaWrite")]
        public static extern uint FpgaRegisterWrite(byte ucCommdId, byte ucSSId, uint ulAddress, uint ulLen, IntPtr pucSendBuf);
        /// <summary>
        /// bWord receives the wordAccess flag from I2C_BlockRead. The buffer must hold ulLen bytes,
        /// which I2C_BlockRead makes at least 4.
        /// </summary>
        [DllImport(dllName, EntryPoint = "SVI05API_I2CBlockRead")]
        public static extern uint I2CBlockRead(uint ulSlaveAdr, uint ulSubAdr, uint ulLen, IntPtr pucRcvBuf, bool bWord);
        [DllImport(dllName, EntryPoint = "SVI05API_I2COneBlockRead")]
        public static extern uint I2COneBlockRead(uint ulSlaveAdr, uint ulLen, uint ulReadMode, IntPtr pucRcvBuf);
        /// <summary>
        /// pucSendBuf holds ulLen bytes, copied from the managed array before the call; bWord
        /// carries wordAccess as in the read.
        /// </summary>
        [DllImport(dllName, EntryPoint = "SVI05API_I2CBlockWrite")]
        public static extern uint I2CBlockWrite(uint ulSlaveAdr, uint ulSubAdr, uint ulLen, IntPtr pucSendBuf, bool bWord);
        [DllImport(dllName, EntryPoint = "SVI05API_I2COneBlockWrite")]
        public static extern uint I2COneBlockWrite(uint ulSlaveAdr, uint ulLen, uint ulWriteMode, IntPtr pucSendBuf);
        /// <summary>
        /// SVMボードのバージョンを取得
        /// </summary>
        [DllImport(dllName, EntryPoint = "SVI05API_SVMVersionInfo")]
        public static extern uint SVMVersionInfo(uint ulLen, IntPtr pucRcvBuf);

    }

    public static class NativeMethods_SVI
    {
        const string dllName = "SVIUSB20.dll";
        /// [ RET ] 正常終了(SVI05 API は戻り値が０以外を正常とする)
        public const uint RET_NORMAL = 1;
        /// [ RET ] エラー ERROR_DEVICE(SVI05 API は戻り値が０以外を正常とする)
        public const uint RET_ERROR_DEVICE = 0xe0000000;
        /// [ RET ] エラー   ERROR_DEVOPEN
        public const uint RET_ERROR_DEVOPEN = 0xf0000001;
        /// [ RET ] エラー       ERROR_MULTIOPEN
        public const uint RET_ERROR_MULTIOPEN = 0xf0000002;
        /// [ RET ] エラー  ERROR_NOOPEN
        public const uint RET_ERROR_NOOPEN = 0xf0000003;
        /// [ RET ] エラー        ERROR_PARAMETER
        public const uint RET_ERROR_PARAMETER = 0xf0000004;
        /// [ RET ] エラー        ERROR_NOIDLE
        public const uint RET_ERROR_NOIDLE = 0xf0000006;
        /// [ RET ] エラー ERROR_SVI -- check the status.
        public const uint RET_ERROR_SVI = 0xf0101000;

        /// [ STS ] (0x0001) 実行完了
        public const uint STS_SUCCESS = 0x00000001;
        /// [ STS ] (0x0002) フレーム待機中
        public const uint STS_FRAMEPENDING = 0x00000002;
        /// [ STS ] (0x0003) キャプチャキャンセル
        public const uint STS_CAPCANCELED = 0x00000003;
        /// [ STS ] (0x0011) 前コマンド実行中
        public const uint STS_BUSY = 0x00000011;
        /// [ STS ] (0x0012) リカバリーモード
        public const uint STS_RECOVERYMODE = 0x00000012;
        /// [ STS ] (0x0013) I2C処理実行中
        public const uint STS_I2CACTIVE = 0x00000013;
        /// [ STS ] (0x0101) コマンド不正
        public const uint STS_CMD_INVALID = 0x00000101;
        /// [ STS ] (0x0102) 引数不正
        public const uint STS_PRM_INVALID = 0x00000102;
        /// [ STS ] (0x0103) コマンドシーケンスが正しくない
        public const uint STS_SEQ_INVALID = 0x00000103;
        /// [ STS ] (0x0601) I2C タイムアウト（Acknowledge）
        public const uint STS_I2C_ACKTIMEOUT = 0x00000601;
        /// [ STS ] (0x0602) Bulkデータ受信前のI2C処理中タイムアウト
        public const uint STS_I2C_PRETIMEOUT = 0x00000602;
        /// [ STS ] (0x0603) Bulkデータ受信後のI2C処理中タイムアウト
        public const uint STS_I2C_POSTTIMEOUT = 0x00000603;
        /// [ STS ] (0x0f01) 内部エラー
        public const uint STS_INTERNAL_ERROR = 0x00000f01;
        /// [ STS ] (0x0f02) リソース確保エラー
        public const uint STS_RESOURCE_ERROR = 0x00000f02;
        /// [付加情報]　SDKバージョン1.x以上必要
        public const uint CHECK_ISUSB3 = 0xe0000fcc;
        /// [  Open ]  録画用ソフトマーク
        public const uint APP_WHO_REC = 0x00000001;
        /// [  Open ]  コントロールソフトマーク
        public const uint APP_WHO_CTL = 0x00000002;

        [DllImport(dllName, EntryPoint = "SVIUSB20_Init")]
        public static extern void Init();
        [DllImport(dllName, EntryPoint = "SVIUSB20_End")]
        public static extern void End();
        [DllImport(dllName, EntryPoint = "SVIUSB20_Open")]
        public static extern uint Open(uint ulAppWho);
        [DllImport(dllName, EntryPoint = "SVIUSB20_Close")]
        public static extern uint Close(uint ulAppWho);

        [DllImport(dllName, EntryPoint = "SVIUSB20_DeviceSelect")]
        public static extern uint DeviceSelect(uint ulBoardNo);
        [DllImport(dllName, EntryPoint = "SVIUSB20_DeviceRelease")]
        public static extern uint DeviceRelease(uint ulBoardNo);
        [DllImport(dllName, EntryPoint = "SVIUSB20_BusReset")]
        public static extern uint BusReset();
        [DllImport(dllName, EntryPoint = "SVIUSB20_DeviceReset")]
        public static extern uint DeviceReset();

        /// <summary>
        /// SVMControlドライバーの詳細バージョンを読み出す
        /// </summary>
        [DllImport(dllName, EntryPoint = "SVI05API_GetVersion")]
        public static extern uint GetVersion([MarshalAs(UnmanagedType.LPStr)]StringBuilder pcVerBuf);
        [DllImport(dllName, EntryPoint = "SVI05API_SPIFpgaRead")]
        public static extern uint FpgaRegisterRead(byte ucCommdId, byte ucSSId, uint ulAddress, uint ulLen, IntPtr pucRcvBuf);
        [DllImport(dllName, EntryPoint = "SVI05API_SPIFpgaWrite")]
        public static extern uint FpgaRegisterWrite(byte ucCommdId, byte ucSSId, uint ulAddress, uint ulLen, IntPtr pucSendBuf);
        [DllImport(dllName, EntryPoint = "SVI05API_I2CBlockRead")]
        public static extern uint I2CBlockRead(uint ulSlaveAdr, uint ulSubAdr, uint ulLen, IntPtr pucRcvBuf, bool bWord);
        [DllImport(dllName, EntryPoint = "SVI05API_I2COneBlockRead")]
        public static extern uint I2COneBlockRead(uint ulSlaveAdr, uint ulLen, uint ulReadMode, IntPtr pucRcvBuf);
        [DllImport(dllName, EntryPoint = "SVI05API_I2CBlockWrite")]
        public static extern uint I2CBlockWrite(uint ulSlaveAdr, uint ulSubAdr, uint ulLen, IntPtr pucSendBuf, bool bWord);
        [DllImport(dllName, EntryPoint = "SVI05API_I2COneBlockWrite")]
        public static extern uint I2COneBlockWrite(uint ulSlaveAdr, uint ulLen, uint ulWriteMode, IntPtr pucSendBuf);
        /// <summary>
        /// SVMボードのバージョンを取得
        /// </summary>
        [DllImport(dllName, EntryPoint = "SVI05API_SVMVersionInfo")]
        public static extern uint SVMVersionInfo(uint ulLen, IntPtr pucRcvBuf);

    }
}
