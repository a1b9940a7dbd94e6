/*
 * Parameterless query message answered with a list of component-definition briefs.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Public.Queries.GetHrComponentDefinitions;

public record PublicApiGetHrComponentDefinitionsQuery
    : IQuery<List<PublicHrComponentDefinitionBrief>>;
