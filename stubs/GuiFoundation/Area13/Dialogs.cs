// Stand-in for the host application's dialog manager and property-change helpers (torneTec.SystemDesk.GuiFoundation):
// not part of this project.
using System.ComponentModel;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs
{
    /// <summary>The part of the dialog manager that opens the dialog of an element.</summary>
    public partial interface IDialogManagerDialogs
    {
        bool? ShowDialog(object element, IBaseViewModel owner, object context = null, object options = null);
    }

    /// <summary>The part of the dialog manager that opens selection dialogs.</summary>
    public partial interface IDialogManagerPropertyDialogs
    {
        SelectionDialogResult ShowSelectionDialog(object selectionViewModel, SelectionDialogConfiguration configuration = null);
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    public partial class DialogManager : torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs.IDialogManagerDialogs,
        torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs.IDialogManagerPropertyDialogs
    {
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged
{
    /// <summary>A base class that raises <see cref="INotifyPropertyChanged.PropertyChanged"/>.</summary>
    public abstract partial class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile
{
    using System.Collections.Generic;

    /// <summary>Which remembered folder a file dialog starts in.</summary>
    public enum PersistentFileDialogCategories
    {
        None,
        CustomFiles,
    }

    /// <summary>What a file-open dialog shows.</summary>
    public partial class OpenFileDialogConfiguration
    {
        public bool Multiselect { get; set; }
        public string Title { get; set; }
        public string Filter { get; set; }
    }

    /// <summary>The answer of a file-open dialog: confirmed or not, and the chosen files.</summary>
    public partial class OpenFileDialogResult
    {
        public OpenFileDialogResult(bool confirmed, IEnumerable<string> fileNames)
        {
            Confirmed = confirmed;
            FileNames = new List<string>(fileNames ?? new string[0]);
        }

        public bool Confirmed { get; }
        public IReadOnlyList<string> FileNames { get; }

        public static implicit operator bool(OpenFileDialogResult result)
        {
            return result != null && result.Confirmed;
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;

    public partial class DialogManager
    {
        /// <summary>Lets the user choose files to open; the answer is "cancelled", no file chosen.</summary>
        public OpenFileDialogResult ShowOpenFileDialog(PersistentFileDialogCategories category, OpenFileDialogConfiguration configuration, object owner = null)
        {
            return new OpenFileDialogResult(false, null);
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    public partial class SelectionDialogConfiguration
    {
        public bool ShowPropertyView { get; set; }
    }
}
