// Stand-in for the host application's dialog helpers (torneTec.SystemDesk.GuiFoundation.Helper.Dialogs):
// not part of this project. Showing dialogs is the host's: the stand-in answers as if the user had cancelled.
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    /// <summary>How the host opens a selection dialog the plug-in builds itself.</summary>
    public partial class SelectionDialogConfiguration
    {
        /// <summary>The element whose content the dialog offers.</summary>
        public IBaseElement RootElement { get; set; }
    }

    public partial class DialogManager
    {
        /// <summary>Shows a selection dialog the plug-in built (a custom selection view model); the answer is "cancelled".</summary>
        public SelectionDialogResult ShowSelectionDialog(object selectionViewModel, SelectionDialogConfiguration configuration = null)
        {
            return new SelectionDialogResult(false, null);
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    using System.Collections.Generic;
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;

    /// <summary>How the host's open-file dialog is shown.</summary>
    public partial class OpenFileDialogConfiguration
    {
        public bool Multiselect { get; set; }
        public string Title { get; set; }
        public string Filter { get; set; }
    }

    /// <summary>The answer of the open-file dialog: true when confirmed, and the files chosen.</summary>
    public partial class OpenFileDialogResult
    {
        internal OpenFileDialogResult(bool confirmed, IEnumerable<string> fileNames)
        {
            Confirmed = confirmed;
            FileNames = new List<string>(fileNames ?? new string[0]);
        }

        internal bool Confirmed { get; }

        public IList<string> FileNames { get; }

        public static implicit operator bool(OpenFileDialogResult result)
        {
            return result != null && result.Confirmed;
        }
    }

    public partial class DialogManager
    {
        /// <summary>Lets the user choose files; the answer is "cancelled", nothing chosen.</summary>
        public OpenFileDialogResult ShowOpenFileDialog(PersistentFileDialogCategories category, OpenFileDialogConfiguration configuration, object owner = null)
        {
            return new OpenFileDialogResult(false, null);
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile
{
    /// <summary>Under which category the host remembers the folder of a file dialog.</summary>
    public enum PersistentFileDialogCategories { None, CustomFiles }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

    public partial class SelectionDialogConfiguration<T>
    {
        /// <summary>The filters the dialog starts with.</summary>
        public InitialSelectionConfiguration InitialSelection { get; } = new InitialSelectionConfiguration();
    }

    /// <summary>What a selection dialog starts with.</summary>
    public partial class InitialSelectionConfiguration
    {
        public SelectionFilterItems ActivatedFilterItems { get; } = new SelectionFilterItems();
    }

    /// <summary>The filters switched on in a selection dialog.</summary>
    public partial class SelectionFilterItems : IEnumerable<SelectionFilterItem>
    {
        private readonly List<SelectionFilterItem> items = new List<SelectionFilterItem>();

        /// <summary>Switches on the filter of this name and returns it, to set its conditions.</summary>
        public SelectionFilterItem Add(string filterName)
        {
            var item = new SelectionFilterItem();
            items.Add(item);
            return item;
        }

        public IEnumerator<SelectionFilterItem> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A filter of a selection dialog: which elements it lets through, and which are shown at first.</summary>
    public partial class SelectionFilterItem
    {
        internal SelectionFilterItem()
        {
        }

        public Func<IBaseElement, string, bool> FilterCondition { get; set; }

        public Func<IBaseElement, string, bool> DefaultCondition { get; set; }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    public partial class SelectionDialogConfiguration<T>
    {
        /// <summary>The title of the selection dialog.</summary>
        public string DialogTitle { get; set; }
    }

    public partial class DialogManager
    {
        /// <summary>Imports an AUTOSAR file into the model; importing is the host's, the stand-in imports nothing.</summary>
        public bool ImportAutosar(torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure.IAutosar root, string path, bool usexmlnamespaces = false, object importOptions = null, bool showReport = false)
        {
            return false;
        }
    }
}
