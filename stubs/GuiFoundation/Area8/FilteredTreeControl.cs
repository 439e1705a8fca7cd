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
