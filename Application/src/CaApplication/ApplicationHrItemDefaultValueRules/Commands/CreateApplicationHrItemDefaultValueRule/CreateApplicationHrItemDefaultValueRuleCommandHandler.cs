/*
 * Builds one default-value rule for an application, element and department, with its parameter
 * values and default values as child records, then saves them together in a single call.
 */
using Application.Abstractions;
using Domain;
using MediatR;

namespace Application.CaApplication.ApplicationHrItemDefaultValueRules.Commands.CreateApplicationHrItemDefaultValueRule;

public class CreateApplicationHrItemDefaultValueRuleCommandHandler : IRequestHandler<CreateApplicationHrItemDefaultValueRuleCommand>
{
    private readonly IAppDbContext _context;

    public CreateApplicationHrItemDefaultValueRuleCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task Handle(CreateApplicationHrItemDefaultValueRuleCommand request, CancellationToken cancellationToken)
    {
        var model = new ApplicationHrItemDefaultValueRule
        {
            ApplicationId = request.ApplicationId,
            ElementId = request.ElementId,
            DepartmentId = request.DepartmentId,
            ParameterValues = request.Parameters.Select(p => new ApplicationHrItemDefaultValueRuleAdditionalParameterValue
            {
                DictionaryValueId = p.Id, Value = p.Value, DictionaryElementId = p.ElementId, DictionaryElementParentId = p.ElementParentId
            }).ToList(),
            DefaultValues = request.Values.Select(v => new ApplicationHrItemDefaultValue
            {
                ElementId = v.Id, Value = v.Value
            }).ToList()
        };

        // Adding only the root rule also makes EF Core track the child rows it can reach, so the
        // single save inserts the rule and its children together.
        _context.ApplicationHrItemDefaultValueRules.Add(model);
        
        await _context.SaveChangesAsync(cancellationToken);
    }
}
