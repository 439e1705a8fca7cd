/*
 * Wraps an RTE event for display, exposing its image, short name, element type, the names of its
 * disabled mode targets and its description.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System.Linq;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    public class RteEventsWrap : ElementWrapperBase<IRTEEvent>
    {
		[WrapperProperty(Header ="")]
		public ImageSource? Image => Element.ActualWpfImage.Source;

		[WrapperProperty]
		public string ShortName => Element.ShortName.Value;


		[WrapperProperty]
		public string EventType => Element.ElementType;

		[WrapperProperty]
		public string ModeDisablingDependencies
        {
			get
            {
				// Skips references without a target and joins the rest with comma and space, so
				// resolved targets A and B give "A, B", and none gives an empty string.
				return string.Join(", ", Element.DisabledModeIrefs
						.Where(t => t.TargetModeDeclarationRef.Value != null)
						.Select(t => t.TargetModeDeclarationRef.Value.ShortName.Value)
						.ToList());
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
