/*
 * Report item placements, Default at 0 through Filter at 4.
 */
namespace Domain.Enums;

public enum ReportItemType
{
    Default,
    Row,
    Column,
    DataField,
    Filter
}
