using System.ComponentModel;
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.CommonStructure.TriggerDeclaration
{
    /// <summary>
    /// Class representing the WrapperBase object for the ITrigger element.
    /// A wrapper class is used as a representation object of the specific element in the DataGrid of the list dialog (or other PropertyTableControls).
    /// </summary>
    public class TriggerWrapper : ElementWrapperBase<ITrigger>
    {
        /// <summary>
        /// Column for symbol
        /// </summary>
        [WrapperProperty(Header = "")]
        public ImageSource Image
        {
            // Assumes every trigger element also implements IContainsIcons; the cast throws
            // otherwise.
            get { return ((IContainsIcons)Element).ActualWpfImage.Source; }
        }

        /// <summary>
        /// Column for 'ShortName'
        /// </summary>
        [WrapperProperty]
        public string ShortName
        {
            get { return Element.ShortName.Value; }
        }

        /// <summary>
        /// Column for 'TriggerPeriod'
        /// </summary>
        [WrapperProperty]
        public string TriggerPeriod
        {
            get
            {
                if (Element.TriggerPeriod.Value != null)
                {
                    // The column shows the period's readable form and an empty string when no
                    // period is set.
                    return Element.TriggerPeriod.Value.GetReadableString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Column for 'Desc'
        /// </summary>
        [WrapperProperty]
        public string Desc
        {
            get { return Element.SdDescription.Value; }
        }

        #region Wrapper Specific Code
        /// <summary>
        /// Additional event handler wiring is performed.
        /// </summary>
        public override void RemoveAndAddAdditionalEventHandler()
        {
            // Disconnecting before connecting prevents the same handler from being attached twice
            // when this is called repeatedly.
            DisconnectEvents();
            ConnectEvents();
            base.RemoveAndAddAdditionalEventHandler();
        }

        /// <summary>
        /// Connect Events
        /// </summary>
        private void ConnectEvents()
        {
            // Only the code and factor of the period that exists now are observed; a period
            // created or replaced later is not picked up until handlers are rewired.
            if (Element?.TriggerPeriod.Value is { })
            {
                ((INotifyPropertyChanged)Element.TriggerPeriod.Value.CseCode).PropertyChanged += TriggerPeriodChanged;
                ((INotifyPropertyChanged)Element.TriggerPeriod.Value.CseCodeFactor).PropertyChanged += TriggerPeriodChanged;
            }
        }

        /// <summary>
        /// Disconnect Events
        /// </summary>
        private void DisconnectEvents()
        {
            if (Element?.TriggerPeriod.Value is { })
            {
                ((INotifyPropertyChanged)Element.TriggerPeriod.Value.CseCode).PropertyChanged -= TriggerPeriodChanged;
                ((INotifyPropertyChanged)Element.TriggerPeriod.Value.CseCodeFactor).PropertyChanged -= TriggerPeriodChanged;
            }
        }

        private void TriggerPeriodChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Changes to either code or factor are reported as a change of the combined
            // TriggerPeriod column.
            OnPropertyChanged(nameof(TriggerPeriod));
        }

        /// <summary>
        /// Disposes the wrapper and unregisters all event handlers
        /// </summary>
        public override void Dispose()
        {
            // Unhooks from the period's properties so the wrapper is not kept alive by the model
            // after disposal.
            DisconnectEvents();
            base.Dispose();
        }
        #endregion
    }
}
