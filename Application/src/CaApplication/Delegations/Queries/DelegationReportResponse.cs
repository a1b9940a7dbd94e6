/*
 * Flat row of a delegation report, holding the period, purpose, transport, distance, cost, person
 * and status, with no behaviour of its own. DelegationReportView groups these rows into transport
 * and project summaries.
 */
using Domain.Enums;

namespace Application.CaApplication.Delegations.Queries;

public class DelegationReportResponse
{
    public string? Project { get; set; }
    public int Year { get; set; }
    public string? Month { get; set; }
    public DateTime DateFrom { get; set; }
    public DateTime DateTo { get; set; }
    public string? Goal { get; set; }
    public string? Reason { get; set; }
    public string? MeansOfCommunication { get; set; }
    public decimal KmTraveled { get; set; }
    public decimal CostPerTraveledKm { get; set; }
    public decimal ToPay { get; set; }
    public string? User { get; set; }
    public DelegationStatus Status { get; set; }
}
