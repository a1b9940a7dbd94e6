/*
 * Shapes a medical exam tab for JSON output as a tab name with an ordered list of rows of two
 * kinds.
 */
using System.Text.Json.Serialization;

namespace Application.CaApplication.MedicalExams;

public sealed class MedicalExamViewModel
{
    public string? TabName { get; set; }

    public List<MedicalExamRowViewModel> Rows { get; set; } = [];
}

/// <summary>
/// System.Text.Json writes a type discriminator, 0 for main rows and 1 for common rows, so readers
/// can tell the two apart; a new row class needs its own entry here.
/// </summary>
[JsonPolymorphic]
[JsonDerivedType(typeof(MedicalExamMainRowViewModel), 0)]
[JsonDerivedType(typeof(MedicalExamCommonRowViewModel), 1)]
public abstract class MedicalExamRowViewModel;

public sealed class MedicalExamMainRowViewModel : MedicalExamRowViewModel
{
    public string Name { get; set; } = null!;

    public string? Description { get; set; }
}

public sealed class MedicalExamCommonRowViewModel : MedicalExamRowViewModel
{
    public bool Enabled { get; set; }

    public string? Name { get; set; }

    public string? Value { get; set; }

    public TimeSpan? ExposureTime { get; set; }

    public string? FactorName { get; set; }

    public string? FactorValue { get; set; }
}
