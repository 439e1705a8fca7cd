// Stand-in for the host application's editor controls (torneTec.SystemDesk.GuiFoundation.Controls.Editors):
// not part of this project.
using DevExpress.Xpf.Grid;

namespace torneTec.SystemDesk.GuiFoundation.Controls.Editors
{
    /// <summary>The host's editable grid.</summary>
    public partial class EditorGridControl : GridControl
    {
    }
}
