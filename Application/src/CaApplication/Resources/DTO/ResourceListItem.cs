/*
 * Mutable list row describing one resource, with settable properties so it can be filled after
 * construction; unset strings stay null and unset flags stay false.
 */
using MediatR;

namespace Application.CaApplication.Resources.DTO
{
    public class ResourceListItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string GroupName { get; set; }
        public string Details { get; set; }
        public int Quantity { get; set; }
        public string UniquePhysicalId { get; set; }
        public bool AllowAddingNewResources { get; set; }
        public bool Irreclaimable { get; set; }
        /// <summary>
        /// Set independently of Irreclaimable; nothing here ties the two flags together.
        /// </summary>
        public bool Transferred { get; set; }
    }
}
