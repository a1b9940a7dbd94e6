/*
 * Inputs for choosing the next person to accept an application: acceptance type, role paths,
 * current role and acceptor, the user's and owner's role ids, company, user and owner.
 */
using Domain;
using Domain.Abstractions;

namespace Application.Core.Models;

public class NextAcceptancePersonOptions
{
    /// <summary>
    /// Kept in the order it was given; sorting happens on read.
    /// </summary>
    private List<IApplicationAcceptanceRolePath> _acceptanceRolePaths;

    public List<IApplicationAcceptanceRolePath> AcceptanceRolePaths
    {
        // Each read sorts by Order into a new list, so paths given as orders 3, 1, 2 come back as
        // 1, 2, 3, and edits to the returned list do not change the stored one. A stored null
        // makes OrderBy throw ArgumentNullException.
        get => _acceptanceRolePaths.OrderBy(r => r.Order).ToList();
        set => _acceptanceRolePaths = value;
    }

    public ApplicationAcceptanceType AcceptanceType { get; set; }
    public int? CurrentRoleId { get; set; }
    public string CurrentAcceptanceUserId { get; set; }
    public List<int> UserRoleIds { get; set; }
    public List<int> OwnerRoleIds { get; set; }
    public Guid CompanyId { get; set; }
    public string UserId { get; set; }
    public string OwnerId { get; set; }

    public NextAcceptancePersonOptions(string userId, string ownerId, Guid companyId, ApplicationAcceptanceType acceptanceType,
     List<IApplicationAcceptanceRolePath> acceptanceRolePaths, List<int> userRoleIds, List<int> ownerRoleIds, string currentAcceptanceUserId, int? currentRoleId)
    {
        CurrentAcceptanceUserId = currentAcceptanceUserId;
        OwnerRoleIds = ownerRoleIds;
        UserId = userId;
        OwnerId = ownerId;
        CompanyId = companyId;
        UserRoleIds = userRoleIds;
        // Goes through the setter, which stores the list as passed without sorting or copying.
        AcceptanceRolePaths = acceptanceRolePaths;
        AcceptanceType = acceptanceType;
        CurrentRoleId = currentRoleId;
    }
}
