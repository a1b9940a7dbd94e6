/*
 * Generates Mapperly mappings from medical exam tabs and rows to view models, either as objects or
 * as an IQueryable projection. Row lists map each element through ToViewModelRow.
 */
using System.Linq;
using System.Linq.Expressions;
using Domain.MedicalExams;
using Riok.Mapperly.Abstractions;
using System.Collections.Generic;

namespace Application.CaApplication.MedicalExams;

[Mapper]
public static partial class MedicalExamViewModelMapper
{
    public static partial IQueryable<MedicalExamViewModel> ProjectToViewModel(this IQueryable<MedicalExamTab> source);
    public static partial MedicalExamViewModel ToViewModel(this MedicalExamTab source);
    /// <summary>
    /// The runtime row type picks the target: MedicalExamMainRow maps to the main row view model,
    /// and MedicalExamCommonRow maps to the common one.
    /// </summary>
    [MapDerivedType<MedicalExamMainRow, MedicalExamMainRowViewModel>]
    [MapDerivedType<MedicalExamCommonRow, MedicalExamCommonRowViewModel>]
    public static partial MedicalExamRowViewModel ToViewModelRow(this MedicalExamRow source);
    private static partial MedicalExamMainRowViewModel MapToMedicalExamMainRowViewModel(MedicalExamMainRow source);
    private static partial MedicalExamCommonRowViewModel MapToMedicalExamCommonRowViewModel(MedicalExamCommonRow source);
    private static partial List<MedicalExamRowViewModel> MapToListOfMedicalExamRowViewModel(ICollection<MedicalExamRow> source);
}
