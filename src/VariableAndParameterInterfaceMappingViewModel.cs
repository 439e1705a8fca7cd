/*
 * Edits a variable-and-parameter interface mapping in a dialog, showing its data prototype
 * mappings through a grid built lazily from the element's DataMappings. Building the grid
 * subscribes two handlers to DataMappings change events, and BeforeClosingDialog removes them and
 * disposes the grid. The two filter interfaces are guessed from existing mappings, or else from
 * the context connector's ports, and can be chosen in a single-selection dialog limited to data
 * interfaces. Creating or removing mappings refreshes the list of unmapped elements.
 */
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface;
using System.Collections.Generic;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.DataPrototypeMappingSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.
  Autosar403.SWComponentTemplate.PortInterfaceMapping {
  [EntityType(typeof(IVariableAndParameterInterfaceMapping))]
  [LicenseAttribute(LicenseType.AUTOSAR)]
  public class VariableAndParameterInterfaceMappingViewModel: 
    BasicMappingViewModel<IVariableAndParameterInterfaceMapping, 
      VariableAndParameterInterfaceMappingView> {
    /// <summary>
    /// Stays null until Mappings is first read, and is reset to null when the dialog closes.
    /// </summary>
    private GridCollectionViewModel<IDataPrototypeMapping, 
      DataPrototypeMappingWrapper> mappings;
    
    public VariableAndParameterInterfaceMappingViewModel() {
      MainModuleNumber = 101;
      SubModuleNumber = 710;
      GeneralContextId = 232;
      DialogHeight = 570;
      DialogMinHeight = 570;
    }
    
    /// <summary>
    /// Builds the grid on first read, with new rows created through AddNew(true). The grid's own
    /// handler keeps its rows in step with DataMappings, and MappingChanged handles removals. A
    /// read after BeforeClosingDialog builds a new grid and subscribes again.
    /// </summary>
    public GridCollectionViewModel<IDataPrototypeMapping, 
      DataPrototypeMappingWrapper> Mappings {
      get {
        if (mappings == null) {
          mappings = new GridCollectionViewModel<IDataPrototypeMapping, 
            DataPrototypeMappingWrapper>(Element.DataMappings, () => Element.
            DataMappings.AddNew(true), this);
          Element.DataMappings.CollectionChanged += new 
            NotifyCollectionChangedEventHandler(
            mappings.OnCollectionChanged);
          Element.DataMappings.CollectionChanged += new 
            NotifyCollectionChangedEventHandler(MappingChanged);
        }
    return mappings;
      }
    }
    
    public override string HeaderNameFirstElement {
      get { return Properties.Resources.
        VariableAndParameterInterfaceMappingViewModel_First_Data_Prototype_Ref; }
    }
    
    public override string HeaderNameSecondElement {
      get { return Properties.Resources.
        VariableAndParameterInterfaceMappingViewModel_Second_Data_Prototype_Ref; }
    }
    
    /// <summary>
    /// Reading either command goes through Mappings, so it creates the grid and its subscriptions
    /// if they do not exist yet.
    /// </summary>
    public override ICommand CmdAddMapping {
      get { return Mappings.NewElementCommand; }
    }
    
    public override ICommand CmdDeleteMapping {
      get { return Mappings.DeleteElementCommand; }
    }
    
    public override bool ShowSubMappings {
      get { return true; }
    }
    
    /// <summary>
    /// Unsubscribing works with fresh delegate instances because delegate removal matches on target
    /// and method. Nothing is done if the grid was never built, since no handlers were attached.
    /// </summary>
    public override void BeforeClosingDialog() {
      base.BeforeClosingDialog();
      if (mappings != null) {
        Element.DataMappings.CollectionChanged -= new 
          NotifyCollectionChangedEventHandler(mappings.OnCollectionChanged);
        Element.DataMappings.CollectionChanged -= new 
          NotifyCollectionChangedEventHandler(MappingChanged);
        mappings.Dispose();
        mappings = null;
      }
    }
    
    /// <summary>
    /// Iterates through Mappings, so this also builds the grid if needed.
    /// </summary>
    public override void RefreshWrenches() {
      foreach (DataPrototypeMappingWrapper mapping in Mappings) {
        mapping.RefreshWrench();
      }
    }
    
    /// <summary>
    /// Grid rows are refreshed first so that the wrench refresh runs over the current set of rows.
    /// </summary>
    internal override void RefreshMappings() {
      Mappings.Refresh();
      RefreshUnmappedElements();
      RefreshWrenches();
    }
    
    /// <summary>
    /// A non-null preSelection is preselected. If the dialog result is true, the first selected
    /// element is returned, or null when nothing was selected. Otherwise preSelection comes back
    /// unchanged.
    /// </summary>
    internal override IPortInterface SelectFilterInterface(
      IPortInterface preSelection) {
      List<IBaseElement> selected = new List<IBaseElement>();
      if (preSelection != null) {
        selected.Add(preSelection);
      }
      SelectionDialogConfiguration<IDataInterface> configuration = new 
        SelectionDialogConfiguration<IDataInterface>();
      configuration.PreSelectedElements = selected;
      configuration.SelectionMode = SelectionMode.Single;
      SelectionDialogResult result = DialogManager.
        ShowSelectionDialog<IDataInterface>(configuration);
      if (result) {
        return (IPortInterface)(result.GetSelectedElements().
          FirstOrDefault());
      }
      return preSelection;
    }
    
    /// <summary>
    /// Takes the owner of the first prototype referenced by the first mapping that has one. If that
    /// owner is not a port interface, FirstFilterInterface becomes null. If no mapping has a first
    /// reference, the previous value is kept. When the value is still null, it falls back to the
    /// interface of the connector's left port, if the context is a connector.
    /// </summary>
    internal override void GuessFirstFilterInterface() {
      IDataPrototypeMapping mapping = Element.DataMappings.FirstOrDefault
        (i => (i.FirstDataPrototypeRef.Value != null));
      if (mapping != null) {
        FirstFilterInterface = mapping.FirstDataPrototypeRef.Value.
          Owner as IPortInterface;
      }
      if (FirstFilterInterface == null) {
        ISwConnector connector = ContextElement as ISwConnector;
        if (connector != null && connector.GetLeftPortPrototype() !=
          null) {
          FirstFilterInterface = connector.GetLeftPortPrototype()
            .GetInterface() as IDataInterface;
        }
      }
    }
    
    /// <summary>
    /// Mirrors GuessFirstFilterInterface, using second references and the connector's right port.
    /// </summary>
    internal override void GuessSecondFilterInterface() {
      IDataPrototypeMapping mapping = Element.DataMappings.FirstOrDefault
        (i => (i.SecondDataPrototypeRef.Value != null));
      if (mapping != null) {
        SecondFilterInterface = mapping.SecondDataPrototypeRef.Value.
          Owner as IPortInterface;
      }
      if (SecondFilterInterface == null) {
        ISwConnector connector = ContextElement as ISwConnector;
        if (connector != null && connector.GetRightPortPrototype() 
          != null) {
          SecondFilterInterface = connector.GetRightPortPrototype().
            GetInterface() as IDataInterface;
        }
      }
    }
    
    /// <summary>
    /// Only removals trigger a refresh here. CreateNewMapping refreshes by itself after adding.
    /// </summary>
    private void MappingChanged(object sender,
      NotifyCollectionChangedEventArgs e) {
      if ((e != null) && (e.Action == NotifyCollectionChangedAction.Remove)) {
        RefreshUnmappedElements();
      }
    }
    
    /// <summary>
    /// True when any mapping's first reference currently points to element.
    /// </summary>
    internal override bool FirstMappingContains(IIdentifiable element) {
      return Element.DataMappings.Any(i => (i.FirstDataPrototypeRef.Value == 
      element));
    }
    
    internal override bool SecondMappingContains(IIdentifiable element) {
      return Element.DataMappings.Any(i => (i.SecondDataPrototypeRef.Value == 
      element));
    }
    
    /// <summary>
    /// A null argument sets a null reference. Any argument that is not a ShortNameAdapter throws an
    /// InvalidCastException before either reference is set, but only after the new mapping has been
    /// added. The entity is cast through object to the reference interface type.
    /// </summary>
    public override void CreateNewMapping(object first, object second) {
      IDataPrototypeMapping mapping = Element.DataMappings.AddNew(false);
      mapping.FirstDataPrototypeRef.Set(
        (IFirstDataPrototypeRef)(object)((ShortNameAdapter)first)?.Entity);
      mapping.SecondDataPrototypeRef.Set(
        (ISecondDataPrototypeRef)(object)((ShortNameAdapter)second)?.Entity);
      RefreshUnmappedElements();
    }
  }
}
