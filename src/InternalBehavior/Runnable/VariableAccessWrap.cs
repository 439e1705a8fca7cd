/*
 * Presents a variable access that reaches a variable through a port as read-only display values:
 * icon, short name, port name, target prototype name, data type, direction and description. Each
 * reference getter starts from AccessedVariable and its AutosarVariableIref, checks every link for
 * null and returns an empty string at the first gap, so a partly filled reference shows blanks
 * rather than failing. Port and target are read independently, so one can show a name while the
 * other is empty. Direction comes from which kind of port prototype the reference holds.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
    using System.Windows.Media;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype;

    public class VariableAccessWrap : ElementWrapperBase<IVariableAccess>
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

        [WrapperProperty]
        public string Port
        {
            get
            {
                var varRef = base.Element.AccessedVariable.Value;
                if (varRef != null)
                {
                    if (varRef.AutosarVariableIref.Value != null)
                    {
                        // Port needs only the port link; the target prototype may be unset.
                        if (varRef.AutosarVariableIref.Value.PortPrototypeRef.Value != null)
                        {
                            return varRef.AutosarVariableIref.Value.PortPrototypeRef.Value.ShortName.Value;
                        }
                    }
                }

                return string.Empty;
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
                    if (varRef.AutosarVariableIref.Value != null)
                    {
                        if (varRef.AutosarVariableIref.Value.TargetDataPrototypeRef.Value != null)
                        {
                            return varRef.AutosarVariableIref.Value.TargetDataPrototypeRef.Value.ShortName.Value;
                        }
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
                    if (varRef.AutosarVariableIref.Value != null)
                    {
                        if (varRef.AutosarVariableIref.Value.TargetDataPrototypeRef.Value != null)
                        {
                            // The target is cast with as, so a target that is not an
                            // IVariableDataPrototype gives an empty Data Type while Variable
                            // Prototype still shows its name.
                            var targetDataProto = varRef.AutosarVariableIref.Value.TargetDataPrototypeRef.Value as IVariableDataPrototype;
                            if (targetDataProto != null)
                            {
                                if (targetDataProto.TypeTref.Value != null)
                                {
                                    return targetDataProto.TypeTref.Value.ShortName.Value;
                                }
                            }
                        }
                    }
                }

                return string.Empty;
            }
        }

        [WrapperProperty(Header = "Direction")]
        public string Direction
        {
            get
            {
                var varRef = base.Element.AccessedVariable.Value;
                if (varRef != null)
                {
                    if (varRef.AutosarVariableIref.Value != null)
                    {
                        // Direction requires a target prototype even though it then inspects only
                        // the port; with no target it is empty.
                        if (varRef.AutosarVariableIref.Value.TargetDataPrototypeRef.Value != null)
                        {
                            // A port implementing IPPortPrototype yields Write and one
                            // implementing IRPortPrototype yields Read. IPPortPrototype is tested
                            // first, so a port implementing both shows Write.
                            if (varRef.AutosarVariableIref.Value.PortPrototypeRef.Value is Entities.AUTOSAR403.SWComponentTemplate.Components.IPPortPrototype)
                            {
                                return "Write";
                            }
                            else if (varRef.AutosarVariableIref.Value.PortPrototypeRef.Value is Entities.AUTOSAR403.SWComponentTemplate.Components.IRPortPrototype)
                            {
                                return "Read";
                            }
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return string.Empty;
                }
            
                // Reached when a target is set but the port is null or implements neither
                // interface, for example a reference that has a target and no port.
                return string.Empty;
            }
        }
        [WrapperProperty]
        public string Desc
        {
            get
            {
                // Description is returned from the element directly, without walking any
                // reference.
                return base.Element.Description.Value;
            }
        }
    }
}
