/*
 * Wraps the native SVIUSB20 calls for a control-side client that always identifies itself as
 * APP_WHO_CTL. The expected order is ApiInit, then GetBoardNum or GetBoardInfo to find boards,
 * DeviceOpen with one of the returned board numbers, any I2C writes and reads, DeviceClose, and
 * finally ApiEnd. The only shared state is deviceOpenFlag, which DeviceOpen and DeviceClose set
 * and the I2C methods do not read. Native failures become 0, null or a false flag rather than
 * exceptions, and each method frees its own unmanaged buffers before it returns.
 */
using System;
using System.Runtime.InteropServices;


namespace SVIctl_CSharp
{
    public static class SVIControl
    {
        /// <summary>
        /// 接続されているデバイスの認識
        /// </summary>
        public static bool deviceOpenFlag = false;

        /// <summary>
        /// DLL initialization
        /// </summary>
        public static void ApiInit()
        {
            NativeMethods_SVI.Init();
        }

        /// <summary>
        /// DLL end process
        /// </summary>
        public static void ApiEnd()
        {
            NativeMethods_SVI.End();
        }

        /// <summary>
        /// Get connection device number
        /// </summary>
        public static uint GetBoardNum()
        {
            IntPtr deviceBoardNum = default;
            //Device numberの取得
            deviceBoardNum = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(int));

            // Passing IntPtr.Zero as the table asks only for the count. Any return other than
            // RET_NORMAL yields 0, so a 0 result means either no boards or a failed query.
            if (NativeMethods_SVI.SVIUSB20_EnumDevice(NativeMethods_SVI.APP_WHO_CTL, deviceBoardNum, IntPtr.Zero) == NativeMethods_SVI.RET_NORMAL)
            {
                uint boardNum = (uint)Marshal.ReadInt32(deviceBoardNum);
                Marshal.FreeHGlobal(deviceBoardNum);
                return boardNum;
            }
            else
            {
                Marshal.FreeHGlobal(deviceBoardNum);
                return 0;
            }
            
        }

        /// <summary>
        /// Get connection device information
        /// </summary>
        public static uint[] GetBoardInfo()
        {
            uint deviceBoardNum = 0;
            IntPtr tmp_deviceBoardNum = default;
            //Device numberの取得
            tmp_deviceBoardNum = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(int));

            // The first pass fills only the count, as in GetBoardNum; that count then sizes both
            // the managed result and the unmanaged table.
            if (NativeMethods_SVI.SVIUSB20_EnumDevice(NativeMethods_SVI.APP_WHO_CTL, tmp_deviceBoardNum, IntPtr.Zero) == NativeMethods_SVI.RET_NORMAL)
            {
                deviceBoardNum = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(tmp_deviceBoardNum);

                // With a count of 0 this array is empty and the loop does nothing, so an empty
                // array, not null, means no boards.
                uint[] deviceResult = new uint[deviceBoardNum];

                IntPtr ptrResult = default;
                //ボード情報
                ptrResult = Marshal.AllocHGlobal((int)(Marshal.SizeOf(typeof(uint)) * deviceBoardNum));

                // The second pass fills the table with one uint board number per device, which is
                // the value DeviceOpen takes.
                NativeMethods_SVI.SVIUSB20_EnumDevice(NativeMethods_SVI.APP_WHO_CTL, tmp_deviceBoardNum, ptrResult);

                for (int deviceBoardIndex = 0; deviceBoardIndex < deviceBoardNum; deviceBoardIndex++)
                {
                    // Entry i is read at byte offset i*4; with three boards, for example, the
                    // reads are at offsets 0, 4 and 8.
                    deviceResult[deviceBoardIndex] = (uint)Marshal.ReadInt32(ptrResult, (deviceBoardIndex * sizeof(uint)));
                }

                Marshal.FreeHGlobal(tmp_deviceBoardNum);
                Marshal.FreeHGlobal(ptrResult);

                return deviceResult;
            }
            else
            {
                Marshal.FreeHGlobal(tmp_deviceBoardNum);
                // Unlike GetBoardNum, a failed count query here also runs the library end routine,
                // and the caller gets null rather than an empty array.
                NativeMethods_SVI.End();
                return null;
            }

        }

        /// <summary>
        /// Device open process
        /// </summary>
        public static void DeviceOpen(uint boardInfo)
        {
            //デバイスの選択
            NativeMethods_SVI.DeviceSelect(boardInfo);

            //デバイス開く
            uint openFinal = NativeMethods_SVI.Open(NativeMethods_SVI.APP_WHO_CTL);

            //接続フラグ管理
            deviceOpenFlag = (openFinal == NativeMethods_SVI.RET_NORMAL);
        }

        /// <summary>
        /// Device Close process
        /// </summary>
        public static void DeviceClose()
        {
            //デバイス閉じる
            NativeMethods_SVI.Close(NativeMethods_SVI.APP_WHO_CTL);

            // Release follows Close, and the flag is cleared whatever Close returned.
            NativeMethods_SVI.DeviceRelease();

            //接続フラグ管理
            deviceOpenFlag = false;
        }

        /// <summary>
        /// I2Cバスを使用して、ライトモードで任意のデバイスにデータ送信を行います。
        /// </summary>
        public static uint? SVI_I2C_OneBlockWrite(uint slaveAddress, uint subAddress, byte[] data, bool wordAccess = false, bool restartCondition = false)
        {
            // A null payload returns null before anything is allocated, the same value a native
            // failure gives.
            if(data == null)
            {
                return null;
            }


            byte[] tmpData;

            // The sub address is placed in front of the payload. With wordAccess it takes two
            // bytes, high byte first: 0x1234 with data {0xAA} becomes {0x12, 0x34, 0xAA}.
            if (wordAccess)
            {
                tmpData = new byte[data.Length + 2];

                // The byte cast keeps bits 8-15, so only the low 16 bits of subAddress are sent.
                tmpData[0] = (byte)(subAddress >> 8);
                tmpData[1] = (byte)(subAddress & 0x000000FF);

                for (int dataIndex = 0; dataIndex < data.Length; dataIndex++)
                {
                    tmpData[dataIndex + 2] = data[dataIndex];
                }
            }
            else
            {
                tmpData = new byte[data.Length + 1];

                // Without wordAccess only the low byte is sent: 0x1234 with data {0xAA} becomes
                // {0x34, 0xAA}.
                tmpData[0] = (byte)(subAddress & 0x000000FF);

                for (int dataIndex = 0; dataIndex < data.Length; dataIndex++)
                {
                    tmpData[dataIndex + 1] = data[dataIndex];
                }
            }

            // The length passed to the native call counts the sub address bytes, so an empty
            // payload still sends 1 or 2 bytes.
            int size = tmpData.Length;



            IntPtr buff = Marshal.AllocCoTaskMem(size); // アンマネージ配列を確保

            Marshal.Copy(tmpData, 0, buff, size);

            uint writeFinal;

            // The mode word is 0x80000000 when the restart condition is wanted and 0 otherwise; no
            // other bits are set.
            if (restartCondition) //restart condition enable
            {
                writeFinal = NativeMethods_SVI.SVIUSB20_I2COneBlockWrite(slaveAddress, (uint)size, 0x80000000, buff);
            }
            else //restart condition disable
            {
                writeFinal = NativeMethods_SVI.SVIUSB20_I2COneBlockWrite(slaveAddress, (uint)size, 0x00000000, buff);
            }

            Marshal.FreeCoTaskMem(buff); // アンマネージ配列を解放

            // Success returns RET_NORMAL itself (1); every other native code becomes null, so the
            // specific error value does not reach the caller.
            if (writeFinal == NativeMethods_SVI.RET_NORMAL)
            {
                return writeFinal;
            }
            else
            {
                return null;
            }
            
        }

        /// <summary>
        /// I2Cバスを使用して、リードモードで任意のデバイスからデータ受信を行います。
        /// </summary>
        public static byte[] SVI_I2C_OneBlockRead(uint slaveAddress, uint subAddress, uint dataLen, bool wordAccess = false, bool restartCondition = false)
        {
            // A length of 0 allocates zero-size buffers and requests zero bytes.
            byte[] readBuffTmp = new byte[dataLen];
            byte[] readBuff = new byte[dataLen];

            IntPtr tmpbuff = Marshal.AllocCoTaskMem((int)dataLen);

            // An empty payload makes the write send only the sub address (1 or 2 bytes), selecting
            // where the read that follows starts.
            byte[] subAddressData = new byte[] { };


            //サブアドレスを指定してI2Cで読み込む
            //指定したサブアドレスへライトモードでI2Cバス通信
            //読みとるためのアドレス情報を送る必要がある
            uint readFinal;
            uint? writeFinal;

            // Both branches make the same write, passing restartCondition through to it; the flag
            // also picks read mode 0x80000000 or 0.
            if (restartCondition)//restart condition enable
            {
                //Sub address 送信のI2Cコマンドのみ送信
                writeFinal = SVI_I2C_OneBlockWrite(slaveAddress, subAddress, subAddressData, wordAccess, restartCondition);
                //Restartコンディション有効化してI2Cリードモードからデータの送受信(Restartコンディション)
                readFinal = NativeMethods_SVI.SVIUSB20_I2COneBlockRead(slaveAddress, dataLen, 0x80000000, tmpbuff);
            }
            else//restart condition disable
            {
                //Sub address 送信のI2Cコマンドのみ送信
                writeFinal = SVI_I2C_OneBlockWrite(slaveAddress, subAddress, subAddressData, wordAccess, restartCondition);
                //Restartコンディション無効化してI2Cノーマルリードモードからデータの送受信(Stopコンディション)
                readFinal = NativeMethods_SVI.SVIUSB20_I2COneBlockRead(slaveAddress, dataLen, 0x00000000, tmpbuff);
            }
         
            // The unmanaged buffer is copied before it is freed, even when the read failed. The
            // copy is returned only when both the sub address write and the read succeeded.
            Marshal.Copy(tmpbuff, readBuffTmp, 0, (int)dataLen);
            Marshal.FreeCoTaskMem(tmpbuff);



            // writeFinal is null when the write fails, and null never equals RET_NORMAL, so a
            // failed sub address write fails the whole read even if the read call itself
            // succeeded.
            if ((writeFinal == NativeMethods_SVI.RET_NORMAL) && (readFinal == NativeMethods_SVI.RET_NORMAL))
            {
                Array.Copy(readBuffTmp, 0, readBuff, 0, dataLen);

                // On success the bytes are also printed to the console as uppercase hex pairs;
                // {0x0A, 0xFF} prints "Data: 0AFF".
                Console.Write("Data: ");

                foreach (byte hex in readBuff)
                {
                    Console.Write(hex.ToString("X2"));
                }

                Console.WriteLine("");

                return readBuff;
            }
            else
            {
                // Null covers a failed write, a failed read, or both, and the caller cannot tell
                // which.
                return null;
            }

        }

    }
}
