/*
 * Exposes a parameter access as read-only display values: image, short name, accessed parameter
 * name, port, data type and description. Each getter reads the wrapped Element afresh, and those
 * that follow references return an empty string when a link on their path is null.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using System;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
	public class ParameterAccessWrapper : ElementWrapperBase<IParameterAccess>
    {
		[WrapperProperty(Header ="")]
		public ImageSource Image => Element.ActualWpfImage.Source;

		[WrapperProperty]
		public string ShortName => Element.ShortName.Value;

		[WrapperProperty(Header = "Variable Prototype")]
		public string TargetDataPrototypeRef
		{
			get
			{
				var autosarParameterRef = Element.AccessedParameter.Value;
				if (autosarParameterRef != null)
				{
                    // The instance reference wins: if it names a target prototype, that name is
                    // returned, and only otherwise is the local parameter reference tried.
                    if (autosarParameterRef.AutosarParameterIref.Value != null &&
                        autosarParameterRef.AutosarParameterIref.Value.TargetDataPrototypeRef.Value != null)
                        return autosarParameterRef.AutosarParameterIref.Value.TargetDataPrototypeRef.Value.ShortName.Value;
				    else if(autosarParameterRef.LocalParameterRef.Value != null)
					    return autosarParameterRef.LocalParameterRef.Value.ShortName.Value;
				}
				// Reached when no parameter is accessed or neither reference resolves.
				return string.Empty;
			}
		}

		[WrapperProperty]
		public string Port
		{
			get
			{
				var autosarParameterRef = Element.AccessedParameter.Value;
				// Unlike TargetDataPrototypeRef, there is no local fallback, so a parameter
				// reached only through the local reference gives an empty port.
				if (autosarParameterRef != null && autosarParameterRef.AutosarParameterIref != null)
                {
                    if (autosarParameterRef.AutosarParameterIref.Value != null &&
                        autosarParameterRef.AutosarParameterIref.Value.PortPrototypeRef.Value != null)
                    return autosarParameterRef.AutosarParameterIref.Value.PortPrototypeRef.Value.ShortName.Value;
				}
				return string.Empty;
			}
		}

		[WrapperProperty(Header = "Data Type")]
		public string DataType
		{
			get
			{
				if (Element.AccessedParameter.Value != null)
				{
					// The parameter is resolved through GetParameter, not through either reference
					// directly; a null result or an unset type both give an empty string.
					var param = Element.AccessedParameter.Value.GetParameter();
					if (param == null || param.TypeTref.Value == null) return string.Empty;
					return param.TypeTref.Value.ShortName.Value;
				}
				return string.Empty;
			}
		}

		[WrapperProperty]
		public string Desc
		{
			get
			{
				return Element.SdDescription.Value;
			}
		}
    }
}
