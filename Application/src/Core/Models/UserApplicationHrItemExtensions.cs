/*
 * Fills an HR application item's acceptance queue from the additional acceptance levels of its
 * application definition. Both overloads do the same work for different definition types. Each
 * level becomes an entry whose Order is its zero-based position. An empty level list throws,
 * because an item without an acceptance step counts as misconfigured.
 */
using Domain;

namespace Application.Core.Models;

public static class UserApplicationHrItemExtensions
{
    public static void SetAcceptanceQueue(this UserApplicationHrItem item, Domain.Application definition)
    {
        var additionalAcceptanceLevels = definition.GetAdditionalAcceptanceQueue();
        if (additionalAcceptanceLevels.Count == 0)
        {
            throw new Exception(
                "Invalid configuration. Please add acceptance step inside application configuration"
            );
        }

        // Entries are added after any already in the queue, and nothing is cleared first. Three
        // levels give Orders 0, 1 and 2 in the definition's order.
        for (short i = 0; i < additionalAcceptanceLevels.Count; i++)
        {
            item.AcceptanceQueue.Add(new UserApplicationHrItemAcceptanceQueue
                { Order = i, Type = additionalAcceptanceLevels[i].Type });
        }
    }

    public static void SetAcceptanceQueue(this UserApplicationHrItem item, ApplicationBase definition)
    {
        var additionalAcceptanceLevels = definition.GetAdditionalAcceptanceQueue();
        if (additionalAcceptanceLevels.Count == 0)
        {
            throw new Exception(
                "Invalid configuration. Please add acceptance step inside application configuration"
            );
        }

        for (short i = 0; i < additionalAcceptanceLevels.Count; i++)
        {
            item.AcceptanceQueue.Add(new UserApplicationHrItemAcceptanceQueue
                { Order = i, Type = additionalAcceptanceLevels[i].Type });
        }
    }
}
