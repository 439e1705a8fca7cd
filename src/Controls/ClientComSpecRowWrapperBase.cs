using System.Globalization;

using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    /// <summary>
    /// Shared base for client rows; adds the end-to-end call response timeout column on top of the
    /// derived row's client com spec.
    /// </summary>
    public abstract class ClientComSpecRowWrapperBase : ComSpecRowWrapper
    {
        /// <summary>
        /// Holds the last text typed into the timeout cell so the getter can hand it back once
        /// instead of the reformatted stored number.
        /// </summary>
        private string aliveTimeout;
        protected internal abstract IClientComSpec GetClientComSpec();

        internal ClientComSpecRowWrapperBase(IPortPrototype port, ComSpecGridControlViewModel view) : base(port, view)
        {
        }

        internal override void RevalidateAfterSubDialog()
        {
            aliveTimeout = null;
            // An empty property name refreshes every bound column of the row.
            OnPropertyChanged(string.Empty);
        }

        public string EndToEndCallResponseTimeout
        {
            get
            {
                // Without a com spec, or with no timeout stored, the cell shows empty.
                if (GetClientComSpec()?.EndToEndCallResponseTimeout.Value != null)
                {
                    if (string.IsNullOrEmpty(aliveTimeout))
                    {
                        return GetClientComSpec()
                            .EndToEndCallResponseTimeout.Value?.ToString(NumberFormatInfo.InvariantInfo);
                    }
                    // During sub dialog the view sets values to string directly (upper defined line with GetClientComSpec()?.EndToEndCallResponseTimeout.Value?.ToString(NumberFormatInfo.InvariantInfo)).
                    // So we have to ensure that no invalid values are set during user input. Hence we overwrite the value then by given value and users need to save the sub dialog and than setter is called (lower value GetClientComSpec()?.EndToEndCallResponseTimeout.TrySet(setValue);).
                    string tempString = aliveTimeout;
                    // The typed text is returned only once; the next read shows the stored value
                    // again.
                    aliveTimeout = null;
                    return tempString;
                }
                return null;
            }

            set
            {
                // Empty input clears the timeout rather than storing zero.
                if (string.IsNullOrEmpty(value))
                {
                    GetClientComSpec()?.EndToEndCallResponseTimeout.TrySet(null);
                }
                else
                {
                    // Parsing uses the invariant culture, so "1.5" parses as one and a half
                    // whatever the user locale; the cell validator must accept the same format.
                    GetClientComSpec()?.EndToEndCallResponseTimeout.TrySet(double.Parse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo));
                    aliveTimeout = value;
                }
            }
        }
    }
}
