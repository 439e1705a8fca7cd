/*
 * After the base class builds the tree, goes through every node and disables each exclusive area
 * that the calling runnable already references, through CanEnterExclusiveAreaRefs or
 * RunsInsideExclusiveAreaRefs, matching by SdId. If the caller is not a RunnableViewModel, every
 * node keeps the state the base class gave it.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
  public class RunnableExclusiveAreaSelectionViewModel : ComplexSelectionViewModel
  {
    protected override void CreateTree<TInterface>(IBaseElement owner)
    {
      base.CreateTree<TInterface>(owner);
      foreach (ITreeElementViewModel element in Elements)
      {
        IterateChildren(element);
      }
    }

    private void IterateChildren(ITreeElementViewModel treeElementViewModel)
    {
      var node = treeElementViewModel as ReferrableTreeElementViewModel;
      if (node != null)
      {
        var exclusiveArea = node.Element as IExclusiveArea;
        if (exclusiveArea != null)
        {
          var stRunnableViewModel = CallerViewModel as RunnableViewModel;
          if (stRunnableViewModel != null)
          {
            // An area is enabled only when neither list has an entry with its SdId. For example,
            // an area found in CanEnterExclusiveAreaRefs is disabled, and this also overwrites any
            // IsEnabled value the base class set.
            treeElementViewModel.IsEnabled =
              stRunnableViewModel.Element.CanEnterExclusiveAreaRefs.Count(x => x.SdId == exclusiveArea.SdId) <= 0 &&
              stRunnableViewModel.Element.RunsInsideExclusiveAreaRefs.Count(x => x.SdId == exclusiveArea.SdId) <= 0;
          }
        }
      }

      // Goes into every child, whatever the node's type, so exclusive areas at any depth are
      // reached.
      foreach (ITreeElementViewModel child in treeElementViewModel.Children)
      {
        IterateChildren(child);
      }
    }
  }
}
