// Stand-in for DevExpress (DevExpress.Xpf.Grid): not part of this project.
namespace DevExpress.Xpf.Grid
{
    public partial class DataControlBase
    {
        /// <summary>Lets grids grow to the size of their content.</summary>
        public static bool AllowInfiniteGridSize { get; set; }
    }
}
