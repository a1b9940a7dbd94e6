/*
 * MediatR request for an application's HR items, answered with ApplicationHrItemDto objects;
 * SuperRole defaults to null and ShowAllAttributes to false when omitted.
 */
using Domain.ToRemove;
using MediatR;

namespace Application.CaApplication.ApplicationHrItems.Queries.GetApplicationHrItems;

public record GetApplicationHrItemsQuery(int ApplicationId, string UserId, int? UserApplicationId, bool? SuperRole = null, bool ShowAllAttributes = false) : IRequest<ICollection<ApplicationHrItemDto>> { }
