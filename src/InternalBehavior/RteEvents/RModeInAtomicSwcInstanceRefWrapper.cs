/*
 * Wraps an IRModeInAtomicSwcInstanceRef as four display strings: mode declaration, port, interface
 * and mode declaration group. Each getter returns the short name of a referenced element. When
 * that reference is unset, the getter returns an empty string, so a partly filled reference shows
 * blank cells instead of failing on a null.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.RteEvents
{
    public class RModeInAtomicSwcInstanceRefWrapper : ElementWrapperBase<IRModeInAtomicSwcInstanceRef>
    {
        [WrapperProperty(Header = "Mode Declaration")]

        public string ModeDeclaration
        {
            get
            {
                // An unset target mode declaration yields "".
                if (Element.TargetModeDeclarationRef.Value == null)
                {
                    return string.Empty;
                }

                return Element.TargetModeDeclarationRef.Value.ShortName.Value;
            }
        }

        [WrapperProperty]

        public string Port
        {
            get
            {
                // An unset context port yields "".
                if (Element.ContextPortRef.Value == null)
                {
                    return string.Empty;
                }

                return Element.ContextPortRef.Value.ShortName.Value;
            }
        }

        [WrapperProperty]
        public string Interface
        {
            get
            {
                // Two cases give "": no port, or a port whose GetInterface returns null. For
                // example, a port set without an interface shows an empty Interface cell while
                // Port still shows the port name.
                if (Element.ContextPortRef.Value == null || Element.ContextPortRef.ValueAs<IPortPrototype>().GetInterface() == null)
                {
                    return string.Empty;
                }

                return Element.ContextPortRef.ValueAs<IPortPrototype>().GetInterface().ShortName.Value;
            }
        }

        [WrapperProperty(Header ="Mode Declaration Group")]
        public string ModeDeclarationGroup
        {
            get
            {
                // An unset mode declaration group prototype yields "".
                if (Element.ContextModeDeclarationGroupPrototypeRef.Value == null)
                {
                    return string.Empty;
                }

                return Element.ContextModeDeclarationGroupPrototypeRef.Value.ShortName.Value;
            }
        }
    }


    

}
