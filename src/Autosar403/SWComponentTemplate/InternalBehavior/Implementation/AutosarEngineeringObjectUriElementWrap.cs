/*
 * Wraps one file URI string of an engineering object as a row in a grid and exposes it as a file
 * cell. The cell is built lazily on first read. When the owning dialog yields a project, the cell
 * also gets the stored string resolved against the project folder and name by the
 * working-directory manager. Edits come back through a DisplayText change handler, which rewrites
 * the URI in the engineering object, refreshes the dialog's Uris grid and then replaces this
 * wrapper's Element. Two dialog kinds are recognised: an engineering object dialog and a
 * dependency-on-artifact dialog.
 */
using System.IO;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Code;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.Logic;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Implementation
{
    /// <summary>
    /// A class to wrap AutosarEngineeringObjectUri elements for the grid collection.
    /// </summary>
    public class AutosarEngineeringObjectUriElementWrap : ElementWrapperBase<string>
    {
        /// <summary>
        /// Created once by the Filenames getter and kept until Dispose; null means the cell has not
        /// been requested yet.
        /// </summary>
        private FileCellViewModel filenames;

        [WrapperProperty]
        public FileCellViewModel Filenames
        {
            get
            {
                if (this.filenames == null)
                {
                    // try to set current project in working dir context
                    IProject currentProject = null;

                    // At most one of these casts succeeds; with any other dialog type both are
                    // null and the cell falls back to the unresolved string.
                    AutosarEngineeringObjectViewModel viewModelAutosarEngineeringObjectViewModel = this.DialogViewModel as AutosarEngineeringObjectViewModel;
                    DependencyOnArtifactViewModel viewModelDependencyOnArtifactViewModel = this.DialogViewModel as DependencyOnArtifactViewModel;

                    if (viewModelAutosarEngineeringObjectViewModel != null)
                    {
                        currentProject = viewModelAutosarEngineeringObjectViewModel.CurrentProject;
                    }
                    else if (viewModelDependencyOnArtifactViewModel != null)
                    {
                        currentProject = viewModelDependencyOnArtifactViewModel.CurrentProject;
                    }

                    if (currentProject != null)
                    {
                        // The raw stored string goes first, and the path resolved from the project
                        // folder and project name goes second.
                        this.filenames = new FileCellViewModel(this.Element, ServiceProvider.TryGetService<IWorkingDirectoryManager>().ResolveWorkingDirectory(this.Element, Path.GetDirectoryName(currentProject.File.Value), currentProject.Name.Value), this.DialogViewModel);
                    }
                    else
                    {
                        this.filenames = new FileCellViewModel(this.Element, this.Element, this.DialogViewModel);
                    }

                    // Subscribed only here, inside the null check, so the handler is attached once
                    // per cell.
                    this.filenames.PropertyChanged += this.FilenamesChanged;
                }

                return this.filenames;
            }
        }
        /// <summary>
        /// For the dependency dialog the engineering object is the artifact descriptor of its
        /// element; for any other dialog there is none and null is returned.
        /// </summary>
        private IAutosarEngineeringObject GetAutosarEngineeringObject()
        {
            var aeoViewModel = this.DialogViewModel as AutosarEngineeringObjectViewModel;
            var dependencyForArtifactViewModel = this.DialogViewModel as DependencyOnArtifactViewModel;

            if (aeoViewModel != null)
            {
                return aeoViewModel.Element;
            }
            else if (dependencyForArtifactViewModel != null)
            {
                return dependencyForArtifactViewModel.Element.ArtifactDescriptor.Value;
            }

            return null;
        }
        private void FilenamesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property changes of the cell are ignored.
            if (e.PropertyName == "DisplayText")
            {
                var aeoViewModel = this.DialogViewModel as AutosarEngineeringObjectViewModel;
                var dependencyForArtifactViewModel = this.DialogViewModel as DependencyOnArtifactViewModel;

                var aeo = GetAutosarEngineeringObject();

                if (aeo != null)
                {
                    // Element still holds the old URI here, and that value identifies the entry to
                    // replace; it is overwritten only at the end, so this call must come first.
                    var result = aeo.UpdateEngineeringObjectFileUri(this.Element, this.filenames.DisplayText);
                    if (!result)
                    {
                        result.Message.Submit().Display();
                    }
                }

                if (aeoViewModel != null)
                {
                    (aeoViewModel.Uris).Refresh();
                }
                else if (dependencyForArtifactViewModel != null)
                {
                    (dependencyForArtifactViewModel.Uris).Refresh();
                }

                this.Element = this.Filenames.DisplayText;
            }
        }

        /// <summary>
        /// The handler is detached before the cell is disposed; if the cell was never created, only
        /// the base is disposed.
        /// </summary>
        public override void Dispose()
        {
            if (this.filenames != null)
            {
                this.filenames.PropertyChanged -= this.FilenamesChanged;
                this.filenames.Dispose();
            }

            base.Dispose();
        }
    }

    public partial class AutosarEngineeringObjectView
    {
        public AutosarEngineeringObjectView()
        {
            InitializeComponent();
        }
    }
}
