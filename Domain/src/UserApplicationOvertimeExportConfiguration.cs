/*
 * Holds one company's export mapping for overtime figures, with one HrComponentElementParent per
 * category: 50% and 100% overtime periods, owner and manager monthly collects, collected time, and
 * time to pay. Every mapping starts with null parts. A non-null Order makes IsComplexConfiguration
 * return true.
 */
using System.ComponentModel.DataAnnotations;
using Domain.ComplexTypes;

namespace Domain;

public class UserApplicationOvertimeExportConfiguration
{
	public int Id { get; init; }

	public Company Company { get; init; }
	public Guid CompanyId { get; init; }

	public int? Order { get; set; }

	public bool IsComplexConfiguration()
		=> Order != null;

	[Required]
	public HrComponentElementParent Period100 { get; set; } = new(null, null);

	[Required]
	public HrComponentElementParent Period50 { get; set; } = new(null, null);

	[Required]
	public HrComponentElementParent CollectedOwnerMonth { get; set; } = new(null, null);

	[Required]
	public HrComponentElementParent CollectedManagerMonth { get; set; } = new(null, null);

	[Required]
	public HrComponentElementParent Collected50 { get; set; } = new(null, null);

	[Required]
	public HrComponentElementParent Collected100 { get; set; } = new(null, null);

	[Required]
	public HrComponentElementParent ToPay50 { get; set; } = new(null, null);

	[Required]
	public HrComponentElementParent ToPay100 { get; set; } = new(null, null);
}
