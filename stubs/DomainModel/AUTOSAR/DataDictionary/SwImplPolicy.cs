// Stand-in for the host application's domain model (AUTOSAR data dictionary): not part of this project.
namespace torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary
{
    /// <summary>The callers name const and standard in two spellings (CONST/Const, STANDARD/standard): one value under both.</summary>
    public enum SwImplPolicyEnum { CONST, FIXED, MEASUREMENT_POINT, OVERWRITE, QUEUED, STANDARD, undefined, ConstVolatile, QConst, QConstVolatile, Const = CONST, standard = STANDARD }
}
