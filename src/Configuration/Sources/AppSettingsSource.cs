using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ace.Configuration.Sources
{
    /// <summary>
    /// Holds application settings as strings by name, and tells listeners when one is set.
    /// </summary>
    public class AppSettingsSource : IAppSettingsSource
    {
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string>();

        public event Action<string> ApplicationSettingChanged;

        /// <summary>
        /// Stores the value under the name and raises ApplicationSettingChanged with the name.
        /// </summary>
        public void SetSetting(string name, string value)
        {
            _settings[name] = value;
            ApplicationSettingChanged?.Invoke(name);
        }

        /// <summary>
        /// Converts the stored value to T, so "True" reads as true; a name never set gives default(T).
        /// </summary>
        public T GetSetting<T>(string name)
        {
            if (!_settings.TryGetValue(name, out var value))
            {
                return default(T);
            }

            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
