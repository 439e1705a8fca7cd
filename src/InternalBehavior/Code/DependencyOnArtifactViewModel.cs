/*
 * Backs the property dialog for a dependency on an artifact. It exposes the artifact descriptor's
 * short label, category and domain as validated, bindable strings, and two editable grids over the
 * descriptor's engineering-object file URIs and revision labels. The short label, category and
 * domain accessors create the descriptor on first use if it is absent. The grids and the
 * categories list read it directly, so they assume one of those accessors has already run. File
 * URIs are resolved to a path through IWorkingDirectoryManager, using the project file's directory
 * and the project name, both when checking whether a file can be opened and when opening it with
 * the shell.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Code
{
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.WorkingDirectory;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Implementation;
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.DependencyOnArtifact;
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages;
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.DomainModel.EntityFoundation;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
    using torneTec.SystemDesk.GuiFoundation.Helper;
    using torneTec.SystemDesk.GuiFoundation.Controls;
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
    using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;

    [EntityType(typeof(IDependencyOnArtifact))]
    [License(Components.LicenseType.Activated)]
    public partial class DependencyOnArtifactViewModel : NamedEntityPropertyViewModel<IDependencyOnArtifact, DependencyOnArtifactView>
    {
        #region Fields
        /// <summary>
        /// Backing field for SelectedElement, the revision row currently selected in the grid.
        /// </summary>
        private RevisionElementWrap selectedElement;

        /// <summary>
        /// Created lazily by FileAttributeOpenCommand, so one command instance serves every
        /// binding.
        /// </summary>
        private RelayCommand customFileAttributeOpenCommand;
        private AutosarEngineeringObjectUriElementWrap selectedFileAttribute;
        /// <summary>
        /// Both grid view models are built on first access of Revisions or Uris and reused
        /// afterwards.
        /// </summary>
        private SpecialRevisionLabelGridCollectionViewModel<string, RevisionElementWrap> revisions;
        private GridCollectionViewModel<string, AutosarEngineeringObjectUriElementWrap> uris;
        #endregion Fields

        #region Commands

        /// <summary>
        /// Command for creating a new fileAttribute (AttributeCategory).
        /// </summary>
        public ICommand NewFileAttributeCommand => Uris.NewElementCommand;

        /// <summary>
        /// Gets or sets the selected FileAttribute.
        /// </summary>
        public AutosarEngineeringObjectUriElementWrap SelectedFileAttribute
        {
            get => selectedFileAttribute;
            set => selectedFileAttribute = value;
        }

        /// <summary>
        /// Command to open the file (programm) that is associated with the file attribute.
        /// </summary>
        public ICommand FileAttributeOpenCommand =>
            customFileAttributeOpenCommand ??= new RelayCommand(OpenFile, CanOpenFile);

        /// <summary>
        /// Enables opening only when a file attribute is selected, no more than one row is
        /// selected, and the URI resolves to an existing file. The URI is resolved against the
        /// project file's directory and the project name, with the five trailing arguments left
        /// empty. Any exception during lookup or resolution is swallowed and treated as not
        /// openable.
        /// </summary>
        private bool CanOpenFile(object x)
        {
            try
            {
                if (SelectedFileAttribute is null || Uris.SelectedElements.Count > 1)
                {
                    return false;
                }
                var project = (((IBaseElement)Element).GetProject());
                return System.IO.File.Exists(ServiceProvider.TryGetService<IWorkingDirectoryManager>().ResolveWorkingDirectory(
                    SelectedFileAttribute.Element,
                    System.IO.Path.GetDirectoryName(project.File.Value), project.Name.Value, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Uses the same resolution as CanOpenFile and hands the result to the shell, which opens
        /// it in the program associated with its file type.
        /// </summary>
        private void OpenFile(object obj)
        {
            if (SelectedFileAttribute is null)
            {
                return;
            }

            string uri = SelectedFileAttribute.Element;
            // The outer handler only reports failures in reading the project, its name or its
            // file. Errors from resolving the URI or starting the process are caught by the inner
            // block and ignored without a message.
            try
            {
                var project = (((IBaseElement)Element).GetProject());
                var projectName = project.Name.Value;
                var projectPath = project.File.Value;
                try
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(ServiceProvider.TryGetService<IWorkingDirectoryManager>().ResolveWorkingDirectory(
                        uri,
                        System.IO.Path.GetDirectoryName(projectPath), projectName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty))
                    { UseShellExecute = true });
                }
                catch { }
            }
            catch (Exception ex)
            {
                SoftwareSystemsMessages.GenericErrorMessage(ex.Message).Submit().Display();
            }
        }
        
        /// <summary>
        /// Command for deleting a fileAttribute (AttributeCategory).
        /// </summary>
        public ICommand DeleteFileAttributeCommand => Uris.DeleteElementCommand;

        /// <summary>
        /// Sets the selected revision element.
        /// </summary>
        public RevisionElementWrap SelectedElement
        {
            get => selectedElement;
            // Unlike SelectedFileAttribute, this setter raises PropertyChanged, so bindings see
            // the new revision selection.
            set
            {
                selectedElement = value;
                OnPropertyChanged(nameof(SelectedElement));
            }
        }

        #endregion Commands

        #region Element Properties

        /// <summary>
        /// Gets or sets the shortLabel of the engineeringObject of the ArtifactDescriptor of this DependencyOnArtifactViewModel
        /// </summary>
        public string ArtifactDescriptorShortLabel
        {
            // Reading creates an empty artifact descriptor through SetNew when none exists, so
            // merely displaying the value can add a descriptor to the model. The category and
            // domain accessors follow the same rule.
            get
            {
                if (Element.ArtifactDescriptor.Value == null)
                {
                    Element.ArtifactDescriptor.SetNew();
                }
                return Element.ArtifactDescriptor.Value.ShortLabel.Value;
            }
            // TrySet's message text is passed to UpdateErrorState keyed by this property's name.
            // Change notification is raised whether or not the value was accepted.
            set
            {
                if (Element.ArtifactDescriptor.Value == null)
                {
                    Element.ArtifactDescriptor.SetNew();
                }
                UpdateErrorState(
                    Element.ArtifactDescriptor.Value.ShortLabel.TrySet(value).MessageText,
                    nameof(ArtifactDescriptorShortLabel));
                OnPropertyChanged(nameof(ArtifactDescriptorShortLabel));
            }
        }

        /// <summary>
        /// Gets or sets the category of the engineeringObject of the ArtifactDescriptor of this DependencyOnArtifactViewModel
        /// </summary>
        public string ArtifactDescriptorCategory
        {
            get
            {
                if (Element.ArtifactDescriptor.Value == null)
                {
                    Element.ArtifactDescriptor.SetNew();
                }
                return Element.ArtifactDescriptor.Value.Category.Value;
            }
            set
            {
                if (Element.ArtifactDescriptor.Value == null)
                {
                    Element.ArtifactDescriptor.SetNew();
                }
                // Category is set through the descriptor's TrySetCategory, rather than through
                // Category.TrySet as the short label and domain are.
                UpdateErrorState(
                    Element.ArtifactDescriptor.Value.TrySetCategory(value).MessageText,
                    nameof(ArtifactDescriptorCategory));
                OnPropertyChanged(nameof(ArtifactDescriptorCategory));
            }
        }

        /// <summary>
        /// Gets the list of possible categories of this DependencyOnArtifactViewModel
        /// </summary>
        public object ArtifactDescriptorCategories => Element.ArtifactDescriptor.Value.GetValidCategories();
        
        /// <summary>
        /// Gets or sets the domain of the engineeringObject of the ArtifactDescriptor of this DependencyOnArtifactViewModel
        /// </summary>
        public string ArtifactDescriptorDomain
        {
            get
            {
                if (Element.ArtifactDescriptor.Value == null)
                {
                    Element.ArtifactDescriptor.SetNew();
                }
                return Element.ArtifactDescriptor.Value.Domain.Value;
            }
            set
            {
                if (Element.ArtifactDescriptor.Value == null)
                {
                    Element.ArtifactDescriptor.SetNew();
                }
                UpdateErrorState(
                    Element.ArtifactDescriptor.Value.Domain.TrySet(value).MessageText,
                    nameof(ArtifactDescriptorDomain));
                OnPropertyChanged(nameof(ArtifactDescriptorDomain));
            }
        }

        /// <summary>
        /// Same project lookup that the file-opening and file-adding code performs inline.
        /// </summary>
        internal IProject CurrentProject => (((IBaseElement)Element).GetProject());


        /// <summary>
        /// Lazily builds the URI grid over the descriptor's EngineeringObjectFileUris, with single
        /// and bulk delete callbacks and an add callback. It reads ArtifactDescriptor.Value
        /// directly, so the descriptor must already exist.
        /// </summary>
        public GridCollectionViewModel<string, AutosarEngineeringObjectUriElementWrap> Uris
        {
            get
            {
                return uris ??= (new GridCollectionViewModel<string, AutosarEngineeringObjectUriElementWrap>(
                    Element.ArtifactDescriptor.Value.EngineeringObjectFileUris,
                    DeleteUri,
                    DeleteUris,
                    (() =>
                    {
                        // The add callback lets the user pick several files at once from an
                        // open-file dialog with an all-files filter.
                        OpenFileDialogConfiguration configuration = new OpenFileDialogConfiguration
                        {
                            Multiselect = true
                        };
                        configuration.Title = Properties.Resources.AddFilesDialogTitle;
                        configuration.Filter = "All files (*.*)|*.*";
                        OpenFileDialogResult result = DialogManager.ShowOpenFileDialog(PersistentFileDialogCategories.None, configuration);
                        if (result)
                        {
                            foreach (string file in result.FileNames)
                            {
                              
                                // Each chosen path is rewritten by the working-directory manager
                                // using the project directory and name before being added. The
                                // stored value is what CanOpenFile and OpenFile later pass to
                                // ResolveWorkingDirectory.
                                var project = (((IBaseElement)Element).GetProject());
                                var wdUri = ServiceProvider.TryGetService<IWorkingDirectoryManager>().ReplaceProjectDirWorkingDirectoryValueByProjectDirWorkingDirectory(file, System.IO.Path.GetDirectoryName(project.File.Value), project.Name.Value);
                                ElementCheckResult addResult = Element.ArtifactDescriptor.Value.EngineeringObjectFileUris.TryAdd(wdUri);
                                // A rejected file shows its check message, and the loop continues
                                // with the remaining files.
                                if (!addResult)
                                {
                                    addResult.Message.Submit().Display();
                                }
                            }
                            // The grid is refreshed once after all adds. The lambda can use the
                            // uris field because it only runs after the ??= assignment has stored
                            // the grid.
                            uris.Refresh();
                        }
                        // The files were already added to the model above, and the callback always
                        // returns string.Empty.
                        return string.Empty;
                    }), this) { ForceRefreshAfterDeletion = true });
            }
        }


        /// <summary>
        /// Refreshes the grid after every removal, so a bulk delete of n URIs refreshes n times.
        /// </summary>
        private bool DeleteUri(string uri)
        {
            var result = Element.ArtifactDescriptor.Value.EngineeringObjectFileUris.TryRemove(uri);
            Uris.Refresh();
            return result;
        }
        private bool DeleteUris(IEnumerable<string> uriElements)
        {
            // The non-short-circuit & calls DeleteUri for every URI even after a failure. The
            // result is true only if all removals succeeded, and true for an empty list. For a, b,
            // c with b failing: true&true=true, true&false=false, false&true=false, and c is still
            // removed.
            return uriElements.Aggregate(true,(current,uri) =>  (current & DeleteUri(uri)));            
        }
        #endregion Element Properties

        #region Revision Labels Specifics

        /// <summary>
        /// Gets the Revisions
        /// </summary>
        public SpecialRevisionLabelGridCollectionViewModel<string, RevisionElementWrap> Revisions
        {
            get
            {
                // Built like Uris over the descriptor's RevisionLabels, with AddRevision as the
                // add callback and the same precondition that the descriptor exists.
                return revisions ??= (new SpecialRevisionLabelGridCollectionViewModel<string, RevisionElementWrap>(Element.ArtifactDescriptor.Value.RevisionLabels,
                    DeleteRevision,
                    DeleteRevisions,
                    AddRevision, this)
                { ForceRefreshAfterDeletion = true });
            }
        }

        private bool DeleteRevision(string revision)
        {
            // Unlike DeleteUri, this does not refresh the grid itself.
            return Element.ArtifactDescriptor.Value.RevisionLabels.TryRemove(revision);
        }        
        private bool DeleteRevisions(IEnumerable<string> revisionElements)
        {
            // Same aggregation as DeleteUris: every label is attempted, and the result is true
            // only if all were removed.
            return revisionElements.Aggregate(true, (current, revision) => (current & DeleteRevision(revision)));
        }
        #endregion Revision Labels Specifics

        #region Constructor        
        public DependencyOnArtifactViewModel()
        {
            // Same identifiers as AtomicSwComponentTypeViewModel except GeneralContextId, which is
            // 980 here.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 980;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }
        #endregion Constructor

        #region Overridden methods
        /// <inheritdoc/>
        public override void BeforeOpeningDialog()
        {
            // Opening passes create: false and closing passes create: true, each before the base
            // handler runs.
            AddEntityPropertyChangedEvent(create:false);
            base.BeforeOpeningDialog();
        }

        /// <inheritdoc/>
        public override void BeforeClosingDialog()
        {
            AddEntityPropertyChangedEvent(create: true);
            base.BeforeClosingDialog();
        }
        #endregion Overridden methods
    }
}
