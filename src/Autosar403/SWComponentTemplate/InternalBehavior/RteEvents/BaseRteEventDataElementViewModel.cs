/*
 * Builds a tree for an RTE event dialog that lets the user pick the data element its instance
 * reference points to, and keeps that tree and the reference in step. InitSelectedDataElements
 * walks the required ports and builds port, interface and data element nodes. It records each data
 * element together with its port and preselects the node that matches the stored reference.
 * Focusing a single data element node writes a new reference with the target data element and
 * context port, DeleteDataIrefCommand clears the reference, and a tab change can push the stored
 * reference back into the tree. A one-shot flag lets a focus change made by the code itself skip
 * that write-back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RVariableInAtomicSwcInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents;

/// <summary>
/// Subclasses only say where the event's data reference descriptor lives; building the tree,
/// selecting nodes and writing the reference back are all handled here.
/// </summary>
public abstract class BaseRteEventDataElementViewModel<TNamedEntity, TDialog> : BaseRteEventViewModel<TNamedEntity, TDialog> where TNamedEntity : IRTEEvent, IIdentifiable where TDialog : BaseView, new()
{
    /// <summary>
    /// Pairs of data element and port, one per data element node added to the tree;
    /// ContainsDataElement checks this list before a context port is written.
    /// </summary>
    protected List<DataElementStruct> dataElements;

    /// <summary>
    /// Three-level tree of port, interface and data element nodes; only data element nodes are left
    /// enabled for selection.
    /// </summary>
    protected FilteredTreeViewModel selectedDataElementViewModel;

    /// <summary>
    /// One-shot flag, set just before the code itself changes FocusedElement, so that the next
    /// OnFocusedDataElementChanged call only resets it instead of rewriting the reference.
    /// </summary>
    private bool isFocuesChangedInternal;

    /// <summary>
    /// Created lazily by DeleteDataIrefCommand and disposed in BeforeClosingDialog.
    /// </summary>
    private RelayCommand deleteDataIrefCommand;

    public FilteredTreeViewModel SelectedDataElementViewModel => selectedDataElementViewModel;

    protected BaseRteEventDataElementViewModel()
    {
        base.DialogMinHeight = 560.0;
    }

    /// <summary>
    /// Returns false when the event offers no data reference descriptor; every caller then treats
    /// the reference as absent and does nothing.
    /// </summary>
    protected abstract bool TryGetDataIrefPropertyDescriptor(out ICreateablePropertyDescriptor<IRVariableInAtomicSwcInstanceRef> dataIref);

    internal void InitSelectedDataElements()
    {
        ((BasicFilteredTreeViewModel)selectedDataElementViewModel).Elements.Clear();
        foreach (IAbstractRequiredPortPrototype item in GetPortPrototypes().OfType<IAbstractRequiredPortPrototype>())
        {
            bool hasDataElements = false;
            ReferrableTreeElementViewModel referrableTreeElementViewModel = new ReferrableTreeElementViewModel(item)
            {
                IsEnabled = false
            };
            IPortInterface @interface = ((IPortPrototype)item).GetInterface();
            if (@interface is ISenderReceiverInterface)
            {
                hasDataElements = AddSenderReceiverInterfaceNodes(item, referrableTreeElementViewModel);
            }
            else if (@interface is INvDataInterface && (base.Element is IDataReceivedEvent || base.Element is IDataReceiveErrorEvent))
            {
                hasDataElements = AddNvDataInterfaceNodes(item, referrableTreeElementViewModel);
            }
            // A port whose interface has no data elements, or an interface of another kind, is
            // left out of the tree entirely.
            if (hasDataElements)
            {
                ((BasicFilteredTreeViewModel)selectedDataElementViewModel).Elements.Add(referrableTreeElementViewModel);
            }
        }
    }

    private bool AddSenderReceiverInterfaceNodes(IAbstractRequiredPortPrototype port, ReferrableTreeElementViewModel portNode)
    {
        bool result = false;
        // The interface is fetched again and type-checked here, so this method returns false for
        // any other interface kind.
        if (((IPortPrototype)port).GetInterface() is ISenderReceiverInterface senderReceiverInterface)
        {
            ReferrableTreeElementViewModel referrableTreeElementViewModel = new ReferrableTreeElementViewModel(senderReceiverInterface)
            {
                Owner = portNode,
                IsEnabled = false
            };
            ((TreeElementViewModel)portNode).Children.Add(referrableTreeElementViewModel);
            foreach (IVariableDataPrototype dataElement in (IEnumerable<IVariableDataPrototype>)senderReceiverInterface.DataElements)
            {
                AddDataElementNodes(port, referrableTreeElementViewModel, dataElement);
                // The result becomes true as soon as one data element is added, so an empty
                // DataElements collection yields false.
                result = true;
            }
        }
        return result;
    }

    private bool AddNvDataInterfaceNodes(IAbstractRequiredPortPrototype port, ReferrableTreeElementViewModel portNode)
    {
        bool result = false;
        if (((IPortPrototype)port).GetInterface() is INvDataInterface nvDataInterface)
        {
            ReferrableTreeElementViewModel referrableTreeElementViewModel = new ReferrableTreeElementViewModel(nvDataInterface)
            {
                Owner = portNode,
                IsEnabled = false
            };
            ((TreeElementViewModel)portNode).Children.Add(referrableTreeElementViewModel);
            foreach (IVariableDataPrototype nvData in (IEnumerable<IVariableDataPrototype>)nvDataInterface.NvDatas)
            {
                AddDataElementNodes(port, referrableTreeElementViewModel, nvData);
                result = true;
            }
        }
        return result;
    }

    private void AddDataElementNodes(IAbstractRequiredPortPrototype port, ReferrableTreeElementViewModel interfaceNode, IVariableDataPrototype dataElement)
    {
        ReferrableTreeElementViewModel referrableTreeElementViewModel = new ReferrableTreeElementViewModel(dataElement)
        {
            Owner = interfaceNode
        };
        ((TreeElementViewModel)interfaceNode).Children.Add(referrableTreeElementViewModel);
        dataElements.Add(DataElementStruct.Create(dataElement, port));
        // TryGetDataIref can succeed with a null reference when none is set, hence the null checks
        // before reading its target and context port.
        if (TryGetDataIref(out var dataIref))
        {
            IVariableDataPrototype iVariableDataPrototype = ((dataIref != null) ? ((IPropertyDescriptor<IVariableDataPrototype>)(object)dataIref.TargetDataElementRef).Value : null);
            IPortPrototype portPrototype = ((dataIref != null) ? dataIref.ContextRPortRef.ValueAs<IPortPrototype>() : null);
            // A node counts as selected only when both the data element and the port match the
            // stored reference by SdId; the same data element reached through another port stays
            // unselected.
            referrableTreeElementViewModel.IsSelected = iVariableDataPrototype != null && ((IBaseElement)dataElement).SdId.Equals(((IBaseElement)iVariableDataPrototype).SdId) && portPrototype != null && ((IBaseElement)port).SdId.Equals(((IBaseElement)portPrototype).SdId);
        }
        // IsSelected is nullable, so only an explicit true adds the node to the selection and
        // makes it the focused node.
        if (((TreeElementViewModel)referrableTreeElementViewModel).IsSelected.HasValue && ((TreeElementViewModel)referrableTreeElementViewModel).IsSelected.Value)
        {
            ((BasicFilteredTreeViewModel)selectedDataElementViewModel).SelectedTreeElements.Add(referrableTreeElementViewModel);
            ((BasicFilteredTreeViewModel)selectedDataElementViewModel).FocusedElement = referrableTreeElementViewModel;
        }
    }

    private void OnFocusedDataElementChanged(object sender, EventArgs e)
    {
        // Event-handler form that forwards to the parameterless overload.
        OnFocusedDataElementChanged();
    }

    internal void OnFocusedDataElementChanged()
    {
        if (base.IsReadOnly)
        {
            return;
        }
        // Consumes a focus change raised by the code itself; in that case no reference is written
        // and ActivationInfo is not raised.
        if (isFocuesChangedInternal)
        {
            isFocuesChangedInternal = false;
        }
        else
        {
            // A new reference is created only when exactly one node is selected and it holds a
            // data element, and only if TrySetNew succeeds; otherwise only ActivationInfo is
            // raised.
            if (TryGetDataIrefPropertyDescriptor(out var dataIref) && ((BasicFilteredTreeViewModel)selectedDataElementViewModel).SelectedTreeElements.Count == 1 && ((BasicFilteredTreeViewModel)selectedDataElementViewModel).SelectedTreeElements[0] is ReferrableTreeElementViewModel { Element: IVariableDataPrototype } referrableTreeElementViewModel && (bool)dataIref.TrySetNew(out var propertyValue, true))
            {
                IPortPrototype portPrototype = null;
                ReferrableTreeElementViewModel portTreeElement;
                if (referrableTreeElementViewModel.Owner != null && referrableTreeElementViewModel.Owner.Owner != null)
                {
                    portTreeElement = referrableTreeElementViewModel.Owner.Owner as ReferrableTreeElementViewModel;
                    if (portTreeElement != null && portTreeElement.Element is IPortPrototype portPrototype2)
                    {
                        portPrototype = portPrototype2;
                    }
                }
                if (referrableTreeElementViewModel.Element is IVariableDataPrototype variableDataPrototype)
                {
                    propertyValue.TargetDataElementRef.TrySet(variableDataPrototype);
                    // The context port is set only when the data element belongs to a data
                    // interface and the pair with this port was recorded while building the tree;
                    // otherwise the target is set without a context port.
                    if (((IBaseElement)variableDataPrototype).Owner is IDataInterface && ContainsDataElement(variableDataPrototype, portPrototype))
                    {
                        propertyValue.ContextRPortRef.TrySet((IContextRPortRef)portPrototype);
                    }
                }
                OnPropertyChanged("DataIref");
            }
            OnPropertyChanged(() => ActivationInfo);
        }
    }

    private bool ContainsDataElement(IVariableDataPrototype variableData, IPortPrototype port)
    {
        // Matches by SdId on both the data element and the port, not by object identity.
        return dataElements.Any((DataElementStruct t) => ((IBaseElement)variableData).SdId.Equals(((IBaseElement)t.VariableData).SdId) && ((IBaseElement)port).SdId.Equals(((IBaseElement)t.Port).SdId));
    }

    private bool TryGetDataIref(out IRVariableInAtomicSwcInstanceRef dataIref)
    {
        dataIref = null;
        // Returns true whenever a non-null descriptor exists, even if its Value is null, so
        // callers must check the reference for null themselves.
        if (TryGetDataIrefPropertyDescriptor(out var dataIref2) && dataIref2 != null)
        {
            dataIref = ((IPropertyDescriptor<IRVariableInAtomicSwcInstanceRef>)(object)dataIref2).Value;
            return true;
        }
        return false;
    }

    /// <summary>
    /// CanDeleteDataIref is the command's enable check, so the command is available only while a
    /// reference is set.
    /// </summary>
    public ICommand DeleteDataIrefCommand => deleteDataIrefCommand ?? (deleteDataIrefCommand = new RelayCommand(DeleteDataIref, CanDeleteDataIref));

    private void DeleteDataIref(object obj)
    {
        if (TryGetDataIrefPropertyDescriptor(out var dataIref))
        {
            ((IPropertyDescriptor<IRVariableInAtomicSwcInstanceRef>)(object)dataIref).Clear();
            if (((BasicFilteredTreeViewModel)SelectedDataElementViewModel).FocusedElement != null)
            {
                // The flag is set before focus is cleared, so the resulting focus-change call does
                // not write a new reference from whatever selection remains.
                isFocuesChangedInternal = true;
                ((BasicFilteredTreeViewModel)SelectedDataElementViewModel).FocusedElement = null;
            }
            OnPropertyChanged(() => ActivationInfo);
        }
    }

    private bool CanDeleteDataIref(object obj)
    {
        if (TryGetDataIrefPropertyDescriptor(out var dataIref) && ((IPropertyDescriptor<IRVariableInAtomicSwcInstanceRef>)(object)dataIref).Value != null)
        {
            return true;
        }
        return false;
    }

    protected override void OnSelectedTabChange()
    {
        // This checks the tab stored by the previous call, before it is overwritten below, so the
        // tree is synced from the reference when the recorded tab was the advanced tab.
        if (selectedTabItem != null && ((FrameworkElement)selectedTabItem).Name.Equals(ADVANCED_TAB_NAME))
        {
            OnChangedSelectedTreeElement();
        }
        selectedTabItem = base.SelectedTabItem;
        // An empty property name tells WPF bindings that every property may have changed.
        OnPropertyChanged(string.Empty);
        base.OnSelectedTabChange();
    }

    private void OnChangedSelectedTreeElement()
    {
        // The reference is resolved in three steps: the port node matching the context port, then
        // that port's first child (the interface node), then the child whose data element matches
        // the target.
        if (TryGetDataIref(out var dataIref) && TryGetFirstPortInterfaceElement(dataIref, out var interfaceElement) && TryGetDataElement(dataIref, interfaceElement, out var dataElement))
        {
            ((TreeElementViewModel)dataElement).IsSelected = true;
            ((BasicFilteredTreeViewModel)selectedDataElementViewModel).SelectedTreeElements.Clear();
            ((BasicFilteredTreeViewModel)selectedDataElementViewModel).SelectedTreeElements.Add(dataElement);
            // The flag is set only when the focus really moves to another node, so it is not left
            // armed when the same node stays focused.
            isFocuesChangedInternal = ((BasicFilteredTreeViewModel)selectedDataElementViewModel).FocusedElement != dataElement;
            ((BasicFilteredTreeViewModel)selectedDataElementViewModel).FocusedElement = dataElement;
        }
        else
        {
            // Only top-level port nodes are deselected here; the selection list and focus are
            // cleared separately below.
            foreach (ITreeElementViewModel element in ((BasicFilteredTreeViewModel)selectedDataElementViewModel).Elements)
            {
                element.IsSelected = false;
            }
            ((BasicFilteredTreeViewModel)selectedDataElementViewModel).SelectedTreeElements.Clear();
            if (((BasicFilteredTreeViewModel)selectedDataElementViewModel).FocusedElement != null)
            {
                isFocuesChangedInternal = true;
                ((BasicFilteredTreeViewModel)selectedDataElementViewModel).FocusedElement = null;
            }
        }
        OnPropertyChanged(() => ActivationInfo);
    }

    private bool TryGetPortTreeElement(IRVariableInAtomicSwcInstanceRef dataIref, out ReferrableTreeElementViewModel portElement)
    {
        portElement = null;
        // Each top-level element is cast to ReferrableTreeElementViewModel, which holds because
        // InitSelectedDataElements adds only such nodes.
        foreach (ReferrableTreeElementViewModel element in ((BasicFilteredTreeViewModel)selectedDataElementViewModel).Elements)
        {
            if (element.Element is IPortPrototype && dataIref != null && ((IPropertyDescriptor<IContextRPortRef>)(object)dataIref.ContextRPortRef).Value != null && ((IBaseElement)element.Element).SdId.Equals(((IBaseElement)((IPropertyDescriptor<IContextRPortRef>)(object)dataIref.ContextRPortRef).Value).SdId))
            {
                portElement = element;
                return true;
            }
        }
        return false;
    }

    private bool TryGetFirstPortInterfaceElement(IRVariableInAtomicSwcInstanceRef dataIref, out ReferrableTreeElementViewModel interfaceElement)
    {
        interfaceElement = null;
        if (TryGetPortTreeElement(dataIref, out var portElement))
        {
            // Each port node built here has its interface node as its first child; the method
            // still returns true if FirstOrDefault yields null.
            interfaceElement = ((TreeElementViewModel)portElement).Children.FirstOrDefault() as ReferrableTreeElementViewModel;
            return true;
        }
        return false;
    }

    private bool TryGetDataElement(IRVariableInAtomicSwcInstanceRef dataIref, ReferrableTreeElementViewModel interfaceElement, out ReferrableTreeElementViewModel dataElement)
    {
        dataElement = null;
        // A node with no children gives false without walking anything.
        if (((TreeElementViewModel)interfaceElement).HasChildren)
        {
            foreach (ReferrableTreeElementViewModel child in ((TreeElementViewModel)interfaceElement).Children)
            {
                if (child.Element is IVariableDataPrototype && dataIref != null && ((IPropertyDescriptor<IVariableDataPrototype>)(object)dataIref.TargetDataElementRef).Value != null && ((IBaseElement)child.Element).SdId.Equals(((IBaseElement)((IPropertyDescriptor<IVariableDataPrototype>)(object)dataIref.TargetDataElementRef).Value).SdId))
                {
                    dataElement = child;
                    return true;
                }
            }
        }
        return false;
    }

    public override void BeforeClosingDialog()
    {
        // Disposed only if the command was ever requested, because it is created lazily.
        if (deleteDataIrefCommand != null)
        {
            deleteDataIrefCommand.Dispose();
        }
        base.BeforeClosingDialog();
    }

    /// <summary>
    /// Left empty, so a change of runnable properties causes no refresh in these dialogs.
    /// </summary>
    protected override void RefreshAfterRunnablePropertiesChanged()
    {
    }
}
