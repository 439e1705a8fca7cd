/*
 * Backs a grid tab listing the data type mapping sets held in a list descriptor. The grid view
 * model follows the descriptor through its CollectionChanged event, and commands delete, open
 * properties of, or auto-assign mappings for the selected sets. New entries come from a
 * single-selection dialog whose result replaces the whole list. Auto assignment fills a set of
 * application data types through a caller-supplied gatherer and hands it to each selected mapping
 * set, asking first when a set is used more than once. Dispose unhooks the event and releases the
 * grid and commands; the object cannot be used afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using System.Collections;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.Core;
using static torneTec.SystemDesk.Core.MessageHelper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CompositionSw;
 
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition
{
    /// <summary>
    /// Internal model of the viewmodel for the GridCollectionViewModel
    /// </summary>
    public class DataMappingSetTabViewModelImpl : IDisposable
    {
        #region Fields

        /// <summary>
        /// Receives this class's remove, multi-remove and create callbacks, so removals and
        /// additions started from the grid go through the descriptor.
        /// </summary>
        GridCollectionViewModel<IDataTypeMappingSet, DataTypeMappingRefWrapper> dataTypeMappingRefs;
        private IARListDescriptor<IDataTypeMappingSet> descriptor;
        private IPropertyViewModel owner;
        /// <summary>
        /// Fills the given set with application data types; in this class it is always called with
        /// a null behavior.
        /// </summary>
        private Action<HashSet< IApplicationDataType> , IInternalBehavior> gatherer;

        /// <summary>
        /// False after construction; only AutoAssign sets it to true.
        /// </summary>
        private bool displayHint;

        #endregion
        #region Ctor
        internal DataMappingSetTabViewModelImpl(IPropertyViewModel owner, IARListDescriptor<IDataTypeMappingSet> set, Action<HashSet<IApplicationDataType>, IInternalBehavior> gatherer)
        {
            this.descriptor = set;
            this.DeleteCommand = new RelayCommand(Delete, CanDelete);
            this.NewElementCommand = new RelayCommand(NewElement, CanNewElement);
            this.PropertiesCommand = new RelayCommand(Properties, CanProperties);
            this.AutoAssignCommand = new RelayCommand(AutoAssign, CanAutoAssign);
            dataTypeMappingRefs = new GridCollectionViewModel<IDataTypeMappingSet, DataTypeMappingRefWrapper>(set, RemoveElement, MultiRemoveElement,NewElementWrapper,owner);
            // Keeps the grid in step with the descriptor; Dispose removes this exact handler
            // before disposing the grid.
            this.descriptor.CollectionChanged += dataTypeMappingRefs.OnCollectionChanged;
            this.gatherer = gatherer;
            this.owner = owner;
            DisplayHint = false;
        }

        #endregion
 

        /// <summary>
        /// The data for the presentation of the Grid
        /// </summary>
        public GridCollectionViewModel<IDataTypeMappingSet, DataTypeMappingRefWrapper> DataTypeMappingRefs
        {
            get
            {
                return dataTypeMappingRefs;
            }
        }


        #region delegates
 
        private bool RemoveElement(IDataTypeMappingSet element)
        {
            return descriptor.TryRemove(element);
        }

        /// <summary>
        /// The result of each TryRemove is ignored, and the method reports true whatever happened.
        /// </summary>
        private bool MultiRemoveElement(IEnumerable<IDataTypeMappingSet> elements)
        {
            foreach (var elem in elements)
            {
                descriptor.TryRemove(elem);
            }
            return true;
        }
        #endregion

        public void Dispose()
        {
            // Unsubscribe first so the descriptor no longer calls into the grid once it is
            // disposed.
            this.descriptor.CollectionChanged -= dataTypeMappingRefs.OnCollectionChanged;
            dataTypeMappingRefs.Dispose();
            dataTypeMappingRefs = null;

            this.DeleteCommand.Dispose();
            this.NewElementCommand.Dispose();
            this.PropertiesCommand.Dispose();
            this.AutoAssignCommand.Dispose();
            this.gatherer = null;
            this.descriptor = null;
            this.owner = null;
        }


        #region Commands

        public RelayCommand DeleteCommand
        {
            get;
            set;
        }

        private void Delete(object obj)
        {
            // Only reachable when CanDelete holds, which guarantees a selected element.
            this.dataTypeMappingRefs.SelectedElement.Element.Delete();
        }

        private bool CanDelete(object obj)
        {
            return dataTypeMappingRefs.SelectedElement != null && dataTypeMappingRefs.SelectedElement.Element.CheckDelete();
        }

        public RelayCommand NewElementCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Returns null because NewElement has already updated the descriptor and refreshed the
        /// grid itself.
        /// </summary>
        private IDataTypeMappingSet NewElementWrapper()
        {
            this.NewElement(null);
            return null;
        }

        private void NewElement(object obj)
        {
            // Preselects the current distinct entries so the dialog opens showing the present
            // choice.
            SelectionDialogConfiguration<IDataTypeMappingSet> config = new SelectionDialogConfiguration<IDataTypeMappingSet>
            {
                IsExpanded=true,
                SelectionMode = GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Single,
                PreSelectedElements =this.descriptor.Distinct()
            };

            var result = this.owner.DialogManager.ShowSelectionDialog(config);
            // The result is tested as a boolean, so the list changes only when the dialog reports
            // success.
            if (result)
            {
                // Clearing before adding replaces the list rather than appending to it: with A and
                // B listed and C selected, the list becomes just C.
                this.descriptor.TryClear();
                foreach (var item in result.GetSelectedElements().Cast<IDataTypeMappingSet>())
                {
                    this.descriptor.TryAdd(item);
                }
                this.dataTypeMappingRefs.Refresh();
            }
        }

        /// <summary>
        /// Enabled only if the descriptor may be cleared, since NewElement always clears it.
        /// </summary>
        private bool CanNewElement(object obj)
        {
            return this.descriptor.CheckClear();
        }

        public RelayCommand PropertiesCommand
        {
            get;
            set;
        }

        private void Properties(object obj)
        {
            this.owner.DialogManager.ShowDialog(this.dataTypeMappingRefs.SelectedElement.Element, this.owner);
            // Refreshes so that changes made in the properties dialog appear in the grid.
            this.dataTypeMappingRefs.Refresh();

        }

        private bool CanProperties(object obj)
        {
            return CanDelete(null);
        }

        public RelayCommand AutoAssignCommand
        {
            get;
            set;
        }

        private void AutoAssign(object obj)
        {
            // If any selected set is referenced more than once, the user is asked; choosing No
            // stops the whole auto assignment.
            if (DataTypeMappingRefs.SelectedElements.OfType<DataTypeMappingRefWrapper>().Any(i=>i.Element.GetUsageCount()>1))
            {
                if (AbortForMultiReference())
                {
                    return;
                }
            }
            // UpdateDataMappings always returns false, so the loop visits every selected wrapper
            // and the hint is set afterwards.
            if (this.DataTypeMappingRefs.SelectedElements.Count>1)
            {
                foreach (DataTypeMappingRefWrapper item in this.DataTypeMappingRefs.SelectedElements)
                {
                     if (UpdateDataMappings(item))
                    {
                        return;
                    }
                }
            }
            else
            {
                if (this.DataTypeMappingRefs.SelectedElement is DataTypeMappingRefWrapper)
                {
                    if (this.UpdateDataMappings((DataTypeMappingRefWrapper)this.DataTypeMappingRefs.SelectedElement))
                    {
                        return;
                    }
                }
            }

            //Auto assignment was successful
            this.DisplayHint = true;
            // Notifies the owner after DisplayHint changes so the view can show the hint.
            this.owner.OnPropertyChanged("");
        }

        private bool UpdateDataMappings(DataTypeMappingRefWrapper dataTypeMappingRefWrapper)
        {
            var dataMappingSet = dataTypeMappingRefWrapper.Element;

            // A fresh set on each call, so every mapping set receives the full gathered collection
            // without leftovers from earlier calls.
            var applicationDataTypes = new HashSet<IApplicationDataType>();
            this.gatherer(applicationDataTypes, null);
            dataMappingSet.TryUpdateDataMappings(applicationDataTypes);
            return false;
        }

        private bool AbortForMultiReference()
        {
            // No is the default button, and the method returns true only when No is the answer,
            // which makes the caller abort.
            SubmittedMessageAdapter submittedMessage = SoftwareSystemsMessages.CancelDataTypeMappingSetUpdateMessage().Submit();
            submittedMessage.SetDefaultButton(DialogResultCode.No);
            return submittedMessage.Display().DialogResult == DialogResultCode.No;
        }

        private bool CanAutoAssign(object obj)
        {
            // Same test as CanDelete: a selection that may be deleted.
            return dataTypeMappingRefs.SelectedElement != null && dataTypeMappingRefs.SelectedElement.Element.CheckDelete();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Wether the Hint is to display or not
        /// </summary>
        public bool DisplayHint
        {
            get
            {
                return displayHint;
            }

            set
            {
                displayHint = value;
            }
        }
        #endregion


  

    }

}
