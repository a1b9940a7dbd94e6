/*
 * Saves a new HR component built from the command and returns its Id. A non-empty GroupName adds a
 * new contact and contact group, both saved in the same SaveChangesAsync.
 */
using Application.Abstractions;
using Domain;
using MediatR;

namespace Application.CaApplication.HrComponent.Commands.CreateHrComponentCommand;

public class CreateHrComponentCommandHandler(IAppDbContext context) : IRequestHandler<CreateHrComponentCommand, int>
{
    public async Task<int> Handle(CreateHrComponentCommand request, CancellationToken cancellationToken)
    {
        var entity = new HrComponentModel
        {
            Name = request.Name,
            CompanyId = request.CompanyId,
            ElementId = request.ElementId,
            Type = request.Type,
        };

        // An empty or null GroupName creates no contact at all.
        if (!string.IsNullOrEmpty(request.GroupName))
        {
            // Always creates a new contact group under the command's company. It never looks for
            // an existing group with the same name, so repeated names produce duplicates.
            entity.HrComponentContact = new HrComponentContact
            {
                HrComponentContactGroup = new HrComponentContactGroup
                {
                    CompanyId = request.CompanyId,
                    Name = request.GroupName,
                }
            };
        }

        context.HrComponents.Add(entity);

        await context.SaveChangesAsync(cancellationToken);

        // Read only after saving, so the Id generated on save is the one returned.
        return entity.Id;
    }
}
