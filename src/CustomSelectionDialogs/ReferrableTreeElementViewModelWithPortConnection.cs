/*
 * Tree node that wraps a referrable domain element as its base class does, and also carries a port
 * prototype. The node can hand back that port together with the element, and the Port setter can
 * replace it later.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    /// <summary>
    /// A referrable tree element view model which carries an associated port.
    /// </summary>
    public class ReferrableTreeElementViewModelWithPortConnection : ReferrableTreeElementViewModel
    {
        private IPortPrototype port;
        public ReferrableTreeElementViewModelWithPortConnection(IReferrable element, IPortPrototype port) : base(element)
        {
            this.port = port;
        }

        public IPortPrototype Port { get => port; set => port = value; }
    }
}
