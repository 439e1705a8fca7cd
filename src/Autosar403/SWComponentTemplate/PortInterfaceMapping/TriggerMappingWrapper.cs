/*
 * Wraps one trigger mapping for a port interface mapping dialog, giving the first and second
 * trigger their own element wrappers and tooltips that show each trigger's export path. The
 * multiple-mapping checks ask the owning trigger interface mapping view model whether any other
 * mapping in its list points at the same trigger. The drop handlers set the matching reference
 * from a dragged adapter and then defer to the base class. Dispose releases the base first, then
 * both element wrappers.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    public class TriggerMappingWrapper : MappingWrapperBase<ITriggerMapping>
    {
        public TriggerMappingWrapper()
        {
            // Each element wrapper receives this mapping wrapper, so it can reach the mapping it
            // belongs to.
            FirstElement = new FirstTriggerWrapper(this);
            SecondElement = new SecondTriggerWrapper(this);
        }

        [WrapperProperty]
        public FirstTriggerWrapper FirstElement { get; }

        public string FirstElementToolTip => Element.FirstTriggerRef.AUTOSARReference.ExportInformation.Path;

        [WrapperProperty]
        public SecondTriggerWrapper SecondElement { get; }

        public string SecondElementToolTip => Element.SecondTriggerRef.AUTOSARReference.ExportInformation.Path;

        /// <summary>
        /// The cast throws InvalidCastException if the dialog's view model is of another type, so
        /// this wrapper only fits trigger interface mapping dialogs.
        /// </summary>
        internal new TriggerInterfaceMappingViewModel ThisOwner() => (TriggerInterfaceMappingViewModel) DialogViewModel;

        public override void Dispose()
        {
            base.Dispose();

            FirstElement.Dispose();
            SecondElement.Dispose();
        }

        internal override void RefreshWrench()
        {
            RefreshWrench(Element.FirstTriggerRef.AUTOSARReference, Element.SecondTriggerRef.AUTOSARReference, Resources.TriggerRefRoleName);
        }

        internal override string CheckFirstMultipleMappings(string result)
        {
            // A null reference skips the check. ReferenceEquals(i, Element) keeps a mapping from
            // matching itself. For example, if mappings A and B both have trigger T as their first
            // trigger, each of them gets the message naming T.
            if (Element.FirstTriggerRef.Value != null 
                && ThisOwner().Element.TriggerMappings.Any(i => !ReferenceEquals(i, Element)
                    && ReferenceEquals(i.FirstTriggerRef.Value, Element.FirstTriggerRef.Value)))
            {
                // AddNl is applied before the message is appended, so earlier messages in result
                // are kept.
                result = AddNl(result);
                result += string.Format(Resources.DataPrototypeMappingWrapper_MultipleMappings, Element.FirstTriggerRef.Value.ShortName.Value);
            }

            return result;
        }

        internal override string CheckSecondMultipleMappings(string result)
        {
            // The same rule as the first-trigger check, applied to the second trigger reference.
            if (Element.SecondTriggerRef.Value != null
                && ThisOwner().Element.TriggerMappings.Any(i => !ReferenceEquals(i, Element)
                    && ReferenceEquals(i.SecondTriggerRef.Value, Element.SecondTriggerRef.Value)))
            {
                result = AddNl(result);
                result += string.Format(Resources.DataPrototypeMappingWrapper_MultipleMappings, Element.SecondTriggerRef.Value.ShortName.Value, Element.SecondTriggerRef.Value.ShortName.Value);
            }

            return result;
        }

        public override void DropFirstInterfaceElement(object element)
        {
            // The dropped object must be a ShortNameAdapter whose entity is an ITrigger, or the
            // casts throw. The reference is set before the base call runs.
            Element.FirstTriggerRef.Set((ITrigger) ((ShortNameAdapter) element).Entity);
            base.DropFirstInterfaceElement(element);
        }

        public override void DropSecondInterfaceElement(object element)
        {
            Element.SecondTriggerRef.Set((ITrigger) ((ShortNameAdapter) element).Entity);
            base.DropSecondInterfaceElement(element);
        }
    }
}
