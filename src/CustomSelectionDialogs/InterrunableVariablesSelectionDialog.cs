/*
 * Builds a two-group selection tree of the inter-runnable variables in a runnable's owning
 * internal behavior, and writes the user's choice back as the runnable's read or written
 * local-variable accesses. CreateTree adds an implicit group and an explicit group, fills each
 * through CreateVariableNodes, and pre-checks the variables the runnable already accesses.
 * SelectedChangedHandler copies every IsSelected change on a variable node into
 * SelectedTreeElements, which UpdateAccessPoints later reads. UpdateAccessPoints must run after
 * the tree is built: it deletes stale accesses and adds missing ones so the access list matches
 * the checked set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using System.ComponentModel;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    public class InterrunableVariablesSelectionDialog : CustomSelectionViewModel
    {
        private readonly IRunnableEntity runnableEntity;
        private readonly LocalVariableKind localVariableKind;

        public InterrunableVariablesSelectionDialog(IRunnableEntity runnableEntity, LocalVariableKind localVariableKind)
        {
            this.runnableEntity = runnableEntity;
            this.localVariableKind = localVariableKind;
        }

        protected override void CreateTree(IBaseElement owner)
        {
            CustomTreeElementViewModel implicitViewModel = new CustomTreeElementViewModel(Resources.LabelImplicitInterRunnableVariables);
            CustomTreeElementViewModel explicitViewModel = new CustomTreeElementViewModel(Resources.LabelExplicitInterRunnableVariables);

            implicitViewModel.PropertyChanged += SelectedChangedHandler;
            explicitViewModel.PropertyChanged += SelectedChangedHandler;

            this.Elements.Add(implicitViewModel);
            this.Elements.Add(explicitViewModel);
            // The owner is cast directly, so a runnable that isn't owned by an
            // ISwcInternalBehavior throws InvalidCastException here. The groups stay in
            // implicit-then-explicit order whichever one is filled first.
            var swcInternalBehavior = (ISwcInternalBehavior)runnableEntity.Owner;
            this.CreateVariableNodes(swcInternalBehavior.ExplicitInterRunnableVariables, explicitViewModel);
            this.CreateVariableNodes(swcInternalBehavior.ImplicitInterRunnableVariables, implicitViewModel);

            // A group that has no variables is shown disabled.
            implicitViewModel.IsEnabled = implicitViewModel.HasChildren;
            explicitViewModel.IsEnabled = explicitViewModel.HasChildren;
        }

        private void CreateVariableNodes(IEnumerable<IVariableDataPrototype> variables, CustomTreeElementViewModel parentNode)
        {
            foreach (var item in variables)
            {
                var newItem = new ReferrableTreeElementViewModel(item);
                parentNode.Children.Add(newItem);
                // The handler is attached before IsSelected is set below, so preselected nodes
                // also reach SelectedTreeElements. Reversing this order would leave them checked
                // but missing from the result.
                newItem.PropertyChanged += SelectedChangedHandler;
                if (this.localVariableKind == LocalVariableKind.Read)
                {
                    // Accesses whose AccessedVariable is unset are skipped rather than
                    // dereferenced.
                    if (runnableEntity.ReadLocalVariables.Any(access => access.AccessedVariable.Value != null && access.AccessedVariable.Value.LocalVariableRef.Value == item))
                    {
                        newItem.IsSelected = true;
                    }
                }
                else
                {
                    if (runnableEntity.WrittenLocalVariables.Any(access => access.AccessedVariable.Value != null && access.AccessedVariable.Value.LocalVariableRef.Value == item))
                    {
                        newItem.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Only IsSelected changes from ReferrableTreeElementViewModel senders count, and group
        /// nodes and other properties are ignored. The Contains checks keep each node in
        /// SelectedTreeElements at most once.
        /// </summary>
        protected void SelectedChangedHandler(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == "IsSelected")
            {
                var item = sender as ReferrableTreeElementViewModel;
                if (item != null)
                {
                    if (item.IsSelected)
                    {
                        if (this.SelectedTreeElements.Contains(item) == false)
                        {
                            this.SelectedTreeElements.Add(item);
                        }
                    }
                    else if (item.IsSelected == false)
                    {
                        if (this.SelectedTreeElements.Contains(item))
                        {
                            this.SelectedTreeElements.Remove(item);
                        }
                    }
                }
            }
        }

        internal void UpdateAccessPoints()
        {
            if (this.localVariableKind == LocalVariableKind.Read)
            {
                UpdateAccessPoints(runnableEntity.ReadLocalVariables);
            }
            else
            {
                UpdateAccessPoints(runnableEntity.WrittenLocalVariables);
            }
        }



        private void UpdateAccessPoints(ICreateableListDescriptor<IVariableAccess> accesses)
        {
            // This starts as the set of checked variables. Each variable matched by an existing
            // access is removed, which leaves only the variables that still need a new access.
            var selectedElements = new Dictionary<IVariableDataPrototype, bool>();
            this.GatherCheckedElements(selectedElements);

            // The loop runs over a copy so that Delete calls don't change the sequence being
            // walked.
            var items = new List<IVariableAccess>(accesses);

            foreach (var item in items)
            {
                if (item.AccessedVariable.Value == null || item.AccessedVariable.Value.LocalVariableRef.Value == null)
                {
                    item.Delete();
                }
                else
                {
                    // Example: A and B are checked, and there are accesses to A and C plus one
                    // with no reference. The unreferenced access and C are deleted, A is kept and
                    // dropped from the dictionary, and B gets a new access below. A second access
                    // to A finds A already removed and is deleted, so duplicates collapse to one.
                    if (selectedElements.ContainsKey(item.AccessedVariable.Value.LocalVariableRef.Value))
                    {
                        selectedElements.Remove(item.AccessedVariable.Value.LocalVariableRef.Value);
                    }
                    else
                    {
                        item.Delete();
                    }
                }
            }

            foreach (var item in selectedElements)
            {
                // Each remaining variable gets a new access whose newly created AccessedVariable
                // points to it.
                accesses.AddNew().AccessedVariable.SetNew().LocalVariableRef.Set(item.Key);
            }


        }

        private void GatherCheckedElements(Dictionary<IVariableDataPrototype, bool> result)
        {
            foreach (ITreeElementViewModel selectedTreeElement in this.SelectedTreeElements)
            {
                var item = selectedTreeElement as ReferrableTreeElementViewModel;
                if (item != null)
                {
                    // Dictionary.Add throws if the same variable appears twice among the selected
                    // nodes.
                    result.Add((IVariableDataPrototype)item.Element, true);
                }
            }
        }
    }
}
