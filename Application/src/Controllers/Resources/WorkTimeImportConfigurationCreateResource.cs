using Domain.Common;
using Domain.Enums;

namespace Application.Controllers.Resources;

/// <summary>
/// A time-clock import source: its kind, where it reads from and which part of the read id is
/// the user's id.
/// </summary>
public class WorkTimeImportConfigurationCreateResource
{
    public WorkTimeImportType Type { get; set; }

    public string Sql { get; set; }

    public string ConnectionString { get; set; }

    public string FilePath { get; set; }

    public UnixTimestamp? ImportStartDate { get; set; }

    public int? UserIdIndexStart { get; set; }

    public int? UserIdIndexLength { get; set; }
}
