namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The <see cref="ParameterAccessSelectionDialog"/> is a custom filtered tree control
    /// specifically designed to handle selection of a datasource.
    /// </summary>
    public class ParameterAccessSelectionDialog : InterfaceSelectionDialog
    {
        private readonly IRunnableEntity runnableEntity;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterAccessSelectionDialog"/> class.
        /// </summary>
        /// <param name="rootText">Parameter that defines the internal root text.</param>
        /// <param name="runnableEntity">Parameter that defines the runnable entity where the interrunnable variables
        /// are located.</param>
        /// <param name="supportedEnpointFunc">Parameter that defines the <see cref="Func"/> which tells if an
        /// endpoint is supported.</param>
        /// <param name="preselectionPortList">Parameter that defines the existing <see cref="PortElementAssociation"/>
        /// instances inside a list.</param>
        /// <param name="interrunableVariables">Parameter that defines the existing variables inside a list.
        /// These variables were taken from the inter runnable variable owner.</param>
        /// <param name="supportedPathTypes">Parameter that defines all other port interfaces without mode switch.</param>
        public ParameterAccessSelectionDialog(string rootText, IRunnableEntity runnableEntity, Func<IBaseElement, bool> supportedEnpointFunc, List<PortElementAssociation> preselectionPortList, List<IVariableDataPrototype> interrunableVariables, params Type[] supportedPathTypes)
            : base(rootText, supportedEnpointFunc, preselectionPortList, supportedPathTypes)
        {
            this.runnableEntity = runnableEntity;
        }

        /// <summary>
        /// Create the tree of a <see cref="ParameterAccessSelectionDialog"/> element for the given context.
        /// </summary>
        /// <param name="owner">Parameter that defines the element that selection shall starts from.</param>
        protected override void CreateTree(IBaseElement owner)
        {
            // The base tree is built first, so the three parameter group nodes are appended after
            // whatever nodes the base adds.
            base.CreateTree(owner);
            CustomTreeElementViewModel shared = new CustomTreeElementViewModel(Resources.TreeNodeLabelShared);
            CustomTreeElementViewModel instance = new CustomTreeElementViewModel(Resources.TreeNodeLabelInstance);
            CustomTreeElementViewModel memories = new CustomTreeElementViewModel(Resources.TreeNodeLabelConstantMemories);

            // Handlers are attached before children are added and preselected, so selection
            // changes made during the build also reach SelectedChangedHandler.
            shared.PropertyChanged += SelectedChangedHandler;
            instance.PropertyChanged += SelectedChangedHandler;
            memories.PropertyChanged += SelectedChangedHandler;

            this.FilteredTreeViewModel.Elements.Add(shared);
            this.FilteredTreeViewModel.Elements.Add(instance);
            this.FilteredTreeViewModel.Elements.Add(memories);

            // The runnable's owner is cast directly, so a runnable not owned by an
            // ISwcInternalBehavior throws InvalidCastException here.
            ISwcInternalBehavior behavior = (ISwcInternalBehavior)this.runnableEntity.Owner;

            foreach (IParameterDataPrototype ip in behavior.PerInstanceParameters)
            {
                var vip = new ReferrableTreeElementViewModelWithPortConnection(ip, null);
                instance.Children.Add(vip);
                vip.Owner = instance;
                vip.PropertyChanged += SelectedChangedHandler;
                // Every parameter access of the runnable is scanned for each parameter, so the
                // cost is the number of parameters times the number of accesses.
                foreach (var parAcc in this.runnableEntity.ParameterAccesss)
                {
                    // A parameter counts as accessed when either the local reference or the
                    // instance reference target has the same SdId. The && parts bind tighter than
                    // ||, so each side keeps its own null checks.
                    if (parAcc.AccessedParameter.Value != null && parAcc.AccessedParameter.Value.LocalParameterRef.Value != null &&
                        parAcc.AccessedParameter.Value.LocalParameterRef.Value.SdId == ip.SdId ||

                        parAcc.AccessedParameter.Value != null &&
                        parAcc.AccessedParameter.Value.AutosarParameterIref.Value != null &&
                        parAcc.AccessedParameter.Value.AutosarParameterIref.Value.TargetDataPrototypeRef.Value != null &&
                        parAcc.AccessedParameter.Value.AutosarParameterIref.Value.TargetDataPrototypeRef.Value.SdId == ip.SdId)
                    {
                        // Setting IsSelected alone does not propagate, so SelectionChanged is also
                        // called to apply the preselection. A parameter hit by several accesses is
                        // selected again each time.
                        vip.IsSelected = true;
                        vip.SelectionChanged(vip.IsSelected);
                    }
                }
            }

            // Shared parameters use the same matching rule as the per-instance ones, so a change
            // to one match condition should be made in all three loops.
            foreach (var sharedPar in behavior.SharedParameters)
            {
                var vsh = new ReferrableTreeElementViewModelWithPortConnection(sharedPar, null);
                shared.Children.Add(vsh);
                vsh.Owner = shared;
                vsh.PropertyChanged += SelectedChangedHandler;
                foreach (var parAcc in this.runnableEntity.ParameterAccesss)
                {
                    if (parAcc.AccessedParameter.Value != null && parAcc.AccessedParameter.Value.LocalParameterRef.Value != null &&
                        parAcc.AccessedParameter.Value.LocalParameterRef.Value.SdId == sharedPar.SdId ||

                        parAcc.AccessedParameter.Value != null &&
                        parAcc.AccessedParameter.Value.AutosarParameterIref.Value != null &&
                        parAcc.AccessedParameter.Value.AutosarParameterIref.Value.TargetDataPrototypeRef.Value != null &&
                        parAcc.AccessedParameter.Value.AutosarParameterIref.Value.TargetDataPrototypeRef.Value.SdId == sharedPar.SdId)
                    {
                        vsh.IsSelected = true;
                        vsh.SelectionChanged(vsh.IsSelected);
                    }
                }
            }

            // Add here the all constant memories variables with preselection
            foreach (var cm in behavior.ConstantMemorys)
            {
                var vcm = new ReferrableTreeElementViewModelWithPortConnection(cm, null);
                memories.Children.Add(vcm);
                vcm.Owner = memories;
                vcm.PropertyChanged += SelectedChangedHandler;
                foreach (var parAcc in this.runnableEntity.ParameterAccesss)
                {
                    if (parAcc.AccessedParameter.Value != null && parAcc.AccessedParameter.Value.LocalParameterRef.Value != null &&
                        parAcc.AccessedParameter.Value.LocalParameterRef.Value.SdId == cm.SdId ||

                        parAcc.AccessedParameter.Value != null &&
                        parAcc.AccessedParameter.Value.AutosarParameterIref.Value != null &&
                        parAcc.AccessedParameter.Value.AutosarParameterIref.Value.TargetDataPrototypeRef.Value != null &&
                        parAcc.AccessedParameter.Value.AutosarParameterIref.Value.TargetDataPrototypeRef.Value.SdId == cm.SdId)
                    {
                        vcm.IsSelected = true;
                        vcm.SelectionChanged(vcm.IsSelected);
                    }
                }
            }

            // A group with no children is disabled, so an empty category cannot be selected.
            shared.IsEnabled = shared.HasChildren;
            memories.IsEnabled = memories.HasChildren;
            instance.IsEnabled = instance.HasChildren;
        }
    }

    /// <summary>
    /// The <see cref="ParameterInstanceTreeElementViewModel"/> is specific for modeling the ParameterInstance.
    /// </summary>
    internal class ParameterInstanceTreeElementViewModel : ReferrableTreeElementViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterInstanceTreeElementViewModel"/> class.
        /// </summary>
        /// <param name="parameterInstance">Parameter that defines the object on which this
        /// class instance should be based.</param>
        public ParameterInstanceTreeElementViewModel(ParameterInstance parameterInstance)
            : base(parameterInstance.Parameter)
        {
            // The node is built from the instance's Parameter, which is read in the base call, so
            // a null parameterInstance throws before this assignment.
            this.ParameterInstance = parameterInstance;
        }

        /// <summary>
        /// Gets the parameter instance element owned by this ParameterInstanceTreeElementViewModel element.
        /// </summary>
        internal ParameterInstance ParameterInstance { get; }
    }
}
