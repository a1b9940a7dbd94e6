/*
 * Registers a pair of AutoMapper maps on the given Profile that convert between
 * ApplicationHrItemDto and ApplicationHrItemSnapshot in both directions. The snapshot side stores
 * rating descriptions as one string and attachment data as three flat fields. The DTO side keeps
 * them as a list and a nested AttachmentDefinitionResource.
 */
using System.Linq;
using AutoMapper;
using Domain;
using Domain.ToRemove;
using Microsoft.AspNetCore.Http;

namespace Application.DomainExtensions
{
    /// <summary>
    /// Holds the mapping setup as an extension method on the snapshot type.
    /// </summary>
    public static class ApplicationHrItemSnapshotExtensions
    {
        /// <summary>
        /// Call this while building a profile. It adds both maps to that profile.
        /// </summary>
        public static void Mapping(this ApplicationHrItemSnapshot snapshot,Profile profile)
        {
            // The list of rating descriptions is joined with ";;", so ["a", "", "b"] becomes
            // "a;;;;b" and an empty list becomes "". The reverse map splits that value back into
            // the same list.
            profile.CreateMap<ApplicationHrItemDto, ApplicationHrItemSnapshot>()
                .ForMember(x => x.RatingDescriptions, opt => opt.MapFrom(x => string.Join(";;", x.RatingDescription)))
                .ForMember(x => x.AttachmentDefinitionId, opt => opt.MapFrom(src => src.Attachment.Id))
                .ForMember(x => x.AttachmentDefinitionName, opt => opt.MapFrom(src => src.Attachment.Name))
                .ForMember(x => x.AttachmentDefinitionDescription, opt => opt.MapFrom(src => src.Attachment.Description))
                .ForMember(x => x.DefaultValueSnapshots, opt => opt.MapFrom(src => src.DefaultValues))
                .ForMember(x => x.HrItems, opt => opt.MapFrom(src => src.ChildrenElements));

            // Reverses the DTO-to-snapshot map. RatingDescriptions is split on ";;" with empty
            // entries kept, so "a;;;;b" gives ["a", "", "b"], and an empty string gives an empty list.
            // Attachment is rebuilt only when AttachmentDefinitionId is set; otherwise it stays
            // null.
            profile.CreateMap<ApplicationHrItemSnapshot, ApplicationHrItemDto>()
                .ForMember(x => x.RatingDescription, opt => opt.MapFrom(x => x.RatingDescriptions == "" ? new System.Collections.Generic.List<string>() : x.RatingDescriptions.Split(";;", System.StringSplitOptions.None).ToList()))
                .ForMember(x => x.Attachment, opt => opt.MapFrom(src => src.AttachmentDefinitionId!=null?new AttachmentDefinitionResource
                {
                    Id = src.AttachmentDefinitionId,
                    Name = src.AttachmentDefinitionName,
                    Description = src.AttachmentDefinitionDescription
                }:null))
                .ForMember(x => x.DefaultValues, opt => opt.MapFrom(src => src.DefaultValueSnapshots))
                .ForMember(x => x.ChildrenElements, opt => opt.MapFrom(src => src.HrItems));
        }
    }
}
