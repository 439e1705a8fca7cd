// Stand-in for the host application's dialog controls (torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls):
// not part of this project.
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls
{
    public partial class NamedEntityPropertyViewControl
    {
        /// <summary>The width of the header column.</summary>
        public GridLength HeaderHalfColumnWidth { get; set; }
    }

    /// <summary>The general tab (category, description) of an element's dialog.</summary>
    public partial class GeneralEntityPropertyViewControl : UserControl
    {
    }
}
