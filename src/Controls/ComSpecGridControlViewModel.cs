/*
 * Backs a grid control with up to two tables of com spec rows for a port. SetPort disposes any
 * previous mode handlers. It then picks modes from the interface type and the provided flag, lets
 * each mode add rows for the port, and raises change notifications so the view rebinds. Table 1 is
 * fed by modeHandler1. Table 2 exists only for a required port of a service interface and holds
 * client rows there. Header check boxes, the properties command and row double clicks act on these
 * rows, and they notify OwnerView after a confirmed dialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    public class ComSpecGridControlViewModel : BasePropertyChanged
    {
        private RelayCommand showPropertiesCommand;
        /// <summary>
        /// Shared empty list returned by Elements1 and Elements2 when no mode is set, so bindings
        /// and the header logic see zero rows instead of null.
        /// </summary>
        private static readonly IList<ComSpecRowWrapper> EmptyDummyList = new List<ComSpecRowWrapper>();
        /// <summary>
        /// Mode for the first table; null means there is no port, no interface or an unsupported
        /// combination, which ShownHint reports.
        /// </summary>
        private ComSpecMode modeHandler1;
        /// <summary>
        /// Mode for the second table; CreateMode sets it only for a required port of a service
        /// interface.
        /// </summary>
        private ComSpecMode modeHandler2;

        public ComSpecGridControlViewModel()
        {
        }
        /// <summary>
        /// OwnerView must be set before any dialog is opened, since ShowProperties and
        /// DisplaySubDialog use its DialogManager.
        /// </summary>
        internal ComSpecGridControlViewModel(IPropertyViewModel ownerView)
        {
            OwnerView = ownerView;
        }

        public ICommand ShowPropertiesCommand => showPropertiesCommand ??= new RelayCommand(ShowProperties, CanShowProperties);

        /// <summary>
        /// The command is enabled only for a row that currently has a com spec; a row without one
        /// has nothing to show.
        /// </summary>
        private bool CanShowProperties(object obj)
        {
            return obj is ComSpecRowWrapper element && element.GetComSpec() != null;
        }

        private void ShowProperties(object obj)
        {
            if (obj is ComSpecRowWrapper element && element.GetComSpec() != null)
            {
                // Only a true result counts: the row re-reads its cached com spec and the owner
                // re-evaluates RepairComSpecsVisible. Cancel or null leaves everything unchanged.
                bool? dialogResult = OwnerView.DialogManager.ShowDialog(element.GetComSpec(), OwnerView);
                if (dialogResult == true)
                {
                    element.RevalidateAfterSubDialog();
                    OwnerView.OnPropertyChanged("RepairComSpecsVisible");
                }
            }
        }

        internal void DisplaySubDialogTable1(int rowHandle) => DisplaySubDialog(rowHandle, Elements1);
        internal void DisplaySubDialogTable2(int rowHandle) => DisplaySubDialog(rowHandle, Elements2);

        /// <summary>
        /// The row handle is used as an index into the list; values outside 0..Count-1, such as -1,
        /// are ignored.
        /// </summary>
        private void DisplaySubDialog(int rowHandle, IList<ComSpecRowWrapper> elementList)
        {
            if (rowHandle < elementList.Count && rowHandle >= 0)
            {
                ComSpecRowWrapper element = elementList[rowHandle];
                if (element.GetComSpec() != null)
                {
                    bool? dialogResult = OwnerView.DialogManager.ShowDialog(element.GetComSpec(), OwnerView);
                    if (dialogResult == true)
                    {
                        element.RevalidateAfterSubDialog();
                        OwnerView.OnPropertyChanged("RepairComSpecsVisible");
                    }
                }
            }
        }

        /// <summary>
        /// An empty property name on each row asks bindings to refresh all of that row's
        /// properties.
        /// </summary>
        internal void RefreshGUIForAllElements()
        {
            RefreshGUIForElements(Elements1);
            RefreshGUIForElements(Elements2);
        }

        /// <summary>
        /// Only the second table is refreshed; in the service-interface required case it holds the
        /// client rows.
        /// </summary>
        internal void RefreshClientComspecs()
        {
            RefreshGUIForElements(Elements2);
        }

        private static void RefreshGUIForElements(IList<ComSpecRowWrapper> elementList)
        {
            // Elements1 and Elements2 fall back to the empty list rather than null, but the guard
            // keeps this helper usable with any list.
            if (elementList == null)
            {
                return;
            }
            foreach (ComSpecRowWrapper element in elementList)
            {
                element.OnPropertyChanged(string.Empty);
            }
        }

        internal IPropertyViewModel OwnerView { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsNotReadOnly => !IsReadOnly;

        public bool IsSecondTableShown => modeHandler2 != null;

        internal bool DisplayPortQualifier {get;set;}

        public bool? ComSpecColumnHeader1Checked
        {
            get => GetComSpecColumnHeaderChecked(Elements1);
            set
            {
                // From the mixed state (null) a click always creates. Otherwise the new value
                // decides. For example, when all rows are checked the click passes false and every
                // com spec is removed; when rows are mixed, the missing ones are created.
                bool create = ComSpecColumnHeader1Checked == null || (value != null && value.Value);
                CreateNotExistingComSpecs(Elements1, create);
                OnPropertyChanged(nameof(ComSpecColumnHeader1Checked));
            }
        }

        public bool? ComSpecColumnHeader2Checked
        {
            get => GetComSpecColumnHeaderChecked(Elements2);
            set
            {
                bool create = ComSpecColumnHeader2Checked == null || (value != null && value.Value);
                CreateNotExistingComSpecs(Elements2, create);
                OnPropertyChanged(nameof(ComSpecColumnHeader2Checked));
            }
        }

        /// <summary>
        /// Returns false for an empty list, the common value when all rows agree, and null when
        /// they differ. For example, rows with true, false, true give null, which shows as an
        /// indeterminate header.
        /// </summary>
        private bool? GetComSpecColumnHeaderChecked(IList<ComSpecRowWrapper> elementList)
        {
            if (elementList.Count == 0)
            {
                return false;
            }
            bool? isChecked = elementList.First().ComSpecExists;
            if (elementList.Any(i => i.ComSpecExists != isChecked.Value))
            {
                return null;
            }
            return isChecked;
        }

        /// <summary>
        /// Creation touches only rows without a com spec, while removal sets ComSpecExists to false
        /// on every row of the list.
        /// </summary>
        private void CreateNotExistingComSpecs(IList<ComSpecRowWrapper> elementList, bool create)
        {
            foreach (ComSpecRowWrapper element in elementList)
            {
                if (create)
                {
                    if (!element.ComSpecExists)
                    {
                        element.ComSpecExists = true;
                        element.OnPropertyChanged(nameof(element.ComSpecExists));
                    }
                }
                else
                {
                    element.ComSpecExists = false;
                    element.OnPropertyChanged(nameof(element.ComSpecExists));
                }
            }
        }

        public string InterfaceElementHeader1 => modeHandler1?.GetInterfaceElementHeader();
        public string InterfaceElementHeader2 => modeHandler2?.GetInterfaceElementHeader();

        public IList<ComSpecRowWrapper> Elements1 => modeHandler1 != null ? modeHandler1.GetElements() : EmptyDummyList;

        public IList<ComSpecRowWrapper> Elements2 => modeHandler2 != null ? modeHandler2.GetElements() : EmptyDummyList;

        #region initialization

        /// <summary>
        /// The order matters: old modes are disposed first. If the port or its interface is null,
        /// all bindings are refreshed through an empty name and nothing is added. Otherwise the
        /// modes are created before the port's rows are added.
        /// </summary>
        public void SetPort(IPortPrototype port, bool provided)
        {
            if (modeHandler1 != null)
            {
                modeHandler1.Dispose();
                modeHandler1 = null;
            }
            if (modeHandler2 != null)
            {
                modeHandler2.Dispose();
                modeHandler2 = null;
            }
            if (port?.GetInterface() == null)
            {
                OnPropertyChanged(string.Empty);
                return;
            }
            // CreateMode also disposes the old modes, but both fields are already null at this
            // point.
            CreateMode(port, provided);
            modeHandler1?.AddPort(port);
            modeHandler2?.AddPort(port);
            OnPropertyChanged(nameof(ShownHint));
            OnPropertyChanged(nameof(Elements1));
            OnPropertyChanged(nameof(Elements2));
        }

        /// <summary>
        /// Disposes the modes and their rows without raising change notifications.
        /// </summary>
        internal void Clear()
        {
            if (modeHandler1 != null)
            {
                modeHandler1.Dispose();
                modeHandler1 = null;
            }
            if (modeHandler2 != null)
            {
                modeHandler2.Dispose();
                modeHandler2 = null;
            }
        }

        /// <summary>
        /// Appends the rows of a further port to the current modes without replacing them.
        /// ClientComSpecMode, for example, casts the port's interface to IClientServerInterface.
        /// </summary>
        internal void AddPort(IPortPrototype port)
        {
            modeHandler1?.AddPort(port);
            modeHandler2?.AddPort(port);
        }

        internal void CreateMode(IPortPrototype port, bool provided)
        {
            if (modeHandler1 != null)
            {
                modeHandler1.Dispose();
                modeHandler1 = null;
            }
            if (modeHandler2 != null)
            {
                modeHandler2.Dispose();
                modeHandler2 = null;
            }
            // These checks run one after another and are not exclusive, so if an interface matched
            // several types, the last matching block sets modeHandler1. A provided persistency
            // interface, or any unlisted interface type, leaves modeHandler1 null.
            if (port.GetInterface() is ISenderReceiverInterface)
            {
                if (provided)
                {
                    modeHandler1 = new SenderComSpecMode(this);
                }
                else
                {
                    modeHandler1 = new ReceiverComSpecMode(this);
                }
            }
            if (port.GetInterface() is IClientServerInterface)
            {
                if (provided)
                {
                    modeHandler1 = new ServerComSpecMode(this);
                }
                else
                {
                    modeHandler1 = new ClientComSpecMode(this);
                }
            }
            if (port.GetInterface() is IModeSwitchInterface)
            {
                if (provided)
                {
                    modeHandler1 = new ModeSwitchSenderComSpecMode(this);
                }
                else
                {
                    modeHandler1 = new ModeSwitchReceiverComSpecMode(this);
                }
            }
            if (port.GetInterface() is INvDataInterface)
            {
                if (provided)
                {
                    modeHandler1 = new NvProvideComSpecMode(this);
                }
                else
                {
                    modeHandler1 = new NvRequireComSpecMode(this);
                }
            }
            if (port.GetInterface() is IParameterInterface)
            {
                if (provided)
                {
                    modeHandler1 = new ParameterProvideComSpecMode(this);
                }
                else
                {
                    modeHandler1 = new ParameterRequireComSpecMode(this);
                }
            }
            if (port.GetInterface() is IServiceInterface)
            {
                if (provided)
                {
                    modeHandler1 = new AdaptiveQueuedAndFieldSenderComSpecMode(this);
                }
                else
                {
                    modeHandler1 = new AdaptiveQueuedReceiverComSpecMode(this);
                    // This is the only case that fills the second table.
                    modeHandler2 = new AdaptiveClientComSpecMode(this);
                }
            }
            if (port.GetInterface() is IPersistencyKeyValueStorageInterface && !provided)
            {
                modeHandler1 = new AdaptivePersistencyDataRequiredComSpecMode(this);
            }

            // Every Show flag, header and IsSecondTableShown is derived from the mode fields, so
            // each one is notified after the modes change.
            OnPropertyChanged(nameof(ShowClientComSpecs));
            OnPropertyChanged(nameof(ShowServerComSpecs));
            OnPropertyChanged(nameof(ShowModeSwitchReceiverComSpecMode));
            OnPropertyChanged(nameof(ShowModeSwitchSenderComSpecMode));
            OnPropertyChanged(nameof(ShowReceiverComSpecMode));
            OnPropertyChanged(nameof(ShowSenderComSpecMode));
            OnPropertyChanged(nameof(ShowNvRequireComSpecMode));
            OnPropertyChanged(nameof(ShowNvProvideComSpecMode));
            OnPropertyChanged(nameof(ShowParameterRequireComSpecMode));
            OnPropertyChanged(nameof(ShowParameterProvideComSpecMode));
            OnPropertyChanged(nameof(ShowAdaptiveQueuedAndFieldSenderComSpecMode));
            OnPropertyChanged(nameof(ShowAdaptiveQueuedReceiverComSpecMode));
            OnPropertyChanged(nameof(ShowAdaptiveClientComSpecMode));
            OnPropertyChanged(nameof(ShowAdaptivePersistencyDataRequiredComSpec));
            OnPropertyChanged(nameof(InterfaceElementHeader1));
            OnPropertyChanged(nameof(InterfaceElementHeader2));
            OnPropertyChanged(nameof(IsSecondTableShown));
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            // Disposes the rows of both tables and empties the lists the modes return, which are
            // the modes' own lists; when no mode is set, the shared empty list is cleared, which
            // leaves it empty.
            showPropertiesCommand?.Dispose();
            showPropertiesCommand = null;
            DisposeElements(Elements1);
            DisposeElements(Elements2);
        }

        private void DisposeElements(IList<ComSpecRowWrapper> elementList)
        {
            if (elementList == null)
            {
                return;
            }
            foreach (ComSpecRowWrapper element in elementList)
            {
                element.Dispose();
            }
            elementList.Clear();
        }
        #endregion

        /// <summary>
        /// ShownHint is true when no first-table mode exists.
        /// </summary>
        public bool ShownHint => modeHandler1 == null;
        public bool ShowClientComSpecs => modeHandler1 is ClientComSpecMode;
        public bool ShowServerComSpecs => modeHandler1 is ServerComSpecMode;
        public bool ShowModeSwitchReceiverComSpecMode => modeHandler1 is ModeSwitchReceiverComSpecMode;
        public bool ShowModeSwitchSenderComSpecMode => modeHandler1 is ModeSwitchSenderComSpecMode;
        public bool ShowReceiverComSpecMode => modeHandler1 is ReceiverComSpecMode;
        public bool ShowSenderComSpecMode => modeHandler1 is SenderComSpecMode;
        public bool ShowNvRequireComSpecMode => modeHandler1 is NvRequireComSpecMode;
        public bool ShowNvProvideComSpecMode => modeHandler1 is NvProvideComSpecMode;
        public bool ShowParameterRequireComSpecMode => modeHandler1 is ParameterRequireComSpecMode;
        public bool ShowParameterProvideComSpecMode => modeHandler1 is ParameterProvideComSpecMode;
        public bool ShowAdaptiveQueuedAndFieldSenderComSpecMode => modeHandler1 is AdaptiveQueuedAndFieldSenderComSpecMode;
        public bool ShowAdaptiveQueuedReceiverComSpecMode => modeHandler1 is AdaptiveQueuedReceiverComSpecMode;
        /// <summary>
        /// Unlike the other flags, this one tests modeHandler2.
        /// </summary>
        public bool ShowAdaptiveClientComSpecMode => modeHandler2 is AdaptiveClientComSpecMode;
        public bool ShowAdaptivePersistencyDataRequiredComSpec => modeHandler1 is AdaptivePersistencyDataRequiredComSpecMode;
    }
}
