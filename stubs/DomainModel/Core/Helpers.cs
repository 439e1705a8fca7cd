// Stand-in for the host application's core helpers (torneTec.SystemDesk.Core): not part of this project.
using System;

namespace torneTec.SystemDesk.Core
{
    /// <summary>The severities the dialogs hand to their error state.</summary>
    public static class ErrorSeverities
    {
        public const Severity ERROR = Severity.Error;
    }

    /// <summary>Saves the settings of a plug-in.</summary>
    public static class SettingsManager
    {
        public static bool TrySave(object settings)
        {
            settings?.GetType().GetMethod("Save", Type.EmptyTypes)?.Invoke(settings, null);
            return true;
        }
    }
}

namespace torneTec.SystemDesk.Core.ParseOverflow
{
    /// <summary>What kind of number a text was parsed as.</summary>
    public enum ParseInput { Value, Float }

    public static class ParseOverflowExtensions
    {
        /// <summary>True when the parsed number overflowed (the text gave an infinite value).</summary>
        public static bool IsOverflow(this double value, string text, ParseInput parseInput)
        {
            return double.IsInfinity(value) || double.IsNaN(value);
        }
    }
}
