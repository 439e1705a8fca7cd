// Stand-in for the host application's element icons (torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls):
// not part of this project.
using System.Windows.Controls;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls
{
    /// <summary>The icon of any element, read as <c>element.ActualWpfImage</c>: the element's own icon when it has one.</summary>
    public static partial class ElementIconExtensions
    {
        extension(IBaseElement element)
        {
            public Image ActualWpfImage => (element as IContainsIcons)?.ActualWpfImage;
        }
    }
}
