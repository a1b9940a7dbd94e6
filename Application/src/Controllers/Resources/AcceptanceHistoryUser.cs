/*
 * Describes one acceptance history entry for JSON output; because null properties are skipped, an
 * entry carries only whichever of Status, DelegationStatus and the role fields are set.
 */
using Domain;
using Domain.Common;
using Domain.Enums;

using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class AcceptanceHistoryUser
    {
        public UserDetails User { get; set; }

        public ApplicationStatus? Status { get; set; }
        public DelegationStatus? DelegationStatus { get; set; }

        public string Note { get; set; }

        public UnixTimestamp DateTime { get; set; }

        public int? AcceptanceRoleId { get; set; }

        public string AcceptanceRoleName { get; set; }
    }
}
