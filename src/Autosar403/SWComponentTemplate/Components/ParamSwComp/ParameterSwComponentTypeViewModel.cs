/*
 * Backs the property dialog of a parameter software component type by exposing the element's port
 * list as an editable grid and showing communication specifications for the ports the user
 * selects. Each change to SelectedComSpecPorts runs UpdateSelectedComspecMode, which checks that
 * all selected ports share one direction and interface type, fills the two
 * ComSpecGridControlViewModel instances and sets comSpecControlKind. The three Show… visibility
 * properties are derived from that kind and are re-raised after every change. BeforeOpeningDialog
 * creates the data mapping tab model, and BeforeClosingDialog expects it to exist when it unhooks
 * events and disposes the grids, the port wrapper and that model.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.AtomicSwComponent;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.ParamSwComp
{
  /// <summary>
  /// Registered for IParameterSwComponentType elements under the AUTOSAR4 license, with
  /// ParamSwCompTypeView as its view.
  /// </summary>
  [EntityType(typeof(IParameterSwComponentType)), License(LicenseType.AUTOSAR4)]
  public class ParameterSwComponentTypeViewModel : NamedEntityPropertyViewModel<IParameterSwComponentType, ParamSwCompTypeView>
  {
    #region Fields

    /// <summary>
    /// Created lazily by the Ports getter and set back to null on closing, so a later read rebuilds
    /// it and subscribes again to the element's port collection.
    /// </summary>
    private GridCollectionViewModel<IPortPrototype, PortWrapper> ports;

    /// <summary>
    /// Receives every port of a valid selection, set up for the port's own direction or, for PR
    /// ports, for the provided side.
    /// </summary>
    private readonly ComSpecGridControlViewModel comSpecsViewModel;
    /// <summary>
    /// Filled only when the selected ports are PR ports, holding their required side; otherwise it
    /// is cleared.
    /// </summary>
    private readonly ComSpecGridControlViewModel requiredComSpecsViewModel;

    /// <summary>
    /// Result of the last selection check; all three Show… properties are computed from it.
    /// </summary>
    private ComSpecControlSelectionKind comSpecControlKind;

    #endregion

    #region Constructors

    public ParameterSwComponentTypeViewModel()
    {
      MainModuleNumber = 101;
      SubModuleNumber = 710;
      GeneralContextId = 960;
      SpecialDataContextId = 102;
      AdvancedContextId = 100;

      // Subscribing here means that every add, remove or clear on the selection recomputes the com
      // spec mode and the visibilities.
      SelectedComSpecPorts = new ObservableCollection<PortWrapper>();
      SelectedComSpecPorts.CollectionChanged += SelectedComSpecPortsOnCollectionChanged;
      comSpecsViewModel = new ComSpecGridControlViewModel(this) { DisplayPortQualifier = true };
      requiredComSpecsViewModel = new ComSpecGridControlViewModel(this) { DisplayPortQualifier = true }; ;
    }

    #endregion

    #region Properties

    public GridCollectionViewModel<IPortPrototype, PortWrapper> Ports
    {
      get
      {
        // On first access the wrapper is built over Element.Ports with a factory for new rows,
        // which asks the element for a new P-port and yields null when TryAddNewPPortPrototype
        // fails.
        if (ports == null)
        {
          ports = new GridCollectionViewModel<IPortPrototype, PortWrapper>(Element.Ports, () =>
          {
            if (Element.Ports.TryAddNewPPortPrototype(out var pPortPrototype))
            {
              return pPortPrototype;
            }
            return null;
          }, this);

          // Ports here returns the field that was just assigned, so the wrapper follows later
          // changes to the element's port list until BeforeClosingDialog unsubscribes.
          Element.Ports.CollectionChanged += Ports.OnCollectionChanged;
        }
        return ports;
      }
    }

    public DataMappingSetTabViewModelImpl DataMappingRefImpl { get; set; }

    #endregion

    #region Overrides of ViewModelBase

    public override void BeforeOpeningDialog()
    {
      base.BeforeOpeningDialog();
      // Rebuilt on each opening from the element's data type mapping references and its
      // GatherUsedApplicationDataTypes method.
      DataMappingRefImpl = new DataMappingSetTabViewModelImpl(this, Element.DataTypeMappingRefs, Element.GatherUsedApplicationDataTypes);
    }

    public override void BeforeClosingDialog()
    {
      // Unsubscribing before disposing stops the element's collection from calling into a disposed
      // wrapper.
      if (ports != null)
      {
        Element.Ports.CollectionChanged -= Ports.OnCollectionChanged;
        ports.Dispose();
        ports = null;
      }

      DataMappingRefImpl.Dispose();

      requiredComSpecsViewModel.Dispose();
      comSpecsViewModel.Dispose();
      // Detaching first keeps Clear from starting another mode update on grids that were just
      // disposed.
      SelectedComSpecPorts.CollectionChanged -= SelectedComSpecPortsOnCollectionChanged;
      SelectedComSpecPorts.Clear();

      base.BeforeClosingDialog();
    }

    #endregion

    public ObservableCollection<PortWrapper> SelectedComSpecPorts { get; private set; }

    private void SelectedComSpecPortsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
      // The mode is updated before the events are raised because the visibility getters read
      // comSpecControlKind.
      UpdateSelectedComspecMode();
      OnPropertyChanged(nameof(ShowComSpecSelectionHit));
      OnPropertyChanged(nameof(ShowComSpecTabControl));
      OnPropertyChanged(nameof(ShowComSpecDirectly));
    }

    private void UpdateSelectedComspecMode()
    {
      comSpecsViewModel.OwnerView = this;
      requiredComSpecsViewModel.OwnerView = this;

      // An empty selection, or a first port without an interface, ends in NonSelection without
      // touching the grids, and the selection hint is shown.
      if (0 == SelectedComSpecPorts.Count)
      {
        comSpecControlKind = ComSpecControlSelectionKind.NonSelection;
        return;
      }

      IPortInterface portInterface = SelectedComSpecPorts.First().Element.GetInterface();
      if (null == portInterface)
      {
        comSpecControlKind = ComSpecControlSelectionKind.NonSelection;
        return;
      }

      Type dataElementType = portInterface.GetType();

      // The first port sets the reference direction and the interface runtime type that every
      // later port is compared against.
      bool? providerProperty = PortToDirection(SelectedComSpecPorts.First().Element);
      // A PR port, with null direction, is shown on both sides: the main grid in provider mode and
      // the required grid in requirer mode. A port with one direction uses only the main grid, and
      // the required grid is emptied.
      if (null == providerProperty)
      {
        comSpecsViewModel.CreateMode(SelectedComSpecPorts.First().Element, true);

        requiredComSpecsViewModel.CreateMode(SelectedComSpecPorts.First().Element, false);
        requiredComSpecsViewModel.AddPort(SelectedComSpecPorts.First().Element); // always add port to tab if direction is not clear
      }
      else
      {
        comSpecsViewModel.CreateMode(SelectedComSpecPorts.First().Element, (bool)providerProperty);
        requiredComSpecsViewModel.Clear();
      }
      comSpecsViewModel.AddPort(SelectedComSpecPorts.First().Element);

      foreach (var portWrapper in SelectedComSpecPorts.Skip(1))
      {
        var direction = providerProperty;
        var currentDirection = PortToDirection(portWrapper.Element);
        // Any mismatch empties both grids and stops. For example, an R-port and a PR-port give
        // false against null, and two R-ports on a sender-receiver and a client-server interface
        // differ in type, so both cases end in InvalidSelection.
        if ((direction != currentDirection) || (null == portWrapper.Element.GetInterface()) || (dataElementType != portWrapper.Element.GetInterface().GetType()))
        {
          requiredComSpecsViewModel.Clear();
          comSpecsViewModel.Clear();
          comSpecControlKind = ComSpecControlSelectionKind.InvalidSelection;

          return;
        }
        if (null == providerProperty)
        {
          requiredComSpecsViewModel.AddPort(portWrapper.Element);
        }
        comSpecsViewModel.AddPort(portWrapper.Element);
      }
      // Both grids are notified once, after all ports have been added.
      comSpecsViewModel.OnPropertyChanged("");
      requiredComSpecsViewModel.OnPropertyChanged("");
      // The kind combines interface type and direction: null picks the combined kind for the tab
      // control, true the provider kind and false the requirer kind. For example, two R-ports on
      // one sender-receiver interface give ReceiverComSpecs, which is shown directly.
      if (portInterface is ISenderReceiverInterface)
      {
        if (null == providerProperty)
        {
          comSpecControlKind = ComSpecControlSelectionKind.SenderReceiverComSpecs;
        }
        else if ((bool)providerProperty)
        {
          comSpecControlKind = ComSpecControlSelectionKind.SenderComSpecs;
        }
        else
        {
          comSpecControlKind = ComSpecControlSelectionKind.ReceiverComSpecs;
        }
      }
      else if (portInterface is IClientServerInterface)
      {
        if (null == providerProperty)
        {
          comSpecControlKind = ComSpecControlSelectionKind.ClientServerComSpecs;
        }
        else if ((bool)providerProperty)
        {
          comSpecControlKind = ComSpecControlSelectionKind.ServerComSpecs;
        }
        else
        {
          comSpecControlKind = ComSpecControlSelectionKind.ClientComSpecs;
        }
      }
      else if (portInterface is IModeSwitchInterface)
      {
        if (null == providerProperty)
        {
          comSpecControlKind = ComSpecControlSelectionKind.ModeSwitchSenderReceiverComSpecs;
        }
        else if ((bool)providerProperty)
        {
          comSpecControlKind = ComSpecControlSelectionKind.ModeSenderComSpecs;
        }
        else
        {
          comSpecControlKind = ComSpecControlSelectionKind.ModeReceiverComSpecs;
        }
      }
      else if (portInterface is INvDataInterface)
      {
        if (null == providerProperty)
        {
          comSpecControlKind = ComSpecControlSelectionKind.NvComSpecs;
        }
        else if ((bool)providerProperty)
        {
          comSpecControlKind = ComSpecControlSelectionKind.NvProvideComSpecs;
        }
        else
        {
          comSpecControlKind = ComSpecControlSelectionKind.NvRequireComSpecs;
        }
      }
      else if (portInterface is IParameterInterface)
      {
        if (null == providerProperty)
        {
          comSpecControlKind = ComSpecControlSelectionKind.ParameterComSpecs;
        }
        else if ((bool)providerProperty)
        {
          comSpecControlKind = ComSpecControlSelectionKind.ParameterProvideComSpecs;
        }
        else
        {
          comSpecControlKind = ComSpecControlSelectionKind.ParameterRequireComSpecs;
        }
      }
    }

    /// <summary>
    /// Maps a port to the flag used by the grids: null for a PR port, false for an R port and true
    /// for any other port, with the PR case tested first.
    /// </summary>
    private static bool? PortToDirection(IPortPrototype port)
    {
      switch (port)
      {
        case IPRPortPrototype portPrototype:
          return null;

        case IRPortPrototype receivePortPrototype:
        {
          return false;
        }
        default:
        {
          return true;
        }
      }
    }

    /// <summary>
    /// Visible for empty or inconsistent selections, where no com spec grid applies.
    /// </summary>
    public Visibility ShowComSpecSelectionHit => (comSpecControlKind == ComSpecControlSelectionKind.InvalidSelection) ||
                                                 (comSpecControlKind == ComSpecControlSelectionKind.NonSelection)
      ? Visibility.Visible
      : Visibility.Collapsed;

    /// <summary>
    /// Relies on the enum order: every combined-direction kind from ClientServerComSpecs to
    /// SenderReceiverComSpecs must sit in one contiguous block, so inserting or reordering members
    /// changes which selections show the tab control.
    /// </summary>
    public Visibility ShowComSpecTabControl => (comSpecControlKind >= ComSpecControlSelectionKind.ClientServerComSpecs)
                                               && (comSpecControlKind <= ComSpecControlSelectionKind.SenderReceiverComSpecs) //carefully use this comparison here
      ? Visibility.Visible
      : Visibility.Collapsed;

    /// <summary>
    /// Visible only for single-direction kinds, which neither show the hint nor fall in the
    /// tab-control range.
    /// </summary>
    public Visibility ShowComSpecDirectly =>
      ((ShowComSpecSelectionHit == Visibility.Collapsed) && (ShowComSpecTabControl == Visibility.Collapsed)
        ? Visibility.Visible
        : Visibility.Collapsed);

    public ComSpecGridControlViewModel ComSpecsViewModel => comSpecsViewModel;

    public ComSpecGridControlViewModel RequiredComSpecsViewModel => requiredComSpecsViewModel;

    protected override void OnSelectedTabChange()
    {
      // Both grids are refreshed before the base class handles the tab change.
      RequiredComSpecsViewModel.RefreshGUIForAllElements();
      ComSpecsViewModel.RefreshGUIForAllElements();
      base.OnSelectedTabChange();
    }
  }
}
