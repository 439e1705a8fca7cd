/*
 * Row view-model for one operation of a server port. It caches the port's server com spec for that
 * operation, exposes the spec's queue length for binding, and lets the grid create or delete the
 * spec through CreateComSpec. While no com spec exists, QueueLength reads null and ignores writes.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using System.Windows;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ComSpec;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    public class ServerComSpecRowWrapper : ComSpecRowWrapper
    {
        private IClientServerOperation operation;
        private IServerComSpec comSpec;

        internal override object GetComSpec()
        {
            return comSpec;
        }

        internal override void CreateComSpec(bool create)
        {
            if (create)
            {
                // The returned com spec replaces the cached reference, so QueueLength and
                // GetComSpec use it from now on.
                comSpec = port.CreateOrGetServerComSpec(operation);
            }
            else
            {
                comSpec.Delete();
                comSpec = null;
            }
        }

        internal ServerComSpecRowWrapper(IPortPrototype port, IClientServerOperation operation, ComSpecGridControlViewModel view)
            : base(port, view)
        {
            this.operation = operation;
            // May be null when the port has no server com spec for this operation yet; the row
            // then starts with no com spec.
            this.comSpec = port.GetServerComSpec(operation);
        }

        protected internal override DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IIdentifiable GetInterfaceElement()
        {
            return operation;
        }

        public uint? QueueLength
        {
            get { return comSpec == null ? null : comSpec.QueueLength.Value; }
            set
            {
                if (comSpec != null)
                {
                    comSpec.QueueLength.TrySet(value);
                }
            }
        }

        public bool QueueLengthEnabled
        {
            get { return ComSpecExists; }
        }

        public override void Dispose()
        {
            base.Dispose();
            this.comSpec = null;
            this.operation = null;
        }

        internal override void RevalidateAfterSubDialog()
        {
            // A sub-dialog may leave the cached com spec failing CheckThis; dropping it makes the
            // row behave as if none exists, and the empty property name refreshes every binding.
            if(comSpec!=null && !comSpec.CheckThis())
            {
                comSpec = null;
            }
            OnPropertyChanged(string.Empty);
        }
    }
}
