/*
 * Request to replace an application's substantiation text, by application id.
 */
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.UpdateUserApplicationSubstantiation;

public record UpdateUserApplicationSubstantiationCommand(int Id, string Substantiation) : IRequest;
