/*
 * Command to create an HR component for a company, optionally with a named contact group.
 */
using Domain;
using MediatR;

namespace Application.CaApplication.HrComponent.Commands.CreateHrComponentCommand;

public class CreateHrComponentCommand : IRequest<int>
{
    public string Name { get; init; } = null!;
    public Guid CompanyId { get; init; }
    public int? ElementId { get; init; }
    public HrComponentType Type { get; init; }
    public string? GroupName { get; set; }
}
