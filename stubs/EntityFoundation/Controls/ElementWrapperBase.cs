// Stand-in for the host application's dialog controls and grid wrappers
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls): not part of this project.
using System;
using System.ComponentModel;
using System.Windows.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls
{
    /// <summary>The general tab (short name, category, description) of a named element's dialog.</summary>
    public partial class NamedEntityPropertyViewControl : UserControl
    {
    }

    /// <summary>An element that has an icon.</summary>
    public partial interface IContainsIcons
    {
        Image ActualWpfImage { get; }
    }

    /// <summary>Marks a wrapper property as a grid column.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class WrapperPropertyAttribute : Attribute
    {
        public string Header { get; set; }
        public string RegExFieldName { get; set; }
    }

    /// <summary>The row of a grid: wraps one element of type <typeparamref name="T"/>.</summary>
    public abstract partial class ElementWrapperBase<T> : INotifyPropertyChanged, IDisposable
        where T : class
    {
        private T element;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The wrapped element; setting it wires the wrapper's event handlers anew.</summary>
        public T Element
        {
            get { return element; }
            set
            {
                element = value;
                RemoveAndAddAdditionalEventHandler();
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>The dialog whose grid shows this row.</summary>
        public IPropertyViewModel DialogViewModel { get; set; }

        public virtual void RemoveAndAddAdditionalEventHandler()
        {
        }

        public virtual void Dispose()
        {
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
