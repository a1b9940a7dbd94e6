/*
 * Mapperly mappings between domain work-time objects and their cache models. The attributes rename
 * members where the two sides differ and skip source members the cache should not copy. The two
 * private list methods cover the collection properties.
 */
using Domain;
using Riok.Mapperly.Abstractions;
using System.Collections.Generic;

namespace Application.Core.Repositories.Calendar
{
    [Mapper]
    public static partial class WorkTimeCacheModelMapper
    {
        /// <summary>
        /// Day becomes Date, and StartDate and EndDate with their originals become Entrance and
        /// Exit with theirs. Members with matching names map by name.
        /// </summary>
        [MapProperty(nameof(WorkTime.Day), nameof(WorkTimeCacheModel.Date))]
        [MapProperty(nameof(WorkTime.StartDate), nameof(WorkTimeCacheModel.Entrance))]
        [MapProperty(nameof(WorkTime.StartDateOriginal), nameof(WorkTimeCacheModel.EntranceOriginal))]
        [MapProperty(nameof(WorkTime.EndDate), nameof(WorkTimeCacheModel.Exit))]
        [MapProperty(nameof(WorkTime.EndDateOriginal), nameof(WorkTimeCacheModel.ExitOriginal))]
        public static partial WorkTimeCacheModel ToCacheModel(this WorkTime domain);

        /// <summary>
        /// The source Id is skipped, so the cache history's Id is not taken from the domain record.
        /// </summary>
        [MapperIgnoreSource(nameof(WorkTimeChangeHistory.Id))]
        public static partial WorkTimeChangeHistoryCacheModel ToCacheModel(this WorkTimeChangeHistory domain);

        /// <summary>
        /// The application's own id and company are left out; only matching members reach the cache
        /// model.
        /// </summary>
        [MapperIgnoreSource(nameof(UserApplication.Id))]
        [MapperIgnoreSource(nameof(UserApplication.Company))]
        [MapperIgnoreSource(nameof(UserApplication.CompanyId))]
        public static partial WorkTimeChangeApplicationCacheModel ToCacheModel(this UserApplication domain);

        /// <summary>
        /// Private list mappings for ChangeHistories and Applications, each element passing through
        /// the matching ToCacheModel.
        /// </summary>
        private static partial List<WorkTimeChangeHistoryCacheModel> MapToListOfWorkTimeChangeHistoryCacheModel(ICollection<WorkTimeChangeHistory> source);
        private static partial List<WorkTimeChangeApplicationCacheModel> MapToListOfWorkTimeChangeApplicationCacheModel(ICollection<UserApplication> source);
    }
}
