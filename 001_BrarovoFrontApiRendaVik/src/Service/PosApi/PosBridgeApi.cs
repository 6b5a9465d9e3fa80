/*
 * Declares the native entry points of PosBridge.dll and the two callback signatures it calls back
 * through. The static constructor loads sqlite3.dll and then PosBridge.dll from this assembly's
 * directory with LoadLibrary, so both modules are already in the process when the first DllImport
 * call is resolved. Session calls (Initialization, Synchronize, ConnectionTest, Close) return a
 * PB_FN_RES at once. The PayApp* requests take an FnPayAppTrxEnd and deliver their outcome later
 * through it.
 */
using System;
using System.Runtime.InteropServices;
using Brarovo.Front.Api.RendaVik.Enums;

namespace Brarovo.Front.Api.RendaVik.Service.PosApi
{
	public static class PosBridgeApi
	{
		private const string _dLL = "PosBridge.dll";

		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		private static extern IntPtr LoadLibrary(string lpFileName);

		/// <summary>
		/// The marshaled function pointer does not keep the delegate alive, so a caller must hold
		/// the delegate instance for as long as native code may invoke it.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
		public delegate void FnAppsProcessInfo(PB_POS_APPS application, uint phase_id, string phase_description);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void FnPayAppTrxEnd(PB_TRX_STATUS trx_status, IntPtr trx_details);

		


		/// <summary>
		/// CharSet.Unicode marshals the three strings as UTF-16. If omitted, transmission_timeout
		/// is 30, file logging is off and report_data_cleaning_depth is 7.
		/// </summary>
		[DllImport(_dLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
		public static extern PB_FN_RES Initialization 
		(
			string storage_path,
			string connection_params,
			string tid,
			FnAppsProcessInfo processInfoCallback,
			uint transmission_timeout = 30,
			bool logging_to_file = false, 
			uint report_data_cleaning_depth = 7 
		);
		
		[DllImport(_dLL, CallingConvention = CallingConvention.StdCall)]
		public static extern PB_FN_RES Close();
		
		[DllImport(_dLL, CallingConvention = CallingConvention.StdCall)]
		public static extern PB_FN_RES Synchronize();

		/// <summary>
		/// A null tid is passed when the caller gives none.
		/// </summary>
		[DllImport(_dLL, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
		public static extern PB_FN_RES ConnectionTest(PB_POS_APPS application, string tid = null);

		[DllImport(_dLL, CallingConvention = CallingConvention.StdCall)]
		public static extern PB_FN_RES SetExternalRefNr(Guid extRefNr);

		/// <summary>
		/// The code treats PB_FR_OK as "request accepted": the outcome arrives later through
		/// trx_end_callback.
		/// </summary>
		[DllImport(_dLL, CallingConvention = CallingConvention.StdCall)]
		public static extern PB_FN_RES PayAppSell(FnPayAppTrxEnd trx_end_callback, uint amount,
			uint cb_amount = 0, string payment_title = null, uint flags = 0, int operator_code = -1);

		[DllImport(_dLL, CallingConvention = CallingConvention.StdCall)]
		public static extern PB_FN_RES PayAppReversal(FnPayAppTrxEnd trx_end_callback, uint amount,
			uint stan, uint flags = 0, int operator_code = -1);

		[DllImport(_dLL, CallingConvention = CallingConvention.StdCall)]
		public static extern PB_FN_RES FreeReportData(IntPtr ptr);

		[DllImport(_dLL, CallingConvention = CallingConvention.StdCall)]
		public static extern PB_FN_RES PayAppPrintReceiptCopy();

		/// <summary>
		/// records_count is written synchronously and tells how many record callbacks the request
		/// will produce.
		/// </summary>
		[DllImport(_dLL, CallingConvention = CallingConvention.StdCall)]
		public static extern PB_FN_RES PayAppPosReportRequest(
			FnPayAppTrxEnd trx_end_callback,
			bool eod_report,
			out uint records_count,
			int operator_code = -1);

		[DllImport(_dLL, CallingConvention = CallingConvention.StdCall)]
		public static extern PB_FN_RES PayAppEodRequest(
			FnPayAppTrxEnd trx_end_callback,
			int operator_code = -1);

		[DllImport(_dLL, CallingConvention = CallingConvention.StdCall)]
		public static extern PB_FN_RES PayAppLastTrxPosReportRequest(
			FnPayAppTrxEnd trx_end_callback,
			int operator_code = -1,
			uint flags = 0);

		/// <summary>
		/// Runs before the first call into any member of the class. The LoadLibrary return values
		/// are ignored, so a failed load shows up only when an imported function is first called.
		/// </summary>
		static PosBridgeApi()
		{
			var dir = System.IO.Path.GetDirectoryName(typeof(PosBridgeApi).Assembly.Location);

			LoadLibrary(System.IO.Path.Combine(dir, "sqlite3.dll"));
			LoadLibrary(System.IO.Path.Combine(dir, _dLL));
		}
	}
}
