// Stand-in for the host application's domain model (AUTOSAR data dictionary): not part of this project.
namespace torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary
{
    public enum SwImplPolicyEnum { CONST, FIXED, MEASUREMENT_POINT, OVERWRITE, QUEUED, STANDARD, undefined, Const, ConstVolatile, QConst, QConstVolatile, standard }
}
