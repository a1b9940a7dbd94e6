/*
 * Two shapes of a user's membership in a group: a minimal one with worker and manager flags plus
 * manager and deputy ids, and a fuller one that also carries ERP-side flags, an optional validated
 * group id and an availability flag.
 */
using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ApplicationUserGroupMinimalResource
    {
        public string UserId { get; set; }

        public int GroupId { get; set; }

        public bool Worker { get; set; }

        public bool Manager { get; set; }

        public string ManagerId { get; set; }

        public string DeputyId { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ApplicationUserGroupResource
    {
        public string ApplicationUserId { get; set; }

        /// <summary>
        /// Null when unset, and then dropped from Newtonsoft.Json output.
        /// </summary>
        public int? ValidatedGroupId { get; set; }

        public int GroupId { get; set; }

        public bool WorkerErp { get; set; }

        public bool ManagerErp { get; set; }

        public bool Worker { get; set; }

        public bool Manager { get; set; }

        public string ManagerId { get; set; }

        public string DeputyId { get; set; }

        public bool IsAvailable { get; set; }
    }
}
