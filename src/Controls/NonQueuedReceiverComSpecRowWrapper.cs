/*
 * Adapts one nonqueued receiver com spec, found on a port for a single data element, into a grid
 * row whose properties and commands the grid binds to. The constructor looks up the existing com
 * spec, which stays null when the port has none of this kind. CreateComSpec adds or removes it,
 * and RevalidateAfterSubDialog drops it once it no longer passes CheckThis. The value getters fall
 * back to null or HandleTimeoutEnum.None when no com spec is held, while setters and command
 * actions dereference it directly and rely on the Enabled flags and CanExecute predicates that
 * gate them. Actions that change the model raise property-changed so the row re-reads its values.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
    using torneTec.SystemDesk.GuiFoundation.Helper;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Class implementing row data type used inside the grid control.
    /// </summary>
    internal class NonQueuedReceiverComSpecRowWrapper : ReceiverComSpecRowWrapper
    {
        /// <summary>
        /// Null when the port has no nonqueued receiver com spec for this data element; getters
        /// test it, while setters and command actions assume it is set.
        /// </summary>
        private INonqueuedReceiverComSpec comSpec;
        /// <summary>
        /// Raw text last written to AliveTimeout, kept so the next read echoes what was entered
        /// instead of the reformatted number; cleared by that read and by RevalidateAfterSubDialog.
        /// </summary>
        private string aliveTimeout;

        internal NonQueuedReceiverComSpecRowWrapper(IPortPrototype port, IVariableDataPrototype de, ComSpecGridControlViewModel view)
            : base(port, de, view)
        {
            // New local and new library share CanNewLocalInitValue, and delete shares
            // CanPropertiesInitValue with properties, so each pair is enabled under the same
            // conditions.
            NewLocalInitValueCommand = new RelayCommand(NewLocalInitValue, CanNewLocalInitValue);
            NewLibraryInitValueCommand = new RelayCommand(NewLibraryInitValue, CanNewLocalInitValue);
            SelectInitValueCommand = new RelayCommand(SelectInitValue, CanSelectInitValue);
            DeleteInitValueCommand = new RelayCommand(DeleteInitValue, CanPropertiesInitValue);
            PropertiesInitValueCommand = new RelayCommand(PropertiesInitValue, CanPropertiesInitValue);

            AddFilterCommand = new RelayCommand(AddFilter, CanAddFilter);
            PropertiesFilterCommand = new RelayCommand(PropertiesFilter, CanPropertiesFilter);
            DeleteFilterCommand = new RelayCommand(DeleteFilter, CanDeleteFilter);

            // The as-cast leaves comSpec null when the receiver com spec for this element is
            // missing or is not a nonqueued one; the predicates above read comSpec only when
            // evaluated, so assigning it after the commands are created is enough.
            comSpec = port.GetReceiverComSpec(DataElement) as INonqueuedReceiverComSpec;
        }

        public override void Dispose()
        {
            // Disposes the base first, then each command built in the constructor; the casts rely
            // on these properties still holding the RelayCommand instances set there.
            base.Dispose();
            ((RelayCommand)NewLocalInitValueCommand).Dispose();
            ((RelayCommand)NewLibraryInitValueCommand).Dispose();
            ((RelayCommand)SelectInitValueCommand).Dispose();
            ((RelayCommand)DeleteInitValueCommand).Dispose();
            ((RelayCommand)PropertiesInitValueCommand).Dispose();
            ((RelayCommand)AddFilterCommand).Dispose();
            ((RelayCommand)PropertiesFilterCommand).Dispose();
            ((RelayCommand)DeleteFilterCommand).Dispose();
        }
        internal override void RevalidateAfterSubDialog()
        {
            // Discards cached alive-timeout text so the next read shows the model value, which the
            // sub-dialog may have changed.
            aliveTimeout = null;

            // A com spec that fails its own CheckThis is dropped, so the row treats it as absent
            // from here on.
            if (comSpec != null && !comSpec.CheckThis(null))
            {
                comSpec = null;
            }
            // An empty property name, by the INotifyPropertyChanged convention, tells bindings
            // that every property may have changed.
            OnPropertyChanged(string.Empty);
        }

        internal override object GetComSpec()
        {
            return comSpec;
        }

        /// <summary>
        /// true fetches or creates the nonqueued receiver com spec on the port; false deletes the
        /// held one and needs it to be non-null, since Delete is called without a check.
        /// </summary>
        internal override void CreateComSpec(bool create)
        {
            if (create)
            {
                comSpec = port.CreateOrGetNonqueuedReceiverComSpec(DataElement);
            }
            else
            {
                comSpec.Delete();
                comSpec = null;
            }
        }

        /// <summary>
        /// Returns the same object as GetComSpec, typed as IReceiverComSpec.
        /// </summary>
        protected internal override IReceiverComSpec GetReceiverComSpec()
        {
            return comSpec;
        }
        #region IReceiverComSpecRow

        public override HandleTimeoutEnum HandleTimeout
        {
            get
            {
                if (comSpec != null)
                {
                    return comSpec.HandleTimeoutType.Value;
                }
                return HandleTimeoutEnum.None;
            }
            // This setter and the ones below dereference comSpec, so they are valid only while a
            // com spec exists; the matching Enabled properties report ComSpecExists.
            set
            {
                comSpec.HandleTimeoutType.TrySet(value);
            }
        }

        public override bool? HandleNeverReceived
        {
            get
            {
                if (comSpec != null)
                {
                    // Null here means no com spec is held, which is distinct from a stored false.
                    return comSpec.HandleNeverReceived.Value;
                }
                return null;
            }
            set
            {
                comSpec.HandleNeverReceived.Set(value);
            }
        }

        public override bool HandleNeverReceivedEnabled
        {
            get
            {
                return ComSpecExists;
            }
        }

        public override string AliveTimeout
        {
            get
            {
                if (comSpec != null)
                {
                    // A model value without a number yields null and leaves any cached text for a
                    // later read.
                    if (comSpec.AliveTimeout.Value.HasValue)
                    {
                        // Without cached text the model value is formatted with the invariant
                        // culture, so 1.5 reads as "1.5" whatever the system locale.
                        if (string.IsNullOrEmpty(aliveTimeout))
                        {
                            return comSpec.AliveTimeout.Value.Value.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                        }
                        else
                        {
                            // Cached text is returned once and then cleared: after "1.50" is
                            // entered, which stores 1.5, the first read returns "1.50" and later
                            // reads return "1.5".
                            string result = aliveTimeout;
                            aliveTimeout = null;
                            return result;
                        }
                    }
                }
                return null;
            }
            set
            {
                // Empty or null input clears the timeout in the model and leaves the cache
                // untouched.
                if (string.IsNullOrEmpty(value))
                {
                    comSpec.AliveTimeout.TrySet(null);
                    return;
                }

                // Parsing uses the invariant culture with NumberStyles.Float, so "0,5" throws a
                // FormatException before the model or the cache changes, while "5e-1" is accepted
                // as 0.5.
                comSpec.AliveTimeout.TrySet(double.Parse(value, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo));
                aliveTimeout = value;
            }
        }

        public override bool AliveTimeoutEnabled
        {
            get
            {
                return ComSpecExists;
            }
        }

        public override bool? EnableUpdate
        {
            get
            {
                if (comSpec == null)
                {
                    return null;
                }
                return comSpec.EnableUpdate.Value;
            }
            set
            {
                comSpec.EnableUpdate.TrySet(value);
            }
        }

        public override bool EnableUpdateEnabled
        {
            get
            {
                return ComSpecExists;
            }
        }

        public override bool HandleTimeoutEnabled
        {
            get
            {
                return ComSpecExists;
            }
        }

        public override bool InitValueEnabled
        {
            get
            {
                return ComSpecExists;
            }
        }

        public override string InitValue
        {
            get
            {
                if (comSpec != null)
                {
                    // Formats the init value for display against the data element's type; the cast
                    // assumes DataElement is an IAutosarDataPrototype.
                    return PortPrototypeViewModel.ReadableInitValue(comSpec.InitValue.Value, ((IAutosarDataPrototype)DataElement).TypeTref.Value);
                }
                else
                {
                    return null;
                }
            }
        }

        public ICommand NewLocalInitValueCommand
        {
            get;
            private set;
        }

        private void NewLocalInitValue(object obj)
        {
            // Does nothing when the element's type reference does not resolve to an
            // IAutosarDataType.
            if (((IAutosarDataPrototype)DataElement).TypeTref.ValueAs<IAutosarDataType>() != null)
            {
                // First creates an init value matching the data type through the proxy, then opens
                // it for editing; the row refreshes whatever the editor returns, because the new
                // value already exists.
                comSpec.GetInitValueProxy().TryCreateForDataType(((IAutosarDataType)((IAutosarDataPrototype)DataElement).TypeTref.Value));
                PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(), ((IAutosarDataPrototype)DataElement).TypeTref.ValueAs<IAutosarDataType>(), (IARElement)((IBaseElement)port).Owner, port, DataElement, ownerView.OwnerView);
                OnPropertyChanged("");
            }
        }

        private bool CanNewLocalInitValue(object obj)
        {
            // Offered only when editable, a com spec exists, no init value is set yet, and the
            // type reports that a constant can be created.
            return ownerView.IsNotReadOnly && GetComSpec() != null && comSpec.InitValue.Value == null && ((IAutosarDataPrototype)DataElement).TypeTref.ValueAs<IAutosarDataType>() != null && ((IAutosarDataTypeCommonBase)((IAutosarDataPrototype)DataElement).TypeTref.ValueAs<IAutosarDataType>()).CheckCanCreateConstant() == CanCreateConstantKind.Ok;
        }

        /// <summary>
        /// Hides the button rather than only disabling it, using the same predicate as the command.
        /// </summary>
        public override Visibility NewLocalInitValueVisible
        {
            get
            {
                if (CanNewLocalInitValue(null))
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }

        public ICommand NewLibraryInitValueCommand
        {
            get;
            private set;
        }

        private void NewLibraryInitValue(object obj)
        {
            // Opens the editor on the proxy without creating a value first, and refreshes only
            // when the editor returns true.
            if (PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(), ((IAutosarDataPrototype)DataElement).TypeTref.ValueAs<IAutosarDataType>(), (IARElement)((IBaseElement)port).Owner, port, DataElement, ownerView.OwnerView))
            {
                OnPropertyChanged("");
            }
        }

        public ICommand SelectInitValueCommand
        {
            get;
            private set;
        }

        private bool CanSelectInitValue(object obj)
        {
            return ownerView.IsNotReadOnly && ComSpecExists;
        }

        private void SelectInitValue(object obj)
        {
            // The row refreshes only when the selection dialog returns true.
            if (PortPrototypeViewModel.SelectInitValueForProxy(comSpec.GetInitValueProxy(), ownerView.OwnerView))
            {
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Visibility depends on ComSpecExists alone, without the read-only check that
        /// CanSelectInitValue adds.
        /// </summary>
        public override Visibility SelectInitValueVisible
        {
            get
            {
                if (ComSpecExists)
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }

        public ICommand DeleteInitValueCommand
        {
            get;
            private set;
        }

        private void DeleteInitValue(object obj)
        {
            // Dereferences the current init value, which the command's CanPropertiesInitValue
            // predicate requires to be non-null.
            comSpec.InitValue.Value.DeleteForComfortableAccess();
            OnPropertyChanged("");
        }

        public ICommand PropertiesInitValueCommand
        {
            get;
            private set;
        }

        private bool CanPropertiesInitValue(object obj)
        {
            return ownerView.IsNotReadOnly && comSpec != null && comSpec.InitValue.Value != null;
        }

        private void PropertiesInitValue(object obj)
        {
            // A confirmed edit refreshes every element of the owner view, not only this row.
            if (PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(), ((IAutosarDataPrototype)DataElement).TypeTref.ValueAs<IAutosarDataType>(), (IARElement)((IBaseElement)port).Owner, port, DataElement, ownerView.OwnerView))
            {
                ownerView.RefreshGUIForAllElements();
            }
        }

        public override Visibility PropertiesInitValueVisible
        {
            get
            {
                if (CanPropertiesInitValue(null))
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }

        public override string Filter
        {
            get
            {
                if (comSpec != null && comSpec.Filter.Value != null)
                {
                    return comSpec.Filter.Value.ToString();
                }
                return null;
            }
        }

        public ICommand AddFilterCommand
        {
            get;
            private set;
        }

        public override Visibility AddFilterVisible
        {
            get
            {
                if (CanAddFilter(null))
                {
                    return System.Windows.Visibility.Visible;
                }
                return System.Windows.Visibility.Collapsed;
            }
        }

        private bool CanAddFilter(object obj)
        {
            return ownerView.IsNotReadOnly && comSpec != null && comSpec.Filter.Value == null;
        }

        private void AddFilter(object obj)
        {
            // Creates a filter only in the state CanAddFilter allows, where none exists yet.
            comSpec.Filter.SetNew(false);
            OnPropertyChanged("");
        }

        public override Visibility PropertiesFilterVisible
        {
            get
            {
                if (CanPropertiesFilter(null))
                {
                    return System.Windows.Visibility.Visible;
                }
                return System.Windows.Visibility.Collapsed;
            }
        }

        private bool CanPropertiesFilter(object obj)
        {
            return ownerView.IsNotReadOnly && comSpec != null && comSpec.Filter.Value != null;
        }

        public ICommand PropertiesFilterCommand
        {
            get;
            private set;
        }

        private void PropertiesFilter(object obj)
        {
            // Opens the generic dialog on the filter object, then refreshes only the Filter
            // property, however the dialog was closed.
            this.ownerView.OwnerView.DialogManager.ShowDialog(comSpec.Filter.Value, this.ownerView.OwnerView, null, null);
            OnPropertyChanged("Filter");
        }

        public ICommand DeleteFilterCommand
        {
            get;
            private set;
        }

        private void DeleteFilter(object obj)
        {
            // Removes the filter, then refreshes the whole row so the add, properties and delete
            // buttons switch visibility.
            comSpec.Filter.Clear();
            OnPropertyChanged("");
        }

        private bool CanDeleteFilter(object obj)
        {
            return comSpec != null && ownerView.IsNotReadOnly && comSpec.Filter.Value != null;
        }
        #endregion
    }
}
