/*
 * Defines the create and update inputs for a category and registers their AutoMapper maps to the
 * domain category. Each of the three maps copies only Name and Active and ignores CompanyId,
 * Company, Applications, Order and Id, so whoever saves the entity must set those.
 */
using Domain;

namespace Application.Controllers.Resources
{
    public class CreateApplicationCategory
    {
        [StringValidator] public string Name { get; set; }

        public bool Active { get; set; }
    }

    /// <summary>
    /// Adds only Id. The map ignores it, so mapping onto an existing entity leaves that entity's Id
    /// unchanged, and the caller must locate the entity by this Id.
    /// </summary>
    public class UpdateApplicationCategory : CreateApplicationCategory
    {
        public int Id { get; set; }
    }

    public static class ApplicationCategoryResourceMapping
    {
        /// <summary>
        /// An extension on the mapping profile; it has to run while the profile is being
        /// configured, before the mapper is built from it.
        /// </summary>
        public static void ConfigureApplicationCategoryResource(this Mapping.MappingProfile profile)
        {
            profile.CreateMap<UpdateApplicationCategory, Domain.ApplicationCategory>()
                .ForMember(c => c.Name, opt => opt.MapFrom(src => src.Name))
                .ForMember(c => c.Active, opt => opt.MapFrom(src => src.Active))
                .ForMember(c => c.CompanyId, opt => opt.Ignore())
                .ForMember(c => c.Company, opt => opt.Ignore())
                .ForMember(c => c.Applications, opt => opt.Ignore())
                .ForMember(c => c.Order, opt => opt.Ignore())
                .ForMember(c => c.Id, opt => opt.Ignore());

            profile.CreateMap<CreateApplicationCategory, Domain.ApplicationCategory>()
                .ForMember(c => c.Name, opt => opt.MapFrom(src => src.Name))
                .ForMember(c => c.Active, opt => opt.MapFrom(src => src.Active))
                .ForMember(c => c.CompanyId, opt => opt.Ignore())
                .ForMember(c => c.Company, opt => opt.Ignore())
                .ForMember(c => c.Applications, opt => opt.Ignore())
                .ForMember(c => c.Order, opt => opt.Ignore())
                .ForMember(c => c.Id, opt => opt.Ignore());

            profile.CreateMap<ApplicationCategoryResource, Domain.ApplicationCategory>()
                .ForMember(c => c.Name, opt => opt.MapFrom(src => src.Name))
                .ForMember(c => c.Active, opt => opt.MapFrom(src => src.Active))
                .ForMember(c => c.CompanyId, opt => opt.Ignore())
                .ForMember(c => c.Company, opt => opt.Ignore())
                .ForMember(c => c.Applications, opt => opt.Ignore())
                .ForMember(c => c.Order, opt => opt.Ignore())
                .ForMember(c => c.Id, opt => opt.Ignore());
        }
    }
}
