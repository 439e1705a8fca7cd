// Stand-in for the host application's dialog controls (torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls):
// not part of this project.
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls
{
    /// <summary>The general tab (category, description) of an element's dialog that has no short name.</summary>
    public partial class GeneralEntityPropertyViewControl : UserControl
    {
    }
}
