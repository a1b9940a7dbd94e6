/*
 * Defines the HR event definition resource with its conflict list and registers its AutoMapper map
 * through a MappingProfile extension.
 */
using Domain;

namespace Application.Controllers.Resources
{
    public class HrEventDefinitionConflictResource
    {
        public int Value { get; set; }
    }

    public class HrEventDefinitionResource
    {
        public int Id { get; set; }
        public int ErpId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Shortcut { get; set; }
        public ICollection<HrEventDefinitionConflictResource> Conflicts { get; set; }

        public HrEventDefinitionResource()
        {
            // Keeps Conflicts non-null right after construction.
            Conflicts = new List<HrEventDefinitionConflictResource>();
        }
    }

    public static class HrEventDefinitionResourceMapping
    {
        /// <summary>
        /// The map exists only after this method is called on the profile. Conflicts are rebuilt by
        /// wrapping each source conflict's Value in a new HrEventDefinitionConflictResource, and
        /// the other members follow AutoMapper's name matching.
        /// </summary>
        public static void ConfigureHrEventDefinitionToHrEventDefinitionResource(this Mapping.MappingProfile profile)
        {
            profile.CreateMap<HrEventDefinition, HrEventDefinitionResource>()
                .ForMember(c => c.Conflicts, opt => opt
                    .MapFrom(src => src.Conflicts.Select(confl => new HrEventDefinitionConflictResource
                    {
                        Value = confl.Value
                    })));
        }
    }
}
