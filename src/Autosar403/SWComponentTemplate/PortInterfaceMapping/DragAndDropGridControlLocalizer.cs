/*
 * Replaces the DevExpress grid texts for custom-condition mapping with the application's resource
 * strings, so drag-and-drop feedback in the mapping grid uses the dialog's own wording.
 */
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    internal class DragAndDropGridControlLocalizer : GridControlLocalizer
    {
        protected override void PopulateStringTable()
        {
            // The base table is filled first; the AddString calls that follow then override
            // individual entries by id.
            base.PopulateStringTable();

            AddString(GridControlStringId.MapCustomConditionCanNotFindSourceField, Resources.DragAndDropGridControlLocalizer_PopulateStringTable_Cannot_map_here_);
            // This resource is used for the one-to-many case, so that case shows this text instead
            // of the grid's default.
            AddString(GridControlStringId.MapCustomConditionCantMapOneToMany, Resources.DragAndDropGridControlLocalizer_PopulateStringTable_Map__0_);
            AddString(GridControlStringId.MapCustomConditionIncorrectComparison, "");
            AddString(GridControlStringId.MapCustomConditionEmptySourceName, "");
            // Both the format text and the text for mapping to an unbound column use the same
            // resource.
            AddString(GridControlStringId.MapCustomConditionFormat, Resources.DragAndDropGridControlLocalizer_PopulateStringTable_Mapping_to_);
            AddString(GridControlStringId.MapCustomConditionToUnbound, Resources.DragAndDropGridControlLocalizer_PopulateStringTable_Mapping_to_);
            // Shown when a drop would create a new unbound column.
            AddString(GridControlStringId.MapCustomConditionToNewUnboundColumn, Resources.DragAndDropGridControlLocalizer_PopulateStringTable_Create_new_mapping_);
        }
    }
}
