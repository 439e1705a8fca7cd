namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants
{
    using System;

    /// <summary>
    /// Helper class to convert decimal separator enum values into values that can be used in formatting apis.
    /// </summary>
    internal static class DecimalSeparatorUtil
    {
        /// <summary>
        /// Maps the enum to its literal character. Any value other than Dot or Comma throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static char GetChar(DecimalSeparator decimalSeparator)
        {
            switch (decimalSeparator)
            {
                case DecimalSeparator.Dot:
                    return '.';

                case DecimalSeparator.Comma:
                    return ',';

                default:
                    throw new ArgumentOutOfRangeException(nameof(decimalSeparator), decimalSeparator, null);
            }
        }
    }
}
