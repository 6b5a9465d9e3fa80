/*
 * Checks the plugin settings at startup. It reads each public property declared on
 * ISettingsService by reflection, against the settings instance. Properties whose type is in the
 * skip list are ignored. Properties that carry an attribute named NullableAttribute are treated as
 * optional and only produce a warning. Every other property must read as a non-empty string, or it
 * is added to the returned error text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.RendaVik.Extension;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Resources;
using System.Text;
using System.Reflection;

namespace Brarovo.Front.Api.RendaVik.Service.Project.Validators
{
    internal sealed class Validator : IValidator
    {
        /// <summary>
        /// An attribute is matched by its type name alone, whatever its namespace.
        /// </summary>
        private const string _configAttribute = "NullableAttribute";
        private const string _logNullMessage = "is null or empty";
        private readonly ISettingsService _settingsProvider;
        private readonly ILog _log;
        private readonly List<Type> _skipTypes;

        public Validator(IPluginContextWrapper pluginContext, ISettingsService settings)
        {
            _settingsProvider = settings;
            _log = pluginContext.Log;
            // Matching is by exact type. A property typed List<string> is not skipped even though
            // it implements IEnumerable<string>. It then reads as null through the as string cast
            // below, so it is reported as empty.
            _skipTypes = new List<Type>(8){typeof(int), typeof(uint), typeof(double), typeof(bool), typeof(IEnumerable<string>), typeof(TimeSpan),typeof(DateTime),typeof(System.Collections.Specialized.StringCollection)};
        }

        public bool IsValidConfig(out string error)
        {
            _log.StartMethod();

            // An empty string means valid. The StringBuilder returns "" rather than null when
            // there are no entries.
            error = CheckStringSetting();

            bool result = true;

            _log.DebugInfo("_settingsProvider is :", _settingsProvider);

            if (!string.IsNullOrEmpty(error))
            {
                _log.DebugError(error);

                result = false;
            }

            _log.FinishMethod("result is", result);

            return result;
        }

        private string CheckStringSetting()
        {
            _log.StartMethod();

            var invalidFields = new StringBuilder();
            // Reflecting on the interface type finds only properties declared on ISettingsService
            // itself. Properties inherited from base interfaces are not checked.
            foreach (var prop in typeof(ISettingsService).GetProperties(BindingFlags.Instance |
                                                       BindingFlags.Public))
            {
                var pName = prop.Name;

                if (_skipTypes.Contains(prop.PropertyType))
                    continue;

                // An optional property logs this warning without its value being read, so the
                // warning appears even when the setting is filled.
                if (prop.CustomAttributes.Any(a => a.AttributeType.Name == _configAttribute))
                {
                    _log.DebugWarn(pName + " " + _logNullMessage);
                }
                else if (string.IsNullOrEmpty(prop.GetValue(_settingsProvider) as string))
                {
                    _log.DebugError(pName + " " + _logNullMessage);
                    // Entries are appended with no separator between fields. Two empty settings A
                    // and B give "A  <text>B  <text>".
                    invalidFields.Append(pName + "  " + Language.IsNullOrEmpty);
                }
            }

            _log.FinishMethod();

            return invalidFields.ToString();
        }
    }
}
