/*
 * Describes the identity behind the current request and the permission checks made against it. An
 * identity is supplied through SetUserId and SetCompanyId and read back through UserId, CompanyId
 * and the OrThrow getters. Every other member is a yes-or-no question about what that identity may
 * see or do.
 */
using System;
using System.Collections.Generic;

namespace Application.Abstractions;

public interface ICurrentUserService
{
	void SetUserId(string userId);
	void SetCompanyId(Guid companyId);

	string UserId { get; }
	/// <summary>
	/// CompanyId is nullable, unlike the Guid returned by GetCompanyIdOrThrow, so code reading it
	/// directly has to handle the case where no company is present.
	/// </summary>
	Guid? CompanyId { get; }

	string GetUserIdOrThrow();
	Guid GetCompanyIdOrThrow();
	/// <summary>
	/// Hands back the user and company together as one RequestIdentity value.
	/// </summary>
	RequestIdentity GetCompanyAndUserIdOrThrow();

	bool CanApplicationCreateForUser();
	bool CanSettlementsDelegationEditCompleted();
	bool CanSettlementsDelegationEdit();

	bool IsNewsEditor();

	bool CanApplicationAdminView();

	bool CanCalendarTableAdminView();

	bool CanCalendarSchedule();

	bool CanCalendarWorkTimeCheckSchedule();

	bool CanApplication();

	bool CanApplicationAccept();

	bool CanApplicationAcceptForce();

	bool CanApplicationAcceptForceAdmin();

	bool CanCalendarCompanyCalendar();

	bool CanCalendarDepartmentCalendar();

	bool CanApplicationRemovedFromErp();

	bool CanCalendarWorkTime();

	bool CanLoadAllUsers();

	bool CanCalendarScheduleManage();

	bool CanApplicationCancelAccepted();
	bool CanApplicationCancelAcceptedAll();

	bool CanApplicationBonusAcceptanceAsBoard();
	bool CanApplicationBonusFinalizationByHr();

	bool CanResourceAdmin();
	bool CanResourceView();
	bool CanResourceTransfers();
	bool CanResourceManage();
	bool CanResourceAdd();
	bool CanResourceRemove();
	bool CanResourceEdit();
	bool ShowOnlyMyResource();
	bool ShowAllResources();

	bool CheckFieldRestrictions();

	bool IsAdmin { get; }
	/// <summary>
	/// Gives the raw permission strings alongside the named checks.
	/// </summary>
	IEnumerable<string> GetUserPermissions();
}
