// Stand-in for the host application's help context numbers (torneTec.SystemDesk.DomainDialogs.LMCoupleAccess):
// not part of this project.
namespace torneTec.SystemDesk.DomainDialogs.LMCoupleAccess
{
    public enum DataDictionarySubModule { SwDataTypesRecord = 710 }

    public enum TabContext { AutosarBase = 100, SwDataTypesSpecialData = 102, ApplicationRecordDataType = 600, RecordDsgMember = 601 }
}
