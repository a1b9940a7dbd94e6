/*
 * Provides a fixed default list of colour entries for work-time types, one DTO per listed
 * WorkTimeType, and every entry carries the same hex colour constant.
 */
using Application.CaApplication.Companies;
using Domain;

namespace Application.CaDomain;

public static class RcpDefaultColors
{
    /// <summary>
    /// Single hex colour shared by every default entry, so changing it recolours all of them at
    /// once.
    /// </summary>
    private const string BaseColor = "#61DB75";
    /// <summary>
    /// Expression-bodied property: every read builds a new array of new DTO instances, so a caller
    /// may change the returned entries without affecting later reads. A work-time type that is not
    /// listed here gets no entry in this collection.
    /// </summary>
    public static CompanyRcpColorDto[] Collection => new[]
    {
        new CompanyRcpColorDto
        {
            // Enum members are used exactly as declared, including non-ASCII identifiers such as
            // UŻ and SŚ, and each listed type appears once.
            WorkTimeType = WorkTimeType.E,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.OP,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.EO,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.JJ,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.ON,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.UW,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.UC,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.UM,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.UR,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.UŻ,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.UO,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.UD,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.UN,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.UK,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.NP,
            Color = BaseColor
        },
        new CompanyRcpColorDto
        {
            WorkTimeType = WorkTimeType.SŚ,
            Color = BaseColor
        },
    };
}
