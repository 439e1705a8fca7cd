/*
 * Wraps one data prototype mapping as a row of the variable and parameter interface mapping view.
 * Each side is exposed through its own element wrapper, and each side has a tooltip. RefreshWrench
 * builds the warning text for the row's wrench icon: the base check runs first, then any type
 * incompatibility messages are added. The two multiple-mapping checks compare this mapping against
 * the other mappings held by the owning view model. Dispose releases the base state and then both
 * side wrappers.
 */
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.DataPrototypeMappingSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    public class DataPrototypeMappingWrapper: MappingWrapperBase<IDataPrototypeMapping>
    {
        public DataPrototypeMappingWrapper()
        {
            // Both side wrappers receive this instance so they can read Element and reach the
            // owning view model. They share this wrapper's lifetime and are released in Dispose.
            FirstElement = new FirstDataElementWrapper(this);
            SecondElement = new SecondDataElementWrapper(this);
        }

        [WrapperProperty]
        public FirstDataElementWrapper FirstElement { get; }

        public string FirstElementToolTip
        {
            get
            {
                // The "name: type" form is used only when the prototype resolves and its type
                // reference also resolves; for example, prototype "Speed" typed "UInt16" shows
                // "Speed: UInt16". In every other case the reference's export path is shown
                // instead.
                if (Element.FirstDataPrototypeRef.Value?.TypeTref.Value != null)
                {
                    return Element.FirstDataPrototypeRef.Value.ShortName.Value + ": " + Element.FirstDataPrototypeRef.Value.TypeTref.Value.ShortName.Value;
                }
                else
                {
                    return Element.FirstDataPrototypeRef.AUTOSARReference.ExportInformation.Path;
                }
            }
        }

        [WrapperProperty]
        public SecondDataElementWrapper SecondElement { get; }

        public string SecondElementToolTip
        {
            get
            {
                // Same rule as the first side, applied to the second prototype reference.
                if (Element.SecondDataPrototypeRef.Value?.TypeTref.Value != null)
                {
                    return Element.SecondDataPrototypeRef.Value.ShortName.Value + ": " + Element.SecondDataPrototypeRef.Value.TypeTref.Value.ShortName.Value;
                }
                else
                {
                    return Element.SecondDataPrototypeRef.AUTOSARReference.ExportInformation.Path;
                }
            }
        }

        public override void Dispose()
        {
            // The base state is released before the two side wrappers, which each release their
            // delete command.
            base.Dispose();
            FirstElement.Dispose();
            SecondElement.Dispose();
        }

        internal override void RefreshWrench()
        {
            // The base overload receives both references and the role text, and writes into
            // WrenchIconToolTip. The steps below can only extend that text, never replace it.
            RefreshWrench(Element.FirstDataPrototypeRef.AUTOSARReference, Element.SecondDataPrototypeRef.AUTOSARReference, Resources.DataPrototypeRefRole);

            var firstProto = ((IDataPrototypeMapping)Element).FirstDataPrototypeRef.Value;
            var secondProto = ((IDataPrototypeMapping)Element).SecondDataPrototypeRef.Value;

            // The compatibility check needs both ends, so nothing is added while either side is
            // unset or unresolved.
            if (firstProto != null && secondProto != null)
            {
                var report = new List<RawMessage>();
                firstProto.CheckIsCompatible(secondProto, report, false, Element, null, null);
                // An empty report leaves the tooltip exactly as the base check produced it.
                if (report.Count > 0)
                {
                    // Compatibility messages are appended after the base text rather than
                    // overwriting it.
                    WrenchIconToolTip = AddNl(WrenchIconToolTip);
                    WrenchIconToolTip += ConstructMessageText(report);
                }
            }
        }

        /// <summary> Construct messagetext recursively out of the rawMessage list</summary>
        /// <param name="report"> rawMessages</param>
        internal static string ConstructMessageText(List<RawMessage> report)
        {
            // Flattens the message trees depth-first, with each message placed before its
            // children. For example, A with children B and C, where B has child D, gives
            // "A\r\nB\r\nD\r\nC". An empty report gives an empty string.
            List<string> messages = new List<string>();
            foreach (RawMessage rawMessage in report)
            {
                ConstructMessageText(rawMessage, messages);
            }
            return string.Join("\r\n", messages);
        }

        private static void ConstructMessageText(RawMessage m, List<string> list)
        {
            // The parent's text is added before recursing, which keeps the pre-order sequence.
            list.Add(m.GetMessageText());

            foreach (RawMessage childMessage in m.ChildMessages)
            {
                ConstructMessageText(childMessage, list);
            }
        }

        internal VariableAndParameterInterfaceMappingViewModel ThisOwner()
        {
            // The cast throws InvalidCastException if the owner is any other view model type.
            return (VariableAndParameterInterfaceMappingViewModel)GetOwner();
        }

        internal override string CheckFirstMultipleMappings(string result)
        {
            // Only resolved references are compared, so unset or broken first references never
            // count as duplicates.
            if ((((IDataPrototypeMapping)Element).FirstDataPrototypeRef).Value != null)
            {
                // The mapping itself is excluded, so a single mapping is never flagged. If two
                // mappings both use prototype X on the first side, each of them gets the warning.
                if (ThisOwner().Element.DataMappings.Any(i => i != Element && i.FirstDataPrototypeRef.Value == Element.FirstDataPrototypeRef.Value))
                {
                    result = AddNl(result);
                    result += string.Format(Resources.DataPrototypeMappingWrapper_MultipleMappings, Element.FirstDataPrototypeRef.Value.ShortName.Value);
                }
            }
            return result;
        }

        internal override string CheckSecondMultipleMappings(string result)
        {
            if (((IDataPrototypeMapping)Element).SecondDataPrototypeRef.Value != null)
            {
                // Same rule as the first side, applied to the second prototype reference.
                if (ThisOwner().Element.DataMappings.Any(i => i != Element && i.SecondDataPrototypeRef.Value == Element.SecondDataPrototypeRef.Value))
                {
                    result = AddNl(result);
                    result += string.Format(Resources.DataPrototypeMappingWrapper_MultipleMappings, Element.SecondDataPrototypeRef.Value.ShortName.Value, Element.SecondDataPrototypeRef.Value.ShortName.Value);
                }
            }
            return result;
        }

        public override void DropFirstInterfaceElement(object element)
        {
            // The dropped object must be a ShortNameAdapter whose entity fits the first-side
            // reference type; anything else throws InvalidCastException before the base handling
            // runs.
            Element.FirstDataPrototypeRef.Set((IFirstDataPrototypeRef)((ShortNameAdapter)element).Entity);
            base.DropFirstInterfaceElement(element);
        }

        public override void DropSecondInterfaceElement(object element)
        {
            // Same cast rule, for the second-side reference type.
            Element.SecondDataPrototypeRef.Set((ISecondDataPrototypeRef)((ShortNameAdapter)element).Entity);
            base.DropSecondInterfaceElement(element);
        }
    }
}
