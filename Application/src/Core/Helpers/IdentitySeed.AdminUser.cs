/*
 * Adds a static async method to the partial IdentitySeed class that takes a mediator and an
 * Identity user manager; its body is empty, so awaiting it does nothing.
 */
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Identity;

namespace Application.Core.Helpers
{
    public static partial class IdentitySeed
    {
        public static async Task SeedAdminUserAsync(IMediator mediator, 
            UserManager<Domain.ApplicationUser> userManager)
        {
        }
    }
}
