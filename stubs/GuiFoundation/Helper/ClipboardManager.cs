// Stand-in for the host application's GUI helpers (torneTec.SystemDesk.GuiFoundation.Helper): not part of this project.

namespace torneTec.SystemDesk.GuiFoundation.Helper
{
    /// <summary>The clipboard of the host.</summary>
    public static partial class ClipboardManager
    {
        public static string GetText()
        {
            return System.Windows.Clipboard.ContainsText() ? System.Windows.Clipboard.GetText() : string.Empty;
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    public partial class DialogManager
    {
        /// <summary>Lets the user choose elements of type <typeparamref name="T"/> with the default configuration.</summary>
        public SelectionDialogResult ShowSelectionDialog<T>()
        {
            return ShowSelectionDialog(new SelectionDialogConfiguration<T>());
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Controls
{
    /// <summary>The kind of an info box.</summary>
    public enum InfoType { Warning, Error }
}
