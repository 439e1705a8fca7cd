/*
 * Builds the client-side com-spec grid rows for a port typed by an adaptive service interface.
 * AddPort appends one row per method, then one per field with a getter, then one per field with a
 * setter, so a field with both accessors yields two rows. All rows go into the inherited elements
 * collection and share the owner view passed to the base constructor.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    class AdaptiveClientComSpecMode : ComSpecMode
    {
        internal AdaptiveClientComSpecMode(ComSpecGridControlViewModel view) : base(view)
        {
        }

        internal override void AddPort(IPortPrototype port)
        {
            // The cast assumes the port's interface is an IServiceInterface; any other interface
            // type makes the cast throw InvalidCastException before any row is added.
            var serviceInterface = (IServiceInterface)port.GetInterface();
            foreach (var op in serviceInterface.Methods)
            {
                AddWrapperForInterfaceMethodElement(port, op);
            }
            // GetValueOrDefault treats an unset HasGetter as false, so only fields explicitly
            // marked with a getter get a getter row; the setter filter below works the same way.
            foreach (var field in serviceInterface.Fields.Where(field => field.HasGetter.Value.GetValueOrDefault()))
            {
                AddWrapperForInterfaceGetterElement(port, field);
            }
            foreach (var field in serviceInterface.Fields.Where(field => field.HasSetter.Value.GetValueOrDefault()))
            {
                AddWrapperForInterfaceSetterElement(port, field);
            }
        }
        
        private void AddWrapperForInterfaceMethodElement(IPortPrototype port, IClientServerOperation op)
        {
            this.elements.Add(new AdaptiveMethodClientComSpecRowWrapper(port, op, ownerView));
        }
        private void AddWrapperForInterfaceGetterElement(IPortPrototype port, IField field)
        {
            this.elements.Add(new AdaptiveGetterClientComSpecRowWrapper(port, field, ownerView));
        }

        private void AddWrapperForInterfaceSetterElement(IPortPrototype port, IField field)
        {
            this.elements.Add(new AdaptiveSetterClientComSpecRowWrapper(port, field, ownerView));
        }

        /// <summary>
        /// The column header covers methods, getters and setters because AddPort mixes all three
        /// row kinds in one grid.
        /// </summary>
        internal override string GetInterfaceElementHeader()
        {
            return Properties.Resources.ColumnHeaderMethodGetterSetter;
        }
    }
}
