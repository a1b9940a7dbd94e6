/*
 * Deletes one stored HR component value, found by Guid and value index within the current user's
 * company, together with the virtual values derived from it. The handler loads the matching rows
 * with their virtual values and owning component user, and marks all of them for removal. It saves
 * once, then reloads the affected application user to refresh the cache and push an update through
 * the hub. It returns the number of rows written by that save.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Signalr;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Application.CaApplication.Common.Exceptions;

namespace Application.CaApplication.HrComponent.Commands;

public class RemoveHrComponentUserValueCommand : IRequest<int>
{
    public RemoveHrComponentUserValueCommand(string guid, int valueIndex)
    {
        // new Guid(string) throws FormatException on a malformed string, so a bad identifier fails
        // when the command is built, before the handler runs.
        Guid = new Guid(guid);
        ValueIndex = valueIndex;
    }

    public Guid Guid { get; set; }
    
    public int ValueIndex { get; set; }
}

public class RemoveHrComponentUserValueCommandHandler : IRequestHandler<RemoveHrComponentUserValueCommand, int>
{
    private readonly IAppDbContext _context;
    private readonly ILogger<RemoveHrComponentUserValueCommand> _logger;
    private readonly ICurrentUserService _currentUserService;
    private readonly ICache _cache;
    private readonly IApplicationUserRepository _applicationUserRepository;
    private readonly IAppHubService _hub;
    private readonly ICompanyRepository _companyRepository;

    public RemoveHrComponentUserValueCommandHandler(IAppDbContext context,
        ILogger<RemoveHrComponentUserValueCommand> logger,
        ICurrentUserService currentUserService, ICache cache,
        IApplicationUserRepository applicationUserRepository, IAppHubService hub,
        ICompanyRepository companyRepository)
    {
        _context = context;
        _logger = logger;
        _currentUserService = currentUserService;
        _cache = cache;
        _applicationUserRepository = applicationUserRepository;
        _hub = hub;
        _companyRepository = companyRepository;
    }

    public async Task<int> Handle(RemoveHrComponentUserValueCommand request, CancellationToken cancellationToken)
    {
        // Nullable.Value throws InvalidOperationException when the current user has no company id.
        var companyId = _currentUserService.CompanyId!.Value;
        var companyIdString = companyId.ToString();

        // The company filter goes through the component user to its model, so a Guid from another
        // company matches nothing and ends in NotFoundException.
        var userValues = await _context.HrComponentUserValue
            .Include(x => x.VirtualValues)
            .Include(x => x.HrComponentUser)
            .Where(x => x.Guid == request.Guid && x.ValueIndex == request.ValueIndex
                        && x.HrComponentUser!.HrComponentModel!.CompanyId == companyId)
            .ToListAsync(cancellationToken);

        if (userValues is null || userValues.Count == 0)
        {
            throw new NotFoundException($"User value with guid - {request.Guid.ToString()} and valueIndex - {request.ValueIndex} not found");
        }

        // Only the owner of the first matched row is reloaded and pushed after the save.
        var userId = userValues.FirstOrDefault()?.HrComponentUser!.ApplicationUserId;

        // The virtual values were loaded by the Include above, so they are removed in the same
        // SaveChanges as their base rows.
        _context.RemoveRange(userValues);
        _context.HrComponentUserValue.RemoveRange(userValues.SelectMany(x => x.VirtualValues));

        try
        {
            var result = await _context.SaveChangesAsync(cancellationToken);

            // The user is reloaded only after the save, so the cache and hub get the state after
            // the deletion.
            var user = await _applicationUserRepository.FindByIdAsync(userId!, true);

            _cache.UpdateOrCreateUser(user);

            var info = await _companyRepository.LoadInfoStructureAndContacModule(companyIdString);
            await _hub.UserUpdate(user, companyIdString, info);

            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex.Message);
            throw new SepException(ex.Message);
        }
        
    }
}
