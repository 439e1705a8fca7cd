// Stand-in for the host application's grid row wrappers (torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls):
// not part of this project.
using System.Collections.Generic;
using System.ComponentModel;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls
{
    public abstract partial class ElementWrapperBase<T>
    {
        /// <summary>The error text of each cell of the row, by property name.</summary>
        public Dictionary<string, string> ErrorList { get; } = new Dictionary<string, string>();

        /// <summary>True while a cell of the row holds an error.</summary>
        public bool HasError => ErrorList.Count > 0;

        /// <summary>Marks a cell of the row as wrong.</summary>
        public void AddError(string propertyName, string message)
        {
            ErrorList[propertyName ?? string.Empty] = message ?? string.Empty;
        }

        /// <summary>Clears the error of a cell.</summary>
        public void DeleteError(string propertyName)
        {
            ErrorList.Remove(propertyName ?? string.Empty);
        }

        /// <summary>Reports a change of the row (also as the handler of its element's changes).</summary>
        public void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
    }
}
