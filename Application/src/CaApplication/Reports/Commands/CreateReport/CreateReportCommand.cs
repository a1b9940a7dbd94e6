/*
 * Defines the input for creating a report (its text fields, user filter, origin, type, feature,
 * optional pivot summary type, row items, role accesses and group ids) and the FluentValidation
 * rules checked against it. Handling it returns an int, the new report's id.
 */
using Domain.Enums;
using FluentValidation;
using MediatR;

namespace Application.CaApplication.Reports.Commands.CreateReport;

public class CreateReportCommand: IRequest<int>
{
    public string Name { get; set; }
    public string Description { get; set; }
    public string Category { get; set; }
    public UserFilterType UserFilter { get; set; }
    public ReportOrigin Origin { get; set; }
    /// <summary>
    /// The collections start empty rather than null, so a request that omits them gives a report
    /// with no items, role accesses or groups.
    /// </summary>
    public ICollection<CreateReportContainerRowItemBrief> Items { get; set; } = new List<CreateReportContainerRowItemBrief>();
    public ICollection<ReportAccessRoleItem> RoleAccesses { get; set; } = new List<ReportAccessRoleItem>();
    public ICollection<int> GroupIds { get; set; } = new List<int>();
    public Domain.Enums.ReportType Type { get; set; }
    public Domain.Enums.ReportFeature Feature { get; set; }
    public DxPivotGridSummaryType? SummaryType { get; set; }
}

public class CreateReportCommandValidator : AbstractValidator<CreateReportCommand>
{
    public CreateReportCommandValidator()
    {
        // Name and Category must be non-empty and at most 100 characters, while Description may be
        // empty but is capped at 500. A 101-character Name passes NotEmpty and fails only the
        // length rule.
        RuleFor(x => x.Name).NotEmpty().WithMessage("Name cannot be an empty.");
        RuleFor(x => x.Name).MaximumLength(100).WithMessage("Maximum length of Name is 100.");
        RuleFor(x => x.Category).NotEmpty().WithMessage("Category cannot be an empty.");
        RuleFor(x => x.Category).MaximumLength(100).WithMessage("Maximum length of Category is 100.");
        RuleFor(x => x.Description).MaximumLength(500).WithMessage("Maximum length of Description is 500.");
    }
}
