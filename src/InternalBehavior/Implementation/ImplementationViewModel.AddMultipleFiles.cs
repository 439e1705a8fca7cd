using System.Globalization;
using System.IO;
using System.Text;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Implementation;

public abstract partial class ImplementationViewModel<T1, T2>
{
	/// <summary>
	/// Lets the user pick files and adds one dependency on an artifact per file to the grid: its artifact
	/// descriptor gets the file (relative to the project's working directory), a short label made from the file
	/// name (each character the label refuses becomes "_") and the category that fits.
	/// </summary>
	private void AddMultipleFiles(GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap> artifacts)
	{
		var configuration = new OpenFileDialogConfiguration
		{
			Multiselect = true,
			Title = Resources.AddFilesDialogTitle,
			Filter = "All files (*.*)|*.*"
		};
		var result = base.DialogManager.ShowOpenFileDialog(PersistentFileDialogCategories.CustomFiles, configuration, null);
		if (!result)
		{
			return;
		}
		var project = base.Element.GetProject();
		foreach (string filepath in result.FileNames)
		{
			DependencyOnArtifactWrap row = artifacts.AddNew();
			var artifact = row.Element.ArtifactDescriptor.Value ?? row.Element.ArtifactDescriptor.SetNew();
			string uri = ServiceProvider.TryGetService<IWorkingDirectoryManager>().ReplaceProjectDirWorkingDirectoryValueByProjectDirWorkingDirectory(filepath,
				Path.GetDirectoryName(project.File.Value), project.Name.Value);
			var shortLabel = new StringBuilder();
			foreach (char character in Path.GetFileName(filepath) ?? string.Empty)
			{
				shortLabel.Append(artifact.ShortLabel.CheckSet(character.ToString(CultureInfo.InvariantCulture)) ? character : '_');
			}
			artifact.ShortLabel.TrySet(shortLabel.ToString());
			artifact.EngineeringObjectFileUris.TryAdd(uri);
			artifact.SetAutoCategory();
		}
	}
}
