/*
 * Wraps a native USB I2C controller API in static helpers: start and stop the API, count and list
 * attached boards, open and close one board, and do single-block I2C writes and reads. A caller is
 * expected to call ApiInit, use GetBoardNum or GetBoardInfo to find a board id, pass it to
 * DeviceOpen, run transfers, then call DeviceClose and ApiEnd. Every native call that returns data
 * fills unmanaged memory that is read back and freed in the same method. deviceOpenFlag is the
 * only state kept between calls.
 */
namespace SVIctl_CSharp
{
    using System;

    public static class SVIControl
    {
        /// <summary>
        /// Set true only when Open returns RET_NORMAL in DeviceOpen, and cleared by DeviceClose
        /// whatever the native close returns.
        /// </summary>
        public static Boolean deviceOpenFlag = false;
        public static void ApiInit() => NativeMethods_SVI.Init();     // Api初期化(Init)
        public static void ApiEnd() => NativeMethods_SVI.End();       // Api終了(End)


        /// <summary>
        /// Calls EnumDevice with a zero list pointer so that only the 4-byte device count is
        /// written into the unmanaged buffer; on failure it returns 0, which looks the same as
        /// having no boards.
        /// </summary>
        public static UInt32 GetBoardNum()
        {
            IntPtr NumP = default(IntPtr);                            // INT用Pointere宣言
            NumP = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);  // メモリ確保
            UInt32 ret = NativeMethods_SVI.SVIUSB20_EnumDevice(NativeMethods_SVI.APP_WHO_CTL, NumP, IntPtr.Zero);    // デバイスリスト
            if (ret == NativeMethods_SVI.RET_NORMAL)
            {
                UInt32 boardNum = (UInt32)System.Runtime.InteropServices.Marshal.ReadInt32(NumP);  // PointerからINTへ変換
                System.Runtime.InteropServices.Marshal.FreeHGlobal(NumP);   // 解放
                return boardNum;                                    // 返す
            }
            else
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(NumP);   // 解放
                return (0);                                         // return 0
            }
        }
        /// <summary>
        /// Uses two EnumDevice calls: the first writes only the count, which sizes the list buffer,
        /// and the second fills that buffer with one UInt32 id per device. The second call's return
        /// value is not checked.
        /// </summary>
        public static UInt32[] GetBoardInfo()
        {
            UInt32 DeviceNum = 0;

            IntPtr Num = default(IntPtr);                            // INT用Pointere宣言
            Num = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);  // メモリ確保

            UInt32 ret = NativeMethods_SVI.SVIUSB20_EnumDevice(NativeMethods_SVI.APP_WHO_CTL, Num, IntPtr.Zero);    // デバイスリスト
            if (ret == NativeMethods_SVI.RET_NORMAL)
            {
                DeviceNum = (UInt32)System.Runtime.InteropServices.Marshal.ReadInt32(Num);  // PointerからINTへ変換して返す
                // デバイスNo格納配列の作成
                uint[] boardInfo = new uint[(int)DeviceNum];

                IntPtr NumList = default(IntPtr);                            // INT用Pointere宣言
                int isize = (int)System.Runtime.InteropServices.Marshal.SizeOf(typeof(UInt32)) * (int)DeviceNum;
                NumList = System.Runtime.InteropServices.Marshal.AllocHGlobal(isize);  // メモリ確保       

                NativeMethods_SVI.SVIUSB20_EnumDevice(NativeMethods_SVI.APP_WHO_CTL, Num, NumList);

                for (int i = 0; i < DeviceNum; i++)
                {
                    // Each id is read as a 4-byte integer at offset 4*i, so with 3 devices the
                    // list buffer holds 12 bytes read at offsets 0, 4 and 8.
                    boardInfo[i] = (UInt32)System.Runtime.InteropServices.Marshal.ReadInt32(NumList, (int)(4 * i));
                }

                System.Runtime.InteropServices.Marshal.FreeHGlobal(Num);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(NumList);
                return boardInfo;
            }
            else
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(Num);
                // The failure path also ends the API, so a caller must call ApiInit again before
                // any further enumeration.
                NativeMethods_SVI.End();
                return null;
            }
        }
        /// <summary>
        /// The board id is passed to DeviceSelect before Open is called; only Open's result sets
        /// deviceOpenFlag, and DeviceSelect's result is ignored.
        /// </summary>
        public static void DeviceOpen(UInt32 boardInfo)
        {
            NativeMethods_SVI.DeviceSelect(boardInfo);                   // デバイス選択
            UInt32 ret = NativeMethods_SVI.Open(NativeMethods_SVI.APP_WHO_CTL);                      // デバイスオープン、ファームウェア書き込み
            deviceOpenFlag = (ret == NativeMethods_SVI.RET_NORMAL);                                 // 開けたらオープンのフラグを立てる
        }

        public static void DeviceClose()
        {
            UInt32 ret = NativeMethods_SVI.Close(NativeMethods_SVI.APP_WHO_CTL);    // Close
            NativeMethods_SVI.DeviceRelease();                          // DeviceRelease 
            deviceOpenFlag = false;                                     // 閉じたのでフラグを戻す
        }

        /// <summary>
        /// Returns RET_NORMAL on success and null both for null data and for a failed transfer, so
        /// callers can compare the result with RET_NORMAL directly.
        /// </summary>
        public static UInt32? SVI_I2C_OneBlockWrite(UInt32 slaveAddress, UInt32 subAddress, byte[] data, Boolean wordAccess = false, Boolean restartCondition = false)
        {
            if (data == null)
            {
                return null;            // データが無い場合はnull返す
            }

            // 書き込みデータ生成
            byte[] outData;
            // The sub-address goes in front of the payload. In word mode it takes two bytes, high
            // byte first, so subAddress 0x1234 with data {0xAA} gives {0x12, 0x34, 0xAA}, a length
            // of 3. In byte mode only the low byte is kept, giving {0x34, 0xAA}.
            if (wordAccess)
            {
                outData = new byte[data.Length + 2];
                outData[0] = (byte)(subAddress >> 8);
                outData[1] = (byte)(subAddress & 0xFF);
                for (int i = 0; i < data.Length; i++)
                {
                    outData[i + 2] = data[i];
                }
            }
            else
            {
                outData = new byte[data.Length + 1];
                outData[0] = (byte)(subAddress & 0xFF);
                for (int i = 0; i < data.Length; i++)
                {
                    outData[i + 1] = data[i];
                }
            }

            // バッファ長
            int nOutLength = outData.Length;

            // バッファ領域確保
            IntPtr pOutBuff = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(nOutLength);

            // データをバッファへコピー
            System.Runtime.InteropServices.Marshal.Copy(outData, 0, pOutBuff, nOutLength);

            // I2C通信
            UInt32 ret;
            // restartCondition chooses the third native argument, 0x80000000 when set and 0
            // otherwise. The read path passes the same values.
            if (restartCondition)
                ret = NativeMethods_SVI.SVIUSB20_I2COneBlockWrite(slaveAddress, (UInt32)nOutLength, 0x80000000, pOutBuff);
            else
                ret = NativeMethods_SVI.SVIUSB20_I2COneBlockWrite(slaveAddress, (UInt32)nOutLength, 0, pOutBuff);

            // 解放
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pOutBuff);
            // The unmanaged buffer has already been freed at this point, so both outcomes leave no
            // memory allocated.
            if (ret == NativeMethods_SVI.RET_NORMAL)
            {
                return ret;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the register address with an empty payload, then reads dataLen bytes from the
        /// slave. Returns the bytes or null when either step fails.
        /// </summary>
        public static byte[] SVI_I2C_OneBlockRead(UInt32 slaveAddress, UInt32 subAddress, UInt32 dataLen, Boolean wordAccess = false, Boolean restartCondition = false)
        {
            UInt32 nLength = dataLen;

            byte[] tmpData = new byte[nLength];
            byte[] readData = new byte[dataLen];

            IntPtr pReadBuff = System.Runtime.InteropServices.Marshal.AllocCoTaskMem((int)nLength);

            //Write
            byte[] blank = new byte[0];
            UInt32? ret;

            // I2C通信
            if (restartCondition)
            {
                // Only the register address is written here (the data array is empty), so the read
                // that follows starts at subAddress. The read runs only when this write succeeded,
                // and its result then decides success.
                ret = SVI_I2C_OneBlockWrite(slaveAddress, subAddress, blank, wordAccess, restartCondition);
                if (ret == NativeMethods_SVI.RET_NORMAL) ret = NativeMethods_SVI.SVIUSB20_I2COneBlockRead(slaveAddress, nLength, 0x80000000, pReadBuff);
            }
            else
            {
                ret = SVI_I2C_OneBlockWrite(slaveAddress, subAddress, blank, wordAccess, restartCondition);
                if (ret == NativeMethods_SVI.RET_NORMAL) ret = NativeMethods_SVI.SVIUSB20_I2COneBlockRead(slaveAddress, nLength, 0, pReadBuff);
            }

            // データをバッファへコピー
            System.Runtime.InteropServices.Marshal.Copy(pReadBuff, tmpData, 0, (int)nLength);

            // 解放
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pReadBuff);

            // The buffer is copied out before this check, so tmpData holds whatever the buffer
            // contained even when the read failed. Only on success is it copied to readData and
            // returned.
            if (ret == NativeMethods_SVI.RET_NORMAL)
            {
                Array.Copy(tmpData, 0, readData, 0, dataLen);
                System.Console.Write("Data: ");
                // テスト出力
                foreach (byte b in readData)
                {
                    // Prints each byte as two hex digits with no separator, so the bytes {0x0A,
                    // 0xFF} print as "Data: 0AFF".
                    System.Console.Write(b.ToString("X2"));

                }
                System.Console.WriteLine("");
                return readData;
            }
            else
            {
                return null;
            }
        }
    }
}
