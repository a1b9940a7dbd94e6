/*
 * Pairs an optional definition element id with an optional parent id.
 */
namespace Application.Controllers.Resources
{
    public class HrElementDefinitionResource
    {
        public int? DefinitionElementId { get; set; }
        public int? DefinitionParentId { get; set; }
    }
}
