/*
 * Backs the property dialog of an included data type set by exposing two things: its data type
 * references as an editable grid and its literal prefix. The grid view model is built lazily and
 * listens to the element's collection changes, so edits made elsewhere also show up in it. To add
 * references, a multi-select dialog lists only classic data types. When the user confirms, the
 * reference collection is synced to the selection: new picks are added and unchecked ones are
 * removed. Removal from the grid goes through Remove and MultiRemove, which call TryRemove on the
 * same collection.
 */
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IncludedDataTypeSetSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.IncludedDataTypeSet
{
    [EntityType(typeof(IIncludedDataTypeSet))]
    [License(LicenseType.None)]
    public class IncludedDataTypeSetViewModel : EntityPropertyViewModel<IIncludedDataTypeSet,IncludedDataTypeSetView>
    {
        /// <summary>
        /// Cached grid model; it stays null until DataTypeRefs is first read.
        /// </summary>
        private GridCollectionViewModel<IAutosarDataType, AutosarDataTypeWrapper> dataTypeRefs;
        public IncludedDataTypeSetViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            ContextId = 2180;
        }

        public GridCollectionViewModel<IAutosarDataType, AutosarDataTypeWrapper> DataTypeRefs
        {
            get
            {
                // The null check means the grid is built and subscribed to CollectionChanged only
                // once per view model.
                if (dataTypeRefs == null)
                {
                    dataTypeRefs = new GridCollectionViewModel<IAutosarDataType, AutosarDataTypeWrapper>(Element.DataTypeRefs, Remove, MultiRemove, SelectDataTypeRefs, this);
                    Element.DataTypeRefs.CollectionChanged += dataTypeRefs.OnCollectionChanged;
                }
                return dataTypeRefs;
            }
        }

        /// <summary>
        /// The |= operator does not short-circuit, so every element is tried. The result is true if
        /// at least one removal succeeded and false for an empty input.
        /// </summary>
        private bool MultiRemove(IEnumerable<IAutosarDataType> elements)
        {
            bool result = false;
            foreach (IAutosarDataType element in elements)
            {
                result |= Remove(element);
            }
            return result;
        }

        private bool Remove(IAutosarDataType element)
        {
            // The element is cast with as to the collection's item type before TryRemove is
            // called.
            return Element.DataTypeRefs.TryRemove(element as IDataTypeRefs);
        }

        public string LiteralPrefix
        {
            get
            {
                return Element.LiteralPrefix.Value;
            }
            set
            {
                // The message text from TrySet is passed to UpdateErrorState together with the
                // LiteralPrefix selector, so the error is reported on that property.
                UpdateErrorState(Element.LiteralPrefix.TrySet(value).MessageText, () => Element.LiteralPrefix);
            }
        }

        private IAutosarDataType SelectDataTypeRefs()
        {
            // The current references, without duplicates, are preselected so the dialog opens
            // showing what is already in the set.
            var config = new SelectionDialogConfiguration<IAutosarDataType>
            {
                SelectionMode = SelectionMode.Multi,
                IsExpanded = true,
                PreSelectedElements = Element.DataTypeRefs.Distinct().ToList<IBaseElement>(),
                ElementFilter = type => SelectionFilterTimingEvent(type, Element),
            };
            // An activated "AutosarDataType" filter item is added. Its filter condition and its
            // default condition both accept only classic data types.
            var customertionConfig = config.InitialSelection.ActivatedFilterItems.Add("AutosarDataType");
            customertionConfig.FilterCondition = delegate (IBaseElement element, string support)
            {
                IAutosarDataType elmnt = element as IAutosarDataType;
                return (elmnt != null && elmnt.IsClassicDataType);
            };
            customertionConfig.DefaultCondition = delegate (IBaseElement element, string support)
            {
                IAutosarDataType elmnt = element as IAutosarDataType;
                return (elmnt != null && elmnt.IsClassicDataType);
            };

            var result =
 DialogManager.ShowSelectionDialog(config);
            // The result converts to bool; if it is false, the collection is left untouched.
            if (result)
            {
                IEnumerable<IAutosarDataType> elements = result.GetSelectedElements().Cast<IAutosarDataType>();
                // The set starts with every current reference. A selected element that is already
                // present is taken out of the set, and a new one is added. Whatever remains was
                // unchecked and is removed. Example: with refs {A,B} and selection {B,C}, C is
                // added, B leaves the set, and A is removed, giving {B,C}.
                HashSet<IAutosarDataType> removableMemberships = new(Element.DataTypeRefs);
                foreach (IAutosarDataType element in elements)
                {
                    if (!removableMemberships.Contains(element))
                    {
                        Element.DataTypeRefs.TryAdd((IDataTypeRefs)element, null, null);
                    }
                    else
                    {
                        removableMemberships.Remove(element);
                    }
                }
                foreach (IAutosarDataType element in removableMemberships)
                {
                    Element.DataTypeRefs.TryRemove((IDataTypeRefs)element);
                }
            }
            // The method always returns null because the collection has already been changed
            // directly above.
            return null;
        }

        /// <summary>
        /// The ownerElement parameter is ignored. Only non-null classic data types pass the filter.
        /// </summary>
        internal static bool SelectionFilterTimingEvent(IAutosarDataType type, IBaseElement ownerElement)
        {
            return type != null && type.IsClassicDataType;
        }
    }
}
