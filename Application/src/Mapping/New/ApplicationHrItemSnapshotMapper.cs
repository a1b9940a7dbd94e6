/*
 * Converts HR items between the ApplicationHrItemDto shape and the stored
 * ApplicationHrItemSnapshot shape in both directions, with Mapperly generating the bodies of the
 * partial methods. Child items and default values travel as lists and are converted element by
 * element, so nested item trees are copied recursively. Rating descriptions are stored as one
 * joined string, and the nested attachment is stored as three flat columns that are rebuilt into
 * an object on the way back.
 */
using System.Collections.Generic;
using System.Linq;
using Domain;
using Domain.Common;
using Domain.ToRemove;
using Riok.Mapperly.Abstractions;

namespace Application.Mapping.New;

[Mapper]
public static partial class ApplicationHrItemSnapshotMapper
{
    /// <summary>
    /// The owning UserApplication is supplied by the caller, and only its Id is copied. The DTO's
    /// own Id is not read. The attachment's Id, Name and Description are flattened into separate
    /// snapshot columns.
    /// </summary>
    [MapProperty(nameof(ApplicationHrItemDto.RatingDescription), nameof(ApplicationHrItemSnapshot.RatingDescriptions), Use = nameof(MapRatingDescriptions))]
    [MapProperty(nameof(@ApplicationHrItemDto.Attachment.Id), nameof(ApplicationHrItemSnapshot.AttachmentDefinitionId))]
    [MapProperty(nameof(@ApplicationHrItemDto.Attachment.Name), nameof(ApplicationHrItemSnapshot.AttachmentDefinitionName))]
    [MapProperty(nameof(@ApplicationHrItemDto.Attachment.Description), nameof(ApplicationHrItemSnapshot.AttachmentDefinitionDescription))]
    [MapProperty(nameof(ApplicationHrItemDto.ChildrenElements), nameof(ApplicationHrItemSnapshot.HrItems))]
    [MapProperty(nameof(ApplicationHrItemDto.DefaultValues), nameof(ApplicationHrItemSnapshot.DefaultValueSnapshots))]
    [MapperIgnoreSource(nameof(ApplicationHrItemDto.Id))]

    [MapProperty(nameof(@userApplication.Id), nameof(ApplicationHrItemSnapshot.UserApplicationId))]
    public static partial ApplicationHrItemSnapshot ToApplicationHrItemSnapshot(this ApplicationHrItemDto source, UserApplication userApplication);


    /// <summary>
    /// The flat attachment columns are ignored as sources because MapAttachmentDefinitionResource
    /// rebuilds the Attachment from the whole snapshot. The UserApplication link is not carried
    /// into the DTO.
    /// </summary>
    [MapProperty(nameof(ApplicationHrItemSnapshot.HrItems), nameof(ApplicationHrItemDto.ChildrenElements), Use = nameof(MapToListOfApplicationHrItemDto))]
    [MapProperty(nameof(ApplicationHrItemSnapshot.DefaultValueSnapshots), nameof(ApplicationHrItemDto.DefaultValues), Use = nameof(MapToListOfComponentValue))]
    [MapProperty(nameof(ApplicationHrItemSnapshot.RatingDescriptions), nameof(ApplicationHrItemDto.RatingDescription), Use = nameof(MapRatingDescriptionDto))]
    [MapPropertyFromSource(nameof(ApplicationHrItemDto.Attachment), Use = nameof(MapAttachmentDefinitionResource))]
    [MapperIgnoreSource(nameof(ApplicationHrItemSnapshot.UserApplicationId))]
    [MapperIgnoreSource(nameof(ApplicationHrItemSnapshot.UserApplication))]
    [MapperIgnoreSource(nameof(ApplicationHrItemSnapshot.AttachmentDefinitionId))]
    [MapperIgnoreSource(nameof(ApplicationHrItemSnapshot.AttachmentDefinitionName))]
    [MapperIgnoreSource(nameof(ApplicationHrItemSnapshot.AttachmentDefinitionDescription))]
    public static partial ApplicationHrItemDto ToApplicationHrItemDto(this ApplicationHrItemSnapshot source);
    
    /// <summary>
    /// Joins the list into the single stored text that MapRatingDescriptionDto splits again.
    /// </summary>
    private static string MapRatingDescriptions(IList<string> ratingDescription)
    { 
        // For example, ["Poor", "Good"] becomes "Poor;;Good", and an empty list becomes "".
        return string.Join(";;", ratingDescription);
    }

    /// <summary>
    /// A null or empty stored text gives an empty list, so an empty list round-trips.
    /// </summary>
    private static IList<string> MapRatingDescriptionDto(string ratingDescriptions)
        => string.IsNullOrEmpty(ratingDescriptions) ? [] : ratingDescriptions.Split(";;").ToList();

    /// <summary>
    /// Only AttachmentDefinitionId decides whether an attachment exists. A stored name or
    /// description without an Id still yields null.
    /// </summary>
    private static AttachmentDefinitionResource? MapAttachmentDefinitionResource(ApplicationHrItemSnapshot source)
        => source.AttachmentDefinitionId is null
            ? null
            : new AttachmentDefinitionResource()
            {
                Id = source.AttachmentDefinitionId,
                Name = source.AttachmentDefinitionName,
                Description = source.AttachmentDefinitionDescription
            };

    /// <summary>
    /// Id and EndDate are mapped explicitly by name. Other members are matched by Mapperly's
    /// default rules.
    /// </summary>
    [MapProperty(nameof(ApplicationHrItemDefaultValueSnapshot.Id), nameof(ComponentValue<int>.Id))]
    [MapProperty(nameof(ApplicationHrItemDefaultValueSnapshot.EndDate), nameof(ComponentValue<int>.EndDate))]
    private static partial ApplicationHrItemDefaultValueSnapshot MapToApplicationHrItemDefaultValueSnapshot(ComponentValue<int> source);

    private static partial List<ApplicationHrItemDefaultValueSnapshot> MapToListOfApplicationHrItemDefaultValueSnapshot(ICollection<ComponentValue<int>> source);

    private static partial List<ApplicationHrItemDto> MapToListOfApplicationHrItemDto(ICollection<ApplicationHrItemSnapshot> source);
    
    /// <summary>
    /// The audit fields exist only on the snapshot, so they are dropped when building a
    /// ComponentValue&lt;int&gt;.
    /// </summary>
    [MapperIgnoreSource(nameof(ApplicationHrItemDefaultValueSnapshot.Created))]
    [MapperIgnoreSource(nameof(ApplicationHrItemDefaultValueSnapshot.LastModified))]
    [MapperIgnoreSource(nameof(ApplicationHrItemDefaultValueSnapshot.CreatedBy))]
    [MapperIgnoreSource(nameof(ApplicationHrItemDefaultValueSnapshot.LastModifiedBy))]
    private static partial ComponentValue<int> MapToComponentValueOfInt32(ApplicationHrItemDefaultValueSnapshot source);

    /// <summary>
    /// Referenced through Use for DefaultValueSnapshots, and converts each element with
    /// MapToComponentValueOfInt32.
    /// </summary>
    private static partial List<ComponentValue<int>> MapToListOfComponentValue(ICollection<ApplicationHrItemDefaultValueSnapshot> source);


}
