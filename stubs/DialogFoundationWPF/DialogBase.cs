// Stand-in for the host application's WPF dialog foundation (torneTec.SystemDesk.DialogFoundationWPF.DialogBase):
// not part of this project.
namespace torneTec.SystemDesk.DialogFoundationWPF.DialogBase
{
    /// <summary>The view of a property dialog of the host's older WPF dialog foundation.</summary>
    public partial class BaseView : torneTec.SystemDesk.GuiFoundation.Controls.Dialogs.BaseView
    {
    }
}
