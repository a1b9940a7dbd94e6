/*
 * ERP synchronization status for an HR component, with an optional parent component id.
 */
using Domain;

namespace Application.Core.Repositories.Hr;

public class HrComponentUserValueStatusModel
{
	public int HrComponentId { get; set; }

	public int? HrComponentParentId { get; set; }

	public ErpSynchronizationStatus Status { get; set; }
}
