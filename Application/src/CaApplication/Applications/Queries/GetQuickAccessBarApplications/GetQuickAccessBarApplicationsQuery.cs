using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.Applications.Queries.GetQuickAccessBarApplications;

/// <summary>
/// Pobiera quick access applications dla danego języka.
/// </summary>
public record GetQuickAccessBarApplicationsQuery(string Language) 
    : IRequest<IList<QuickAccessBarApplication>>;
