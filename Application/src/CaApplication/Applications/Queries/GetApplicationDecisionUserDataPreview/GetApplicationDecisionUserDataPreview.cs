/*
 * Declares a query carrying an application id, a list of user ids and an optional start timestamp,
 * typed through IQuery to yield a list of per-user records, each holding a display name and
 * key/value data items.
 */
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Applications.Queries.GetApplicationDecisionUserDataPreview
{
    public sealed record ApplicationDecisionUserDataPreviewRecord
    {
        public string UserId { get; init; }
        public string DisplayName { get; init; }
        /// <summary>
        /// Starts as an empty list, so a record created without setting Data holds no items rather
        /// than null.
        /// </summary>
        public List<ApplicationDecisionUserDataPreviewItem> Data { get; init; } = new();
    }

    public sealed record ApplicationDecisionUserDataPreviewItem
    {
        public string Key { get; init; }
        public string Value { get; init; }
    }
    public sealed record GetApplicationDecisionUserDataPreviewQuery(
        int ApplicationId,
        List<string> UserIds,
        UnixTimestamp? StartDate = null) : IQuery<List<ApplicationDecisionUserDataPreviewRecord>>;
}
