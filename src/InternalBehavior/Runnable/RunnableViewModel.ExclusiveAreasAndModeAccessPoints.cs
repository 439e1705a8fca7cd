/*
 * Backs the exclusive-area, internal-triggering-point and mode-access-point parts of a runnable's
 * property dialog. The exclusive-area list is built on first read from the runnable's runs-inside
 * and can-enter references. Each referenced area gets one wrapper, and a flag reports whether any
 * area is referenced more than once. A multi-select dialog adds new areas as can-enter and removes
 * deselected ones from both reference lists, and a separate command strips duplicate references
 * and rebuilds the list. The triggering-point and mode-access-point grids are created on first
 * access and subscribed to their model collections' change events. BeforeOpeningDialog and
 * BeforeClosingDialog attach and detach the event handlers the dialog needs.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.IB.Runnable;
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.ExclusiveArea;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.GuiFoundation.Helper;
    using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

    public partial class RunnableViewModel : NamedEntityPropertyViewModel<IRunnableEntity, RunnableView>
    {
        /// <summary>
        /// Opens the selected area's own property dialog, so a wrapper must be selected. Passing an
        /// empty property name afterwards follows the INotifyPropertyChanged convention for "all
        /// properties", so every binding on the wrapper rereads values the nested dialog may have
        /// changed.
        /// </summary>
        private void PropertiesExclusiveArea(object obj)
        {
            this.DialogManager.ShowDialog(this.SelectedExclusiveArea.Element, this, null);

            // Sync changes back to view model
            this.SelectedExclusiveArea.OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// A null field means the list has not been built yet or was dropped by
        /// ClearExclusiveAreas, and the next read rebuilds it from the model.
        /// </summary>
        public ObservableCollection<ExclusiveAreaWrapper> ExclusiveAreas
        {
            get
            {
                if (this.exclusiveAreas == null)
                {
                    this.InitializeExclusiveAreas();
                }

                return this.exclusiveAreas;
            }
        }

        private void InitializeExclusiveAreas()
        {
            this.exclusiveAreas = new ObservableCollection<ExclusiveAreaWrapper>();
            // HashSet.Add returns false for an area already seen, so the filter drops repeats
            // within a list and across both lists. Runs-inside is processed first and wins.
            // Example: runs-inside [A, A] and can-enter [A, B] give wrappers A (RunsInside) and B
            // (CanEnter).
            var processedAreas = new System.Collections.Generic.HashSet<IExclusiveArea>();
            foreach (var area in this.Element.GetRunsInsideExclusiveAreas().Where(processedAreas.Add))
            {
                this.AddExclusiveAreaWrapper(
                    area, ExclusiveAreaUsage.UsageType.RunsInside);
            }

            foreach (var area in this.Element.GetCanEnterExclusiveAreas().Where(processedAreas.Add))
            {
                this.AddExclusiveAreaWrapper(area, ExclusiveAreaUsage.UsageType.CanEnter);
            }

            // An existing selection is kept. After ClearExclusiveAreas the selection is null, so
            // the first wrapper is chosen, or null when the runnable references no areas.
            if (this.SelectedExclusiveArea == null)
            {
                this.SelectedExclusiveArea = this.exclusiveAreas.FirstOrDefault();
            }
        }

        public ExclusiveAreaWrapper SelectedExclusiveArea
        {
            get
            {
                return this.selectedExclusiveArea;
            }

            set
            {
                this.selectedExclusiveArea = value;
                this.OnPropertyChanged(() => this.SelectedExclusiveArea);
            }
        }

        private void AddExclusiveAreaWrapper(
            IExclusiveArea exclusiveArea, ExclusiveAreaUsage.UsageType usageType)
        {
            // Adds through the ExclusiveAreas property. During InitializeExclusiveAreas the field
            // is already assigned, so the getter returns it instead of starting another build.
            // Each add recomputes the duplicate flag.
            this.ExclusiveAreas.Add(new ExclusiveAreaWrapper(this.Element, exclusiveArea, usageType));

            this.RefreshExistsInvalidExclusiveAreaReferences();
        }

        /// <summary>
        /// Strips the area from both model reference lists whatever usage the wrapper shows, then
        /// removes and disposes the wrapper and recomputes the duplicate flag.
        /// </summary>
        private void DeleteExclusiveAreaWrapper(ExclusiveAreaWrapper exclusiveArea)
        {
            this.Element.RemoveCanEnterExclusiveArea(exclusiveArea.Element);
            this.Element.RemoveRunsInsideExclusiveArea(exclusiveArea.Element);
            this.ExclusiveAreas.Remove(exclusiveArea);
            exclusiveArea.Dispose();

            this.RefreshExistsInvalidExclusiveAreaReferences();
        }

        public bool ExistsInvalidExclusiveAreaReferences
        {
            get
            {
                return this.existsInvalidExclusiveAreaReferences;
            }

            // Both notifications are raised on every set, so bindings to the negated property stay
            // in step.
            set
            {
                this.existsInvalidExclusiveAreaReferences = value;
                this.OnPropertyChanged(() => this.ExistsInvalidExclusiveAreaReferences);
                this.OnPropertyChanged(() => this.NotExistsInvalidExclusiveAreaReferences);
            }
        }

        public bool NotExistsInvalidExclusiveAreaReferences => !this.ExistsInvalidExclusiveAreaReferences;

        /// <summary>
        /// Clearing disposes the old wrappers and nulls the field, and initializing then creates a
        /// new collection instance. The ExclusiveAreas notification is needed so bindings switch to
        /// that new object.
        /// </summary>
        private void RefreshExclusiveAreas()
        {
            this.ClearExclusiveAreas();
            this.InitializeExclusiveAreas();

            this.OnPropertyChanged(() => this.ExclusiveAreas);
            this.RefreshExistsInvalidExclusiveAreaReferences();
        }

        /// <summary>
        /// The set is shared by both loops, so the flag is true when an area appears twice in
        /// runs-inside, twice in can-enter, or once in each. Example: runs-inside [A] and can-enter
        /// [A] give true. The check stops at the first repeat. Empty lists give false.
        /// </summary>
        private void RefreshExistsInvalidExclusiveAreaReferences()
        {
            var referencedExclusiveAreas = new System.Collections.Generic.HashSet<IExclusiveArea>();
            foreach (var item in this.Element.GetRunsInsideExclusiveAreas())
            {
                if (!referencedExclusiveAreas.Add(item))
                {
                    this.ExistsInvalidExclusiveAreaReferences = true;
                    return;
                }
            }

            foreach (var item in this.Element.GetCanEnterExclusiveAreas())
            {
                if (!referencedExclusiveAreas.Add(item))
                {
                    this.ExistsInvalidExclusiveAreaReferences = true;
                    return;
                }
            }

            this.ExistsInvalidExclusiveAreaReferences = false;
        }

        public RelayCommand SelectExclusiveAreaCommand
        {
            get
            {
                if (this.selectExclusiveAreaCommand == null)
                {
                    this.selectExclusiveAreaCommand = new RelayCommand(this.SelectExclusiveArea);
                }

                return this.selectExclusiveAreaCommand;
            }
        }

        public RelayCommand DeleteExclusiveAreaCommand
        {
            get
            {
                if (this.deleteExclusiveAreaCommand == null)
                {
                    this.deleteExclusiveAreaCommand = new RelayCommand(this.DeleteExclusiveArea, this.CanDeleteExclusiveArea);
                }

                return this.deleteExclusiveAreaCommand;
            }
        }

        public RelayCommand DeleteInvalidExclusiveAreasCommand
        {
            get
            {
                if (this.deleteInvalidExclusiveAreasCommand == null)
                {
                    this.deleteInvalidExclusiveAreasCommand = new RelayCommand(this.DeleteInvalidExclusiveAreaReferences);
                }

                return this.deleteInvalidExclusiveAreasCommand;
            }
        }

        private void SelectExclusiveArea(object obj)
        {
            // Union of both reference lists with repeats removed. It seeds the dialog and is the
            // baseline that the result is compared against.
            var preSelected = this.Element.GetCanEnterExclusiveAreas().Concat(this.Element.GetRunsInsideExclusiveAreas()).Distinct().ToList();

            // The tree is rooted at the runnable's owner and allows several areas to be picked at
            // once.
            var config = new GuiFoundation.Helper.Dialogs.SelectionDialogConfiguration<IExclusiveArea>
            {
                PreSelectedElements = preSelected,
                RootElement = this.Element.Owner,
                ShowPropertyView = false,
                SelectionMode = GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Multi
            };

            var result = this.DialogManager.ShowSelectionDialog(config);
            // Nothing changes unless the dialog result converts to true.
            if (result)
            {
                var selected = result.GetSelectedElements().OfType<IExclusiveArea>().ToList();

                // Areas picked now but not referenced before are added to the model as can-enter
                // and get a CanEnter wrapper.
                foreach (var newExclusiveArea in selected.Where(x => !preSelected.Contains(x)))
                {
                    this.Element.AddCanEnterExclusiveArea(newExclusiveArea);
                    this.AddExclusiveAreaWrapper(newExclusiveArea, ExclusiveAreaUsage.UsageType.CanEnter);
                }

                // Previously referenced areas left unpicked are matched to their wrapper by
                // reference identity and deleted, which removes them from both lists. An area with
                // no wrapper is skipped.
                foreach (var exclusiveArea in preSelected.Where(x => !selected.Contains(x)))
                {
                    var exclusiveAreaWrapper = this.ExclusiveAreas.FirstOrDefault(x => ReferenceEquals(x.Element, exclusiveArea));
                    if (exclusiveAreaWrapper != null)
                    {
                        this.DeleteExclusiveAreaWrapper(exclusiveAreaWrapper);
                    }
                }
            }
        }

        /// <summary>
        /// Enables deletion only while a wrapper is selected. DeleteExclusiveArea repeats the check
        /// because a command can be executed without consulting CanExecute first.
        /// </summary>
        private bool CanDeleteExclusiveArea(object obj)
        {
            return this.SelectedExclusiveArea != null;
        }

        private void DeleteExclusiveArea(object obj)
        {
            if (this.SelectedExclusiveArea == null)
            {
                return;
            }

            var selectedExclusiveArea = this.SelectedExclusiveArea;

            this.DeleteExclusiveAreaWrapper(selectedExclusiveArea);
        }

        /// <summary>
        /// The same set goes to both calls, runs-inside first, so whatever the first call records
        /// in it is seen by the second. The list is then rebuilt, which also recomputes the
        /// duplicate flag.
        /// </summary>
        private void DeleteInvalidExclusiveAreaReferences(object o)
        {
            var referencedExclusiveAreas = new System.Collections.Generic.HashSet<IExclusiveArea>();
            this.Element.RemoveDuplicateExclusiveAreaReferences(this.Element.RunsInsides, referencedExclusiveAreas);
            this.Element.RemoveDuplicateExclusiveAreaReferences(this.Element.CanEnters, referencedExclusiveAreas);
            this.RefreshExclusiveAreas();
        }

        /// <summary>
        /// Built once. The factory delegate returns the new triggering point when TryAddNew
        /// succeeds and null otherwise. The grid is subscribed to the model collection's changes so
        /// it follows edits made outside the grid.
        /// </summary>
        public GridCollectionViewModel<IInternalTriggeringPoint, InternalTriggerinPointWrap> InternalTriggeringPoints
        {
            get
            {
                if (this.internalTriggeringPoints == null)
                {
                    this.internalTriggeringPoints = new GridCollectionViewModel
                        <IInternalTriggeringPoint, InternalTriggerinPointWrap>(this.Element.InternalTriggeringPoints, delegate
                        {
                            IInternalTriggeringPoint triggering = null;
                            if (this.Element.InternalTriggeringPoints.TryAddNew(out triggering))
                            {
                                return triggering;
                            }

                            return null;
                        }, this);
                    this.Element.InternalTriggeringPoints.CollectionChanged += this.internalTriggeringPoints.OnCollectionChanged;
                }

                return this.internalTriggeringPoints;
            }
        }

        /// <summary>
        /// Created once. It is enabled only while the runnable is writeable.
        /// </summary>
        public System.Windows.Input.ICommand SelectModeAccessPointCommand
        {
            get
            {
                return this.selectModeAccessPointCommand ??
                       (this.selectModeAccessPointCommand = new GuiFoundation.Helper.RelayCommand(
                           this.SelectModeAccessPoints, this.CanSelectModeAccessPoints));
            }
        }

        public System.Windows.Input.ICommand GenerateModeAccessPointNamesCommand
        {
            get
            {
                return this.generateModeAccessPointCommand ??
                       (this.generateModeAccessPointCommand = new GuiFoundation.Helper.RelayCommand(
                           this.GenerateModeAccessNames, this.CanGenerateModeAccessNamesPoint));
            }
        }

        /// <summary>
        /// Changes are applied only after the dialog is confirmed. The notification makes bindings
        /// reread the name-generation command, whose enabled state depends on whether any mode
        /// access points exist.
        /// </summary>
        private void SelectModeAccessPoints(object obj)
        {
            var selectionDialog = new ModeAccessPointSelectionDialog(this.Element);
            if (this.DialogManager.ShowSelectionDialog(selectionDialog))
            {
                selectionDialog.ApplyChanges();
                this.OnPropertyChanged("GenerateModeAccessPointNamesCommand");
            }
        }

        private bool CanSelectModeAccessPoints(object obj)
        {
            return (bool)this.Element.CheckIsWriteable();
        }

        public System.Windows.Input.ICommand DeleteModeAccessPointCommand
        {
            get
            {
                return this.deleteModeAccessPointCommand ??
                       (this.deleteModeAccessPointCommand = new GuiFoundation.Helper.RelayCommand(
                           this.DeleteModeAccessPoint, this.CanDeleteModeAccessPoint));
            }
        }

        /// <summary>
        /// Each mode access point tries to set a generated short name, and its wrapper then
        /// announces ShortName so the grid cell shows the new value.
        /// </summary>
        private void GenerateModeAccessNames(object obj)
        {
            foreach (var wrapper in this.ModeAccessPoints)
            {
                wrapper.Element.TrySetGeneratedShortName();
                wrapper.OnPropertyChanged("ShortName");
            }
        }

        private bool CanGenerateModeAccessNamesPoint(object obj)
        {
            return this.ModeAccessPoints.Count > 0;
        }

        /// <summary>
        /// Delegates to the grid's own delete command with the same parameter, then re-announces
        /// the name-generation command because the point count may now be zero.
        /// </summary>
        private void DeleteModeAccessPoint(object obj)
        {
            this.ModeAccessPoints.DeleteElementCommand.Execute(obj);
            this.OnPropertyChanged("GenerateModeAccessPointNamesCommand");
        }

        /// <summary>
        /// Deletion needs both the grid's own delete condition and a writeable runnable.
        /// </summary>
        private bool CanDeleteModeAccessPoint(object obj)
        {
            return (this.ModeAccessPoints.DeleteElementCommand.CanExecute(obj) &&
                    (bool)this.Element.CheckIsWriteable());
        }

        /// <summary>
        /// Unlike the triggering-point grid, the factory here returns AddNew's result directly.
        /// </summary>
        public GridCollectionViewModel<IModeAccessPoint, ModeAccessPointWrapper> ModeAccessPoints
        {
            get
            {
                if (this.modeAccessPoints == null)
                {
                    this.modeAccessPoints =
                        new GridCollectionViewModel<IModeAccessPoint, ModeAccessPointWrapper>(
                            this.Element.ModeAccessPoints, () => { return this.Element.ModeAccessPoints.AddNew(); }, this);
                    this.Element.ModeAccessPoints.CollectionChanged += this.modeAccessPoints.OnCollectionChanged;
                }

                return this.modeAccessPoints;
            }
        }

        /// <summary>
        /// Looks two ownership levels above the runnable and tests whether that object is an
        /// NvBlockSwComponentType.
        /// </summary>
        public bool IsNvBlockSwc
        {
            get
            {
                return this.Element.Owner.Owner is DomainModel.AUTOSAR.SWComponentTemplate.Components.INvBlockSwComponentType;
            }
        }

        public bool IsNotNvBlockSwc
        {
            get
            {
                return !this.IsNvBlockSwc;
            }
        }

        /// <summary>
        /// Handlers are attached before the base class runs its own opening steps.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            this.AddEntityPropertyChangedEvent();
            this.AddShortNameChangedEvent();
            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// Reverses the opening steps: the short-name handler is removed directly, and
        /// AddEntityPropertyChangedEvent is called with true here and without an argument on
        /// opening. The server-call-point grid is then released before the base class runs.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            this.Element.ShortName.PropertyChanged -= this.OnShortNameChanged;
            this.AddEntityPropertyChangedEvent(true);
            this.ClearServerCallPointCollection();
            base.BeforeClosingDialog();
        }

        /// <summary>
        /// The selection is cleared first. The wrappers are copied before the field is nulled,
        /// because reading ExclusiveAreas afterwards would build a fresh list. If nothing was built
        /// yet, the copy itself triggers a build whose wrappers are then disposed.
        /// </summary>
        private void ClearExclusiveAreas()
        {
            this.SelectedExclusiveArea = null;
            var oldExclusiveAreas = this.ExclusiveAreas.ToList();
            this.exclusiveAreas = null;
            foreach (var oldExclusiveArea in oldExclusiveAreas)
            {
                oldExclusiveArea.Dispose();
            }
        }

        /// <summary>
        /// Disposes every existing data-access item when there are any, then always reinitializes
        /// the collection.
        /// </summary>
        private void ClearDataAccesses()
        {
            if (this.dataAccess != null)
            {
                foreach (var receive in this.dataAccess)
                {
                    receive.Dispose();
                }
            }

            this.InitializeDataAccesses();
        }

        /// <summary>
        /// The handler is removed from the operations collection before disposal, so that
        /// collection no longer calls into the disposed grid. The event unhook runs even when no
        /// grid exists, and the field is reset to null afterwards.
        /// </summary>
        private void ClearServerCallPointCollection()
        {
            if (this.serverCallPoint != null)
            {
                this.operations.CollectionChanged -= this.serverCallPoint.OnCollectionChanged;
                this.serverCallPoint.Dispose();
            }

            this.UnhookServerCallPointEventHandler();
            this.serverCallPoint = null;
        }
    }
}
