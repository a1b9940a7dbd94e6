/*
 * Creates an application user and links it to a company in one MediatR request. The handler first
 * creates the identity account through IIdentityService and throws if that fails. It then stages a
 * company link, one record per permission, role links and an optional foreign id on IAppDbContext,
 * and commits them with one SaveChangesAsync call. Only after that save does it reload the user
 * through the repository and refresh the cache, then it returns the new user id. The validator
 * holds the input rules for email and password.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Domain;
using Domain.Common;
using FluentValidation;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Application.CaApplication.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;

namespace Application.CaApplication.ApplicationUsers.Commands.CreateApplicationUser
{
    public class CreateApplicationUserCommand : IRequest<string>
    {
        public string Email { get; set; }
        
        public string Username { get; set; }
        
        public string Password { get; set; }
        
        /// <summary>
        /// Marked required, so object initializers must set it; the handler copies it into the
        /// company link, every permission record and the foreign id record.
        /// </summary>
        public required Guid CompanyId { get; set; }

        /// <summary>
        /// When null the handler writes no UserForeignId row.
        /// </summary>
        public int? ForeignId { get; set; }

        /// <summary>
        /// Each entry becomes one AdditionalUserPermission; an empty list adds none.
        /// </summary>
        public IList<string> Permissions { get; set; } = new List<string>();

        /// <summary>
        /// Ids of ApplicationRoles to link; ids with no matching role produce no link.
        /// </summary>
        public IList<int> Roles { get; set; } = new List<int>();
    }

    public class CreateApplicationUserCommandHandler :
        IRequestHandler<CreateApplicationUserCommand, string>
    {
        private readonly IIdentityService _identityService;

        private readonly IApplicationUserRepository _userRepository;
        private readonly ICache _cache;
        private readonly IAppDbContext _context;

        public CreateApplicationUserCommandHandler(IIdentityService identityService, IApplicationUserRepository userRepository, 
            ICache cache, IAppDbContext context)
        {
            _identityService = identityService;
            _userRepository = userRepository;
            _cache = cache;
            _context = context;
        }

        public async Task<string> Handle(CreateApplicationUserCommand request, CancellationToken cancellationToken)
        {
            // Email and Password are trimmed, so both must be non-null; a null Username falls back
            // to the trimmed email, e.g. Email " x " gives username "x".
            var result = await _identityService.CreateUserAsync(request.Email.Trim(), (request.Username?.Trim() ?? request.Email.Trim()), request.Password.Trim());

            // This throw comes before anything is added to the context, so a failed identity
            // creation leaves no company, permission or role rows behind.
            if (!result.Result.Succeeded)
                throw new Exception("error while user creation. " + string.Join(", ", result.Result.Errors));

            var userCompany = new ApplicationUserCompany
            {
                CompanyId = request.CompanyId,
                ApplicationUserId = result.UserId,
                UserName = request.Email,
                Email = request.Email,
            };

            _context.ApplicationUserCompany.Add(userCompany);

            foreach (var permission in request.Permissions)
            {
                // Uppercasing gives the lookup key, e.g. "reports.view" becomes "REPORTS.VIEW"; a
                // stored role with that NormalizedName is reused, otherwise a new IdentityRole
                // with the original Name is attached and saved with the rest.
                var normalizedName = permission.ToUpper();
                var existingRole = await _context.Roles.FirstOrDefaultAsync(x => x.NormalizedName == normalizedName, cancellationToken);

                var claim = new AdditionalUserPermission
                {
                    CompanyId = request.CompanyId,
                    ApplicationUserId = result.UserId,
                    Name = permission,
                    IdentityRole = existingRole ?? new IdentityRole
                    {
                        Name = permission,
                        NormalizedName = normalizedName
                    }
                };

                _context.AdditionalUserPermissions.Add(claim);
            }

            // Each matching role is returned once even if its id repeats in request.Roles, and an
            // empty list yields no links.
            var roles = await _context.ApplicationRoles.Where(x => request.Roles.Contains(x.Id)).ToListAsync(cancellationToken);

            _context.ApplicationRoleApplicationUser.AddRange(roles.Select(x => new ApplicationRoleApplicationUser() { ApplicationRole = x, ApplicationUserId = result.UserId }));

            if (request.ForeignId.HasValue)
            {
                var foreignId = new UserForeignId()
                {
                    CompanyId = request.CompanyId,
                    ApplicationUserId = result.UserId,
                    ForeignId = request.ForeignId.Value
                };
                _context.UserForeignIds.Add(foreignId);
            }

            // A single save commits the company link, permissions, any new roles, the role links
            // and the foreign id together.
            await _context.SaveChangesAsync(cancellationToken);
            // Read back after the save so the cached user reflects the rows just written.
            var command = await _userRepository.FindByIdAsync(result.UserId, true);
            _cache.UpdateOrCreateUser(command);
            return result.UserId;
        }
    }

    public class CreateApplicationUserCommandValidator : AbstractValidator<CreateApplicationUserCommand>
    {
        
        public CreateApplicationUserCommandValidator()
        {
            // WithMessage applies only to the rule just before it, so a malformed but non-empty
            // email fails with the default EmailAddress message.
            RuleFor(x => x.Email).EmailAddress().NotEmpty().WithMessage("Invalid email address");
            RuleFor(x => x.Password).NotEmpty().WithMessage("Invalid password");
        }
    }
}
