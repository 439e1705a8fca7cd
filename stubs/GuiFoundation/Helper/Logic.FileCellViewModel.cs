// Stand-in for the host application's grid cell for file paths (torneTec.SystemDesk.GuiFoundation.Helper.Logic):
// not part of this project.
using System;
using System.ComponentModel;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.Helper.Logic
{
    /// <summary>A grid cell that shows a file path (as written; the path it resolves to is the host's to open).</summary>
    public partial class FileCellViewModel : INotifyPropertyChanged, IDisposable
    {
        private string displayText;

        public FileCellViewModel(string displayText, string resolvedPath, IBaseViewModel owner)
        {
            this.displayText = displayText;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The path as written; setting it raises PropertyChanged("DisplayText").</summary>
        public string DisplayText
        {
            get { return displayText; }
            set
            {
                displayText = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DisplayText)));
            }
        }

        public void Dispose()
        {
        }
    }
}
