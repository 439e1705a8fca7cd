/*
 * Adds wait-point handling to the generic selection tree: once the base class has built the tree,
 * every node is visited recursively. Nodes that wrap an IRTEEvent are changed only when the dialog
 * was opened from a RunnableViewModel. Events that already have a StartOnEventRef are disabled,
 * and the others are pre-checked when one of the runnable's wait points uses them as its trigger.
 */
using System;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    public class WaitpointSelectionViewModel : ComplexSelectionViewModel
    {
        private readonly IRunnableEntity runnableEntity;

        public WaitpointSelectionViewModel(IRunnableEntity runnableEntity)
        {
            this.runnableEntity = runnableEntity;
        }

        protected override void CreateTree<TInterface>(IBaseElement owner)
        {
            // The base tree has to exist first, because the walk below only adjusts nodes it
            // already created.
            base.CreateTree<TInterface>(owner);

            foreach (var vm in Elements)
            {
                this.IterateChildren(vm);
            }
        }

        private void IterateChildren(ITreeElementViewModel treeElementViewModel)
        {
            var referrrableVm = treeElementViewModel as ReferrableTreeElementViewModel;
            if (referrrableVm != null)
            {
                var viewModel = this.CallerViewModel as RunnableViewModel;
                if (viewModel != null)
                {
                    var rteEvent = referrrableVm.Element as IRTEEvent;
                    if (rteEvent != null)
                    {
                        // An event whose StartOnEventRef is set is disabled instead of checked,
                        // even if a wait point uses it as its trigger.
                        if (rteEvent.StartOnEventRef.Value != null)
                        {
                            treeElementViewModel.IsEnabled = false;
                        }
                        else
                        {
                            if (runnableEntity.WaitPoints.Count(x => x.TriggerRef.Value == rteEvent) != 0)
                            {
                                treeElementViewModel.IsSelected = true;
                            }
                        }
                    }
                }
            }

            // Recursion continues into the children of every node, including nodes that aren't
            // referrable or weren't changed.
            foreach (var vm in treeElementViewModel.Children)
            {
                this.IterateChildren(vm);
            }
        }
    }
}
