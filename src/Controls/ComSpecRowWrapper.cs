/*
 * Base class for a grid row that ties one interface element of a port to its com spec. Subclasses
 * supply the lookup, creation and removal of the com spec, and the ComSpecExists check box is
 * mapped onto these. The row's displayed name can be prefixed with the port name.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    public abstract class ComSpecRowWrapper : BasePropertyChanged
    {
        protected ComSpecGridControlViewModel ownerView;
        protected internal IPortPrototype port;

        internal abstract object GetComSpec();
        internal abstract void CreateComSpec(bool create);
        protected internal abstract IIdentifiable GetInterfaceElement();
        internal abstract void RevalidateAfterSubDialog();

        public bool ComSpecExists
        {
            get => GetComSpec() != null;
            // CreateComSpec runs first. Both header check boxes are then notified, since this row
            // may belong to either table, and finally all of this row's bindings are refreshed
            // through an empty property name.
            set
            {
                CreateComSpec(value);
                ownerView.OnPropertyChanged(nameof(ownerView.ComSpecColumnHeader1Checked));
                ownerView.OnPropertyChanged(nameof(ownerView.ComSpecColumnHeader2Checked));
                OnPropertyChanged(string.Empty);
            }
        }

        protected ComSpecRowWrapper(IPortPrototype port, ComSpecGridControlViewModel view)
        {
            this.port = port;
            ownerView = view;
        }

        public virtual string InterfaceElement
        {
            get
            {
                // For example, port P and element Op are shown as P.Op when DisplayPortQualifier
                // is set, otherwise as Op.
                if (ownerView.DisplayPortQualifier)
                {
                    return port.ShortName.Value + "." + GetInterfaceElement().ShortName.Value;
                }
                return GetInterfaceElement().ShortName.Value;
            }
        }

        public virtual void Dispose()
        {
            port = null;
        }
    }
}
