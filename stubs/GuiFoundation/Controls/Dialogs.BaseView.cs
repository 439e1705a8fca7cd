// Stand-in for the host application's dialog foundation (torneTec.SystemDesk.GuiFoundation.Controls.Dialogs):
// not part of this project.
namespace torneTec.SystemDesk.GuiFoundation.Controls.Dialogs
{
    public partial class BaseView
    {
        /// <summary>Whether the host shows the view without its dialog header.</summary>
        public bool IsControlWithHiddenHeader { get; set; }
    }
}
