/*
 * Reads one user's company link and common user data for the caller's company and returns them in
 * the resource shape that the update command takes. A client can therefore load the data, edit it
 * and send it back.
 */
using System.Net;
using Application.Abstractions;
using Application.Controllers.Resources;
using Domain.Common;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserCompany;

public class GetUserCompanyQueryHandler(ICurrentUserService currentUserService, IAppDbContext context)
    : IRequestHandler<GetUserCompanyQuery, Result<UpdateUserCompanyResource>>
{
    public async Task<Result<UpdateUserCompanyResource>> Handle(GetUserCompanyQuery request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();

        var userCompany = await context.ApplicationUserCompany
            .AsNoTracking()
            .Include(c => c.ApplicationUser)
            .FirstOrDefaultAsync(c => c.ApplicationUserId == request.UserId && c.CompanyId == companyId, cancellationToken);

        if (userCompany == null)
            return Result<UpdateUserCompanyResource>.Failure("User not found", HttpStatusCode.NotFound);

        var user = userCompany.ApplicationUser;
        return Result.Success(new UpdateUserCompanyResource
        {
            UserName = userCompany.UserName,
            Email = userCompany.Email,
            PhoneNumber = userCompany.PhoneNumber,
            ErpUpdate = !userCompany.DisableErpUpdate,
            BirthDate = user.BirthDate.ToUnixTimestamp(),
            Pesel = user.Pesel,
            FirstName = user.FirstName,
            LastName = user.LastName,
            DomainUser = user.DomainUser,
            UserErpUpdate = !user.DisableErpUpdate,
            ForExport = user.ForExport,
        });
    }
}
