// Stand-in for the host application's domain model (generated short names of access points, data definition
// properties kept in their sub-elements): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary.SwDataDefPropsContentSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    /// <summary>The host's generated short names of a runnable's access points: "port_element" of what they refer to.</summary>
    public static class GeneratedShortNameExtension
    {
        /// <summary>Names the access after the port and data element it reaches ("port_element"), or after its local variable.</summary>
        public static ElementCheckResult TrySetGeneratedShortName(this IVariableAccess variableAccess)
        {
            IAutosarVariableRef accessed = variableAccess.AccessedVariable.Value;
            IVariableInAtomicSWCTypeInstanceRef instanceRef = accessed?.AutosarVariableIref.Value;
            string name = instanceRef != null
                ? Join(instanceRef.PortPrototypeRef.Value, instanceRef.TargetDataPrototypeRef.Value)
                : accessed?.LocalVariableRef.Value?.ShortName.Value;
            return TrySet(variableAccess, name);
        }

        /// <summary>Names the point's identity after the port and trigger it reaches ("port_trigger").</summary>
        public static ElementCheckResult TrySetGeneratedShortName(this IExternalTriggeringPoint triggeringPoint)
        {
            var triggerIref = triggeringPoint.TriggerIref.Value;
            return TrySet(triggeringPoint.Ident.Value ?? triggeringPoint.Ident.SetNew(), Join(triggerIref?.ContextPPortRef.Value, triggerIref?.TargetTriggerRef.Value));
        }

        /// <summary>The short name of the point's identity, or null when it has none.</summary>
        public static string TryGetShortName(this IExternalTriggeringPoint triggeringPoint)
        {
            return triggeringPoint.Ident.Value?.ShortName.Value;
        }

        /// <summary>Names the point after the port and mode group it reaches ("port_modeGroup").</summary>
        public static ElementCheckResult TrySetGeneratedShortName(this IModeSwitchPoint modeSwitchPoint)
        {
            var modeGroupIref = modeSwitchPoint.ModeGroupIref.Value;
            return TrySet(modeSwitchPoint, Join(modeGroupIref?.ContextPPortRef.Value, modeGroupIref?.TargetModeGroupRef.Value));
        }

        private static string Join(object port, object element)
        {
            string portName = (port as IReferrable)?.ShortName.Value;
            string elementName = (element as IReferrable)?.ShortName.Value;
            return portName == null || elementName == null ? null : portName + "_" + elementName;
        }

        private static ElementCheckResult TrySet(IReferrable element, string name)
        {
            return name == null ? ElementCheckResult.Fail("The element refers to nothing to name it after.") : element.ShortName.TrySet(name);
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary
{
    /// <summary>The data definition properties that the host keeps in a sub-element (refresh timing, text properties).</summary>
    public static class SwDataDefPropsContentExtension
    {
        /// <summary>Sets the code of the refresh timing (made when needed).</summary>
        public static ElementCheckResult TrySetCseCode(this ISwDataDefPropsContent content, uint? value)
        {
            return value == null && content.SwRefreshTiming.Value == null ? ElementCheckResult.Empty
                : (content.SwRefreshTiming.Value ?? content.SwRefreshTiming.SetNew()).CseCode.TrySet(value);
        }

        /// <summary>Sets the code factor of the refresh timing (made when needed).</summary>
        public static ElementCheckResult TrySetCseCodeFactor(this ISwDataDefPropsContent content, int? value)
        {
            return value == null && content.SwRefreshTiming.Value == null ? ElementCheckResult.Empty
                : (content.SwRefreshTiming.Value ?? content.SwRefreshTiming.SetNew()).CseCodeFactor.TrySet(value);
        }

        /// <summary>Sets the maximum text size of the text properties (made when needed) from a text.</summary>
        public static ElementCheckResult TrySetSwMaxTextSize(this ISwDataDefPropsContent content, string value)
        {
            return string.IsNullOrEmpty(value) && content.SwTextProps.Value == null ? ElementCheckResult.Empty
                : (content.SwTextProps.Value ?? content.SwTextProps.SetNew()).SwMaxTextSizeProxy.TrySetReadableContent(value);
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.Documentation.TextModel;

    /// <summary>The description of a scale as one text.</summary>
    public static class CompuScaleExtension
    {
        /// <summary>Sets the description to one paragraph holding the text; an empty text removes it.</summary>
        public static ElementCheckResult TrySetDesc(this ICompuScale scale, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return scale.Desc.TryClear();
            }

            IMultiLanguageOverviewParagraph desc = scale.Desc.SetNew();
            ILOverviewParagraph paragraph = ElementFactory.CreateOwned<ILOverviewParagraph>(desc);
            IMixedContent content = ElementFactory.Create<IMixedContent>();
            IMixedContentElement textElement = ElementFactory.Create<IMixedContentElement>();
            ElementFactory.Keep(textElement, nameof(textElement.StringElement), value);
            content.MixedContentElements.Add(textElement);
            ElementFactory.Keep(paragraph, nameof(paragraph.MixedContent), content);
            desc.L2.Add(paragraph);
            return ElementCheckResult.Empty;
        }
    }
}
