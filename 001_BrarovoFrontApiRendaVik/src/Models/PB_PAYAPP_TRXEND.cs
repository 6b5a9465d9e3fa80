using System;
using System.Runtime.InteropServices;

namespace Brarovo.Front.Api.RendaVik.Models
{
    /// <summary>
    /// The terminal's end-of-transaction record, copied from the bridge's memory. Field order, types
    /// and sizes must match the bridge's struct byte for byte; with CharSet.Unicode each ByValTStr is
    /// an inline array of SizeConst UTF-16 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PB_PAYAPP_TRXEND
    {
        public int trx_type;
        public uint amount;
        public uint STAN;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
        public string authorization_code;
        public int operator_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string tid;
        public SYSTEMTIME trx_datetime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string masked_pan_number;
        public uint amount_cb;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string card_name;
        public int card_holder_auth_method;
        public int card_holder_input_method;
        public int card_holder_auth_entity;
        public int auth_mode;
        public int additional_data_count;
        public IntPtr additional_data;
        /// <summary>
        /// The merchant (outlet) id printed as MID.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string outlet_Id;
        /// <summary>
        /// The id given to SetExternalRefNr before the transaction.
        /// </summary>
        public Guid external_ref_id;
    }

    /// <summary>
    /// Eight 16-bit fields in the Win32 SYSTEMTIME order, inline in PB_PAYAPP_TRXEND.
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
