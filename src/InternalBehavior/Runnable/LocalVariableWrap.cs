/*
 * Presents a variable access that reaches a local variable as read-only display values: an icon,
 * its own short name, the local variable's short name, that variable's type name and a
 * description. Every value is read from the wrapped element on each get. The two reference getters
 * walk AccessedVariable, then LocalVariableRef and, for the type, TypeTref, and return an empty
 * string at the first null link.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
    using System.Windows.Media;

    public class LocalVariableWrap : ElementWrapperBase<IVariableAccess>
    {
        [WrapperProperty(Header = "")]
        public ImageSource Image
        {
            get
            {
                return base.Element.ActualWpfImage.Source;
            }
        }
        [WrapperProperty]
        public string ShortName
        {
            get
            {
                return base.Element.ShortName.Value;
            }
        }

        [WrapperProperty(Header = "Variable Prototype")]
        public string TargetDataPrototypeRef
        {
            get
            {
                var varRef = base.Element.AccessedVariable.Value;
                if (varRef != null)
                {
                    // Only the local-variable branch of the reference is followed, so an access
                    // whose LocalVariableRef is null, such as one set through AutosarVariableIref,
                    // shows an empty name.
                    if (varRef.LocalVariableRef.Value != null)
                    {
                        return varRef.LocalVariableRef.Value.ShortName.Value;
                    }
                }
                
                return string.Empty;
            }
        }

        [WrapperProperty(Header = "Data Type")]
        public string DataType
        {
            get
            {
                var varRef = base.Element.AccessedVariable.Value;
                if (varRef != null)
                {
                    if (varRef.LocalVariableRef.Value != null)
                    {
                        // A local variable without a type reference still shows its name under
                        // Variable Prototype but an empty Data Type.
                        if (varRef.LocalVariableRef.Value.TypeTref.Value != null)
                        {
                            return varRef.LocalVariableRef.Value.TypeTref.Value.ShortName.Value;
                        }
                    }
                }

                return string.Empty;
            }
        }

        [WrapperProperty]
        public string Desc
        {
            get
            {
                return base.Element.Description.Value;
            }
        }

    }
}
