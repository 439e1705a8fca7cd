// Stand-in for the host application's domain model (AUTOSAR common structure: implementation): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ResourceConsumption;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation
{
    /// <summary>An implementation of a component or module: its code, compilers and artifacts.</summary>
    public partial interface IImplementation : IARElement
    {
        ICreateableListDescriptor<IDependencyOnArtifact> RequiredArtifacts { get; }
        ICreateableListDescriptor<IDependencyOnArtifact> GeneratedArtifacts { get; }
        ICreateableListDescriptor<IDependencyOnArtifact> RequiredGeneratorTools { get; }
        IARPropertyDescriptor<ProgramminglanguageEnum> ProgrammingLanguage { get; }
        IARPropertyDescriptor<string> UsedCodeGenerator { get; }
        IARPropertyDescriptor<string> SwVersion { get; }
        ICreateablePropertyDescriptor<IResourceConsumption> ResourceConsumption { get; }
        ICreateableListDescriptor<ICompiler> Compilers { get; }
        ICreateableListDescriptor<ICode> CodeDescriptors { get; }
    }

    /// <summary>A code descriptor of an implementation.</summary>
    public partial interface ICode : IIdentifiable
    {
        ICreateableListDescriptor<IAutosarEngineeringObject> ArtifactDescriptors { get; }
    }

    /// <summary>A compiler an implementation was built with.</summary>
    public partial interface ICompiler : IIdentifiable
    {
        IARPropertyDescriptor<string> Vendor { get; }
        IARPropertyDescriptor<string> Version { get; }
    }

    /// <summary>The programming language of an implementation.</summary>
    public enum ProgramminglanguageEnum
    {
        C, CPP, JAVA
    }
}
