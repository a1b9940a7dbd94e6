/*
 * Saves a remote place-to-work location for an application's owner when the application has
 * coordinates and the company's work-time configuration names this application as its
 * location-change application.
 */
using Application.Core;
using Domain;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    public async Task CreateUserLocation(UserApplication application, Guid companyId)
    {
        var coordinates = application.GetCoordinates();

        if (coordinates is not null)
        {
            // Projects only the two needed columns and takes the first configuration row for the
            // company, or null if the company has none.
            var workTimeConfiguration = await _context.WorkTimeConfigurations
                .Select(c => new { c.CompanyId, c.ChangeLocationApplicationId })
                .FirstOrDefaultAsync(c => c.CompanyId == companyId);

            if (workTimeConfiguration?.ChangeLocationApplicationId == application.ApplicationId)
            {
                // The location is tied to the application's owner, not the caller.
                var location = new ApplicationUserLocation(coordinates, companyId, application.OwnerId, ApplicationUserLocationType.RemotePlaceToWork);
                await _context.ApplicationUserLocations.AddAsync(location);
                // Saved right away, so the location is stored when this call finishes.
                await _context.SaveChangesAsync();
            }
        }
    }
}
