// Stand-in for the host application's grid cell for file paths (torneTec.SystemDesk.GuiFoundation.Helper.Logic):
// not part of this project.
using System;
using System.ComponentModel;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.Helper.Logic
{
    /// <summary>A grid cell that shows a file path (as written) and knows the path it resolves to.</summary>
    public partial class FileCellViewModel : INotifyPropertyChanged, IDisposable
    {
        private string displayText;

        public FileCellViewModel(string displayText, string resolvedPath, IBaseViewModel owner)
        {
            this.displayText = displayText;
            ResolvedPath = resolvedPath;
            Owner = owner;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IBaseViewModel Owner { get; private set; }

        public string ResolvedPath { get; }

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
            Owner = null;
        }
    }
}
