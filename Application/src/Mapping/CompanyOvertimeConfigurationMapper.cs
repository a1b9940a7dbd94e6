/*
 * Mapperly-generated code that moves overtime settings between the
 * UpdateOvertimeConfigurationModel used by the settings page and the stored
 * CompanyOvertimeConfiguration entity. ApplyUpdate writes an incoming model onto an entity that
 * already exists, and ToModel builds a model back from an entity. StartDate is the one listed
 * member whose form changes, from a Unix timestamp in the model to a DateTime on the entity.
 */
namespace Application.Mapping
{
    using System;
    using Application.Core.Repositories.Overtimes;
    using Domain;
    using Domain.Common;
    using Domain.Helpers;
    using Riok.Mapperly.Abstractions;

    [Mapper]
    public static partial class CompanyOvertimeConfigurationMapper
    {
       /// <summary>
       /// The [MappingTarget] parameter makes the generated body assign into the entity passed as
       /// this rather than create a new one, so the caller's instance keeps its identity; only
       /// StartDate goes through a custom conversion.
       /// </summary>
       [MapProperty(nameof(UpdateOvertimeConfigurationModel.CalculationType), nameof(CompanyOvertimeConfiguration.CalculationType))]
        [MapProperty(nameof(UpdateOvertimeConfigurationModel.AlwaysAsOwner), nameof(CompanyOvertimeConfiguration.AlwaysAsOwner))]
        [MapProperty(nameof(UpdateOvertimeConfigurationModel.StartDate), nameof(CompanyOvertimeConfiguration.StartDate), Use = nameof(MapUnixTimestamp))]
        [MapProperty(nameof(UpdateOvertimeConfigurationModel.ClosurePeriod), nameof(CompanyOvertimeConfiguration.ClosurePeriod))]
        [MapProperty(nameof(UpdateOvertimeConfigurationModel.TypeOfBillingPeriodElementId), nameof(CompanyOvertimeConfiguration.TypeOfBillingPeriodElementId))]
        [MapProperty(nameof(UpdateOvertimeConfigurationModel.TypeOfBillingPeriodParentId), nameof(CompanyOvertimeConfiguration.TypeOfBillingPeriodParentId))]
        [MapProperty(nameof(UpdateOvertimeConfigurationModel.OvertimeTolerance), nameof(CompanyOvertimeConfiguration.OvertimeTolerance))]
        public static partial void ApplyUpdate([MappingTarget] this CompanyOvertimeConfiguration target, UpdateOvertimeConfigurationModel source);

        /// <summary>
        /// The stored configuration in the form that ApplyUpdate takes, for the settings page.
        /// </summary>
        public static partial UpdateOvertimeConfigurationModel ToModel(CompanyOvertimeConfiguration source);

        /// <summary>
        /// A null date stays null through the null-conditional, so ToUnixTimestamp runs only when a
        /// value is present.
        /// </summary>
        private static UnixTimestamp? MapDateTime(DateTime? date) => date?.ToUnixTimestamp();

        /// <summary>
        /// The Use argument on the StartDate pair of ApplyUpdate selects this method, which
        /// converts with ToDateTime.
        /// </summary>
        private static DateTime MapUnixTimestamp(UnixTimestamp timestamp) => timestamp.ToDateTime();
    }
}
