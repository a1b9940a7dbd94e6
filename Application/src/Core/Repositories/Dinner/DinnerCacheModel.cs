/*
 * Cached dinner record for one user on a date, with company, status, subsidy and supplement
 * amounts, and change tracking.
 */
using Domain.Dinners;
using System;

namespace Application.Core.Repositories.Dinner;

public class DinnerCacheModel
{
	public int Id { get; set; }

	public string Department { get; set; }

	public string User { get; set; }

	public string UserId { get; set; }

	public DateTime DateTime { get; set; }

	public DateTime CreatedDate { get; set; }

	public System.Guid CompanyId { get; set; }

	public DinnerStatus Status { get; set; }

	public decimal Subsidy { get; set; }

	public decimal Supplement { get; set; }

	public DateTime LastModifiedDate { get; set; }

	public bool Updated { get; set; }

	/// <summary>
	/// Sets Updated to true and stamps LastModifiedDate with local time from DateTime.Now, not UTC.
	/// </summary>
	public void Update()
	{
		Updated = true;
		LastModifiedDate = DateTime.Now;
	}
}
