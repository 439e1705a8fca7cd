/*
 * Produces sender rows for a ComSpec grid. For every added port, the interface is cast to a mode
 * switch interface, and a port with a mode group gets a ModeSwitchSenderComSpecRowWrapper appended
 * to the inherited element list, bound to the owner view. The header for the interface-element
 * column names the mode declaration group.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

    internal class ModeSwitchSenderComSpecMode : ComSpecMode
    {
        public ModeSwitchSenderComSpecMode(ComSpecGridControlViewModel view)
            : base(view)
        {
        }

        internal override void AddPort(IPortPrototype port)
        {
            // Throws InvalidCastException if the port's interface is not a mode switch interface.
            IModeSwitchInterface interf = (IModeSwitchInterface)port.GetInterface();
            // No row is added when the interface has no mode group.
            if (interf.ModeGroup.Value != null)
            {
                this.AddWrapperForInterfaceElement(port, interf.ModeGroup.Value);
            }
        }

        private void AddWrapperForInterfaceElement(IPortPrototype port, IModeDeclarationGroupPrototype mdg)
        {
            this.elements.Add(new ModeSwitchSenderComSpecRowWrapper(port, mdg, this.ownerView));
        }

        internal override string GetInterfaceElementHeader()
        {
            return Properties.Resources.ColumnHeaderModeDeclarationGroup;
        }
    }
}
