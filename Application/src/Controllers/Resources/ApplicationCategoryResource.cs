/*
 * A category with its applications; the constructor starts Applications as an empty list, so it is
 * not null unless reassigned.
 */
namespace Application.Controllers.Resources
{
    public class ApplicationCategoryResource
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool Active { get; set; }

        public ICollection<ApplicationResource> Applications { get; set; }

        public ApplicationCategoryResource()
        {
            Applications = new List<ApplicationResource>();
        }
    }
}
