/*
 * Backs the property dialog of an AUTOSAR engineering object: short label, category, domain, a
 * grid of file URIs and a grid of revision labels, each read from the element and written back
 * through its Try methods. Both grids are created lazily on first access and get their add and
 * delete callbacks from this class; a later tab change refreshes whichever grids exist. File URIs
 * are stored in a form the working-directory manager derives from the project folder and name, and
 * they are resolved back the same way before a file is checked or opened. Setter failures become
 * field errors, and add failures are shown as messages.
 */
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.DependencyOnArtifact;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using torneTec.SystemDesk.GuiFoundation.Helper.Logic;
using torneTec.SystemDesk.GuiFoundation.ViewModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Implementation
{
    [EntityType(typeof(IAutosarEngineeringObject))]
    public class AutosarEngineeringObjectViewModel : GeneralEntityPropertyViewModel<IAutosarEngineeringObject, AutosarEngineeringObjectView>
    {
        private RelayCommand customFileAttributeOpenCommand;
        private AutosarEngineeringObjectUriElementWrap selectedCustomFileAttribute;
        private SpecialRevisionLabelGridCollectionViewModel<string, RevisionElementWrap> revisions;
        private GridCollectionViewModel<string, AutosarEngineeringObjectUriElementWrap> uris;

        /// <summary>
        /// Fixed identifiers handed to the base dialog; this class does not interpret their values.
        /// </summary>
        public AutosarEngineeringObjectViewModel()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 2240;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
        }

        /// <summary>
        /// Reading this creates the Uris grid if needed, so the command always belongs to the
        /// current grid.
        /// </summary>
        public ICommand NewCustomFileAttributeCommand => this.Uris.NewElementCommand;

        #region File Attribute

        public ICommand CustomFileAttributeOpenCommand => this.customFileAttributeOpenCommand
               ?? (this.customFileAttributeOpenCommand = new RelayCommand(
                    this.OpenFile,
                    this.CanOpenFile));

        /// <summary>
        /// Enabled only when exactly one URI is selected and its resolved path exists on disk; any
        /// exception thrown while resolving disables the command instead of reaching the UI.
        /// </summary>
        private bool CanOpenFile(object x)
        {
            try
            {
                if (this.SelectedCustomFileAttribute == null || this.Uris.SelectedElements.Count > 1)
                {
                    return false;
                }

                var currentProject = this.Element.GetProject();
                if (File.Exists(ServiceProvider.TryGetService<IWorkingDirectoryManager>().ResolveWorkingDirectory(this.SelectedCustomFileAttribute.Element, Path.GetDirectoryName(currentProject.File.Value), currentProject.Name.Value)))
                {
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves the selected entry the same way as CanOpenFile and starts it with shell
        /// execution, so the operating system opens it with its associated program. An error while
        /// starting the process produces no message; an error while getting the project, its name
        /// or its file is shown as a generic error.
        /// </summary>
        private void OpenFile(object obj)
        {
            if (this.SelectedCustomFileAttribute != null)
            {
                string filepath = this.SelectedCustomFileAttribute.Element;

                try
                {
                    var currentProject = this.Element.GetProject();
                    string projectName = currentProject.Name.Value;
                    string projectFile = currentProject.File.Value;
                    try
                    {
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = ServiceProvider.TryGetService<IWorkingDirectoryManager>().ResolveWorkingDirectory(filepath, Path.GetDirectoryName(projectFile), projectName),
                            UseShellExecute = true
                        });
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception e)
                {
                    SoftwareSystemsMessages.GenericErrorMessage(e.Message).Submit().Display();
                }
            }
        }

        public ICommand DeleteCustomFileAttributeCommand => this.Uris.DeleteElementCommand;

        /// <summary>
        /// Holds the single row the open command acts on; setting it raises no change notification.
        /// </summary>
        public AutosarEngineeringObjectUriElementWrap SelectedCustomFileAttribute
        {
            get
            {
                return this.selectedCustomFileAttribute;
            }

            set
            {
                this.selectedCustomFileAttribute = value;
            }
        }
        #endregion

        public string ShortLabel
        {
            get { return this.Element.ShortLabel.Value; }
            set
            {
                // PropertyChanged is raised whether or not TrySet succeeded, so the view re-reads
                // the element's current value, and the result's message text goes to
                // UpdateErrorState for this field.
                var result = this.Element.ShortLabel.TrySet(value);
                this.UpdateErrorState(result.MessageText, "ShortLabel");
                this.OnPropertyChanged("ShortLabel");
            }
        }

        public object Categories
        {
            // Recomputed from the element on each read, so the list follows the element's current
            // state.
            get { return this.Element.GetValidCategories(); }
        }

        public string Category
        {
            get { return this.Element.Category.Value; }
            set
            {
                // Goes through the element's TrySetCategory rather than the property's own TrySet,
                // unlike ShortLabel and Domain.
                var result = this.Element.TrySetCategory(value);
                this.UpdateErrorState(result.MessageText, "Category");
                this.OnPropertyChanged("Category");
            }
        }
        public string Domain
        {
            get { return this.Element.Domain.Value; }
            set
            {
                var result = this.Element.Domain.TrySet(value);
                this.UpdateErrorState(result.MessageText, "Domain");
                this.OnPropertyChanged("Domain");
            }
        }

        /// <summary>
        /// Looked up from the element on every read; the URI row wrappers use it to resolve their
        /// paths.
        /// </summary>
        internal IProject CurrentProject
        {
            get
            {
                return this.Element.GetProject();
            }
        }

        public GridCollectionViewModel<string, AutosarEngineeringObjectUriElementWrap> Uris
        {
            get
            {
                // The grid is bound to the element's URI collection and set to refresh after
                // deletions. The add delegate below adds the files itself and returns string.Empty
                // in both branches, so new rows appear through the Refresh call rather than
                // through the return value.
                return this.uris ?? (this.uris = new GridCollectionViewModel<string, AutosarEngineeringObjectUriElementWrap>(
                                                    this.Element.EngineeringObjectFileUris,
                                                    this.DeleteUri,
                                                    this.DeleteUris,
                                                    () =>
                                                    {
                                                        var fileDialogConfiguration = new OpenFileDialogConfiguration
                                                        {
                                                            Multiselect = true,
                                                            Title = Resources.AddFilesDialogTitle,
                                                            Filter = "All files (*.*)|*.*"
                                                        };

                                                        // Multiselect lets one dialog add several files; if
                                                        // the dialog is not confirmed, nothing is added.
                                                        var fileDialogResult = this.DialogManager.ShowOpenFileDialog(PersistentFileDialogCategories.None, fileDialogConfiguration);

                                                        if (fileDialogResult)
                                                        {
                                                            foreach (var fileName in fileDialogResult.FileNames)
                                                            {
                                                                var currentProject = this.Element.GetProject();

                                                                // Each chosen absolute path is converted against the
                                                                // project folder and name before it is stored, the
                                                                // counterpart of the resolution used by CanOpenFile,
                                                                // OpenFile and the row wrappers.
                                                                var replaceprojectDir = ServiceProvider.TryGetService<IWorkingDirectoryManager>()
                                                                            .ReplaceProjectDirWorkingDirectoryValueByProjectDirWorkingDirectory(fileName, Path.GetDirectoryName(currentProject.File.Value), currentProject.Name.Value);
                                                                var result = this.Element.EngineeringObjectFileUris.TryAdd(replaceprojectDir);

                                                                // A rejected file shows its message, and the loop
                                                                // goes on with the remaining files.
                                                                if (!result)
                                                                {
                                                                    result.Message.Submit().Display();
                                                                }
                                                            }
                                                            this.uris.Refresh();
                                                            return string.Empty;
                                                        }
                                                        return string.Empty;
                                                    },
                                                    this)
                                                {ForceRefreshAfterDeletion = true});
            }
        }

        /// <summary>
        /// The removal result converts to bool for the grid; the grid is refreshed even when
        /// nothing was removed.
        /// </summary>
        private bool DeleteUri(string uri)
        {
            var result = this.Element.EngineeringObjectFileUris.TryRemove(uri);
            this.Uris.Refresh();
            return result;
        }

        private bool DeleteUris(IEnumerable<string> uriElements)
        {
            // The non-short-circuit | calls TryRemove for every entry and yields true if any
            // removal succeeded: results false, true, false give false|false|true|false = true.
            bool result = uriElements.Aggregate(false, (current, uriElement) => current | this.Element.EngineeringObjectFileUris.TryRemove(uriElement));
            this.Uris.Refresh();
            return result;
        }

        public GridCollectionViewModel<string, RevisionElementWrap> Revisions
        {
            get
            {
                // Uses the special grid type. Its add delegate opens a modal RevisionLabelView
                // whose view model checks the input with RevisionLabels.CanAdd before TryAdd is
                // attempted.
                return this.revisions ?? (this.revisions = new SpecialRevisionLabelGridCollectionViewModel<string, RevisionElementWrap>(
                                                                        this.Element.RevisionLabels,
                                                                        this.DeleteRevision,
                                                                        this.DeleteRevisions,
                                                                        () =>
                                                                        {
                                                                            var dialog = new RevisionLabelView();
                                                                            var viewModel = new RevisionLabelViewModel(this.Element.RevisionLabels.CanAdd);
                                                                            var result = viewModel.ShowDialog(dialog);
                                                                            // ShowDialog returns a nullable bool, and only an
                                                                            // explicit true counts as confirmed; otherwise
                                                                            // string.Empty is returned.
                                                                            if (result != null && (bool)result)
                                                                            {
                                                                                var res = this.Element.RevisionLabels.TryAdd(viewModel.RevisionLabel);

                                                                                if (!res)
                                                                                {
                                                                                    res.Message.Submit().Display();
                                                                                }
                                                                                // The entered label is returned even if TryAdd
                                                                                // rejected it, after its message has been shown.
                                                                                return viewModel.RevisionLabel;
                                                                            }

                                                                            return string.Empty;
                                                                        },
                                                                        this) { ForceRefreshAfterDeletion = true });
            }
        }

        private bool DeleteRevision(string revision)
        {
            var result = this.Element.RevisionLabels.TryRemove(revision);

            return result;
        }

        private bool DeleteRevisions(IEnumerable<string> revisionElements)
        {
            // Seeded with true and combined with the non-short-circuit &, so every label is
            // attempted and the result is true only if all removals succeeded: true, false, true
            // gives false.
            return revisionElements.Aggregate(true, (current, revision) => current & this.DeleteRevision(revision));
        }

        /// <summary>
        /// Only grids that already exist are refreshed, so switching tabs never forces their
        /// construction.
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            base.OnSelectedTabChange();

            if (this.uris != null)
            {
                this.uris.Refresh();
            }

            if (this.revisions != null)
            {
                this.revisions.Refresh();
            }
        }
    }
}
