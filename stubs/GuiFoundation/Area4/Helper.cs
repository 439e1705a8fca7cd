// Stand-in for the host application's GUI helpers (torneTec.SystemDesk.GuiFoundation.Helper): not part of this project.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.GuiFoundation.Helper
{
    /// <summary>The host's message boxes; the stand-in shows nothing and gives the default answer.</summary>
    public static partial class MessageBoxService
    {
        /// <summary>Asks whether properties may be cleared; the default answer is no.</summary>
        public static bool ShowDialogClearWarningPropertiesDialog(string message)
        {
            return false;
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged
{
    /// <summary>A view model part that raises PropertyChanged and keeps an error text per property.</summary>
    public partial class BasePropertyChanged : INotifyPropertyChanged
    {
        /// <summary>The error text of each property, by property name.</summary>
        protected readonly Dictionary<string, string> errorList = new Dictionary<string, string>();

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void AddError(string propertyName, string message, Severity errorType = Severity.Error)
        {
            errorList[propertyName ?? string.Empty] = message;
        }

        /// <summary>Records <paramref name="message"/> for the property, or clears its error when the message is empty.</summary>
        public virtual void UpdateErrorState(string message, string propertyName, Severity errorType = Severity.Error)
        {
            if (string.IsNullOrEmpty(message))
            {
                DeleteError(propertyName ?? string.Empty);
            }
            else
            {
                AddError(propertyName, message, errorType);
            }
        }

        public virtual void UpdateErrorState<T>(string message, Expression<Func<T>> propertyExpression, Severity errorType = Severity.Error)
        {
            UpdateErrorState(message, (propertyExpression.Body as MemberExpression)?.Member.Name, errorType);
        }

        /// <summary>Clears the error of the property, or every error when no property is named.</summary>
        public virtual void DeleteError(string propertyName = null)
        {
            if (propertyName == null)
            {
                errorList.Clear();
            }
            else
            {
                errorList.Remove(propertyName);
            }
        }

        public virtual void AddControlValidationError(string propertyName, string message, Severity errorType = Severity.Error)
        {
            AddError(propertyName, message, errorType);
        }

        public virtual void DeleteControlValidationError(string propertyName)
        {
            DeleteError(propertyName);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    /// <summary>What a selection dialog offers and preselects.</summary>
    public partial class SelectionDialogConfiguration<T>
    {
        public IBaseElement[] PreSelectedElements { get; set; }
    }

    /// <summary>The answer of a selection dialog: true when the user confirmed, with the elements chosen.</summary>
    public partial class SelectionDialogResult
    {
        private readonly List<object> selectedElements;

        public SelectionDialogResult(bool confirmed, IEnumerable<object> selectedElements)
        {
            Confirmed = confirmed;
            this.selectedElements = selectedElements?.ToList() ?? new List<object>();
        }

        public bool Confirmed { get; }

        public IEnumerable<object> GetSelectedElements()
        {
            return selectedElements;
        }

        public static implicit operator bool(SelectionDialogResult result)
        {
            return result != null && result.Confirmed;
        }
    }

    /// <summary>Opens the host's dialogs; the stand-in shows nothing and gives the default answer (cancelled).</summary>
    public partial class DialogManager
    {
        public SelectionDialogResult ShowSelectionDialog<T>(SelectionDialogConfiguration<T> configuration = null)
        {
            return new SelectionDialogResult(false, null);
        }

        /// <summary>Opens the property dialog of an element.</summary>
        public bool? ShowDialog(object element, object owner)
        {
            return null;
        }
    }
}
