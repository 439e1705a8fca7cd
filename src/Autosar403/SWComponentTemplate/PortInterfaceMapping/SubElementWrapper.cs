/*
 * Represents one sub-element mapping row and pairs it with wrappers for its first and second
 * sides. The owning SubElementMappingsViewModel supplies the filter interfaces used for validation
 * and performs the actual mapping changes when an element is dropped. RefreshWrench gathers
 * consistency and compatibility messages into a tooltip text, and that text also controls whether
 * the wrench icon is shown. After each drop, the wrapper raises a property change and asks the
 * owner to refresh all wrenches and the unmapped-element lists.
 */
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Resources = torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties.Resources;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    /// <summary>
    /// context class for sub element wrappers containing 1st and second
    /// </summary>
    public class SubElementWrapper : ElementWrapperBase<ISubElementMapping>, IAcceptMappingElementDrop
    {
        /// <summary>
        /// Null means the tooltip has not been computed yet, and the getter then computes it. An
        /// empty string means the check ran and found nothing, so the check is not rerun.
        /// </summary>
        private string wrenchText;

        /// <summary>
        /// default constructor
        /// </summary>
        public SubElementWrapper()
        {
            FirstElement = new FirstSubElementWrapper(this);
            SecondElement = new SecondSubElementWrapper(this);
        }

        internal SubElementMappingsViewModel GetOwner()
        {
            // The cast throws InvalidCastException if the dialog view model is not a
            // SubElementMappingsViewModel.
            return (SubElementMappingsViewModel)DialogViewModel;
        }

        internal void RefreshWrench()
        {
            string text = string.Empty;
            // With no first element, this message still starts the text, and the later checks
            // append to it.
            if (Element.FirstElements.Count == 0)
            {
                text = Resources.TheFirstElementMustBeDefined;
            }

            // Only the first reference in each list is checked against the filter interface of its
            // side.
            ISubElementRef firstFirst = Element.FirstElements.FirstOrDefault();
            if (firstFirst != null)
            {
                RawMessage msg = firstFirst.CheckConsistency(GetOwner().FirstFilterInterface);
                if (msg != null)
                {
                    text = MappingWrapperBase<object>.AddNl(text);
                    text = text + Resources.HeaderFirstElement + ": " + msg.GetMessageText();
                }
            }

            ISubElementRef firstSecond = Element.SecondElements.FirstOrDefault();
            if (firstSecond != null)
            {
                RawMessage msg = firstSecond.CheckConsistency(GetOwner().SecondFilterInterface);
                if (msg != null)
                {
                    text = MappingWrapperBase<object>.AddNl(text);
                    text = text + Resources.HeaderSecondElement + ": " + msg.GetMessageText();
                }
            }

            List<RawMessage> messages = new List<RawMessage>();
            // Compatibility findings are collected into the list, and any findings are appended as
            // one constructed message block.
            Element.CheckIsCompatible(messages, GetOwner().FirstFilterInterface, GetOwner().SecondFilterInterface, null, null, true);
            if (messages.Count > 0)
            {
                text = MappingWrapperBase<object>.AddNl(text);
                text += DataPrototypeMappingWrapper.ConstructMessageText(messages);
            }

            // Assigning through the property, rather than the field, raises the change
            // notifications that update the icon.
            WrenchIconToolTip = text;
        }

        public string WrenchIconToolTip
        {
            get
            {
                if (wrenchText == null)
                {
                    RefreshWrench();
                }

                return wrenchText;
            }
            set
            {
                // Notifications fire only on a real change, including the first change from null
                // to an empty string.
                if (value != wrenchText)
                {
                    wrenchText = value;
                    OnPropertyChanged("ShowWrenchIcon");
                    OnPropertyChanged("WrenchIconToolTip");
                }
            }
        }

        public Visibility ShowWrenchIcon
        {
            get
            {
                // Hidden keeps the icon's layout space, so rows stay aligned whether or not a
                // warning exists.
                if (string.IsNullOrEmpty(WrenchIconToolTip))
                {
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// first element to map
        /// </summary>
        [WrapperProperty]
        public FirstSubElementWrapper FirstElement { get; }

        /// <summary>
        /// second element to map
        /// </summary>
        [WrapperProperty]
        public SecondSubElementWrapper SecondElement { get; }

        public override void Dispose()
        {
            base.Dispose();

            // The child wrappers are disposed after the base class has been disposed.
            FirstElement.Dispose();
            SecondElement.Dispose();
        }

        public void DropFirstInterfaceElement(object element)
        {
            // The dropped object must be a CompositeElementRefAdapter, otherwise the cast throws.
            GetOwner().SetFirstMapping(Element, ((SubElementMappingsViewModel.CompositeElementRefAdapter)element).Item);
            OnPropertyChanged("FirstElement");
            // Every row's wrench is refreshed, not just this one, because a new mapping can change
            // the validity of other rows.
            GetOwner().RefreshWrenches();
            GetOwner().RefreshUnmappedElements();
        }

        public void DropSecondInterfaceElement(object element)
        {
            GetOwner().SetSecondMapping(Element, ((SubElementMappingsViewModel.CompositeElementRefAdapter)element).Item);
            OnPropertyChanged("SecondElement");
            GetOwner().RefreshWrenches();
            GetOwner().RefreshUnmappedElements();
        }

        public override string ToString()
        {
            // Every instance returns the same resource text, whatever its mapped elements are.
            return Resources.ExistingMappingText;
        }
    }
}
