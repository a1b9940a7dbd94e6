/*
 * Decides attachment visibility, checked in order: the application owner always sees it,
 * hideFromDeputies blocks everyone else, a null or empty role list is open, otherwise one shared
 * id is required.
 */
using System.Collections.Generic;


namespace Application.Mapping.New;

public static class AttachmentDefinitionExtensions
{
    public static bool HasAccess(this ICollection<int> roleIds, ICollection<int> userIds,
        string requestedUserId, string applicationOwnerId, bool hideFromDeputies)
    {
        if (requestedUserId == applicationOwnerId) return true;
        if (hideFromDeputies) return false;
        if (roleIds == null) return true;
        if (roleIds.Count == 0) return true;
        // Access is granted as soon as any role id also appears in userIds.
        return roleIds.Any(userIds.Contains);
    }
}
