/*
 * Reads the medical-exam tabs for one HR component user value, limited to the caller's company,
 * and defines the import shapes for exam data. The handler gets the company id from the current
 * user service and filters exams by both the foreign id and that company. It then flattens the
 * matches to their tabs and projects those into view models inside the database query. The import
 * models nest exam, tabs and pages, where a page is a polymorphic JSON type that is either a main
 * page or a common page.
 */
using Application.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.MedicalExams;

#region Query
public sealed record GetMedicalExamQuery(int HrComponentUserValueForeignId) : IQuery<List<MedicalExamViewModel>>;
#endregion

#region Handler
public sealed class GetMedicalExamQueryHandler : IQueryHandler<GetMedicalExamQuery, List<MedicalExamViewModel>>
{
    private IAppDbContext _context;
    private ICurrentUserService _currentUserService;

    public GetMedicalExamQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<Result<List<MedicalExamViewModel>>> Handle(GetMedicalExamQuery request, CancellationToken cancellationToken)
    {
        // The company id is taken before the query so the filter uses the caller's company, and an
        // exam of another company with the same foreign id is never returned.
        var companyId = _currentUserService.GetCompanyIdOrThrow();

        // SelectMany flattens every matching exam into its tabs, so two exams with 3 and 2 tabs
        // give one list of 5 view models. No match gives an empty list that is still returned as
        // success.
        var dto = await _context.MedicalExams
            .Include(x => x.Tabs).ThenInclude(x => x.Rows)
            .Where(x => x.HrComponentUserValueForeignId == request.HrComponentUserValueForeignId && x.CompanyId == companyId)
            .SelectMany(x => x.Tabs)
            .ProjectToViewModel()
            .ToListAsync(cancellationToken);

        return Result.Success(dto);
    }
}
#endregion

#region Models

public sealed class MedicalExamImportModel
{
    public required int ErpValueId { get; init; }

    public List<MedicalExamTabImportModel> Tabs { get; init; } = new();
}

public sealed class MedicalExamTabImportModel
{
    public required string TabName { get; init; }
    public List<MedicalExamTabPageImportModel> Pages { get; init; } = new();
}


/// <summary>
/// System.Text.Json writes a type discriminator with each page, 0 for a main page and 1 for a
/// common page. When reading, it uses that value to pick which derived class to build.
/// </summary>
[System.Text.Json.Serialization.JsonPolymorphic]
[System.Text.Json.Serialization.JsonDerivedType(typeof(MedicalExamMainPageImportModel), 0)]
[System.Text.Json.Serialization.JsonDerivedType(typeof(MedicalExamCommonPageImportModel), 1)]
public abstract class MedicalExamTabPageImportModel
{
}

public sealed class MedicalExamMainPageImportModel : MedicalExamTabPageImportModel
{
    public required string Name { get; init; }
    public required string Description { get; init; }
}

public sealed class MedicalExamCommonPageImportModel : MedicalExamTabPageImportModel
{
    public bool Enabled { get; init; }
    public required string Name { get; init; }
    public required string Value { get; init; }
    public TimeSpan? ExposureTime { get; init; }
    public string? FactorName { get; init; }
    public string? FactorValue { get; init; }
}
#endregion
