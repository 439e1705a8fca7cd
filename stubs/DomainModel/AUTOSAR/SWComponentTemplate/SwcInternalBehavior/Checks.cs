// Stand-in for the host application's domain model (the checks that the dialogs act on): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype
{
    /// <summary>Whether a parameter can be shared as an axis.</summary>
    public static class ParameterComAxisExtension
    {
        /// <summary>Whether the parameter's data type is of category COM_AXIS.</summary>
        public static bool IsComAxis(this IParameterDataPrototype parameter)
        {
            return (parameter.TypeTref.Value as IIdentifiable)?.Category.Value == "COM_AXIS";
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    /// <summary>Whether a variable access refers to data the runnable dialog can show.</summary>
    public static class VariableAccessValidityExtension
    {
        /// <summary>Whether the access reaches a local variable, or a data element through a port.</summary>
        public static bool IsValidForDialog(this IVariableAccess variableAccess)
        {
            IAutosarVariableRef accessed = variableAccess.AccessedVariable.Value;
            IVariableInAtomicSWCTypeInstanceRef instanceRef = accessed?.AutosarVariableIref.Value;
            return accessed?.LocalVariableRef.Value != null
                   || (instanceRef?.PortPrototypeRef.Value != null && instanceRef.TargetDataPrototypeRef.Value != null);
        }
    }
}
