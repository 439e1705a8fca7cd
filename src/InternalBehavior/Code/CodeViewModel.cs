using System.Globalization;
using System.Windows;
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Code;
using System.Text;
using System.IO;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Code 
{
    /// <summary>
    /// ViewModel class for the code view
    /// </summary>
    [EntityType(typeof(DomainModel.AUTOSAR.CommonStructure.Implementation.ICode))]
    public class CodeViewModel : NamedEntityPropertyViewModel<ICode, CodeView>
    {
        /// <summary>
        /// Property: This property links the member variable to the collection view model with
        /// corresponding element type. The auto documentation is generated based on the information
        /// provided in the delegate method and returned collection from the delegate method.
        /// </summary>
        /// <value>
        /// The list of elements: artifactDescriptors
        /// </value>
        /// <label>artifactDescriptors</label>
        /// <category>StructuralElements</category>
        private GridCollectionViewModel<IAutosarEngineeringObject, AutosarEngineeringObjectWrap> artifactDescriptors;
        /// <summary>
        /// Created on first access to AddMultipleFilesCommand and then reused, so bindings always
        /// see the same command instance.
        /// </summary>
        private RelayCommand addMultipleFilesCommand;

        public RelayCommand AddMultipleFilesCommand
        {
            get
            {
                if (addMultipleFilesCommand == null)
                {
                    addMultipleFilesCommand = new RelayCommand(AddMultipleFiles);
                }
                return addMultipleFilesCommand;
            }
        }

        private void AddMultipleFiles(object obj)
        {
            var project = Element.GetProject();
            var configuration = new OpenFileDialogConfiguration {
                Multiselect = true,
                Title = Resources.AddFilesDialogTitle,
                Filter = "All files (*.*)|*.*"
            };
            var result = DialogManager.ShowOpenFileDialog(PersistentFileDialogCategories.CustomFiles, configuration, null);

            if (result)
            {
                foreach (string filepath in result.FileNames)
                {
                    var shortlabel = new StringBuilder();
                    // Each selected file gets its own new artifact entry, added through the grid
                    // collection view model. Referencing artifactDescriptors directly means the
                    // ArtifactDescriptors getter must already have created it, normally through
                    // the view binding.
                    var ied = artifactDescriptors.AddNew().Element;

                    // Stores the file location relative to the project directory, passing in the
                    // directory of the project file and the project name, so the entry does not
                    // carry the absolute path of this machine.
                    var directory = ServiceProvider.TryGetService<IWorkingDirectoryManager>().ReplaceProjectDirWorkingDirectoryValueByProjectDirWorkingDirectory(filepath,
                        Path.GetDirectoryName(project.File.Value), project.Name.Value);

                    var filename = Path.GetFileName(filepath);

                    // Path.GetFileName returns null only for a null path. Then the label stays
                    // empty, but the entry is still added with its file reference and category.
                    if (filename != null)
                    {
                        // Each character is tested on its own, so an unsupported character becomes
                        // exactly one underscore. For example, "my file.c" becomes "my_file_c"
                        // when space and dot are rejected, keeping the label the same length as
                        // the file name.
                        for (int index = 0; index < filename.Length; index++)
                        {
                            // Check the ShortLabel character-by-character, and substitute unsupported characters with "_".
                            if (ied.ShortLabel.CheckSet(filename[index].ToString(CultureInfo.InvariantCulture)))
                            {
                                shortlabel.Append(filename[index]);
                            }
                            else
                            {
                                shortlabel.Append("_");
                            }
                        }
                    }

                    // TrySet and TryAdd report failure instead of throwing, so one rejected label
                    // or path does not stop the rest of the selected files from being added.
                    ied.ShortLabel.TrySet(shortlabel.ToString());
                    ied.EngineeringObjectFileUris.TryAdd(directory);
                    // The category is set last, after the label and the file reference are in
                    // place.
                    ied.SetAutoCategory();
                }
            }

            // Raised even when the dialog was cancelled, so the grid refreshes in either case.
            OnPropertyChanged("ArtifactDescriptors");
        }

        public GridCollectionViewModel<IAutosarEngineeringObject, AutosarEngineeringObjectWrap> ArtifactDescriptors
        {
            get
            {
                if (artifactDescriptors == null)
                {
                    // The add-new delegate creates the entry on the domain collection itself.
                    // Subscribing to CollectionChanged keeps the grid in step with changes made
                    // outside this dialog.
                    artifactDescriptors =
                        new GridCollectionViewModel<IAutosarEngineeringObject,
                            AutosarEngineeringObjectWrap>(Element.ArtifactDescriptors,
                            () => Element.ArtifactDescriptors.AddNew(true), this);
                    Element.ArtifactDescriptors.CollectionChanged += artifactDescriptors.OnCollectionChanged;
                }
                return artifactDescriptors;
            }
        }

        /// <summary>
        /// Initializes a new instance of the CodeViewModel. Please write
        /// in this constructor the numbers that identify the module, the submodule,
        /// and help contexts for the different categories that are referenced or
        /// used in XAML file associated with this dialog.
        /// </summary>
        public CodeViewModel()
        {
            // Module and help context numbers that identify this dialog. They must match the
            // contexts referenced by the XAML.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 720;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        /// <summary>
        /// This method will be called before opening the dialog.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            // Explicitly register the EntityPropertyChanged event before dialog is opened.
            // If the event has been registered already when initializing this view model,
            // the corresponding RemoveEntityPropertyChangedEvent is required to ensure that
            // event is not added twice.
            AddEntityPropertyChangedEvent(false);
            // The event is registered before the base runs, so property changes made while the
            // base opens the dialog are already observed.
            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// This method will be called before closing the dialog.
        /// </summary>
        /// <remarks>
        /// If you add an own event handler, you object instances reference
        /// it. Because of this, the garbage collector cannot destroy the
        /// objects. Therefore, you must explicitly remove the event handler.
        /// </remarks>
        public override void BeforeClosingDialog()
        {
            // Null when the grid was never shown. Then there is no handler to detach and nothing
            // to dispose.
            if (artifactDescriptors != null)
            {
                // Detached before Dispose so the domain collection no longer references this view
                // model and cannot call into a disposed object.
                Element.ArtifactDescriptors.CollectionChanged -= artifactDescriptors.OnCollectionChanged;
                artifactDescriptors.Dispose();
                artifactDescriptors = null;
            }

            // Explicitly remove the event when dialog is about to be closed.
            AddEntityPropertyChangedEvent(true);
            base.BeforeClosingDialog();
        }
    }
}
