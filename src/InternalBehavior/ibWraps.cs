/*
 * Read-only wrappers around internal-behavior model elements: parameter data prototypes, exclusive
 * areas and included data type sets. Each wrapper reads its values from the wrapped Element on
 * every get and exposes them through properties marked WrapperProperty, some with a Header text.
 * Null model values become empty strings. Only IncludedDataTypeSetWrap listens to a collection; it
 * re-subscribes and unsubscribes that listener around the base class's own handler logic.
 */
using System.Collections.Specialized;
using System.Linq;

using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;


namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
    public class ConstantMemoriesWrap : ElementWrapperBase<IParameterDataPrototype>
    {
        [WrapperProperty(Header="")]
        public System.Windows.Media.ImageSource Image
        {
            get
            {
                return Element.ActualWpfImage.Source;
            }
        }

        [WrapperProperty]
        public string ShortName
        {
            get
            {
                return Element.ShortName.Value;
            }
        }

        [WrapperProperty(Header = "Data Type")]
        public string TypeTref
        {
            get
            {
                // A parameter without a type reference shows an empty string instead of
                // dereferencing null.
                return (Element.TypeTref.Value == null) ? string.Empty : Element.TypeTref.Value.ShortName.Value;
            }
        }

        [WrapperProperty]
        public string Desc
        {
            get
            {
                return Element.SdDescription.Value;
            }
        }
    }

    public class ExclusiveAreaWrap : ElementWrapperBase<IExclusiveArea>
    {
        [WrapperProperty(Header = "")]
        public System.Windows.Media.ImageSource Image
        {
            get
            {
                return Element.ActualWpfImage.Source;
            }
        }

        [WrapperProperty]
        public string ShortName
        {
            get
            {
                return Element.ShortName.Value;
            }
        }

        [WrapperProperty(Header = "Runnables")]
        public string StartOnEventRef
        {
            get
            {
                var stringList = new System.Collections.Generic.List<string>();
                // Runnables are found through the element's owner, so an exclusive area whose
                // owner is not an ISwcInternalBehavior always yields an empty string.
                var swInternalBehavior = Element.Owner as ISwcInternalBehavior;
                if (swInternalBehavior != null)
                {
                    foreach (var runnable in swInternalBehavior.Runnables)
                    {
                        // Both relations count: a runnable is listed whether it may enter this
                        // area or runs inside it.
                        var canEnterOrRunIn = new System.Collections.Generic.List<IExclusiveArea>(runnable.GetCanEnterExclusiveAreas());
                        canEnterOrRunIn.AddRange(runnable.GetRunsInsideExclusiveAreas());
                        foreach (var exclusiveArea in canEnterOrRunIn)
                        {
                            // Comparing through interface types is a reference comparison, so only
                            // this exact area object matches.
                            if (exclusiveArea == Element)
                            {
                                stringList.Add(runnable.ShortName.Value);
                            }
                        }
                    }
                }
                // A runnable in both lists is added twice, and Distinct collapses it. Example: R1
                // can enter the area, and R2 both can enter and runs inside it; the list is R1,
                // R2, R2, and the result is "R1, R2".
                return stringList.Count > 0 ? string.Join(", ", stringList.Distinct()) : string.Empty;
            }
        }
        [WrapperProperty]
        public string Desc
        {
            get
            {
                return Element.SdDescription.Value;
            }
        }
    }

    public class IncludedDataTypeSetWrap : ElementWrapperBase<IIncludedDataTypeSet>
    {
        [WrapperProperty(Header = "")]
        public System.Windows.Media.ImageSource Image
        {
            get
            {
                return Element.ActualWpfImage.Source;
            }
        }

        [WrapperProperty]
        public string DataTypes
        {
            get
            {
                // The referenced data types' short names are joined in the collection's order. An
                // empty set gives an empty string.
                var dataTypes = Element.DataTypeRefs.Select(autosarDataType => autosarDataType.ShortName.Value);
                return string.Join(", ", dataTypes);
            }
        }

        [WrapperProperty]
        public string LiteralPrefix
        {
            get
            {
                // A missing literal prefix shows as an empty string rather than null.
                return Element.LiteralPrefix.Value == null ? string.Empty : Element.LiteralPrefix.Value;
            }
        }

        public override void RemoveAndAddAdditionalEventHandler()
        {
            // Removing before adding keeps exactly one subscription even if this method runs
            // repeatedly, since removing an absent handler does nothing.
            Element.DataTypeRefs.CollectionChanged -= DataTypeRefsOnCollectionChanged;
            Element.DataTypeRefs.CollectionChanged += DataTypeRefsOnCollectionChanged;
            base.RemoveAndAddAdditionalEventHandler();
        }

        public override void Dispose()
        {
            // Unsubscribing stops the collection from holding this wrapper alive and from calling
            // it after disposal.
            Element.DataTypeRefs.CollectionChanged -= DataTypeRefsOnCollectionChanged;
            base.Dispose();
        }

        void DataTypeRefsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Any add, remove or reset in the data type references raises a change notification
            // for DataTypes, because that string is recomputed from the collection on each read.
            OnPropertyChanged("DataTypes");
        }
    }
}
