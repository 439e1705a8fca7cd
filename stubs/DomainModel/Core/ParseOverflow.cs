// Stand-in for the host application's number parsing helper (torneTec.SystemDesk.Core.ParseOverflow):
// not part of this project.
using System;
using System.Linq;

namespace torneTec.SystemDesk.Core.ParseOverflow
{
    public static class ParseOverflowTextExtensions
    {
        /// <summary>
        /// True when <paramref name="value"/>, parsed from <paramref name="text"/>, lost the number: it became an
        /// infinity although the text names none, or zero although the text has a non-zero digit before its exponent.
        /// </summary>
        public static bool IsOverflow(this double value, string text)
        {
            string trimmed = (text ?? string.Empty).Trim();
            if (double.IsInfinity(value))
            {
                return trimmed.IndexOf("Infinity", StringComparison.OrdinalIgnoreCase) < 0 && !trimmed.Contains('\u221E');
            }

            if (value == 0)
            {
                int exponent = trimmed.IndexOfAny(new[] { 'e', 'E' });
                string mantissa = exponent < 0 ? trimmed : trimmed.Substring(0, exponent);
                return mantissa.Any(c => c >= '1' && c <= '9');
            }

            return false;
        }
    }
}
