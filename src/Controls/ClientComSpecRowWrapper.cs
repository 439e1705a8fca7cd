/*
 * Wraps one operation of a port as a grid row that caches the client com spec found for it, or
 * null when there is none. Checking the row creates or reuses the com spec, and unchecking deletes
 * it. After the property dialog, the cached reference is checked again.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    public class ClientComSpecRowWrapper : ClientComSpecRowWrapperBase
    {
        private readonly IClientServerOperation operation;
        private IClientComSpec comSpec;

        public ClientComSpecRowWrapper(IPortPrototype port, IClientServerOperation operation, ComSpecGridControlViewModel view) : base(port, view)
        {
            this.operation = operation;
            comSpec = port.GetClientComSpec(operation);
        }

        protected internal override IClientComSpec GetClientComSpec()
        {
            return comSpec;
        }

        internal override object GetComSpec()
        {
            return comSpec;
        }

        internal override void CreateComSpec(bool create)
        {
            if (create)
            {
                // CreateOrGetClientComSpec returns an existing com spec if there is one, so
                // checking the row twice does not produce duplicates.
                comSpec = port.CreateOrGetClientComSpec(operation);
            }
            else
            {
                comSpec.Delete();
                comSpec = null;
            }
        }

        protected internal override IIdentifiable GetInterfaceElement()
        {
            return operation;
        }

        internal override void RevalidateAfterSubDialog()
        {
            // When CheckThis returns false after the dialog, the cached reference is dropped, and
            // the row then shows no com spec.
            if (comSpec!=null && comSpec.CheckThis() == false)
            {
                comSpec = null;
            }
            base.RevalidateAfterSubDialog();
        }
    }
}
