/*
 * Defines the list entry for a report and a Mapperly mapper that fills it from a Report entity.
 */
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using Riok.Mapperly.Abstractions;

namespace Application.CaApplication.Reports.Queries.GetReportList
{
    public class ReportBrief : IMapFrom<Report>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string? Description { get; set; }
        public string? Category { get; set; }
        public ReportOrigin Origin { get; set; }
        public ReportType Type { get; set; }
        public ReportFeature Feature { get; set; }
    }

    [Mapper]
    public static partial class ReportBriefMapper
    {
        /// <summary>
        /// Mapperly generates ToBrief by copying members with matching names. These attributes mark
        /// the access lists, audit fields and company id as intentionally not copied.
        /// </summary>
        [MapperIgnoreSource(nameof(Report.Accesses))]
        [MapperIgnoreSource(nameof(Report.AccessGroups))]
        [MapperIgnoreSource(nameof(BaseAuditableEntity.Created))]
        [MapperIgnoreSource(nameof(BaseAuditableEntity.CreatedBy))]
        [MapperIgnoreSource(nameof(BaseAuditableEntity.LastModified))]
        [MapperIgnoreSource(nameof(BaseAuditableEntity.LastModifiedBy))]
        [MapperIgnoreSource(nameof(Report.CompanyId))]

        public static partial ReportBrief ToBrief(this Report report);
    }
}
