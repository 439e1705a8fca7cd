/*
 * Represents the grid row for the setter side of a field on a port. It shares one client com spec
 * object with the same field's operation and getter references. The row counts as having a com
 * spec only while that object's setter reference is set. Removing the row either deletes the
 * object, when no operation or getter reference remains, or just clears the setter reference.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    internal class AdaptiveSetterClientComSpecRowWrapper : AdaptiveClientComSpecRowWrapper
    {
        private IField fieldElement;
        private IClientComSpec comSpec;

        internal AdaptiveSetterClientComSpecRowWrapper(IPortPrototype port, IField fieldElement, ComSpecGridControlViewModel view) : base(port, view)
        {
            this.fieldElement = fieldElement;
            // The com spec found here may exist without a setter reference; GetClientComSpec
            // filters that case out, so such a row reads as unchecked.
            comSpec = port.GetAdaptiveSetterClientComSpec(fieldElement);
        }

        internal override object GetComSpec()
        {
            return GetClientComSpec();
        }

        internal override void CreateComSpec(bool create)
        {
            if (create)
            {
                comSpec = port.CreateOrGetAdaptiveSetterClientComSpec(fieldElement);
            }
            else
            {
                // The object is deleted only when neither the operation nor the getter reference
                // still uses it; otherwise only the setter link is dropped, so the other uses keep
                // their com spec.
                if (comSpec.OperationRef.Value == null && comSpec.GetterRef.Value == null)
                {
                    comSpec.Delete();
                }
                else
                {
                    comSpec.SetterRef.Set(null, null, null);
                }
                comSpec = null;
            }
        }

        protected internal override IIdentifiable GetInterfaceElement()
        {
            return fieldElement;
        }

        public override string InterfaceElement => base.InterfaceElement + " (Setter)";

        internal override void RevalidateAfterSubDialog()
        {
            // After the property dialog, the cached object is dropped if its setter reference no
            // longer points at this field.
            if (comSpec != null && comSpec.SetterRef.Value != fieldElement)
            {
                comSpec = null;
            }
            base.RevalidateAfterSubDialog();
        }

        protected internal override IClientComSpec GetClientComSpec()
        {
            // For example, an object that has only a getter reference yields null here, so
            // ComSpecExists reports false for this row.
            return comSpec?.SetterRef.Value != null ? comSpec : null;
        }

        public override void Dispose()
        {
            fieldElement = null;
            comSpec = null;
            base.Dispose();
        }
    }
}
