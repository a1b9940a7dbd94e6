/*
 * MediatR request for one user's overtime balance widget, given a user ID and a language.
 */
using MediatR;

namespace Application.CaApplication.Overtimes.Queries;

public sealed record GetUserApplicationOvertimeBalanceWidgetQuery(string UserId, string Language) : IRequest<UserApplicationOvertimeBalanceWidget>;
