namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Template selector for scalar cells.
    /// </summary>
    public class ScalarTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets string template.
        /// </summary>
        public DataTemplate StringTemplate { get; set; }

        /// <summary>
        /// Gets or sets bool template.
        /// </summary>
        public DataTemplate BoolTemplate { get; set; }

        /// <summary>
        /// Select a template for the particular item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="container">The container.</param>
        /// <returns>The data template.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Returns a new empty template for every item. StringTemplate and BoolTemplate are not
            // read here.
            return new DataTemplate();
        }
    }
}
