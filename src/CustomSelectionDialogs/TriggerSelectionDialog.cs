/*
 * Shows the RTE events of the runnable's owning internal behavior as a multi-select checklist
 * under one text root, so the user can pick which events trigger the runnable. CreateTree sorts
 * each event into one of four cases. Events that already start this runnable are checked and
 * editable. Events that start another runnable are checked but locked. Events referenced by a wait
 * point are locked and unchecked. All other events are editable and unchecked. Editable items are
 * subscribed to PropertyChanged so RefreshRootNodeState keeps the root's three-state check in
 * step, and GetSelectedElements reads the result back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.WaitPointSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    public class TriggerSelectionDialog : CustomSelectionViewModel
    {
        private readonly string rootText;
        private readonly IRunnableEntity runnableEntity;

        public TriggerSelectionDialog(string rootText, IRunnableEntity runnableEntity)
        {
            this.rootText = rootText;
            this.runnableEntity = runnableEntity;
            FilteredTreeViewModel.SelectionMode = SelectionMode.Multiple;
            ShowPropertyView = false;
            FilteredTreeViewModel.IsExpanded = true;
        }

        protected override void CreateTree(IBaseElement owner)
        {
            // The cast requires the runnable's owner to be an ISwcInternalBehavior, and any other
            // owner throws InvalidCastException here.
            var swcInternalBehavior = (ISwcInternalBehavior) runnableEntity.Owner;
            var root = new CustomTreeElementViewModel(rootText, null);
            FilteredTreeViewModel.Elements.Add(root);

            foreach (IRTEEvent rteEvent in swcInternalBehavior.Events)
            {
                var rteEventItem = new ReferrableTreeElementViewModel(rteEvent);
                root.Children.Add(rteEventItem);

                // An event with a StartOnEvent target is already bound to a runnable, so it is
                // classified here and skips the wait-point check through continue.
                var startOnEventRunnableEntity = rteEvent.StartOnEventRef.Value;
                if (startOnEventRunnableEntity != null)
                {
                    if (startOnEventRunnableEntity.SdId == runnableEntity.SdId)
                    {
                        rteEventItem.IsEnabled = true;
                        rteEventItem.IsSelected = true;
                        rteEventItem.PropertyChanged += TreeItemOnPropertyChanged;
                    }
                    else
                    {
                        // Events bound to another runnable stay checked but cannot be toggled, and
                        // no change handler is attached to them.
                        rteEventItem.IsEnabled = false;
                        rteEventItem.IsSelected = true;
                        rteEventItem.ToolTip = Properties.Resources.ToolTipRteEventTriggersDifferentRunnable;
                    }
                    continue;
                }

                if (WaitPointReferencesEvent(rteEvent, swcInternalBehavior))
                {
                    rteEventItem.IsEnabled = false;
                    rteEventItem.IsSelected = false;
                    rteEventItem.ToolTip = Properties.Resources.ToolTipRteEventIsUsedInWaitPoint;
                }
                else
                {
                    rteEventItem.IsEnabled = true;
                    rteEventItem.IsSelected = false;
                    rteEventItem.PropertyChanged += TreeItemOnPropertyChanged;
                }
            }

            // With no events the root is disabled, which makes RefreshRootNodeState return without
            // changing its check state.
            if (!root.Children.Any())
            {
                root.IsEnabled = false;
            }

            RefreshRootNodeState();

            FilteredTreeViewModel.IsExpanded = true;
        }

        private void TreeItemOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RefreshRootNodeState();
        }

        private void RefreshRootNodeState()
        {
            // First() depends on CreateTree having added the root as the only top-level element,
            // and it throws if it runs before that.
            var rootNode = FilteredTreeViewModel.Elements.First();
            if (!rootNode.IsEnabled)
            {
                return;
            }
            
            var enabledItems = rootNode.Children.Where(c=>c.IsEnabled).ToList();
            // Disabled children are ignored. For example, with three enabled children, one or two
            // checked gives the root null (indeterminate), all three give true, and none gives
            // false.
            if (enabledItems.Any(c=>c.IsSelected.GetValueOrDefault()))
            {
                // select root node if all children enabled are selected
                if (enabledItems.All(c => c.IsSelected.GetValueOrDefault()))
                {
                    rootNode.IsSelected = true;
                }
                else
                {
                    rootNode.IsSelected = null;
                }
            }
            else
            {
                rootNode.IsSelected = false;
            }
        }

        /// <summary>
        ///     Checks whether any WaitPoint in the runnables of <paramref name="ib" /> references the given
        ///     <see cref="IRTEEvent" />, in which case it cannot be changed.
        /// </summary>
        private bool WaitPointReferencesEvent(IRTEEvent evt, ISwcInternalBehavior ib)
        {
            // Compares each wait point's TriggerRef value with the event by reference, so the
            // result is true when any wait point of any runnable points at it.
            return ib.Runnables.Any(r => r.WaitPoints.Count(x => x.TriggerRef.Value == evt) > 0);
        }


        internal List<IRTEEvent> GetSelectedElements()
        {
            // Only checked and enabled events are returned, so locked events bound to other
            // runnables are left out even though they appear checked.
            return
                FilteredTreeViewModel.GetSelectedTreeElements<ReferrableTreeElementViewModel>()
                    .Where(e => e.IsSelected.GetValueOrDefault() && e.IsEnabled)
                    .Select(e => (IRTEEvent)e.Element)
                    .ToList();
        }
    }
}
