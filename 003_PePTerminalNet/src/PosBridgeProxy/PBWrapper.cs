/*
 * Declares the managed bindings to PosBridge.dll: library setup and teardown, a connection test,
 * and sell, refund, reversal and end-of-day requests. Setup takes an FnAppsProcessInfo delegate
 * that reports phases; each transaction call takes an FnPayAppTrxEnd delegate that gets a status
 * and a raw pointer to transaction details shaped like PB_PAYAPP_TRXEND. The structs here are read
 * from native memory, so their field order, types and string sizes must match the native layout
 * exactly.
 */
using System;
using System.Runtime.InteropServices;

namespace PosBridgeProxy
{
    class PBWrapper
    {
        /// <summary>
        /// CharSet.Unicode marshals the three strings as UTF-16. The marshaller hands native code a
        /// pointer to a thunk for ProcessInfoCallback, so the delegate must stay referenced for as
        /// long as the library may call it, or garbage collection can free the thunk.
        /// </summary>
        [DllImport("PosBridge.dll", EntryPoint = "Initialization",
        CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern UInt32 Initialization(string storage_path, string connection_params, string tid,
        FnAppsProcessInfo ProcessInfoCallback, UInt32 transmission_timeout, Int32 logging_to_file,
        UInt32 report_data_cleaning_depth);

        [DllImport("PosBridge.dll", EntryPoint = "Synchronize",
         CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 Synchronize();

        [DllImport("PosBridge.dll", EntryPoint = "Close",
        CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 Close();

        /// <summary>
        /// VBByRefStr passes tid by reference, so text the native code writes into the buffer comes
        /// back in the managed string.
        /// </summary>
        [DllImport("PosBridge.dll", EntryPoint = "ConnectionTest",
        CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern UInt32 ConnectionTest(uint application, 
            [MarshalAs(UnmanagedType.VBByRefStr)]ref String tid);

        /// <summary>
        /// payment_title is the only string argument among the PayApp calls, which is why only this
        /// import sets CharSet.Unicode.
        /// </summary>
        [DllImport("PosBridge.dll", EntryPoint = "PayAppSell",
        CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern UInt32 PayAppSell(FnPayAppTrxEnd trx_end_callback, UInt32 amount, UInt32 cb_amount,
                                                    string payment_title, UInt32 flags, Int32 operator_code); 

                                       
        [DllImport("PosBridge.dll", EntryPoint = "PayAppRefund",
        CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 PayAppRefund(FnPayAppTrxEnd trx_end_callback, UInt32 amount,
                                                    UInt32 flags, Int32 operator_code);


        [DllImport("PosBridge.dll", EntryPoint = "PayAppReversal",
        CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 PayAppReversal(FnPayAppTrxEnd trx_end_callback, UInt32 amount,
                                                    UInt32 STAN, UInt32 flags, Int32 operator_code);


        [DllImport("PosBridge.dll", EntryPoint = "PayAppEodReportRequest",
        CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 PayAppEodReportRequest(FnPayAppTrxEnd trx_end_callback, Int32 operator_code);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public delegate void FnAppsProcessInfo(UInt32 application, UInt32 phase_id, string phase_description);

        /// <summary>
        /// trx_details_ptr arrives as a raw IntPtr; its contents can be turned into a
        /// PB_PAYAPP_TRXEND with Marshal.PtrToStructure.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public delegate void FnPayAppTrxEnd(UInt32 trx_status, IntPtr trx_details_ptr);

        /// <summary>
        /// The values skip 3, so they are not a dense 1 to 10 range and cannot be used as array
        /// indexes.
        /// </summary>
        private enum PB_POS_APPS : int
        {
            PB_PA_PAYOPT = 1, // Payment with debit and credit cards
            PB_PA_UTAOPT = 2, // Utilities and authorizations for: prepaid cards, GSM, DVB-T, musculpay
            PB_PA_EVOPT = 4, // EFT (ATM), FLASH, AUTOSTRADY_PL
            PB_PA_BILLOPT = 5, // ePods application for banks
            PB_PA_DEVSRV = 6, // Functional extensions
            PB_PA_LOYOPT = 7, // Functionality for operators of loyalty programs
            PB_PA_BILLBB = 8, // e-POD functionality for Bank Billing
            PB_PA_COUPAPP = 9, // Coupon application for stock books
            PB_PA_GIFTAPP = 10, // Gift applications for collection
        }

        /// <summary>
        /// With the default sequential layout, two bytes of padding follow tag, so length sits at
        /// offset 4 and value at offset 8 on both 32-bit and 64-bit.
        /// </summary>
        public struct PB_PAYAPP_ADDITIONAL_DATA
        {
            public ushort tag;
            public Int32 length;
            public IntPtr value;
        }

        /// <summary>
        /// Each ByValTStr is an inline buffer whose SizeConst counts UTF-16 characters including
        /// the terminator. authorization_code therefore holds up to 12 characters, tid 8,
        /// masked_pan_number 19 and card_name 32.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PB_PAYAPP_TRXEND
        {
            public Int32 trx_type;
            public UInt32 amount;
            public UInt32 STAN;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
            public string authorization_code;
            public Int32 operator_code;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string tid;
            public SYSTEMTIME trx_datetime;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string masked_pan_number;
            public UInt32 amount_cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
            public string card_name;
            public Int32 card_holder_auth_method;
            public Int32 card_holder_input_method;
            public Int32 card_holder_auth_entity;
            public Int32 auth_mode;
            public Int32 additional_data_count;
            public IntPtr additional_data;
        }

        /// <summary>
        /// Eight ushorts make 16 bytes, the same layout as the Win32 SYSTEMTIME. It is embedded by
        /// value in PB_PAYAPP_TRXEND.
        /// </summary>
        public struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }
    }
}
