/*
 * A MediatR request with no data that returns no response value.
 */
using MediatR;

namespace Application.CaApplication.Shared.Commands.SharedRemoveWizardApplicationDuplicates;

/// <summary>
/// Because this record has no members, all its instances compare equal.
/// </summary>
public record SharedRemoveWizardApplicationDuplicatesCommand : IRequest;
