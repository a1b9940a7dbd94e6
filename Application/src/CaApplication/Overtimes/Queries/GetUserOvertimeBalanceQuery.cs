/*
 * MediatR request for a user's overtime balance brief, given a day string and a query type.
 */
using MediatR;

namespace Application.CaApplication.Overtimes.Queries;

public record GetUserOvertimeBalanceQuery(string UserId, string Day, GetUserOvertimeBalanceQueryType Type): IRequest<UserOvertimeBalanceBrief>;
