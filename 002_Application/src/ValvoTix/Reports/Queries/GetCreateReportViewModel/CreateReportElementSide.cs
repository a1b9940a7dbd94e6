namespace Application.ValvoTix.Reports.Queries.GetCreateReportViewModel;

public enum CreateReportElementSide
{
    AvailableColumns,
    VisibleColumns,
    HiddenColumns
}
