namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Code
{
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Implementation;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

    /// <summary>
    /// The part of the dialog that adds a revision label to the artifact descriptor: it asks for the label in the
    /// revision label dialog (which checks it against the descriptor's labels) and adds it when the user confirms.
    /// </summary>
    public partial class DependencyOnArtifactViewModel
    {
        /// <summary>Called by the revisions grid to add a row; returns the label added, or an empty text.</summary>
        private string AddRevision()
        {
            var dialog = new RevisionLabelView();
            var viewModel = new RevisionLabelViewModel(Element.ArtifactDescriptor.Value.RevisionLabels.CanAdd);
            var result = viewModel.ShowDialog(dialog);
            if (result == true)
            {
                var addResult = Element.ArtifactDescriptor.Value.RevisionLabels.TryAdd(viewModel.RevisionLabel);
                if (!addResult)
                {
                    addResult.Message.Submit().Display();
                }

                return viewModel.RevisionLabel;
            }

            return string.Empty;
        }
    }
}
