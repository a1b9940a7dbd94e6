using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Domain.MedicalExams;
using Riok.Mapperly.Abstractions;

namespace Application.CaApplication.MedicalExams;

[Mapper]
public static partial class MedicalExamImportModelMapper
{
    /// <summary>
    /// The companyId argument is an extra source value for the target, and a null source yields
    /// null.
    /// </summary>
    [MapProperty(nameof(MedicalExamImportModel.Tabs), nameof(MedicalExam.Tabs))]
    [MapProperty(nameof(MedicalExamImportModel.ErpValueId), nameof(MedicalExam.HrComponentUserValueForeignId))]
    [MapperIgnoreTarget(nameof(MedicalExam.Id))]
    [MapperIgnoreTarget(nameof(MedicalExam.HrComponentUserValueId))] // It's optional in Domain, but we need to set it in the handler only!
    public static partial MedicalExam? ToDomain(this MedicalExamImportModel? source, Guid companyId);

    [MapperIgnoreTarget(nameof(MedicalExamTab.Id))]
    [MapperIgnoreTarget(nameof(MedicalExamTab.MedicalExamId))]
    [MapProperty(nameof(MedicalExamTabImportModel.Pages), nameof(MedicalExamTab.Rows))]
    public static partial MedicalExamTab? ToDomainTab(this MedicalExamTabImportModel? source);

    /// <summary>
    /// Picks the row type from the page's runtime type: main pages become main rows, and common
    /// pages become common rows.
    /// </summary>
    [MapDerivedType<MedicalExamMainPageImportModel, MedicalExamMainRow>]
    [MapDerivedType<MedicalExamCommonPageImportModel, MedicalExamCommonRow>]
    public static partial MedicalExamRow? ToDomainRow(this MedicalExamTabPageImportModel? source);

    [MapperIgnoreTarget(nameof(MedicalExamMainRow.Id))]
    [MapperIgnoreTarget(nameof(MedicalExamMainRow.MedicalExamTabId))]
    private static partial MedicalExamMainRow MapToMedicalExamMainRow(MedicalExamMainPageImportModel source);

    [MapperIgnoreTarget(nameof(MedicalExamCommonRow.Id))]
    [MapperIgnoreTarget(nameof(MedicalExamCommonRow.MedicalExamTabId))]
    private static partial MedicalExamCommonRow MapToMedicalExamCommonRow(MedicalExamCommonPageImportModel source);

    private static partial List<MedicalExamTab> MapToListOfMedicalExamTab(IReadOnlyCollection<MedicalExamTabImportModel> source);

    private static partial List<MedicalExamRow> MapToListOfMedicalExamRow(IReadOnlyCollection<MedicalExamTabPageImportModel> source);
}
