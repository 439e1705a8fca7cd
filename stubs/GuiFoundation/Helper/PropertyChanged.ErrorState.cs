// Stand-in for the host application's GUI helpers (torneTec.SystemDesk.GuiFoundation.Helper): not part of this project.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using torneTec.SystemDesk.Core;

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

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
