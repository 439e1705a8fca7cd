// Stand-in for the host application's filtered tree (torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels):
// not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels
{
    public partial interface ITreeElementViewModel
    {
        /// <summary>Sets the node's check state, passes it down to its children and updates its parents.</summary>
        void SelectionChanged(bool? isSelected);
    }

    public partial class ReferrableTreeElementViewModel
    {
        /// <summary>A node for an element known only as a model element (it shows it when it is referrable).</summary>
        public ReferrableTreeElementViewModel(IBaseElement element)
            : this(element as IReferrable)
        {
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl
{
    using System.Linq;
    using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

    public partial class FilteredTreeViewModel
    {
        /// <summary>The element of the first selected node, when it is a <typeparamref name="T"/>.</summary>
        public T GetSelectedElement<T>() where T : class
        {
            ITreeElementViewModel node = SelectedTreeElements.FirstOrDefault();
            return (node as ReferrableTreeElementViewModel)?.Element as T ?? (node as BaseElementTreeElementViewModel)?.Element as T;
        }
    }
}
