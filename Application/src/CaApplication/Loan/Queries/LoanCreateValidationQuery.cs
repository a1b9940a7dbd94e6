/*
 * Query record carrying a single potential-owner identifier, with object as its IQuery type
 * argument.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Loan.Queries;

public sealed record LoanCreateValidationQuery(string PotentialOwnerId) : IQuery<object>;
