/*
 * Loads the application with its definition, read only, and checks the user's access to it. It
 * asks GetApplicationPrintQuery for the filled print templates and renders all their HTML into a
 * single PDF. The PDF is returned with its MIME type and a file name.
 */
using Application.Abstractions;
using Application.CaApplication.Applications.Queries.GetApplicationPrint;
using Application.CaApplication.Common.Exceptions;
using Application.Common.Models;
using Application.Core;
using HtmlToPdf;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Queries.PrintUserApplications;

/// <summary>
/// The application's print templates, filled for it as its details fill them, rendered into one PDF.
/// </summary>
public class PrintUserApplicationsQueryHandler(ICurrentUserService currentUserService, IAppDbContext context, IRepositoryWrapper repository, ISender mediator)
    : IRequestHandler<PrintUserApplicationsQuery, PrintUserApplicationsResult>
{
    public async Task<PrintUserApplicationsResult> Handle(PrintUserApplicationsQuery request, CancellationToken cancellationToken)
    {
        var (companyId, userId) = currentUserService.GetCompanyAndUserIdOrThrow();
        // Include loads the definition because its Name forms the file name, and AsNoTracking fits
        // because the entity is only read and passed on.
        var application = await context.UserApplications
            .AsNoTracking()
            .Include(a => a.Application)
            .FirstOrDefaultAsync(a => a.Id == request.UserApplicationId && a.CompanyId == companyId, cancellationToken)
            ?? throw new NotFoundException(nameof(Domain.UserApplication), request.UserApplicationId);

        // The access check runs before any template is filled or rendered.
        if (!repository.UserApplication.UserApplicationAccess(userId, companyId, request.UserApplicationId))
            throw new ForbiddenAccessException();

        var prints = await mediator.Send(new GetApplicationPrintQuery(userId, companyId, application.ApplicationId, application, true), cancellationToken);
        // All templates go into one Render call, so the result is a single document.
        var pdf = HtmlPdfRenderer.Render(prints.Select(p => p.PrintHtml));
        // The file name joins the definition name and the application id, so application 42 of a
        // definition named Leave gives "Leave_42.pdf".
        return new PrintUserApplicationsResult(pdf, "application/pdf", $"{application.Application.Name}_{application.Id}.pdf");
    }
}
