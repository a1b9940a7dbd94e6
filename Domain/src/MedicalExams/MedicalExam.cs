/*
 * Models a medical exam as a three-level tree: an exam owns tabs, and each tab owns rows. Each tab
 * and row holds both a parent id and a parent reference. Rows are abstract and come in two
 * concrete shapes: a main row with a name and description, and a common row carrying a factor
 * name, value and exposure time. Both exam and tab record a company id.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Abstractions;

namespace Domain.MedicalExams;

public sealed class MedicalExam: Entity
{
    /// <summary>
    /// This id is set only at creation, while the nullable id below can be changed later or left
    /// empty.
    /// </summary>
    public int HrComponentUserValueForeignId { get; init; }
    public int? HrComponentUserValueId { get; set; }
    
    /// <summary>
    /// Id spółki
    /// Zawsze wypełnij
    /// </summary>
    public Guid CompanyId { get; init; }
    /// <summary>
    /// Starts as an empty list, so tabs can be added without a null check.
    /// </summary>
    public ICollection<MedicalExamTab> Tabs { get; set; } = new List<MedicalExamTab>();
}

public sealed class MedicalExamTab
{
    public int Id { get; init; }
    public int MedicalExamId { get; init; }
    public MedicalExam MedicalExam { get; init; }
    
    /// <summary>
    /// Id spółki
    /// Zawsze wypełnij
    /// </summary>
    public Guid CompanyId { get; init; }
    
    [MaxLength(128)]
    public string TabName { get; init; }
    /// <summary>
    /// Starts as an empty list, so rows can be added without a null check.
    /// </summary>
    public ICollection<MedicalExamRow> Rows { get; set; } = new List<MedicalExamRow>();
}

/// <summary>
/// Only the two sealed subclasses below can be instantiated.
/// </summary>
public abstract class MedicalExamRow
{
    public int Id { get; init; }
    public int MedicalExamTabId { get; init; }
    public MedicalExamTab MedicalExamTab { get; init; }
}

public sealed class MedicalExamMainRow: MedicalExamRow
{
    public string? Name { get; init; }
    public string? Description { get; init; }
}

public sealed class MedicalExamCommonRow: MedicalExamRow
{
    public bool Enabled { get; init; }
    public string? Name { get; init; }
    public string? Value { get; init; }
    /// <summary>
    /// Null means no exposure time was recorded for this row.
    /// </summary>
    public TimeSpan? ExposureTime { get; init; }
    public string? FactorName { get; init; }
    public string? FactorValue { get; init; }
}
