/*
 * Exposes a wrapped RTE event as read-only display values: icon, short name, element type, the
 * runnables it starts, activation text, the mode declarations that disable it, and description.
 * Each getter recomputes from Element on every read, so nothing is cached and model changes show
 * on the next read. The runnable column merges the event's direct start reference with every wait
 * point that references it.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using System.Collections.Generic;
using System.Windows.Media;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
    public class RteEventWrapper : ElementWrapperBase<IRTEEvent>
    {
        [WrapperProperty(Header = "")]
        public ImageSource Image
        {
            get
            {
                return Element.ActualWpfImage.Source;
            }
        }

        [WrapperProperty]
        public string ShortName
        {
            get
            {
                return Element.ShortName.Value;
            }
        }

        [WrapperProperty]
        public string EventType
        {
            get
            {
                return Element.ElementType;
            }
        }

        [WrapperProperty(Header = "Runnable")]
        public string StartOnEventRef
        {
            get
            {
                // Names are collected in order: the directly started runnable first, then one
                // entry per referencing wait point; an event with neither yields an empty string.
                List<string> runnables = new List<string>();
                // 1st StartOnEventRef to Runnable
                if (Element.StartOnEventRef.Value != null)
                {
                    runnables.Add(Element.StartOnEventRef.Value.ShortName.Value);
                }

                // Each wait point's owner is cast to a runnable, so an owner of another type
                // throws here; a runnable R2 with wait point WP is shown as "R2 (WP)", giving for
                // example "R1, R2 (WP)".
                foreach (IWaitPoint item in Element.GetReferencingWaitPoints())
                {
                    IRunnableEntity runnableEntity = ((IRunnableEntity)item.Owner);
                    runnables.Add(runnableEntity.ShortName.Value + " (" + item.ShortName.Value + ")");
                }
                return string.Join(", ", runnables);
            }
        }

        [WrapperProperty(Header = "Activation")]
        public string ActivationInfo
        {
            get
            {
                return Element.GetActivationInfo();
            }
        }

        [WrapperProperty(Header = "Mode Disabling Dependencies")]
        public string DisabledModeIrefs
        {
            get
            {
                // References with no target mode declaration are skipped before counting, and at
                // most eleven names are taken so long lists are not fully walked.
                List<string> iRefNames = Element.DisabledModeIrefs
                    .Where(item => item.TargetModeDeclarationRef.Value != null)
                    .Select(item => item.TargetModeDeclarationRef.Value.ShortName.Value)
                    .Take(11).ToList();

                // Reaching eleven means there may be more, so the eleventh slot becomes "..." and
                // at most ten names show; fifteen references give ten names then "...", and
                // exactly eleven also gives ten names plus the marker.
                if (iRefNames.Count == 11)
                {
                    iRefNames[10] = "...";
                }

                return string.Join(", ", iRefNames);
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
