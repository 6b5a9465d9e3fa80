/*
 * Extension methods on ILog that prefix each message with the caller's file name, line and member,
 * supplied through caller-information attributes, and then append text and optional data.
 * StartMethod and FinishMethod log at Info with a Start or Finish tag. DebugInfo, DebugWarn and
 * the DebugError overloads log at Info, Warn and Error. Objects become indented JSON in most
 * paths, while byte arrays passed to StartMethod or FinishMethod become spaced hex.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Brarovo.Front.Api.RendaVik.Extension
{
    internal static class PluginLog
    {
        private const string StartFunction = "Start";
        private const string FinishFunction = "Finish";
        /// <summary>
        /// Reference loops are skipped instead of throwing, output is indented, and enums are
        /// written as strings, using their EnumMember text where one is present.
        /// </summary>
        private static readonly JsonSerializerSettings _jsonSerializerSettings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Formatting = Formatting.Indented,
            Converters = new List<JsonConverter>
            {
                new StringEnumConverter()
            }
        };

        public static void StartMethod(this ILog log, string text = "", object data = null,
            [CallerMemberName]string functionName = "", [CallerLineNumber]long lineNumber = default, [CallerFilePath]string filename = "")
        {
            LogMessage(BaseMessage(functionName, lineNumber, filename), Message(StartFunction, text, data), log.Info);
        }

        public static void FinishMethod(this ILog log, string text = "", object data = null,
            [CallerMemberName]string functionName = "", [CallerLineNumber]long lineNumber = default, [CallerFilePath]string filename = "")
        {
            LogMessage(BaseMessage(functionName, lineNumber, filename), Message(FinishFunction, text, data), log.Info);
        }

        public static void DebugInfo(this ILog log, string text = "", object data = null,
            [CallerMemberName]string functionName = "", [CallerLineNumber]long lineNumber = default, [CallerFilePath]string filename = "")
        {
            // Unlike StartMethod, data here is appended as JSON without its type name, and a byte
            // array is serialized instead of being shown as hex.
            LogMessage(BaseMessage(functionName, lineNumber, filename), $"{text}{Serialize(data)}", log.Info);
        }

        public static void DebugWarn(this ILog log, string text = "", object data = null,
            [CallerMemberName]string functionName = "", [CallerLineNumber]long lineNumber = default, [CallerFilePath]string filename = "")
        {
            LogMessage(BaseMessage(functionName, lineNumber, filename), $"{text}{Serialize(data)}", log.Warn);
        }

        /// <summary>
        /// When a string and an Exception are passed, C# picks this overload over the
        /// string-and-object one because Exception is the more specific parameter type.
        /// </summary>
        public static void DebugError(this ILog log, string text, Exception ex,
            [CallerMemberName]string functionName = "", [CallerLineNumber]long lineNumber = default, [CallerFilePath]string filename = "")
        {
            // The inner exception message and the stack trace each go on their own line; when
            // there is no inner exception, an empty line is left in its place.
            LogMessage(BaseMessage(functionName, lineNumber, filename), $"{text}: ERROR: {ex.Message}{Environment.NewLine}{ex.InnerException?.Message}{Environment.NewLine} StackTrace: {ex?.StackTrace}", log.Error);
        }

        public static void DebugError(this ILog log, Exception ex,
           [CallerMemberName]string functionName = "", [CallerLineNumber]long lineNumber = default, [CallerFilePath]string filename = "")
        {
            LogMessage(BaseMessage(functionName, lineNumber, filename), $"ERROR: {ex.Message}{Environment.NewLine}{ex.InnerException?.Message}  {Environment.NewLine}     StackTrace: {ex?.StackTrace}", log.Error);
        }

        public static void DebugError(this ILog log, string errorText = "", object data = null,
           [CallerMemberName]string functionName = "", [CallerLineNumber]long lineNumber = default, [CallerFilePath]string filename = "")
        {
            LogMessage(BaseMessage(functionName, lineNumber, filename), $"{errorText}: ERROR: {errorText}:{Serialize(data)}", log.Error);
        }

        /// <summary>
        /// Returns an empty string for null so callers can append the result without checking;
        /// otherwise it returns a newline followed by JSON, which places the data below the message
        /// text.
        /// </summary>
        private static string Serialize(object data)
        {
            if (data == null)
            {
                return string.Empty;
            }

            return "\n" + JsonConvert.SerializeObject(data, _jsonSerializerSettings);
        }

        private static void LogMessage(string baseMessage, string content, Action<string> logMethod)
        {
            // If the delegate is null, the call does nothing.
            logMethod?.Invoke(baseMessage + " :: " + content);
        }

        private static string BaseMessage(string functionName, long lineNumber, string filename)
        {
            // Path.GetFileName drops the directory, so only the file name from the caller's full
            // path is logged.
            return $"(File: {Path.GetFileName(filename)}, line {lineNumber}), Function:: {functionName}";
        }

        private static string Message(string function, string text, object data)
        {
            string content = string.Empty;

            if (data != null)
            {
                if (data is byte[] bytes)
                {
                    // Bytes 0x0A and 0xFF become 0A FF: BitConverter separates the pairs with
                    // hyphens, and these are replaced by spaces.
                    content = BitConverter.ToString(bytes).Replace('-', ' ');
                }
                else
                {
                    // The type's full name comes before the JSON; for example, an int 5 gives
                    // System.Int32 is: followed by a newline and 5.
                    content = $"{data.GetType()} is:{Serialize(data)}";
                }
            }

            // With no data the content part is empty, so the line ends in a colon and a space.
            return $"{function}:: {text}: {content}";
        }
    }
}
