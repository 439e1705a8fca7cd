/*
 * Backs the property dialog for a software component type. It shows the component's ports as an
 * editable multi-grid, and a ComSpec area that is driven by the ports the user selects. Changes to
 * SelectedComSpecPorts and switching to the ComSpec tab both run UpdateSelectedComspecMode. That
 * method loads the selected ports into two ComSpecGridControlViewModels and stores a
 * ComSpecControlSelectionKind, from which the three Show* properties derive panel visibility.
 * BeforeOpeningDialog subscribes to the selection collection, and BeforeClosingDialog undoes that
 * subscription and also detaches, disposes and resets the port grid, both ComSpec grids and the
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.AtomicSwComponent;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components
{
    /// <summary>
    /// Generic over the edited component element and its dialog view; the inherited Element
    /// supplies the Ports collection this class wraps.
    /// </summary>
    public abstract class BaseSwComponentTypeViewModel<TNamedEntity, TDialog>
        : NamedEntityPropertyViewModel<TNamedEntity, TDialog>
        where TNamedEntity : ISwComponentType, IIdentifiable
        where TDialog : BaseView, new()
    {
        /// <summary>
        /// Main grid for the selected ports' ComSpecs; for PR ports it holds the provided side
        /// (mode true).
        /// </summary>
        private readonly ComSpecGridControlViewModel comSpecsViewModel;

        /// <summary>
        /// Used only for the required side of a PR port selection; it is cleared for any other
        /// direction.
        /// </summary>
        private readonly ComSpecGridControlViewModel requiredComSpecsViewModel;

        /// <summary>
        /// Layout chosen by UpdateSelectedComspecMode; every Show* visibility is computed from this
        /// value.
        /// </summary>
        private ComSpecControlSelectionKind comSpecControlKind;

        /// <summary>
        /// Created on first read of Ports and reset to null on close, so the next read after a
        /// close builds a fresh grid.
        /// </summary>
        private MultiGridCollectionViewModel<IPortPrototype, PortWrapper> ports;

        private ObservableCollection<PortWrapper> selectedComSpecPorts;

        protected BaseSwComponentTypeViewModel()
        {
            this.comSpecsViewModel = new ComSpecGridControlViewModel(this);
            this.comSpecsViewModel.DisplayPortQualifier = true;
            this.requiredComSpecsViewModel = new ComSpecGridControlViewModel(this);
            this.requiredComSpecsViewModel.DisplayPortQualifier = true;
            // Starting at NonSelection makes ShowComSpecSelectionHit visible until ports are
            // chosen.
            this.comSpecControlKind = ComSpecControlSelectionKind.NonSelection;
            this.DialogWidth = 790.0;
        }

        public ComSpecGridControlViewModel ComSpecsViewModel
        {
            get
            {
                return comSpecsViewModel;
            }
        }

        public MultiGridCollectionViewModel<IPortPrototype, PortWrapper> Ports
        {
            get
            {
                if (this.ports == null)
                {
                    // Each menu label maps to a factory that adds a P, R or PR port to the
                    // element; the type argument is ignored.
                    this.ports = new MultiGridCollectionViewModel<IPortPrototype, PortWrapper>(
                        this.Element.Ports,
                        new Dictionary<string, MultiGridCollectionViewModel<IPortPrototype, PortWrapper>.AddNewElementDelegate>()
                            {
                                { Resources.MenuItemPPort, type => Element.Ports.AddNewPPortPrototype() },
                                { Resources.MenuItemRPort, type => Element.Ports.AddNewRPortPrototype() },
                                { Resources.MenuItemPRPort, type => Element.Ports.AddNewPRPortPrototype() }
                            },
                        this);

                    // Keeps the grid in step with the model's port list; BeforeClosingDialog
                    // removes this handler again.
                    this.Element.Ports.CollectionChanged += this.ports.OnCollectionChanged;
                }

                return this.ports;
            }
        }


        public ComSpecGridControlViewModel RequiredComSpecsViewModel
        {
            get
            {
                return requiredComSpecsViewModel;
            }
        }

        public ObservableCollection<PortWrapper> SelectedComSpecPorts
        {
            get
            {
                // Created lazily so callers never see null, including after BeforeClosingDialog
                // resets the field.
                return selectedComSpecPorts ?? (selectedComSpecPorts = new ObservableCollection<PortWrapper>());
            }

            // Replacing the collection does not move the CollectionChanged subscription made in
            // BeforeOpeningDialog.
            protected set
            {
                selectedComSpecPorts = value;
            }
        }

        public Visibility ShowComSpecDirectly
        {
            get
            {
                // Visible only when the selection hint and the tab control are both collapsed,
                // that is, for a resolved kind outside the integer range 18 to 22.
                return ShowComSpecSelectionHit == Visibility.Collapsed && ShowComSpecTabControl == Visibility.Collapsed
                           ? Visibility.Visible
                           : Visibility.Collapsed;
            }
        }

        public Visibility ShowComSpecSelectionHit
        {
            get
            {
                // Visible for NonSelection and InvalidSelection, and collapsed for every kind that
                // resolved to a ComSpec layout.
                return comSpecControlKind != ComSpecControlSelectionKind.InvalidSelection
                       && comSpecControlKind != ComSpecControlSelectionKind.NonSelection
                           ? Visibility.Collapsed
                           : Visibility.Visible;
            }
        }

        public Visibility ShowComSpecTabControl
        {
            get
            {
                // Compares the enum's integer value against 18 to 22 inclusive, so renumbering
                // ComSpecControlSelectionKind changes which kinds use the tab control.
                return (int) comSpecControlKind >= 18 && (int) comSpecControlKind <= 22
                           ? Visibility.Visible
                           : Visibility.Collapsed;
            }
        }

        public override void BeforeClosingDialog()
        {
            // Unsubscribes before disposing so the model's port list stops calling into the
            // disposed grid; nulling lets Ports rebuild it on the next read.
            if (this.ports != null)
            {
                this.Element.Ports.CollectionChanged -= this.ports.OnCollectionChanged;
                this.ports.Dispose();
                this.ports = null;
            }

            this.requiredComSpecsViewModel.Dispose();
            this.comSpecsViewModel.Dispose();
            // The handler is removed before Clear so emptying the selection does not rerun
            // UpdateSelectedComspecMode on the disposed grids; nulling the field makes the next
            // access create a fresh collection.
            this.SelectedComSpecPorts.CollectionChanged -= this.SelectedComSpecPortsOnCollectionChanged;
            this.SelectedComSpecPorts.Clear();
            this.selectedComSpecPorts = null;
            base.BeforeClosingDialog();
        }

        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();
            // Runs after the base setup and attaches to the collection current at that moment,
            // which is a new one if a previous close reset the field.
            this.SelectedComSpecPorts.CollectionChanged += this.SelectedComSpecPortsOnCollectionChanged;
        }

        /// <summary>
        /// Null means PR, false means R, and true means any other port (P ports). The PR test comes
        /// first, so a PR port yields null even if it also matches the R check.
        /// </summary>
        protected static bool? PortToDirection(IPortPrototype port)
        {
            return (port is IPRPortPrototype) ? (bool?) null : ((port is IRPortPrototype) ? false : true);
        }

        protected override void OnSelectedTabChange()
        {
            // Only a tab whose header string equals the ComSpec tab title triggers a recompute and
            // a refresh of both grids; the base handler runs in every case.
            if (
                string.Equals(((System.Windows.Controls.HeaderedContentControl)SelectedTabItem)?.Header as string, Resources.TabTitleComSpec))
            {
                UpdateSelectedComspecMode();
                this.RequiredComSpecsViewModel.RefreshGUIForAllElements();
                this.ComSpecsViewModel.RefreshGUIForAllElements();
            }

            base.OnSelectedTabChange();
        }

        /// <summary>
        /// The visibility properties are computed and have no setters, so their change
        /// notifications are raised here after the kind is recomputed.
        /// </summary>
        protected void SelectedComSpecPortsOnCollectionChanged()
        {
            UpdateSelectedComspecMode();
            this.OnPropertyChanged("ShowComSpecSelectionHit");
            this.OnPropertyChanged("ShowComSpecTabControl");
            this.OnPropertyChanged("ShowComSpecDirectly");
        }

        /// <summary>
        /// Event adapter that ignores its arguments and forwards to the parameterless overload.
        /// </summary>
        private void SelectedComSpecPortsOnCollectionChanged(
            // ReSharper disable once UnusedParameter.Local
            object sender,
            // ReSharper disable once UnusedParameter.Local
            NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            SelectedComSpecPortsOnCollectionChanged();
        }

        // ReSharper disable once CyclomaticComplexity
        // ReSharper disable once MethodTooLong
        protected void UpdateSelectedComspecMode()
        {
            // The owner is reassigned on every run, before any early return.
            this.comSpecsViewModel.OwnerView = this;
            this.requiredComSpecsViewModel.OwnerView = this;

            // With an empty selection there is no layout, and the grids keep whatever they held.
            if (this.SelectedComSpecPorts.Count == 0)
            {
                this.comSpecControlKind = ComSpecControlSelectionKind.NonSelection;
                return;
            }

            // A wrapper without a model element empties the whole selection. While the handler is
            // attached, Clear re-enters this method, which then takes the empty branch.
            if (this.selectedComSpecPorts.First().Element == null)
            {
                this.SelectedComSpecPorts.Clear();
                this.comSpecControlKind = ComSpecControlSelectionKind.NonSelection;
                return;
            }

            IPortInterface portInterface = this.SelectedComSpecPorts.First().Element.GetInterface();

            // An unassigned interface on the first port also gives NonSelection.
            if (portInterface == null)
            {
                this.comSpecControlKind = ComSpecControlSelectionKind.NonSelection;
                return;
            }

            // The exact runtime type is the key for checking the other ports, so interfaces with
            // different concrete types count as a mismatch.
            Type interfaceType = portInterface.GetType();

            // The first port sets the direction that every other selected port must match.
            bool? direction = PortToDirection(this.SelectedComSpecPorts.First().Element);

            // Initialize ComSpecGridControlViewModels.
            if (!direction.HasValue)
            {
                // For a PR port, the main grid shows the provided side (true) and the required
                // grid the required side (false), each starting with this port.
                this.comSpecsViewModel.CreateMode(this.SelectedComSpecPorts.First().Element, true);
                this.requiredComSpecsViewModel.CreateMode(this.SelectedComSpecPorts.First().Element, false);
                this.requiredComSpecsViewModel.AddPort(this.SelectedComSpecPorts.First().Element);
            }
            else
            {
                // For a P or R port only the main grid is used, in that port's direction, and the
                // required grid is emptied.
                this.comSpecsViewModel.CreateMode(this.SelectedComSpecPorts.First().Element, direction.Value);
                this.requiredComSpecsViewModel.Clear();
            }

            this.comSpecsViewModel.AddPort(this.SelectedComSpecPorts.First().Element);

            foreach (PortWrapper port in this.SelectedComSpecPorts.Skip(1))
            {
                // Example: a P port followed by an R port gives true versus false, so both grids
                // are cleared and the kind becomes InvalidSelection. A missing interface or a
                // different interface type has the same result.
                if (direction != PortToDirection(port.Element) || port.Element.GetInterface() == null
                    || interfaceType != port.Element.GetInterface().GetType())
                {
                    this.requiredComSpecsViewModel.Clear();
                    this.comSpecsViewModel.Clear();
                    this.comSpecControlKind = ComSpecControlSelectionKind.InvalidSelection;
                    return;
                }

                if (!direction.HasValue)
                {
                    this.requiredComSpecsViewModel.AddPort(port.Element);
                }

                this.comSpecsViewModel.AddPort(port.Element);
            }

            ((NotifyPropertyChanged) this.comSpecsViewModel).OnPropertyChanged(string.Empty);
            ((NotifyPropertyChanged) this.requiredComSpecsViewModel).OnPropertyChanged(string.Empty);

            // Switch ComSpec UI.

            if (portInterface is ISenderReceiverInterface)
            {
                // The interface type picks the family and the direction picks the variant: null
                // gives the combined kind, true the provide/sender/server kind, and false the
                // require/receiver/client kind. If the interface matches none of the listed types,
                // comSpecControlKind keeps the value it had before this call.
                if (!direction.HasValue)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.SenderReceiverComSpecs;
                }
                else if (direction.Value)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.SenderComSpecs;
                }
                else
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ReceiverComSpecs;
                }
            }
            else if (portInterface is IClientServerInterface)
            {
                if (!direction.HasValue)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ClientServerComSpecs;
                }
                else if (direction.Value)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ServerComSpecs;
                }
                else
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ClientComSpecs;
                }
            }
            else if (portInterface is IModeSwitchInterface)
            {
                if (!direction.HasValue)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ModeSwitchSenderReceiverComSpecs;
                }
                else if (direction.Value)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ModeSenderComSpecs;
                }
                else
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ModeReceiverComSpecs;
                }
            }
            else if (portInterface is INvDataInterface)
            {
                if (!direction.HasValue)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.NvComSpecs;
                }
                else if (direction.Value)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.NvProvideComSpecs;
                }
                else
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.NvRequireComSpecs;
                }
            }
            else if (portInterface is IParameterInterface)
            {
                if (!direction.HasValue)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ParameterComSpecs;
                }
                else if (direction.Value)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ParameterProvideComSpecs;
                }
                else
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ParameterRequireComSpecs;
                }
            }
            else if (portInterface is IServiceInterface)
            {
                if (!direction.HasValue)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ServiceComSpecs;
                }
                else if (direction.Value)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ServiceProvideComSpecs;
                }
                else
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.ServiceRequireComSpecs;
                }
            }
            else if (portInterface is IPersistencyKeyValueStorageInterface)
            {
                // This is the last category tested; because the chain uses else-if, an interface
                // implementing several checked types takes the earliest matching branch.
                if (!direction.HasValue)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.PersistencyDataComSpecs;
                }
                else if (direction.Value)
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.PersistencyDataProvidedComSpecs;
                }
                else
                {
                    this.comSpecControlKind = ComSpecControlSelectionKind.PersistencyDataRequiredComSpecs;
                }
            }
        }
    }
}
