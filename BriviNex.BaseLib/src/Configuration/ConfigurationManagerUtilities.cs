/*
 * Reads named appSettings entries and parses them as bool, enum or Int32, returning the caller's
 * default when an entry is missing or does not parse; the methods share no state.
 */
using System;
using System.Configuration;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Configuration
{
    /// <summary>
    /// Provides helper methods for reading typed application settings.
    /// </summary>
    [ComVisible(false)]
    public static class ConfigurationManagerUtilities
    {
        /// <summary>
        /// Returns a setting as bool.
        /// </summary>
        public static bool GetBooleanSetting([NotNull] string name, bool defaultValue)
        {
            if (name == null) throw new ArgumentNullException("name");

            String possibleResult = ConfigurationManager.AppSettings[name];
            bool actualResult;
            // A missing key gives null; that, or text bool.TryParse rejects such as "yes", falls
            // back to defaultValue, so no parse error reaches the caller.
            if ((possibleResult == null) || !bool.TryParse(possibleResult, out actualResult))
                return defaultValue;
            return actualResult;
        }
        /// <summary>
        /// Returns a setting as an enum value.
        /// </summary>
        public static TEnum GetEnumSetting<TEnum>([NotNull] string name, TEnum defaultValue)
            where TEnum : struct
        {
            if (name == null) throw new ArgumentNullException("name");

            String possibleResult = ConfigurationManager.AppSettings[name];
            TEnum actualResult;
            // Enum.TryParse here is case-sensitive and also accepts numeric text, so "3" parses
            // even when no member has that value.
            if ((possibleResult == null) || !Enum.TryParse<TEnum>(possibleResult, out actualResult))
                return defaultValue;
            return actualResult;
        }
        /// <summary>
        /// Returns a setting as Int32.
        /// </summary>
        public static int GetInt32Setting([NotNull] string name, int defaultValue)
        {
            if (name == null) throw new ArgumentNullException("name");

            String possibleResult = ConfigurationManager.AppSettings[name];
            int actualResult;
            // Text outside the Int32 range, such as "3000000000", fails to parse and yields
            // defaultValue.
            if ((possibleResult == null) || !int.TryParse(possibleResult, out actualResult))
                return defaultValue;
            return actualResult;
        }
    }
}
