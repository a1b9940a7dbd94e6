using Application.Controllers.Resources;
using AutoMapper;
using Domain;
using Domain.Helpers;

namespace Application.Mapping;

/// <summary>
/// The members of an HR component resource that are derived from the component's relations.
/// </summary>
public static class HrComponentModelResourceResolvers
{
    /// <summary>
    /// One entry per role link; a ParentId of zero is sent as no parent.
    /// </summary>
    public class HrComponentRoleIdsResolver : IValueResolver<HrComponentModel, HrComponentModelResource, ICollection<HrComponentModelRoleResource>>
    {
        public ICollection<HrComponentModelRoleResource> Resolve(HrComponentModel source, HrComponentModelResource destination, ICollection<HrComponentModelRoleResource> destMember, ResolutionContext context)
            => source.Roles.Select(x => new HrComponentModelRoleResource
            {
                Id = x.ApplicationRoleId,
                ParentId = x.ParentId.GetNullIfZero(),
                Source = x.Source
            }).ToList();
    }

    public class HrComponentRatingDescriptionsResolver : IValueResolver<HrComponentModel, HrComponentModelResource, IList<string>>
    {
        public IList<string> Resolve(HrComponentModel source, HrComponentModelResource destination, IList<string> destMember, ResolutionContext context)
            => source.RatingDescriptions.Select(x => x.Description).ToList();
    }

    /// <summary>
    /// The group of the component's contact entry; null when it has none.
    /// </summary>
    public class HrComponentContactGroupIdResolver : IValueResolver<HrComponentModel, HrComponentModelResource, int?>
    {
        public int? Resolve(HrComponentModel source, HrComponentModelResource destination, int? destMember, ResolutionContext context)
            => source.HrComponentContact?.HrComponentContactGroupId;
    }
}
