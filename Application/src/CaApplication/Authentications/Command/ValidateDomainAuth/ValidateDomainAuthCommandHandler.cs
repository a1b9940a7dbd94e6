using Application.CaApplication.ApplicationUsersCompany.Queries;
using Application.CaApplication.Common.Interfaces;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Authentications.Command.ValidateDomainAuth;

public class ValidateDomainAuthCommandHandler : IRequestHandler<ValidateDomainAuthCommand, (bool IsValid, string Domain, string Username)>
{
    private readonly ILogger<ValidateDomainAuthCommandHandler> _logger;
    private readonly ISender _mediator;
    private readonly IDomainAuthService _domainAuthService;

    public ValidateDomainAuthCommandHandler(ILogger<ValidateDomainAuthCommandHandler> logger, ISender mediator, IDomainAuthService domainAuthService)
    {
        _logger = logger;
        _mediator = mediator;
        _domainAuthService = domainAuthService;
    }

    public async Task<(bool IsValid, string Domain, string Username)> Handle(ValidateDomainAuthCommand request, CancellationToken cancellationToken)
    {
        var domain = request.Domain;
        var username = request.Username;
        if (username.Contains("@"))
        {
            var domain_ = await _mediator.Send(new GetDomainByEmailQuery(request.Username), cancellationToken);
            username = domain_.Split("\\")[1];
            domain = domain_.Split("\\")[0];
        }

        var result = await _domainAuthService.ValidateAsync(domain, username, request.Password, cancellationToken);
        // The log records the request values, not the resolved ones.
        _logger.LogInformation("DomainAuth validated: [Domain:{Domain}][Username:{Username}] - {IsValid}", request.Domain, request.Username, result);
        return await Task.FromResult((result, domain, username));
    }
}
