using Domain.Helpers;

namespace Application.Core.Solid.NightHours;

/// <summary>
/// Key: <see cref="CompanyId"/>, <see cref="UserId"/>, <see cref="Day"/>
/// </summary>
public class NightHourCacheModelKey : IEquatable<NightHourCacheModelKey>
{
	public NightHourCacheModelKey(Guid companyId, string userId, DateTime day)
	{
		CompanyId = companyId;
		UserId = userId;
		Day = day;
	}

	public Guid CompanyId { get; }
	public string UserId { get; }
	public DateTime Day { get; }
	/// <summary>
	/// Month and both export dates are mutable and left out of Equals and GetHashCode, so keys
	/// differing only there compare equal.
	/// </summary>
	public DateTime Month { get; set; }
	public DateTime ExportStartDate { get; set; }
	public DateTime ExportEnd { get; set; }

	/// <summary>
	/// Days are produced lazily on enumeration, and each enumeration builds new key instances.
	/// </summary>
	public static IEnumerable<NightHourCacheModelKey> Create(DateTime start, DateTime end, Guid companyId, string userId)
	{
		foreach (var day in start.EachDay(end))
			yield return new(companyId, userId, day);
	}

	public override bool Equals(object? obj)
	{
		return Equals(obj as NightHourCacheModelKey);
	}

	public static bool operator !=(NightHourCacheModelKey lhs, NightHourCacheModelKey rhs)
	{
		return !(lhs == rhs);
	}

	public static bool operator ==(NightHourCacheModelKey? lhs, NightHourCacheModelKey? rhs)
	{
		if (lhs is null)
		{
			if (rhs is null)
				return true;

			// Only the left side is null.
			return false;
		}
		// Equals handles case of null on right side.
		return lhs.Equals(rhs);
	}

	/// <summary>
	/// Must hash exactly the fields Equals compares, or dictionary lookups miss.
	/// </summary>
	public override int GetHashCode()
	{
		return (CompanyId, UserId, Day).GetHashCode();
	}

	/// <summary>
	/// DateTime equality compares ticks only, ignoring Kind.
	/// </summary>
	public bool Equals(NightHourCacheModelKey? k)
	{
		if (k is null)
			return false;

		if (ReferenceEquals(this, k))
			return true;

		// If run-time types are not exactly the same, return false.
		if (GetType() != k.GetType())
			return false;

		// Return true if the fields match.
		// Note that the base class is not invoked because it is
		// System.Object, which defines Equals as reference equality.
		return CompanyId == k.CompanyId && UserId == k.UserId && Day == k.Day;
	}
}
