/*
 * Wraps one variation point proxy as a row of the system conditions view of the internal behavior
 * dialog. Short name and description fall back to an empty string when unset. The implementation
 * data type is exposed through a reference descriptor view model, which is created on first read
 * and disposed with the wrapper. AccessType picks either the condition access or the value access
 * of the proxy. That choice decides which content Access reads and writes, and which validation
 * pattern AccessRegEx offers for the Access column.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariationPointProxySubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.IB.SystemConditions
{
    public class SystemConditionWrapper : ElementWrapperBase<IVariationPointProxy>
    {
        /// <summary>
        /// Null until ImplementationDataType is first read. Dispose releases it and resets it to
        /// null.
        /// </summary>
        private ORPropertyDescriptorViewModel<IImplementationDataTypeRef> dataType;

        [WrapperProperty]
        public string ShortName
        {
            get { return Element.ShortName.Value ?? string.Empty; }
        }

        [WrapperProperty]
        public IORPropertyDescriptorViewModel ImplementationDataType
        {
            get
            {
                if (dataType == null)
                {
                    // The handler is attached once, when the descriptor is created, so changes to
                    // the data type refresh the list of system conditions.
                    dataType = new ORPropertyDescriptorViewModel<IImplementationDataTypeRef>(Element.ImplementationDataTypeRef, DialogViewModel, "ImplementationDataType", null, null);
                    dataType.ElementPropertiesChanged += DataTypeOnElementPropertiesChanged;
                }
                return dataType;
            }
        }

        /// <summary>
        /// Refreshing the whole list keeps the other columns in step with the new data type. The
        /// cast requires DialogViewModel to be an InternalBehaviorViewModel.
        /// </summary>
        private void DataTypeOnElementPropertiesChanged()
        {
            ((InternalBehaviorViewModel)DialogViewModel).SystemConditions.Refresh();
        }

        [WrapperProperty]
        public string AccessType
        {
            get
            {
                // When both are set, condition access takes precedence. When neither is set, the
                // result is empty and no access pattern applies.
                if (Element.ConditionAccess.Value != null)
                {
                    return SystemConditionAccessTypes.GetDisplayName(Element.ConditionAccess.Value);
                }
                if (Element.ValueAccess.Value != null)
                {
                    return SystemConditionAccessTypes.GetDisplayName(Element.ValueAccess.Value);
                }
                return string.Empty;
            }
        }

        [WrapperProperty(Header = "Condition/Value Access", RegExFieldName = "AccessRegEx")]
        public string Access
        {
            get
            {
                // Falls back to the value access text, which is null when there is no value access
                // either.
                if (AccessType == "Condition Access" && Element.ConditionAccess.Value != null)
                {
                    return Element.ConditionAccess.Value.MixedContent.ConcateToString();
                }
                return Element.ValueAccess.Value?.MixedContent.ConcateToString();
            }
            set
            {
                // The target is chosen by the display name string. An empty or unlisted AccessType
                // writes nothing, but the change notification is still raised.
                switch (AccessType)
                {
                    case "Condition Access":
                        WriteAccessValue(value, Element.ConditionAccess.Value.MixedContent);
                        break;
                    case "Value Access (Boolean)":
                    case "Value Access (Float)":
                    case "Value Access (Integer)":
                    case "Value Access (Limit)":
                    case "Value Access (Numerical)":
                    case "Value Access (Positive Integer)":
                    case "Value Access (Unlimited Integer)":
                        WriteAccessValue(value, Element.ValueAccess.Value.MixedContent);
                        break;
                }
                OnPropertyChanged("Access");
            }
        }

        /// <summary>
        /// Replaces all existing string content with the single new value rather than appending to
        /// it.
        /// </summary>
        private void WriteAccessValue(string value, IMixedStringContentDescriptor mixedStringContentDescriptor)
        {
            mixedStringContentDescriptor.ClearStringContent();
            mixedStringContentDescriptor.AddStringContent(value);
        }

        /// <summary>
        /// Named by RegExFieldName on Access, so the pattern is chosen per row from that row's
        /// access type. Condition and Boolean share one pattern, Limit and Numerical share another,
        /// and Integer and Unlimited Integer share a third. Positive Integer differs from Integer
        /// only in having no optional sign before decimal digits, so "-5" fits the Integer
        /// alternative but not the Positive Integer one. Unknown types yield null.
        /// </summary>
        public string AccessRegEx
        {
            get
            {
                switch (AccessType)
                {
                    case "Condition Access":
                        return "0|1|true|false";
                    case "Value Access (Boolean)":
                        return "0|1|true|false";
                    case "Value Access (Float)":
                        return "(([+\\-]?[1-9][0-9]+(\\.[0-9]+)?|[+\\-]?[0-9](\\.[0-9]+)?)([eE]([+\\-]?)[0-9]+)?)|\\.0|INF|-INF|NaN";
                    case "Value Access (Integer)":
                        return "[+\\-]?[1-9][0-9]*|0[xX][0-9a-fA-F]+|0[bB][0-1]+|0[0-7]*";
                    case "Value Access (Limit)":
                        return "(0[xX][0-9a-fA-F]+)|(0[0-7]+)|(0[bB][0-1]+)|(([+\\-]?[1-9][0-9]+(\\.[0-9]+)?|[+\\-]?[0-9](\\.[0-9]+)?)([eE]([+\\-]?)[0-9]+)?)|\\.0|INF|-INF|NaN";
                    case "Value Access (Numerical)":
                        return "(0[xX][0-9a-fA-F]+)|(0[0-7]+)|(0[bB][0-1]+)|(([+\\-]?[1-9][0-9]+(\\.[0-9]+)?|[+\\-]?[0-9](\\.[0-9]+)?)([eE]([+\\-]?)[0-9]+)?)|\\.0|INF|-INF|NaN";
                    case "Value Access (Positive Integer)":
                        return "[1-9][0-9]*|0[xX][0-9a-fA-F]+|0[bB][0-1]+|0[0-7]*";
                    case "Value Access (Unlimited Integer)":
                        return "[+\\-]?[1-9][0-9]*|0[xX][0-9a-fA-F]+|0[bB][0-1]+|0[0-7]*";
                    default:
                        return null;
                }
            }
        }

        [WrapperProperty]
        public string Desc
        {
            get { return Element.SdDescription.Value ?? string.Empty; }
        }

        /// <summary>
        /// The descriptor is disposed before the base class and its field is cleared, so a later
        /// read of ImplementationDataType would create a new descriptor.
        /// </summary>
        public override void Dispose()
        {
            dataType?.Dispose();
            dataType = null;
            base.Dispose();
        }
    }
}
