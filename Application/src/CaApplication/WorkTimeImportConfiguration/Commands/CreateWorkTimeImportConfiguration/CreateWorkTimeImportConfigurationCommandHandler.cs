/*
 * Turns a create command into a new WorkTimeImportConfiguration owned by the current user's
 * company. Handle reads the company id first and throws NoNullAllowedException when it is absent,
 * so nothing is added without a company. It then copies the request onto the entity. Every text
 * field except BaseUrl and ImportStartDate is trimmed, and ImportStartDate is converted with the
 * yyyy-MM-dd format through the ToDateTime helper. After SaveChangesAsync it returns
 * configuration.Id as it stands after the save.
 */
using System.Data;
using Application.Abstractions;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using MediatR;

namespace Application.CaApplication.WorkTimeImportConfiguration.Commands.CreateWorkTimeImportConfiguration;

public class CreateWorkTimeImportConfigurationCommandHandler : IRequestHandler<CreateWorkTimeImportConfigurationCommand, int>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public CreateWorkTimeImportConfigurationCommandHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<int> Handle(CreateWorkTimeImportConfigurationCommand request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.CompanyId ?? throw new NoNullAllowedException("CompanyId cannot be null or empty");
        var baseUrl = request.BaseUrl;
        // For IntegriumOfferSyncApi, a BaseUrl without a trailing slash gets one, so "api/v1"
        // becomes "api/v1/". Here baseUrl is dereferenced with !, and the validator's NotEmpty
        // rule for that type rejects a null value. Other types keep BaseUrl exactly as sent,
        // untrimmed.
        var configuration = new Domain.WorkTimeImportConfiguration
        {
            Description = request.Description?.Trim(),
            Type = request.Type,
            ConnectionString = request.ConnectionString?.Trim(),
            Sql = request.Sql?.Trim(),
            FilePath = request.FilePath?.Trim(),
            UserIdIndexStart = request.UserIdIndexStart,
            UserIdIndexLength = request.UserIdIndexLength,
            ImportStartDate = request.ImportStartDate?.ToDateTime("yyyy-MM-dd"),
            CompanyId = companyId,
            EnableTicketLogs = request.EnableTicketLogs,
            AllowEmptyEntrance = request.AllowEmptyEntrance,
            ReaderIds = request.ReaderIds?.Trim(),
            DisableMultipleWorkTimes = request.DisableMultipleWorkTimes,
            DisableRounds = request.DisableRounds,
            ImportStartEventId = request.ImportStartEventId,
            AcceptedFileFormats = request.AcceptedFileFormats?.Trim(),
            BaseUrl = (request.Type == WorkTimeImportType.IntegriumOfferSyncApi) && !baseUrl!.EndsWith('/') ? baseUrl + "/" : baseUrl,
            Login = request.Login?.Trim(),
            Password = request.Password?.Trim(),
            Audience = request.Audience?.Trim()
        };
        
        _context.WorkTimeImportConfigurations.Add(configuration);

        // Id is read only after the save, so the returned value is whatever the save left on the
        // entity.
        await _context.SaveChangesAsync(cancellationToken);

        return configuration.Id;
    }
}
