using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using torneTec.SystemDesk.GuiFoundation.ViewModels.CellViewModels;
using System.ComponentModel;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.ExclusiveArea
{
    /// <summary>
    /// Wrapper class for exclusive areas. It offers additional cell view models for usage.
    /// </summary>
    public class ExclusiveAreaWrapper : ElementWrapperBase<IExclusiveArea>
    {
        #region Fields

        /// <summary>
        /// The link to the runnable.
        /// </summary>
        private IRunnableEntity runnable;

        /// <summary>
        /// The view model for the usage of the exclusive area.
        /// </summary>
        private ComboBoxCellViewModel usageViewModel;

        /// <summary>
        /// The current usage of the exclusive area.
        /// </summary>
        private ExclusiveAreaUsage.UsageType usage;

        #endregion

        #region Constructors

        /// <summary>Default constructor.</summary>
        public ExclusiveAreaWrapper()
        {
        }

        /// <summary>Constructor taking the runnable, the exclusive area and its usage.</summary>
        public ExclusiveAreaWrapper(IRunnableEntity runnable, IExclusiveArea exclusiveArea,
            ExclusiveAreaUsage.UsageType usage)
        {
            this.runnable = runnable;
            Element = exclusiveArea;
            this.usage = usage;
            // Setting the selection here fires the change handler, but usage already equals the
            // new value, so the runnable is not changed.
            UsageViewModel.SelectedItem = ExclusiveAreaUsage.UsageDict[usage];
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets the image of the exclusive area retrieved from the element.
        /// </summary>
        [WrapperProperty(Header = "")]
        public ImageSource Image
        {
            // Throws if the element does not implement IContainsIcons.
            get { return ((IContainsIcons)Element).ActualWpfImage.Source; }
        }

        /// <summary>
        /// Gets the short name of the exclusive area retrieved from the element.
        /// </summary>
        [WrapperProperty]
        public string ShortName
        {
            get { return ((IReferrable)Element).ShortName.Value; }

        }

        /// <summary>
        /// Gets the cell view model for the usage of the exclusive area.
        /// </summary>
        [WrapperProperty(Header="Usage")]
        public ComboBoxCellViewModel UsageViewModel
        {
            get
            {
                if (usageViewModel == null)
                {
                    // Created lazily, and the handler is hooked up once, when the instance is
                    // first created.
                    usageViewModel = new ComboBoxCellViewModel(ExclusiveAreaUsage.UsageDict.Values);
                    usageViewModel.PropertyChanged += UsageViewModelOnPropertyChanged;
                }

                return usageViewModel;
            }
        }

        /// <summary>
        /// Gets the description of the exclusive area retrieved from the element.
        /// </summary>
        [WrapperProperty]
        public string Desc
        {
            get { return Element.SdDescription.Value; }
        }

        #endregion

        private void UsageViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Cleared selections, such as the one set in Dispose, and changes to other properties
            // are ignored.
            if (propertyChangedEventArgs.PropertyName != "SelectedItem" || (UsageViewModel.SelectedItem == null))
            {
                return;
            }

            // Throws if the selected text is not one of the display strings in UsageDict.
            ExclusiveAreaUsage.UsageType newUsage =
                ExclusiveAreaUsage.StringToUsageDict[UsageViewModel.SelectedItem.ToString()];

            // The runnable is only changed on a real switch; choosing the current usage again
            // changes nothing.
            if (usage == ExclusiveAreaUsage.UsageType.CanEnter)
            {
                if (newUsage == ExclusiveAreaUsage.UsageType.RunsInside)
                {
                    // The area is removed from the old list before it is added to the new one, so
                    // it is never in both lists.
                    runnable.RemoveCanEnterExclusiveArea(Element);
                    runnable.AddRunsInsideExclusiveArea(Element);
                }
            }
            else if (usage == ExclusiveAreaUsage.UsageType.RunsInside &&
                     newUsage == ExclusiveAreaUsage.UsageType.CanEnter)
            {
                runnable.RemoveRunsInsideExclusiveArea(Element);
                runnable.AddCanEnterExclusiveArea(Element);
            }

            // The new usage is remembered so the next change compares against it.
            usage = newUsage;
        }

        public override void Dispose()
        {
            // The handler is detached before the selection is cleared, so clearing it cannot reach
            // the runnable.
            UsageViewModel.PropertyChanged -= UsageViewModelOnPropertyChanged;
            UsageViewModel.SelectedItem = null;
            usageViewModel = null;
            runnable = null;
            Element = null;
            base.Dispose();
        }
    }
}
