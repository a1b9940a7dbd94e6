/*
 * Carries the editable settings of a predefined report, including its hidden-columns config, and
 * defines AutoMapper maps in both directions between this request and Report.
 */
using GetCreateReportViewModel = Application.CaApplication.Reports.Queries.GetCreateReportViewModel;
using Domain.Enums;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using MediatR;

namespace Application.CaApplication.Reports.Commands.UpdateReport;

public class UpdatePredefinedReport: IRequest<int>, IMapFrom<Report>
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Category { get; set; }
    public string Description { get; set; }
    public UserFilterType UserFilter { get; set; }
    public ICollection<ReportAccessRoleItem> RoleAccesses { get; set; } = new List<ReportAccessRoleItem>();
    public ICollection<int> GroupIds { get; set; } = new List<int>();
    public GetCreateReportViewModel.IReportColumnsVisibility HiddenColumns { get; set; }
    public void Mapping(Profile profile)
    {
        // Id is ignored, so mapping onto a loaded entity keeps its key. Each group id becomes a
        // new ReportAccessGroup, and each role access becomes a ReportAccess with its RoleId and
        // AccessRoleType; for example, GroupIds [3, 7] gives two access groups.
        profile.CreateMap<UpdatePredefinedReport, Report>()
            .ForMember(x => x.Id, opt => opt.Ignore())
            .ForMember(dest => dest.AccessGroups, opt => opt.MapFrom(src => src.GroupIds.Select(x => new ReportAccessGroup(x))))
            .ForMember(dest => dest.Accesses, opt => opt.MapFrom(src => src.RoleAccesses.Select(x => new ReportAccess()
            {
                RoleId = x.RoleId,
                AccessRoleType = x.AccessRoleType
            }).ToList()));
        profile.CreateMap<Report, UpdatePredefinedReport>();
    }
}
