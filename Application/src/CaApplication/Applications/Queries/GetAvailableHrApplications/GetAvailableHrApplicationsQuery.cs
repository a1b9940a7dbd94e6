using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.Applications.Queries.GetAvailableHrApplications;

/// <summary>
/// Pobiera dostępne aplikacje HR dla operatora zalogowanego.
/// </summary>
public record GetAvailableHrApplicationsQuery(string Language, bool ValidateVisibility)
    : IRequest<ICollection<AvailableHrApplicationBrief>>;
