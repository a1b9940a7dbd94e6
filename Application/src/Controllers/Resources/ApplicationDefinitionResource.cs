/*
 * A data-only definition record; it has no behavior, and nothing here validates its strings.
 */
using Domain;

namespace Application.Controllers.Resources
{
    /// <summary>
    /// Definitions for application
    /// </summary>
    public class ApplicationDefinitionResource
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Icon { get; set; }
    }
}
