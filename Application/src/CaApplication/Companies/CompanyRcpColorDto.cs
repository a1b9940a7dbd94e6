/*
 * Pairs a work time type with a display color string.
 */
using Domain;

namespace Application.CaApplication.Companies;

public class CompanyRcpColorDto
{
    public WorkTimeType WorkTimeType { get; set; }
    public string Color { get; set; } = null!;
}
