/*
 * Base wrapper that presents an ICompuScale element to the grid as strings for its lower and upper
 * limits and description, and runs a check on the owning element supplied by the dialog. Setters
 * forward text to the element's TrySet methods and raise a notification named after the property.
 * Derived wrappers record rejected input in ErrorList, which CheckOwnerElement clears once the
 * owner check passes.
 */
using System;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.ComputationMethod
{
    public class CompuMethodElementWrapper : ElementWrapperBase<ICompuScale>
    {
        /// <summary>
        /// Set only by the constructor that takes it; the parameterless constructor leaves it null,
        /// yet CheckOwnerElement calls it unconditionally.
        /// </summary>
        private readonly Func<ElementCheckResult> _checkOwnerElement;

        public virtual string LowerLimit
        {
            get
            {
                if (base.Element is not null && base.Element.LowerLimit.Value is not null)
                {
                    // Limits are shown as their readable content, or empty when absent.
                    return base.Element.LowerLimit.Value.ReadableContent();
                }

                return string.Empty;
            }
            set
            {
                // The result is not inspected; the notification makes the grid re-read whatever
                // limit is stored.
                var result = base.Element.TrySetLowerLimit(value);

                OnPropertyChanged(Element, new System.ComponentModel.PropertyChangedEventArgs("LowerLimit"));
            }
        }

        public virtual string UpperLimit
        {
            get
            {
                if (base.Element is not null && base.Element.UpperLimit.Value is not null)
                {
                    return base.Element.UpperLimit.Value.ReadableContent();
                }

                return string.Empty;
            }
            set
            {
                var result = base.Element.TrySetUpperLimit(value);

                OnPropertyChanged(Element, new System.ComponentModel.PropertyChangedEventArgs("UpperLimit"));
            }
        }

        public ElementCheckResult CheckOwnerElement()
        {
            // On a passing check every recorded error is dropped and each affected property
            // re-announced, so getters echoing rejected text fall back to stored values.
            var result = _checkOwnerElement();

            if (result)
            {
                // ToList snapshots the keys so DeleteError can remove entries while the loop runs.
                ErrorList.Keys.ToList().ForEach(k =>
                {
                    DeleteError(k);
                    OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(k));
                }
                );
            }

            // Error is announced whether or not the check passed.
            OnPropertyChanged(Element, new System.ComponentModel.PropertyChangedEventArgs("Error"));
            return result;
        }

        public CompuMethodElementWrapper(Func<ElementCheckResult> checkOwnerElement)
        {
            this._checkOwnerElement = checkOwnerElement;
        }

        public CompuMethodElementWrapper()
        {
        }

        public virtual string Desc
        {
            get
            {
                // The description is the string of the first mixed-content element of the first L2
                // entry; any missing link in that chain yields an empty string.
                if (Element is null || Element.Desc.Value is null || Element.Desc.Value.L2.FirstOrDefault() is null || Element.Desc.Value.L2.First().MixedContent.MixedContentElements.FirstOrDefault() is null)
                {
                    return string.Empty;
                }

                return Element.Desc.Value.L2.First().MixedContent.MixedContentElements.First().StringElement;
            }
            set
            {
                Element.TrySetDesc(value);
                OnPropertyChanged(Element, new System.ComponentModel.PropertyChangedEventArgs("Desc"));
            }
        }

    }

}
