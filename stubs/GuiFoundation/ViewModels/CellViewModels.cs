// Stand-in for the host application's grid cell view models (torneTec.SystemDesk.GuiFoundation.ViewModels.CellViewModels):
// not part of this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.CellViewModels
{
    /// <summary>A grid cell that offers a choice of items; it raises PropertyChanged when another item is selected.</summary>
    public partial class ComboBoxCellViewModel : Helper.PropertyChanged.NotifyPropertyChanged, IDisposable
    {
        private object selectedItem;

        public ComboBoxCellViewModel(IEnumerable items)
        {
            Items = items?.Cast<object>().ToList() ?? new List<object>();
        }

        public IList<object> Items { get; }

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public void Dispose()
        {
            ClearPropertyChanged();
        }
    }

    /// <summary>An item of a choice: its text (the tool tip given with it is the host's to show).</summary>
    public partial class ToolTipWrapper
    {
        public ToolTipWrapper(string text, string toolTip)
        {
            Text = text;
        }

        private string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
