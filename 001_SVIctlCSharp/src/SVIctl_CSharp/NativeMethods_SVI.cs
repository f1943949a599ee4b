/*
 * Declares the native entry points of SVIUSB20.dll and the numeric codes that go with them: RET_
 * values that the functions return, STS_ status codes, and the APP_WHO_ values that tell Open,
 * Close and EnumDevice whether the caller is a receive-side or a control-side client. The entry
 * points come in two families from the same DLL, SVIUSB20_ and SVI05API_, and the two
 * I2COneBlockRead declarations map to different ones. Every data transfer goes through an IntPtr
 * buffer that the caller allocates, sizes to the stated length, copies to or from, and frees;
 * SVIControl does this around each call and compares the result with RET_NORMAL.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SVIctl_CSharp
{
    /// <summary>
    /// The imports use default marshaling: the DLL is loaded on the first call, a missing DLL or
    /// entry point surfaces as an exception at that call, and each bool parameter is passed as a
    /// 4-byte Win32 BOOL. GetVersion writes an ANSI string into the StringBuilder, so its capacity
    /// must be set large enough before the call. SVIControl calls EnumDevice with a null table
    /// pointer to get only the count, then with a table of one uint per counted board.
    /// </summary>
    public static class NativeMethods_SVI
    {
        //******************************************************************************
        // 定数定義
        //******************************************************************************
        private const string dllName = "SVIUSB20.dll";

        //戻り値
        //処理成功
        public const uint RET_NORMAL = 1;

        //デバイス異常検出
        public const uint RET_ERROR_DEVICE = 0xE0000000;
        //ドラません
        public const uint RET_ERROR_DEVOPEN = 0xF0000001;
        //デバイス多重Open
        public const uint RET_ERROR_MULTIOPEN = 0xF0000002;
        //デバイス未Open
        public const uint RET_ERROR_NOOPEN = 0xF0000003;
        //パラメータNG
        public const uint RET_ERROR_PARAMETER = 0xF0000004;
        //デバイス状態異常
        public const uint RET_ERROR_NOIDLE = 0xF0000006;
        //SVI-F用資源エラー
        public const uint RET_ERROR_SVI = 0xF0010000;

        //戻りステータス
        //正常
        public const uint STS_SUCCESS = 0x00000001;
        //フレーム読み出し中
        public const uint STS_FRAMEPENDING = 0x00000002;
        //キャプチャ中断ステータス
        public const uint STS_CAPCANCELED = 0x00000003;
        //ビジー状態
        public const uint STS_BUSY = 0x00000011;
        //リカバリーモード
        public const uint STS_RECOVERYMODE = 0x00000012;
        //I2C Busy
        public const uint STS_I2CACTIVE = 0x00000013;
        //不正コマンド
        public const uint STS_CMD_INVALID = 0x00000101;
        //不正パラメーター
        public const uint STS_PRM_INVALID = 0x00000102;
        //不正シーケンス
        public const uint STS_SEQ_INVALID = 0x00000103;
        //I2C ACKタイムアウト
        public const uint STS_I2C_ACKTIMEOUT = 0x00000601;
        /// <summary>
        /// The pre- and post-timeouts share the 0x600 range with the ACK timeout, which keeps the
        /// I2C timeouts apart from the 0x100 command, parameter and sequence errors and the 0xF00
        /// firmware-side errors.
        /// </summary>
        public const uint STS_I2C_PRETIMEOUT = 0x00000602;
        /// <summary>
        /// Status values are small numbers, while the RET_ error returns have the top bits set
        /// (0xE... or 0xF...), so the two sets do not overlap.
        /// </summary>
        public const uint STS_I2C_POSTTIMEOUT = 0x00000603;
        //内部エラー（論理矛盾などFirmware内部で発生しました）
        public const uint STS_INTERNAL_ERROR = 0x00000F01;
        //資源エラー
        public const uint STS_RESOURCE_ERROR = 0x00000F02;

        /// <summary>
        /// Not used by the control class.
        /// </summary>
        public const uint CHECK_ISUSB3 = 0xE0000C0C;

        //App種別
        //受信系
        public const uint APP_WHO_REC = 0x00000001;
        //制御系
        public const uint APP_WHO_CTL = 0x00000002;

        //******************************************************************************
        //特定機能動作ルーチン
        //******************************************************************************
        //ライブラリ初期化
        [DllImport(dllName, EntryPoint = "SVIUSB20_Init")]
        public static extern void Init();
        //ライブラリ終了処理
        [DllImport(dllName, EntryPoint = "SVIUSB20_End")]
        public static extern void End();

        //デバイスオープン
        [DllImport(dllName, EntryPoint = "SVIUSB20_Open")]
        public static extern uint Open(uint ulAppWho);
        //デバイスクローズ
        [DllImport(dllName, EntryPoint = "SVIUSB20_Close")]
        public static extern uint Close(uint ulAppWho);

        //使用対象デバイス選択
        [DllImport(dllName, EntryPoint = "SVIUSB20_DeviceSelect")]
        public static extern void DeviceSelect(uint ulBoardNo);

        //オープン中のデバイスで使用していたデバイス情報を解放する
        [DllImport(dllName, EntryPoint = "SVIUSB20_DeviceRelease")]
        public static extern void DeviceRelease();

        //デバイスのHub Reset(Port Reset)を行う
        [DllImport(dllName, EntryPoint = "SVIUSB20_BusReset")]
        public static extern uint BusReset();

        //接続中のデバイスのリセットを行う
        [DllImport(dllName, EntryPoint = "SVIUSB20_DeviceReset")]
        public static extern uint DeviceReset();

        //I2C 1バイトブロックライト
        [DllImport(dllName, EntryPoint = "SVIUSB20_I2COneBlockWrite")]
        public static extern uint SVIUSB20_I2COneBlockWrite(uint ulSlaveAdr, uint ulLen, uint ulWriteMode, IntPtr pucSendBuf);

        //I2C 1バイトブロックリード
        [DllImport(dllName, EntryPoint = "SVIUSB20_I2COneBlockRead")]
        public static extern uint SVIUSB20_I2COneBlockRead(uint ulSlaveAdr, uint ulLen, uint ulReadMode, IntPtr pucRcvBuf);


        //ボード番号の取得
        [DllImport(dllName, EntryPoint = "SVIUSB20_EnumDevice")]
        public static extern uint SVIUSB20_EnumDevice(uint ulAppWho, IntPtr pulSVI_Num, IntPtr pulSVI_NumTable);


        //SVIの各種バージョン取得（文字列で出力）
        [DllImport(dllName, EntryPoint = "SVI05API_GetVersion")]
        public static extern uint GetVersion([MarshalAs(UnmanagedType.LPStr)] StringBuilder pcVerBuf);


        //FPGAレジスタをSPI経由で読み出す
        //SVI-01のみ使用可
        [DllImport(dllName, EntryPoint = "SVI05API_SPIFpgaRead")]
        public static extern uint FpgaRegisterRead(byte ucCommdId, byte ucSSId, uint ulAddress, uint ulLen, IntPtr pucRcvBuf);

        //FPGAレジスタにSPI経由で書き込む
        //SVI-01のみ使用可
        [DllImport(dllName, EntryPoint = "SVI05API_SPIFpgaWrite")]
        public static extern uint FpgaRegisterWrite(byte ucCommdId, byte ucSSId, uint ulAddress, uint ulLen, IntPtr pucSendBuf);

        //I2Cブロックリード（複数バイトのデータの読み出しを行う）
        [DllImport(dllName, EntryPoint = "SVI05API_I2CBlockRead")]
        public static extern uint I2CBlockRead(uint ulSlaveAdr, uint ulSubAdr, uint ulLen, IntPtr pucRcvBuf, bool bWord);

        //I2Cブロックリード（1バイトのデータのみ読出し）,サブアドレス無し
        [DllImport(dllName, EntryPoint = "SVI05API_I2COneBlockRead")]
        public static extern uint I2COneBlockRead(uint ulSlaveAdr, uint ulLen, uint ulReadMode, IntPtr pucRcvBuf);

        //I2Cブロックライト（複数バイトのデータの書き込みを行う）
        [DllImport(dllName, EntryPoint = "SVI05API_I2CBlockWrite")]
        public static extern uint I2CBlockWrite(uint ulSlaveAdr, uint ulSubAdr, uint ulLen, IntPtr pucSendBuf, bool bWord);

        //SVM情報の取得（SVIで動作するソフトウェア制御の各種バージョン情報地区）
        [DllImport(dllName, EntryPoint = "SVI05API_SVMVersionInfo")]
        public static extern uint SVMVersionInfo(uint ulLen, IntPtr pucRcvBuf);


    }
}
