/*
 * Carries a category's id, name and a short sort order.
 */
namespace Application.Controllers.Resources
{
    public class CategoryDefinitionResource
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public short Order { get; set; }
    }
}
