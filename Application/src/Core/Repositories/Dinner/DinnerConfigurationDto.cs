/*
 * Per-company dinner import and export settings; the three methods derive from them which features
 * can run.
 */
using Domain.Dinners;

namespace Application.Core.Repositories.Dinner;

public class DinnerConfigurationDto
{
	public System.Guid CompanyId { get; set; }

	public int? SubsidyElementId { get; set; }

	public int? SubsidyParentId { get; set; }

	public int? SupplementElementId { get; set; }

	public int? SupplementParentId { get; set; }

	public DinnerImportType ImportType { get; set; }

	public string? Query { get; set; }

	public string? ConnectionString { get; set; }

	public int RcpCardLength { get; set; }

	/// <summary>
	/// True only for the Sql import type with both Query and ConnectionString non-blank; for
	/// example, Sql with a whitespace-only Query returns false.
	/// </summary>
	public bool SqlEnabled()
	{
		return ImportType == DinnerImportType.Sql && !string.IsNullOrWhiteSpace(Query) && !string.IsNullOrWhiteSpace(ConnectionString);
	}

	public bool ExcelEnabled()
	{
		return ImportType == DinnerImportType.Excel;
	}

	/// <summary>
	/// Independent of ImportType: true when either element id is set, whatever the parent ids hold.
	/// </summary>
	public bool ExportEnabled()
	{
		return SubsidyElementId.HasValue || SupplementElementId.HasValue;
	}
}
