/*
 * Runs each POS bridge operation as one native session. Initialization opens the session,
 * synchronizes and tests the connection. A factory then starts the native request, and the caller
 * awaits a TaskCompletionSource that the native callbacks complete, bounded by PaymentWaitingTime.
 * Close runs in every finally block. The completion sources, the expected report count and the
 * callback delegates are static, so every instance shares them, and a newly started operation
 * replaces whatever an earlier one stored there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Brarovo.Front.Api.RendaVik.Enums;
using Brarovo.Front.Api.RendaVik.Extension;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.RendaVik.Resources;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.RendaVik.Service.PosApi
{
	internal abstract class PosBridgeBase
	{
		/// <summary>
		/// Null outside a report operation. The callbacks use ?. so records that arrive late are
		/// dropped.
		/// </summary>
		protected static TaskCompletionSource<List<PB_PAYAPP_TRXEND>> _reportTcs;
		private string StoragePath { get; } = GetStoragePath();
		
		/// <summary>
		/// Static references keep the delegates handed to native code from being garbage-collected
		/// while the bridge may still call them.
		/// </summary>
		protected static PosBridgeApi.FnAppsProcessInfo _processCallback;
		protected static PosBridgeApi.FnPayAppTrxEnd _trxEndCallback;
		protected static TaskCompletionSource<Response> _tcs;
		protected readonly IPluginContextWrapper _pluginContext;
		protected readonly ISettingsService _settingsService;
		/// <summary>
		/// Set from the records_count returned by the report request. The report completes once
		/// this many records are buffered.
		/// </summary>
		protected static uint _reportExpectedCount;
		/// <summary>
		/// May be null. OnProcessInfo then only logs.
		/// </summary>
		protected IViewManager _viewManager;
		protected readonly ILog _log;
		private List<PB_PAYAPP_TRXEND> _reportBuffer = new List<PB_PAYAPP_TRXEND>();

		public PosBridgeBase(IServiceProvider serviceProvider)
		{
			_pluginContext = serviceProvider.GetRequiredService<IPluginContextWrapper>();
			_settingsService = serviceProvider.GetRequiredService<ISettingsService>();
			_log = _pluginContext.Log;
		}

		/// <summary>
		/// Each step runs only if the one before it returned PB_FR_OK. On the first failure the
		/// bridge is closed and that step's result code is returned.
		/// </summary>
		protected Response Initialization()
		{
			_log.StartMethod();
			_processCallback = OnProcessInfo;
			_log.DebugInfo(
				$"Initialization(storage_path: {StoragePath}, connection_params: {_settingsService.ConnectionParams}, " +
				$"tid: {_settingsService.Tid}, _processCallback, transmission_timeout: {_settingsService.TransmissionTimeout}, " +
				$"logging_to_file: {_settingsService.LoggingToFile}, report_data_cleaning_depth: {_settingsService.ReportDataCleaningDepth})");

			var res = PosBridgeApi.Initialization(
				StoragePath,
				_settingsService.ConnectionParams,
				_settingsService.Tid,
				_processCallback,
				_settingsService.TransmissionTimeout,
				_settingsService.LoggingToFile,
				_settingsService.ReportDataCleaningDepth);
			
			_log.DebugInfo($"PB_FN_RES is {res}");
			if (res != PB_FN_RES.PB_FR_OK)
			{
				PosBridgeApi.Close();
				_log.DebugError($"Initialization {res}");
				return Response.Fail(res);
			}
			
			_log.DebugInfo("Synchronize");
			res = PosBridgeApi.Synchronize();
			_log.DebugInfo($"PB_FN_RES is {res}");
			if (res != PB_FN_RES.PB_FR_OK)
			{
				PosBridgeApi.Close();
				_log.DebugError($"Synchronize {res}");
				return Response.Fail(res);
			}
			
			_log.DebugInfo($"ConnectionTest({PB_POS_APPS.PB_PA_PAYOPT})");
			res = PosBridgeApi.ConnectionTest(PB_POS_APPS.PB_PA_PAYOPT);
			_log.DebugInfo($"PB_FN_RES is {res}");
			if (res != PB_FN_RES.PB_FR_OK)
			{
				PosBridgeApi.Close();
				_log.DebugError($"ConnectionTest {res}");
				return Response.Fail(res);
			}
			
			_log.FinishMethod($"ConnectionTest: {res}");
			return Response.Ok(res);
		}

		protected void OnProcessInfo(PB_POS_APPS application, uint phase_id, string phase_description)
		{
			_log.StartMethod($"[{application}] Phase {phase_id}: {phase_description}");
			_viewManager?.ChangeProgressBarMessage(phase_description);
			_log.FinishMethod("ChangeProgressBarMessage(" + phase_description + ")");

		}
		
		/// <summary>
		/// Completes _tcs from the final status of a single-transaction request.
		/// </summary>
		protected void OnTransactionEnd(PB_TRX_STATUS trx_status, IntPtr trx_details_ptr)
		{
			_log.StartMethod($"Transaction completed with status {trx_status}, trx_details_ptr", 
			                 trx_details_ptr, nameof(OnTransactionEnd));

			PB_PAYAPP_TRXEND? trxDetails = null;
			
			// Intermediate statuses leave _tcs pending, so DoOperation keeps waiting for a later
			// callback or the timeout.
			if (trx_status is PB_TRX_STATUS.PB_TS_OK_WAIT_FOR_OPERATOR_DECISION or 
			    PB_TRX_STATUS.PB_TS_OK_WAIT_FOR_CONFIRM)
			{
				_log.FinishMethod("Transaction waiting for operator decision");
				return;
			}

			if (trx_details_ptr != IntPtr.Zero)
			{
				// The structure is copied now because the native memory behind the pointer belongs
				// to the bridge.
				trxDetails = Marshal.PtrToStructure<PB_PAYAPP_TRXEND>(trx_details_ptr);
			}
			
			// Only PB_TS_OK and PB_TS_OK_REPORT_DATA count as success. Any other status completes
			// with Fail and still passes along the details if a pointer was given.
			if (trx_status == PB_TRX_STATUS.PB_TS_OK || 
			    trx_status == PB_TRX_STATUS.PB_TS_OK_REPORT_DATA)
			{
				_log.FinishMethod($"Transaction completed successfully with status {trx_status}");
				_tcs?.SetResult(Response.Ok(trx_status, trxDetails));
			}
			else
			{
				_log.FinishMethod($"Transaction failed with status {trx_status}");
				_tcs?.SetResult(Response.Fail(trx_status, trxDetails));
			}
		}


		protected async Task<Response> DoOperation(
			Func<PB_FN_RES> factory, 
			IViewManager viewManager = null,
			Guid? transactionId = null)
		{
			_log.StartMethod();
			try
			{
				_viewManager = viewManager;

				var response = Initialization();
				if (response.IsNotSuccess)
					return response;

				// Null and Guid.Empty both skip the external reference. The result of
				// SetExternalRefNr is only logged and does not stop the operation.
				if (transactionId.HasValue && transactionId.Value != Guid.Empty)
				{
					_log.DebugInfo($"PosBridgeApi.{nameof(PosBridgeApi.SetExternalRefNr)}({transactionId.Value})");
					var res = PosBridgeApi.SetExternalRefNr(transactionId.Value);
					_log.DebugInfo(nameof(res), res);
				}

				// Created before the factory runs, so a callback fired during the factory call
				// already finds it.
				_tcs = new TaskCompletionSource<Response>();

				_log.DebugInfo("factory.Invoke()");
				var result = factory.Invoke();

				if (result != PB_FN_RES.PB_FR_OK)
				{
					_log.FinishMethod($"{nameof(PosBridgeApi.PayAppSell)} {result}");
					// Cleared so that a callback for the rejected request finds no source to
					// complete.
					_tcs = null;
					return Response.Fail(result);
				}

				// WaitAsync throws TimeoutException when PaymentWaitingTime elapses, and the catch
				// below turns it into Fail. A null result becomes a generic failure.
				response = await _tcs.Task.WaitAsync(_settingsService.PaymentWaitingTime) ?? Response.Fail("Error Get transaction");
				_log.FinishMethod(nameof(response), response);
				return response;
			}
			catch (TimeoutException ex)
			{
				_log.DebugError(nameof(TimeoutException), ex);
				return Response.Fail(ex.Message);
			}
			finally
			{
				// Also runs after the early return on failed initialization, which has already
				// closed the bridge once.
				_log.DebugInfo($"PosBridgeApi.{nameof(PosBridgeApi.Close)}()");
				PosBridgeApi.Close();
			}
		}

		/// <summary>
		/// Each callback adds one record. A status other than OK or OK_REPORT_DATA ends the report
		/// early with the records buffered so far. TrySetResult keeps repeated completions from
		/// throwing.
		/// </summary>
		protected void OnReportTransactionEnd(PB_TRX_STATUS trx_status, IntPtr trx_details_ptr)
		{
			_log.StartMethod($"Report record completed with status {trx_status}, trx_details_ptr",
			                 trx_details_ptr, nameof(OnReportTransactionEnd));

			if (trx_status is not PB_TRX_STATUS.PB_TS_OK and not PB_TRX_STATUS.PB_TS_OK_REPORT_DATA)
			{
				_log.FinishMethod($"Report interrupted with status {trx_status}");
				_reportTcs?.TrySetResult(_reportBuffer ?? new List<PB_PAYAPP_TRXEND>());
				return;
			}

			if (trx_details_ptr != IntPtr.Zero)
			{
				var record = Marshal.PtrToStructure<PB_PAYAPP_TRXEND>(trx_details_ptr);
				_reportBuffer.Add(record);
			}

			_log.FinishMethod($"Buffered {_reportBuffer.Count}/{_reportExpectedCount}");

			// For example, with an expected count of 3 the third buffered record completes the
			// task. The buffer is then replaced, so later callbacks cannot add to the list already
			// returned.
			if (_reportBuffer.Count >= _reportExpectedCount)
			{
				_reportTcs?.TrySetResult(_reportBuffer);
				_reportBuffer = new List<PB_PAYAPP_TRXEND>();
			}
		}

		/// <summary>
		/// The factory returns both the request result and the number of records the bridge will
		/// send.
		/// </summary>
		protected async Task<Response> DoReportOperation(
			Func<(PB_FN_RES, uint)> factory,
			IViewManager viewManager)
		{
			_log.StartMethod();
			try
			{
				_viewManager = viewManager;

				var response = Initialization();
				if (response.IsNotSuccess)
					return response;

				// Each report starts from an empty buffer, so records left by an interrupted or
				// timed-out report are not counted again.
				_reportBuffer = new List<PB_PAYAPP_TRXEND>();
				_reportTcs = new TaskCompletionSource<List<PB_PAYAPP_TRXEND>>();

				_log.DebugInfo("factory.Invoke()");
				var (result, count) = factory.Invoke();

				if (result != PB_FN_RES.PB_FR_OK)
				{
					_log.FinishMethod($"Report request {result}");
					_reportTcs = null;
					return Response.Fail(result);
				}

				_reportExpectedCount = count;

				// With zero records no callback will reach the threshold, so the task is completed
				// here with an empty list.
				if (count == 0)
				{
					_reportTcs.TrySetResult(new List<PB_PAYAPP_TRXEND>());
				}

				response = Response.OkReport(
					await _reportTcs.Task.WaitAsync(_settingsService.PaymentWaitingTime));
				_log.FinishMethod(nameof(response), response);
				return response;
			}
			catch (TimeoutException ex)
			{
				_log.DebugError(nameof(TimeoutException), ex);
				return Response.Fail(ex.Message);
			}
			finally
			{
				// Cleared before Close so that any record arriving afterwards is ignored.
				_reportTcs = null;
				_log.DebugInfo($"PosBridgeApi.{nameof(PosBridgeApi.Close)}()");
				PosBridgeApi.Close();
			}
		}

		private static string GetStoragePath() => Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
	}
}
