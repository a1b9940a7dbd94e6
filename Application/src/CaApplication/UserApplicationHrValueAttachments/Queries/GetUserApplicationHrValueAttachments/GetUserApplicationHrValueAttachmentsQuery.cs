/*
 * MediatR request taking one application id and a list of attachment definition ids; sending it
 * yields an enumerable of attachment briefs.
 */
using MediatR;

namespace Application.CaApplication.UserApplicationHrValueAttachments.Queries.GetUserApplicationHrValueAttachments;

public record GetUserApplicationHrValueAttachmentsQuery(
    int UserApplicationId,
    IList<int> FilterAttachmentDefinitionIds) : IRequest<IEnumerable<UserApplicationHrValueAttachmentBrief>>;
