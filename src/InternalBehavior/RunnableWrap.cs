/*
 * Exposes a wrapped runnable entity as read-only display values: icon, short name, the events that
 * start it and description. The trigger list is found by scanning the sibling events of the
 * runnable's owner rather than by anything stored on the runnable.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using System.Collections.Generic;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
    public class RunnableWrap : ElementWrapperBase<IRunnableEntity>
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

        [WrapperProperty(Header = "Triggers")]
        public string StartOnEventRef
        {
            get
            {
                List<string> StartOnEventList = new List<string>();
                // Matches by reference equality on each event's start reference, so only direct
                // start events appear, not wait points; no match yields an empty string.
                foreach (var item in Element.Owner.Events)
                {
                    if (item.StartOnEventRef.Value == Element)
                    {
                        StartOnEventList.Add(item.ShortName.Value);
                    }
                }
                return string.Join(", ", StartOnEventList);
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
