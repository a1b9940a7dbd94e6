using System;
using System.Collections.Generic;
using Application.Controllers.Resources;
using Application.CaApplication.Common.Interfaces;
using Domain;
using MediatR;

namespace Application.CaApplication.Applications.Queries.GetApplicationPrint;

/// <summary>
/// Pobiera zawartość print page dla danej aplikacji.
/// </summary>
public record GetApplicationPrintQuery(
    string RequestedUserId,
    Guid CompanyId,
    int ApplicationId,
    UserApplication? UserApplication = null,
    bool UseFiltering = false)
    : IRequest<List<ApplicationPrintResource>>, ISecureLoggingBehaviour;
