/*
 * Carries one report row item in a create request and registers AutoMapper maps both ways with
 * ReportItem, pairing members by name, such as HrComponentId, GroupIndex, Hidden and ChartValue.
 */
using Domain.Enums;
using AutoMapper;
using Domain;
using Domain.Abstractions;

namespace Application.CaApplication.Reports.Commands.CreateReport;

public class CreateReportContainerRowItemBrief : IMapFrom<ReportItem>
{
    public int HrComponentId { get; set; }
    public int? HrComponentParentId { get; set; }
    public int? GroupIndex { get; set; }
    public bool Hidden { get; set; }
    public ReportItemType Type { get; set; }
    public bool ChartValue { get; set; }

    public void Mapping(Profile profile)
    {
        profile.CreateMap<CreateReportContainerRowItemBrief, ReportItem>();
        profile.CreateMap<ReportItem, CreateReportContainerRowItemBrief>();
    }
}
