/*
 * Declares the caches as a plain enum with default numbering, so each member's value comes from
 * its position in the list.
 */
namespace Application.Abstractions;

/// <summary>
/// Names a cache that IUnitOfWork reloads after saving.
/// </summary>
public enum CacheType
{
	/// <summary>
	/// Values are implicit and run from zero in order, so adding or reordering members changes the
	/// numbers of every member after it.
	/// </summary>
	Application,
	ApplicationAndUser,
	ApplicationCache,
	ApplicationWideFeatures,
	Applications,
	Ca,
	Calendar,
	Company,
	CompanyNightHoursConfiguration,
	Dinner,
	ExportedNightHours,
	Group,
	HangfireUpdate,
	HrComponent,
	HrComponents,
	ImageCache,
	LicensedModules,
	Load,
	Loans,
	LoginUserCache,
	NightHours,
	NightHoursConfiguration,
	Overtime,
	Settlements,
	User,
	UserApplication,
	UserApplicationApprover,
	UserApplicationCache,
	UserApplicationTimelineValidator,
	UserSchedule,
	UsersMinimal,
	WORK_TIME,
	WorkTime,
	WorkTimeAll,
	WorkTimeCache,
}
