/*
 * Describes one conflicting application with its date span; StartTime and EndTime are nullable
 * and, like other null properties, are dropped from the JSON when unset.
 */
using Domain;
using Domain.Common;

using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ApplicationConflictItem
    {
        public string Name { get; set; }

        public int ApplicationId { get; set; }

        public UnixTimestamp StartDate { get; set; }
        public UnixTimestamp EndDate { get; set; }

        public bool HasTime { get; set; }
        public TimeOnly? StartTime { get; set; }

        public TimeOnly? EndTime { get; set; }
    }
}
