/*
 * Query message holding a resource type id, expecting a string array result.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Queries;

public sealed record GetResourceTypeUsedNamesQuery(int ResourceTypeId) : IQuery<string[]>;
