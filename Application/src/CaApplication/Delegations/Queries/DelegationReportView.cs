/*
 * Builds a delegation report view from its rows. The rows are kept as given, and the transport and
 * project summaries are computed once in the constructor, so later changes to List do not update
 * them.
 */
using Application.CaApplication.Reports.Queries.GetCreateReportViewModel;

namespace Application.CaApplication.Delegations.Queries;

public class DelegationReportView
{
    public DelegationReportView(List<DelegationReportResponse> delegations, IReportColumnsVisibility hiddenColumns)
    {
        List = delegations;
        Transport = CreateTypeOfTransportViews(delegations);
        Projects = CreateProjectViews(delegations);
        HiddenColumns = hiddenColumns;
    }

    public List<DelegationReportResponse> List { get; set; }
    public List<DelegationTypeOfTransportView> Transport { get; set; }
    public List<DelegationProjectView> Projects { get; set; }
    public IReportColumnsVisibility HiddenColumns { get; set; }

    private List<DelegationTypeOfTransportView> CreateTypeOfTransportViews(List<DelegationReportResponse> delegations)
    {
        // Distance and ToPay are summed, but the per-km cost is a plain row average that ignores
        // distance: 100 km at 0.8 and 300 km at 1.2 give 400 km at 1.0. Rows without a means of
        // communication share one null-keyed group.
        return delegations
            .GroupBy(x => x.MeansOfCommunication)
            .Select(x =>
                new DelegationTypeOfTransportView(x.Key, x.Sum(d => d.KmTraveled), x.Average(d => d.CostPerTraveledKm), x.Sum(d => d.ToPay)))
            .ToList();
    }

    private List<DelegationProjectView> CreateProjectViews(List<DelegationReportResponse> delegations)
    {
        // A null project becomes an empty name, so such rows merge with rows whose project is
        // already empty.
        return delegations
            .GroupBy(x => x.Project ?? string.Empty)
            .Select(x => new DelegationProjectView(x.Key, x.Sum(d => d.KmTraveled), x.Sum(d => d.ToPay)))
            .ToList();
    }

    public record DelegationTypeOfTransportView(string Name, decimal KmTraveled, decimal CostPerTraveledKm, decimal ToPay);

    public record DelegationProjectView(string Name, decimal KmTraveled, decimal ToPay);
}
