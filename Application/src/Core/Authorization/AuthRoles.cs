using Domain.Helpers;
using Microsoft.AspNetCore.Authorization;

namespace Application.Core.Authorization;

/// <summary>
/// Holds the permission codes as string constants, the catalogue from code to name, and extension
/// methods on string that translate between the two. Reading a const never runs the static
/// initializers, because its value is compiled into the caller. Only touching AllRoles,
/// AllRolesLower or one of the methods does.
/// </summary>
public static class AuthRoles
{
    #region Permissions
    /// <summary>
    /// Maps each code to a PolicyDefinition whose name is the constant's own identifier, taken with
    /// nameof. Renaming a constant therefore changes the name FindRoleName returns and the name
    /// FindRoleKey accepts, while the code stays the same. A constant declared below but not added
    /// here is unknown to both lookups, and FindRoleName then gives back the bare code. The
    /// collection initializer calls Add for each entry, so a repeated code throws ArgumentException
    /// during type initialization. After that, every use of AllRoles, AllRolesLower or the methods
    /// fails with TypeInitializationException. Keys use the default ordinal string comparer, so
    /// "7a" and "7A" are different keys. The grouping comments inside have no effect on lookups.
    /// </summary>
    public readonly static Dictionary<string, PolicyDefinition> AllRoles = new()
    {
        //Optimalizacja 2024
        { AuthRoles.CanAdministrationTheme, new(nameof(CanAdministrationTheme) ) },
        { AuthRoles.CanPublicApplicationDefinitions, new(nameof(CanPublicApplicationDefinitions)) },
        { AuthRoles.CanPublicUserApplicationImport, new(nameof(CanPublicUserApplicationImport)) },
        { AuthRoles.CanPublicUserApplicationCancel, new(nameof(CanPublicUserApplicationCancel)) },
        { AuthRoles.CanAdminPanelEventLog, new(nameof(CanAdminPanelEventLog)) },
        { AuthRoles.CanSettlementsBenefitsView, new(nameof(CanSettlementsBenefitsView)) },
        { AuthRoles.CanSettlementsBenefits, new(nameof(CanSettlementsBenefits)) },
        { AuthRoles.CanApplicationBalanceWidget, new(nameof(CanApplicationBalanceWidget)) },
        { AuthRoles.CanResources, new(nameof(CanResources)) },
        { AuthRoles.CanResourcesManage, new(nameof(CanResourcesManage)) },
        { AuthRoles.CanResourcesAdd, new(nameof(CanResourcesAdd)) },
        { AuthRoles.CanResourcesRemove, new(nameof(CanResourcesRemove)) },
        { AuthRoles.CanResourcesEdit, new(nameof(CanResourcesEdit)) },
        { AuthRoles.CanResourcesTransfers, new(nameof(CanResourcesTransfers)) },
        { AuthRoles.CanResourcesTransfersAllUsers, new(nameof(CanResourcesTransfersAllUsers)) },
        { AuthRoles.CanResourcesView, new(nameof(CanResourcesView)) },
        { AuthRoles.CanResourcesTypeLock, new(nameof(CanResourcesTypeLock)) },
        { AuthRoles.CanHrComponentUserValueRemove, new(nameof(CanHrComponentUserValueRemove)) },
        { AuthRoles.CanAdministrationNotification, new(nameof(CanAdministrationNotification)) },
        { AuthRoles.CanAdministrationNotificationCreateEdit , new(nameof(CanAdministrationNotificationCreateEdit)) },
        { AuthRoles.CanAdministrationNotificationDelete , new(nameof(CanAdministrationNotificationDelete)) },
        { AuthRoles.CanHrComponentNotificationWidget , new(nameof(CanHrComponentNotificationWidget)) },
        { AuthRoles.CanReport , new(nameof(CanReport)) },
        { AuthRoles.CanReportView , new(nameof(CanReportView)) },
        { AuthRoles.CanReportCreate , new(nameof(CanReportCreate)) },

        { AuthRoles.CanNews , new(nameof(CanNews)) },
        { AuthRoles.CanNewsView , new(nameof(CanNewsView)) },
        { AuthRoles.CanNewsEdit , new(nameof(CanNewsEdit)) },

        { AuthRoles.CanReportAccessEdit , new(nameof(CanReportAccessEdit)) },
        { AuthRoles.CanAdminPanel , new(nameof(CanAdminPanel)) },
        { AuthRoles.CanAdminPanelTaskManager , new(nameof(CanAdminPanelTaskManager)) },
        { AuthRoles.CanAdminPanelTaskManagerHangfire , new(nameof(CanAdminPanelTaskManagerHangfire)) },
        { AuthRoles.CanAdminPanelTaskManagerServiceBar , new(nameof(CanAdminPanelTaskManagerServiceBar)) },


        //Wynagrodzenia
        { AuthRoles.CanSalary ,new(nameof(CanSalary)) },
        { AuthRoles.CanSalaryPayslip ,new(nameof(CanSalaryPayslip)) },
        { AuthRoles.CanSalaryPayslipUserList , new(nameof(CanSalaryPayslipUserList)) },
        { AuthRoles.CanSalaryPayslipView , new(nameof(CanSalaryPayslipView)) },
        { AuthRoles.CanSalaryPayslipOrder , new(nameof(CanSalaryPayslipOrder)) },
        { AuthRoles.CanSalaryPayslipPeriodSort , new(nameof(CanSalaryPayslipPeriodSort)) },
        { AuthRoles.CanSalaryPayslipImport , new(nameof(CanSalaryPayslipImport)) },
        { AuthRoles.CanSalaryPayrollCard , new(nameof(CanSalaryPayrollCard)) },
        { AuthRoles.CanSalaryPayrollCardUserList , new(nameof(CanSalaryPayrollCardUserList)) },
        { AuthRoles.CanSalaryPayrollCardView , new(nameof(CanSalaryPayrollCardView)) },
        { AuthRoles.CanSalaryPayrollCardOrder , new(nameof(CanSalaryPayrollCardOrder)) },
        { AuthRoles.CanSalaryPayrollCardPeriodSort , new(nameof(CanSalaryPayrollCardPeriodSort)) },
        { AuthRoles.CanSalaryPayrollCardImport , new(nameof(CanSalaryPayrollCardImport)) },
        { AuthRoles.CanSalaryAllUsers ,new(nameof(CanSalaryAllUsers)) },

        //Publiczne
        { AuthRoles.CanPublic ,new(nameof(CanPublic)) },
        { AuthRoles.CanPublicApplication ,new(nameof(CanPublicApplication)) },
        { AuthRoles.CanPublicApplicationGet ,new(nameof(CanPublicApplicationGet)) },
        { AuthRoles.CanPublicGroup ,new(nameof(CanPublicGroup)) },
        { AuthRoles.CanPublicGroupChangeManager ,new(nameof(CanPublicGroupChangeManager)) },
        { AuthRoles.CanPublicUser ,new(nameof(CanPublicUser)) },
        { AuthRoles.CanPublicUserFindByEmail ,new(nameof(CanPublicUserFindByEmail)) },
        { AuthRoles.CanPublicUserGroupImport ,new(nameof(CanPublicUserGroupImport)) },
        { AuthRoles.CanPublicUserExport ,new(nameof(CanPublicUserExport)) },
        { AuthRoles.CanPublicStructureExport ,new(nameof(CanPublicStructureExport)) },
        { AuthRoles.CanPublicHrComponent ,new(nameof(CanPublicHrComponent)) },
        { AuthRoles.CanPublicHrComponentGetDefinitions ,new(nameof(CanPublicHrComponentGetDefinitions)) },
        { AuthRoles.CanPublicHrComponentExportUserData ,new(nameof(CanPublicHrComponentExportUserData)) },
        { AuthRoles.CanPublicSchedule ,new(nameof(CanPublicSchedule)) },
        { AuthRoles.CanPublicScheduleExport ,new(nameof(CanPublicScheduleExport)) },

        // Aktywności
        { AuthRoles.CanRoot, new(nameof(CanRoot)) },
        { AuthRoles.CanRootLoggedIn, new(nameof(CanRootLoggedIn)) },
        { AuthRoles.CanRootEbokFaq, new(nameof(CanRootEbokFaq)) },

        { AuthRoles.CanFileManager, new(nameof(CanFileManager)) },
        { AuthRoles.CanFileManagerView, new(nameof(CanFileManagerView)) },
        { AuthRoles.CanFileManagerViewForUser, new(nameof(CanFileManagerViewForUser)) },
        { AuthRoles.CanFileManagerViewForUserGetFile, new(nameof(CanFileManagerViewForUserGetFile)) },
        { AuthRoles.CanFileManagerSettings, new(nameof(CanFileManagerSettings)) },
        { AuthRoles.CanFileManagerRemoveFiles, new(nameof(CanFileManagerRemoveFiles)) },
        { AuthRoles.CanFileManagerImportDeclaration, new(nameof(CanFileManagerImportDeclaration)) },


        { AuthRoles.CanChangelog, new(nameof(CanChangelog)) },
        { AuthRoles.CanChangelogView, new(nameof(CanChangelogView)) },

        // Rozliczenia
        { AuthRoles.CanSettlements, new(nameof(CanSettlements)) },

        // Rozliczenia - grafik
        { AuthRoles.CanSettlementsWorkTimeSchedule, new(nameof(CanSettlementsWorkTimeSchedule)) },
        { AuthRoles.CanSettlementsWorkTimeScheduleView, new(nameof(CanSettlementsWorkTimeScheduleView)) },
        { AuthRoles.CanSettlementsWorkTimeScheduleAdminView, new(nameof(CanSettlementsWorkTimeScheduleAdminView)) },
        { AuthRoles.CanSettlementsWorkTimeScheduleActions, new(nameof(CanSettlementsWorkTimeScheduleActions)) },

        // Rozliczenia - dodatki nocne
        { AuthRoles.CanSettlementsNightHours, new(nameof(CanSettlementsNightHours)) },
        { AuthRoles.CanSettlementsNightHoursView, new(nameof(CanSettlementsNightHoursView)) },
        { AuthRoles.CanSettlementsNightHoursAdminView, new(nameof(CanSettlementsNightHoursAdminView)) },
        { AuthRoles.CanSettlementsNightHoursActions, new(nameof(CanSettlementsNightHoursActions)) },

        // Rozliczenia - dane do wynagrodzenia
        { AuthRoles.CanSettlementsHrData, new(nameof(CanSettlementsHrData)) },
        { AuthRoles.CanSettlementsHrDataView, new(nameof(CanSettlementsHrDataView)) },
        { AuthRoles.CanSettlementsHrDataAdminView, new(nameof(CanSettlementsHrDataAdminView)) },
        { AuthRoles.CanSettlementsHrDataAccept, new(nameof(CanSettlementsHrDataAccept)) },
        { AuthRoles.CanSettlementsHrDataAcceptForce, new(nameof(CanSettlementsHrDataAcceptForce)) },
        { AuthRoles.CanSettlementsHrDataAcceptForceAdmin, new(nameof(CanSettlementsHrDataAcceptForceAdmin)) },
        { AuthRoles.CanSettlementsHrDataEdit, new(nameof(CanSettlementsHrDataEdit)) },


        { AuthRoles.CanSettlementsOvertime, new(nameof(CanSettlementsOvertime)) },
        { AuthRoles.CanSettlementsOvertimeView, new(nameof(CanSettlementsOvertimeView)) },
        { AuthRoles.CanSettlementsOvertimeAdminView, new(nameof(CanSettlementsOvertimeAdminView)) },
        { AuthRoles.CanSettlementsOvertimeExportToHrValues, new(nameof(CanSettlementsOvertimeExportToHrValues)) },

        { AuthRoles.CanSettlementsDinner, new(nameof(CanSettlementsDinner)) },
        { AuthRoles.CanSettlementsDinnerView, new(nameof(CanSettlementsDinnerView)) },
        { AuthRoles.CanSettlementsDinnerAdminView, new(nameof(CanSettlementsDinnerAdminView)) },
        { AuthRoles.CanSettlementsDinnerImport, new(nameof(CanSettlementsDinnerImport)) },

        { AuthRoles.CanSettlementsDelegation, new(nameof(CanSettlementsDelegation)) },
        { AuthRoles.CanSettlementsDelegationView, new(nameof(CanSettlementsDelegationView)) },
        { AuthRoles.CanSettlementsDelegationAdminView, new(nameof(CanSettlementsDelegationAdminView)) },
        { AuthRoles.CanSettlementsDelegationEdit, new(nameof(CanSettlementsDelegationEdit)) },
        { AuthRoles.CanSettlementsDelegationEditCompleted, new(nameof(CanSettlementsDelegationEditCompleted)) },
        { AuthRoles.CanSettlementsDelegationAcceptance, new(nameof(CanSettlementsDelegationAcceptance)) },
        { AuthRoles.CanSettlementsDelegationAcceptanceForce, new(nameof(CanSettlementsDelegationAcceptanceForce)) },

        { AuthRoles.CanSettlementsUcp, new(nameof(CanSettlementsUcp)) },
        { AuthRoles.CanSettlementsUcpAcceptance, new(nameof(CanSettlementsUcpAcceptance)) },

        // Kalendarz
        { AuthRoles.CanCalendar, new(nameof(CanCalendar)) },
        { AuthRoles.CanCalendarCompanyCalendar, new(nameof(CanCalendarCompanyCalendar)) },
        { AuthRoles.CanCalendarDepartmentCalendar, new(nameof(CanCalendarDepartmentCalendar)) },
        { AuthRoles.CanCalendarCompanyCalendarShareUserSchedule, new(nameof(CanCalendarCompanyCalendarShareUserSchedule)) },
        { AuthRoles.CanCalendarDepartmentCalendarShareUserSchedule, new(nameof(CanCalendarDepartmentCalendarShareUserSchedule)) },
        { AuthRoles.CanCalendarCompanyCalendarShowPresence, new(nameof(CanCalendarCompanyCalendarShowPresence)) },
        { AuthRoles.CanCalendarSaveExportView, new(nameof(CanCalendarSaveExportView)) },

        { AuthRoles.CanCalendarUserWorkScheme, new(nameof(CanCalendarUserWorkScheme)) },
        { AuthRoles.CanCalendarUserWorkSchemeEdit, new(nameof(CanCalendarUserWorkSchemeEdit)) },
        { AuthRoles.CanCalendarUserWorkSchemeView, new(nameof(CanCalendarUserWorkSchemeView)) },

        { AuthRoles.CanCalendarUserCalendarSettings, new(nameof(CanCalendarUserCalendarSettings)) },
        { AuthRoles.CanCalendarUserCalendarSettingsRounding, new(nameof(CanCalendarUserCalendarSettingsRounding)) },
        { AuthRoles.CanCalendarUserCalendarSettingsRoundingView, new(nameof(CanCalendarUserCalendarSettingsRoundingView)) },
        { AuthRoles.CanCalendarUserCalendarSettingsRoundingEdit, new(nameof(CanCalendarUserCalendarSettingsRoundingEdit)) },

        { AuthRoles.CanCalendarTable, new(nameof(CanCalendarTable)) },
        { AuthRoles.CanCalendarTableView, new(nameof(CanCalendarTableView)) },
        { AuthRoles.CanCalendarTableAllSchedules, new(nameof(CanCalendarTableAllSchedules)) },
        { AuthRoles.CanCalendarTableDepartmentSchedules, new(nameof(CanCalendarTableDepartmentSchedules)) },
        { AuthRoles.CanCalendarTableGenerateDefaultWorkTimes, new(nameof(CanCalendarTableGenerateDefaultWorkTimes)) },
        { AuthRoles.CanCalendarTableImportedWorkTimeLog, new(nameof(CanCalendarTableImportedWorkTimeLog)) },
        { AuthRoles.CanCalendarTableDisableWorkTimeDayValidation, new(nameof(CanCalendarTableDisableWorkTimeDayValidation)) },
        { AuthRoles.CanCalendarTableAdminView, new(nameof(CanCalendarTableAdminView)) },


        { AuthRoles.CanCalendarWorkTime, new(nameof(CanCalendarWorkTime)) },
        { AuthRoles.CanCalendarWorkTimeOvertime, new(nameof(CanCalendarWorkTimeOvertime)) },
        { AuthRoles.CanCalendarWorkTimeOvertimeBalanceWidget, new(nameof(CanCalendarWorkTimeOvertimeBalanceWidget)) },
        { AuthRoles.CanCalendarWorkTimeOvertimeAutoApplicationReceive, new(nameof(CanCalendarWorkTimeOvertimeAutoApplicationReceive)) },
        { AuthRoles.CanCalendarWorkTimeOvertimeAutoCalculate, new(nameof(CanCalendarWorkTimeOvertimeAutoCalculate)) },
        { AuthRoles.CanCalendarWorkTimeGetPosition, new(nameof(CanCalendarWorkTimeGetPosition)) },
        { AuthRoles.CanCalendarWorkTimeCheckSchedule, new(nameof(CanCalendarWorkTimeCheckSchedule)) },
        { AuthRoles.CanCalendarWorkTimeCheckLocation, new(nameof(CanCalendarWorkTimeCheckLocation)) },
        { AuthRoles.CanCalendarWorkTimeReport, new(nameof(CanCalendarWorkTimeReport)) },
        { AuthRoles.CanCalendarScheduleImport, new(nameof(CanCalendarScheduleImport)) },

        { AuthRoles.CanCalendarWorkTimeEdit, new(nameof(CanCalendarWorkTimeEdit)) },
        { AuthRoles.CanCalendarWorkTimeAllowExitDuringBreak, new(nameof(CanCalendarWorkTimeAllowExitDuringBreak)) },
        { AuthRoles.CanCalendarWorkTimeView, new(nameof(CanCalendarWorkTimeView)) },
        { AuthRoles.CanCalendarWorkTimeTypeWork, new(nameof(CanCalendarWorkTimeTypeWork)) },
        { AuthRoles.CanCalendarWorkTimeTypeRemoteWork, new(nameof(CanCalendarWorkTimeTypeRemoteWork)) },
        { AuthRoles.CanCalendarWorkTimeTypeBreak, new(nameof(CanCalendarWorkTimeTypeBreak)) },
        { AuthRoles.CanCalendarWorkTimeTypeBusinessExit, new(nameof(CanCalendarWorkTimeTypeBusinessExit)) },
        { AuthRoles.CanCalendarWorkTimeTypePrivateExit, new(nameof(CanCalendarWorkTimeTypePrivateExit)) },
        { AuthRoles.CanCalendarWorkTimeTypePresence, new(nameof(CanCalendarWorkTimeTypePresence)) },
        { AuthRoles.CanCalendarWorkTimeHideLeaveInfo, new(nameof(CanCalendarWorkTimeHideLeaveInfo))},
        { AuthRoles.CanCalendarWorkTimeTypeRemoteWorkOccasional, new(nameof(CanCalendarWorkTimeTypeRemoteWorkOccasional)) },
        { AuthRoles.CanCalendarWorkTimeTypePresenceRemoteWork, new(nameof(CanCalendarWorkTimeTypePresenceRemoteWork)) },
        { AuthRoles.CanCalendarWorkTimeTypePresenceRemoteWorkOccasional, new(nameof(CanCalendarWorkTimeTypePresenceRemoteWorkOccasional)) },
        { AuthRoles.CanCalendarWorkTimeTypePresenceHybrid, new(nameof(CanCalendarWorkTimeTypePresenceHybrid)) },
        { AuthRoles.CanCalendarWorkTimeTypePresenceByDayNorm, new(nameof(CanCalendarWorkTimeTypePresenceByDayNorm)) },
        { AuthRoles.CanCalendarWorkTimeTypeSpecialExit, new(nameof(CanCalendarWorkTimeTypeSpecialExit)) },
        { AuthRoles.CanCalendarWorkTimeTypePresenceRemoteWorkByDayNorm, new(nameof(CanCalendarWorkTimeTypePresenceRemoteWorkByDayNorm)) },
        { AuthRoles.CanCalendarWorkTimeTypePresenceRemoteWorkOccasionalByDayNorm, new(nameof(CanCalendarWorkTimeTypePresenceRemoteWorkOccasionalByDayNorm)) },

        { AuthRoles.CanCalendarWorkTimeCreate, new(nameof(CanCalendarWorkTimeCreate)) },
        { AuthRoles.CanCalendarWorkTimeCreateSmart, new(nameof(CanCalendarWorkTimeCreateSmart)) },
        { AuthRoles.CanCalendarWorkTimeRemove, new(nameof(CanCalendarWorkTimeRemove)) },

        { AuthRoles.CanCalendarWorkTimeWorkers, new(nameof(CanCalendarWorkTimeWorkers)) },
        { AuthRoles.CanCalendarWorkTimeWorkersCreate, new(nameof(CanCalendarWorkTimeWorkersCreate)) },
        { AuthRoles.CanCalendarWorkTimeWorkersEdit, new(nameof(CanCalendarWorkTimeWorkersEdit)) },
        { AuthRoles.CanCalendarWorkTimeWorkersRemove, new(nameof(CanCalendarWorkTimeWorkersRemove)) },

        { AuthRoles.CanCalendarWorkTimeSchedule, new(nameof(CanCalendarWorkTimeSchedule)) },
        { AuthRoles.CanCalendarWorkTimeScheduleSwitch, new(nameof(CanCalendarWorkTimeScheduleSwitch)) },
        { AuthRoles.CanCalendarWorkTimeScheduleOthersTimesheet, new(nameof(CanCalendarWorkTimeScheduleOthersTimesheet)) },

        { AuthRoles.CanCalendarSchedule, new(nameof(CanCalendarSchedule)) },
        { AuthRoles.CanCalendarScheduleView, new(nameof(CanCalendarScheduleView)) },
        { AuthRoles.CanCalendarScheduleCreate, new(nameof(CanCalendarScheduleCreate)) },
        { AuthRoles.CanCalendarScheduleDelete, new(nameof(CanCalendarScheduleDelete)) },
        { AuthRoles.CanCalendarScheduleManage, new(nameof(CanCalendarScheduleManage)) },
        { AuthRoles.CanCalendarNoEntranceNotify, new(nameof(CanCalendarNoEntranceNotify)) }, //powiadomienie o braku wejścia
        { AuthRoles.CanCalendarScheduleExportErrorEmailNotify, new(nameof(CanCalendarScheduleExportErrorEmailNotify)) }, //powiadomienie o wystąpieniu błędów w eksporcie grafików do ERP
        { AuthRoles.CanCalendarResendSchedulesToErp, new(nameof(CanCalendarResendSchedulesToErp)) }, //akcja przeliczenia wszystkich grafików ponownie i wysyłanie do ERP


        //Wnioski
        { AuthRoles.CanApplication, new(nameof(CanApplication)) },
        { AuthRoles.CanApplicationEditHrValues, new(nameof(CanApplicationEditHrValues)) },
        { AuthRoles.CanApplicationBonusAcceptanceAsBoard, new(nameof(CanApplicationBonusAcceptanceAsBoard)) },
        { AuthRoles.CanApplicationBonusFinalizationByHr, new(nameof(CanApplicationBonusFinalizationByHr)) },
        { AuthRoles.CanApplicationChangeDate, new(nameof(CanApplicationChangeDate)) },
        { AuthRoles.CanApplicationCancelAcceptedAll, new(nameof(CanApplicationCancelAcceptedAll)) },

        { AuthRoles.CanApplicationStatisticWidget, new(nameof(CanApplicationStatisticWidget)) },
        { AuthRoles.CanHideNewApplicationButton, new(nameof(CanHideNewApplicationButton)) },
        { AuthRoles.CanApplicationQrAdd, new(nameof(CanApplicationQrAdd)) },
        { AuthRoles.CanApplicationCancelAccepted, new(nameof(CanApplicationCancelAccepted)) }, // anulowanie zaakceptowanego
        { AuthRoles.CanApplicationView, new(nameof(CanApplicationView)) },
        { AuthRoles.CanApplicationViewCalendar, new(nameof(CanApplicationViewCalendar)) },
        { AuthRoles.CanApplicationAdminView, new(nameof(CanApplicationAdminView)) },
        { AuthRoles.CanApplicationCreate, new(nameof(CanApplicationCreate)) },
        { AuthRoles.CanApplicationCreateForUser, new(nameof(CanApplicationCreateForUser)) },
        { AuthRoles.CanApplicationAccept, new(nameof(CanApplicationAccept)) },
        { AuthRoles.CanApplicationAcceptForce, new(nameof(CanApplicationAcceptForce)) },
        { AuthRoles.CanApplicationAcceptForceAdmin, new(nameof(CanApplicationAcceptForceAdmin)) },
        { AuthRoles.CanApplicationAcceptDeputyAdmin, new(nameof(CanApplicationAcceptDeputyAdmin)) },
        { AuthRoles.CanApplicationErpEmailNotify, new(nameof(CanApplicationErpEmailNotify)) }, // powiadomienie o wnioskach do anulowania
        { AuthRoles.CanApplicationRemovedFromErp, new(nameof(CanApplicationRemovedFromErp)) }, // zaznaczenie anulowanego wniosku w ERP
        { AuthRoles.CanApplicationSendToErp, new(nameof(CanApplicationSendToErp)) }, // wysyłanie wniosków do ERP

        { AuthRoles.CanAdministrationCalendar,new(nameof(CanAdministrationCalendar)) },
        { AuthRoles.CanAdministrationCalendarEdit,new(nameof(CanAdministrationCalendarEdit)) },
        { AuthRoles.CanAdministrationCalendarView,new(nameof(CanAdministrationCalendarView)) },

        { AuthRoles.CanAdministrationSalary,new(nameof(CanAdministrationSalary)) },
        { AuthRoles.CanAdministrationSalaryEdit,new(nameof(CanAdministrationSalaryEdit)) },
        { AuthRoles.CanAdministrationSalaryView,new(nameof(CanAdministrationSalaryView)) },

        { AuthRoles.CanAdministration ,new(nameof(CanAdministration)) },

        //Administracja - Wnioski i zatwierdzenia
        { AuthRoles.CanAdministrationProposal ,new(nameof(CanAdministrationProposal)) },
        { AuthRoles.CanAdministrationProposalEdit ,new(nameof(CanAdministrationProposalEdit)) },
        { AuthRoles.CanAdministrationProposalView ,new(nameof(CanAdministrationProposalView)) },

        //Struktura i kontakty
        { AuthRoles.CanStructureAndContactUserDetails ,new(nameof(CanStructureAndContactUserDetails)) },
        { AuthRoles.CanStructureAndContactUserDetailsResetPassword ,new(nameof(CanStructureAndContactUserDetailsResetPassword)) },
        { AuthRoles.CanStructureAndContactUserDetailsHistory ,new(nameof(CanStructureAndContactUserDetailsHistory)) },
        { AuthRoles.CanStructureAndContactUserDetailsHistoryManage ,new(nameof(CanStructureAndContactUserDetailsHistoryManage)) },
        { AuthRoles.CanStructureAndContactUserDetailsEditOwn ,new(nameof(CanStructureAndContactUserDetailsEditOwn)) },
        { AuthRoles.CanStructureAndContactUserDetailsEditOthers ,new(nameof(CanStructureAndContactUserDetailsEditOthers)) },

        //Administracja - pozostałe parametry
        { AuthRoles.CanAdministrationStructure ,new(nameof(CanAdministrationStructure)) },
        { AuthRoles.CanAdministrationConfiguration ,new(nameof(CanAdministrationConfiguration)) },
        { AuthRoles.CanAdministrationTranslation ,new(nameof(CanAdministrationTranslation)) },


        // Struktura firmy i kontakty
        { AuthRoles.CanStructureAndContact ,new(nameof(CanStructureAndContact)) },
        { AuthRoles.CanStructureAndContactView ,new(nameof(CanStructureAndContactView)) },
        { AuthRoles.CanStructureAndContactAdminView ,new(nameof(CanStructureAndContactAdminView)) },
        { AuthRoles.CanStructureFullView ,new(nameof(CanStructureFullView)) },

        //Administracja - rozliczenia i wykonane usługi
        { AuthRoles.CanAdministrationSettlement ,new(nameof(CanAdministrationSettlement)) },
        { AuthRoles.CanAdministrationSettlementView ,new(nameof(CanAdministrationSettlementView)) },
        { AuthRoles.CanAdministrationSettlementEdit ,new(nameof(CanAdministrationSettlementEdit)) },

        //Administracja - firmy
        { AuthRoles.CanAdministrationCompany ,new(nameof(CanAdministrationCompany)) },
        { AuthRoles.CanAdministrationCompanyDetail , new(nameof(CanAdministrationCompanyDetail)) },
        { AuthRoles.CanAdministrationCompanyDetailEdit ,new(nameof(CanAdministrationCompanyDetailEdit)) },
        { AuthRoles.CanAdministrationCompanyDetailAddLicence ,new(nameof(CanAdministrationCompanyDetailAddLicence)) },
        { AuthRoles.CanAdministrationCompanyCreate ,new(nameof(CanAdministrationCompanyCreate)) },
        { AuthRoles.CanAdministrationCompanyChangeActive ,new(nameof(CanAdministrationCompanyChangeActive)) },

        //Administracja - słowniki
        { AuthRoles.CanAdministrationDicationary ,new(nameof(CanAdministrationDicationary)) },

        //Administracja - import
        { AuthRoles.CanAdministrationImport ,new(nameof(CanAdministrationImport)) },

        //Administracja - użytkownicy
        //wieloczynnościowe
        { AuthRoles.CanAdministrationUserCreate ,new(nameof(CanAdministrationUserCreate)) },
        { AuthRoles.CanAdministrationUserDetail ,new(nameof(CanAdministrationUserDetail)) },
        { AuthRoles.CanAdministrationUserDetailEdit ,new(nameof(CanAdministrationUserDetailEdit)) },
        { AuthRoles.CanAdministrationUserBlock ,new(nameof(CanAdministrationUserBlock)) },
        { AuthRoles.CanAdministrationUserView ,new(nameof(CanAdministrationUserView)) },
        { AuthRoles.CanAdministrationUser ,new(nameof(CanAdministrationUser)) },
        { AuthRoles.CanAdministrationUserLocationView ,new(nameof(CanAdministrationUserLocationView)) },

        //pojedycze
        { AuthRoles.CanAdministrationPermission ,new(nameof(CanAdministrationPermission)) },
        { AuthRoles.CanAdministrationPermissionUserRoles ,new(nameof(CanAdministrationPermissionUserRoles)) },
        { AuthRoles.CanAdministrationPermissionUserRolesDetail ,new(nameof(CanAdministrationPermissionUserRolesDetail)) },
        { AuthRoles.CanAdministrationPermissionRole ,new(nameof(CanAdministrationPermissionRole)) },
        { AuthRoles.CanAdministrationPermissionRoleCreate ,new(nameof(CanAdministrationPermissionRoleCreate)) },
        { AuthRoles.CanAdministrationPermissionRoleEdit ,new(nameof(CanAdministrationPermissionRoleEdit)) },
        { AuthRoles.CanAdministrationPermissionUserRolesEdit ,new(nameof(CanAdministrationPermissionUserRolesEdit)) },


        { AuthRoles.CanAdministrationGroup, new(nameof(CanAdministrationGroup)) },
        { AuthRoles.CanAdministrationGroupList, new(nameof(CanAdministrationGroupList)) },
        { AuthRoles.CanAdministrationGroupEdit, new(nameof(CanAdministrationGroupEdit)) },
        { AuthRoles.CanAdministrationGroupCreate, new(nameof(CanAdministrationGroupCreate)) },



        //Administracja - użytkownicy
        { AuthRoles.CanAdministrationUserResetPassword ,new(nameof(CanAdministrationUserResetPassword)) },

        //Administracja - kontakty
        { AuthRoles.CanAdministrationContact ,new(nameof(CanAdministrationContact)) },
        { AuthRoles.CanAdministrationContactGeneral ,new(nameof(CanAdministrationContactGeneral)) },
        { AuthRoles.CanAdministrationListOfContacts ,new(nameof(CanAdministrationListOfContacts)) },
        { AuthRoles.CanAdministrationContactEdit ,new(nameof(CanAdministrationContactEdit)) }
    };

    /// <summary>
    /// Built once, while the type initializes, from AllRoles as it stands at that moment. Entries
    /// added to or removed from AllRoles later never show up here. It must stay declared below
    /// AllRoles: static field initializers run in textual order, and AllRoles would still be null
    /// here otherwise. Keys stay the original codes and only Name is lowered, through a with copy,
    /// so AllRoles keeps the original casing. For example, key "116" holds the name
    /// "canadministrationpermission" here and "CanAdministrationPermission" in AllRoles.
    /// </summary>
    public static readonly Dictionary<string, PolicyDefinition> AllRolesLower = AllRoles.ToDictionary(keySelector => keySelector.Key, valueSelector => valueSelector.Value with { Name = valueSelector.Value.Name.ToLower() });
    #endregion

    #region Methods
    public static string FindRoleName(this string roleKey)
    {
        // The code lookup is case-sensitive. A null roleKey throws ArgumentNullException from
        // ContainsKey. Example: "116" gives "CanAdministrationPermission".
        if (AllRoles.ContainsKey(roleKey))
            return AllRoles[roleKey].Name;

        // An unknown code comes back unchanged, for example "999" gives "999". The result is never
        // null, and an unknown code raises no error.
        return roleKey;
    }

    public static string FindRoleKey(this string roleName)
    {
        // Lowering here is what makes the search ignore case, since AllRolesLower holds lowered
        // names. A null roleName throws NullReferenceException on this call, before any lookup.
        roleName = roleName.ToLower();
        // This is a linear scan over every entry on each call. When no name matches,
        // FirstOrDefault yields a default pair whose Key is null, and the ?? then returns the
        // already lowered input, not the caller's text. Examples: "CANADMINISTRATIONPERMISSION"
        // gives "116"; "SomethingElse" gives "somethingelse"; a code such as "7A" comes back as
        // "7a", which is itself a key in AllRoles. If two names ever lowered to the same text, the
        // first one enumerated would win.
        return AllRolesLower.FirstOrDefault(c => c.Value.Name == roleName).Key ?? roleName;
    }

    /// <summary>
    /// Does the same lookup as the one-argument overload, with the result optionally passed to
    /// BasicExtensions.FirstCharToLower. With false it returns exactly what FindRoleName(roleKey)
    /// returns, including the unchanged code when the key is unknown.
    /// </summary>
    public static string FindRoleName(this string roleKey, bool firstCharToLower)
    {
        // For an unknown key, the bare code is what reaches FirstCharToLower.
        if (firstCharToLower)
            return BasicExtensions.FirstCharToLower(FindRoleName(roleKey));

        return FindRoleName(roleKey);
    }
    #endregion

    #region PermissionsKeys
    /// <summary>
    /// Root
    /// </summary>
    public const string CanRoot = "1";

    /// <summary>
    /// Perbmisja zalogowanego użytkownika
    /// </summary>
    public const string CanRootLoggedIn = "2";

    /// <summary>
    /// Dostęp do e-boka FAQ
    /// </summary>
    public const string CanRootEbokFaq = "2a";


    /// <summary>
    /// Codes are compared as whole strings and are neither numeric nor ordered. A letter or dot
    /// suffix, as in "7a" or "12.2a", makes a separate key, and nothing in this class derives a
    /// parent from a prefix. Because these are const, their values are copied into every compiled
    /// caller, so changing one means rebuilding every assembly that references it.
    /// </summary>
    public const string CanFileManager = "3";

    /// <summary>
    /// Dostęp do menadżera plików zalogowanego użytkownika
    /// </summary>
    public const string CanFileManagerView = "4";

    /// <summary>
    /// Dostęp do dostęp do widoku menadżera plików wszystkich użytkowników
    /// </summary>
    public const string CanFileManagerViewForUser = "5";

    /// <summary>
    /// Uprawnienie dostępu do plików w menadżeże plików
    /// </summary>
    public const string CanFileManagerViewForUserGetFile = "6";

    /// <summary>
    /// Import danych deklaracji do pliku
    /// </summary>
    public const string CanFileManagerImportDeclaration = "7";

    /// <summary>
    /// Dostęp do ustawień menadżera plików
    /// </summary>
    public const string CanFileManagerSettings = "7a";

    /// <summary>
    /// Dostęp do usuwania plików z menadżera plików
    /// </summary>
    public const string CanFileManagerRemoveFiles = "7b";

    /// <summary>
    /// Zmiany w systemie
    /// </summary>
    public const string CanChangelog = "10";

    /// <summary>
    /// Zmiany w systemie
    /// </summary>
    public const string CanChangelogView = "11";

    /// <summary>
    /// Rozliczenia
    /// </summary>
    public const string CanSettlements = "12";

    /// <summary>
    /// Rozliczenia - grafik pracy
    /// </summary>
    public const string CanSettlementsWorkTimeSchedule = "12.1";

    /// <summary>
    /// Rozliczenia - grafik pracy - podgląd
    /// </summary>
    public const string CanSettlementsWorkTimeScheduleView = "12.2";

    /// <summary>
    /// Rozliczenia - grafik pracy - podgląd admin
    /// </summary>
    public const string CanSettlementsWorkTimeScheduleAdminView = "12.3";

    /// <summary>
    /// Rozliczenia - grafik pracy - akcje
    /// </summary>
    public const string CanSettlementsWorkTimeScheduleActions = "12.4";

    /// <summary>
    /// Rozliczenia - dodatki nocne
    /// </summary>
    public const string CanSettlementsNightHours = "12.2a";

    /// <summary>
    /// Rozliczenia - dodatki nocne - podgląd
    /// </summary>
    public const string CanSettlementsNightHoursView = "12.2b";

    /// <summary>
    /// Rozliczenia - dodatki nocne - podgląd jako admin
    /// </summary>
    public const string CanSettlementsNightHoursAdminView = "12.2c";

    /// <summary>
    /// Rozliczenia - dodatki nocne - akcje
    /// </summary>
    public const string CanSettlementsNightHoursActions = "12.2d";

    /// <summary>
    /// Rozliczenia - dane do wynagrodzenia
    /// </summary>
    public const string CanSettlementsHrData = "12a";

    /// <summary>
    /// Rozliczenia - dane do wynagrodzenia - podgląd
    /// </summary>
    public const string CanSettlementsHrDataView = "12b";

    /// <summary>
    /// Rozliczenia - dane do wynagrodzenia - podgląd administratora
    /// /// </summary>
    public const string CanSettlementsHrDataAdminView = "12c";

    /// <summary>
    /// Rozliczenia - dane do wynagrodzenia - akceptacja
    /// </summary>
    public const string CanSettlementsHrDataAccept = "12d";

    /// <summary>
    /// Wymuszenie  -  Rozliczenia - dane do wynagrodzenia - zaakceptowane (status)
    /// </summary>
    public const string CanSettlementsHrDataAcceptForce = "12e";

    /// <summary>
    /// Wymuszenie   -  Rozliczenia - dane do wynagrodzenia - zaakceptowane dla administratora (status)
    /// </summary>
    public const string CanSettlementsHrDataAcceptForceAdmin = "12f";

    /// <summary>
    /// Rozliczenia - dane do wynagrodzenia - edycja 
    /// </summary>
    public const string CanSettlementsHrDataEdit = "12g";

    /// <summary>
    /// Rozliczenia - nadgodziny
    /// </summary>
    public const string CanSettlementsOvertime = "13a";

    /// <summary>
    /// Rozliczenia - nadgodziny - podgląd
    /// </summary>
    public const string CanSettlementsOvertimeView = "13b";

    /// <summary>
    /// Rozliczenia - nadgodziny - podgląd jako admin
    /// </summary>
    public const string CanSettlementsOvertimeAdminView = "13c";

    /// <summary>
    /// Rozliczenia - nadgodziny - przenoszenie do danych do wynagrodzeń
    /// </summary>
    public const string CanSettlementsOvertimeExportToHrValues = "13d";

    /// <summary>
    /// Rozliczenia - ryczałt obiadowy
    /// </summary>
    public const string CanSettlementsDinner = "13";
    
    /// <summary>
    /// Rozliczenia - ryczałt obiadowy - podgląd
    /// </summary>
    public const string CanSettlementsDinnerView = "14";

    /// <summary>
    /// Rozliczenia - ryczałt obiadowy - podgląd jako admin
    /// </summary>
    public const string CanSettlementsDinnerAdminView = "15";
    
    /// <summary>
    /// Rozliczenia - ryczałt obiadowy - import
    /// </summary>
    public const string CanSettlementsDinnerImport = "16";
    
    /// <summary>
    /// Rozliczenia - delegacje
    /// </summary>
    public const string CanSettlementsDelegation = "17";

    /// <summary>
    /// Rozliczenia - delegacje - podgląd
    /// </summary>
    public const string CanSettlementsDelegationView = "18";

    /// <summary>
    /// Rozliczenia - delegacje - podgląd administratora
    /// </summary>
    public const string CanSettlementsDelegationAdminView = "18a";

    /// <summary>
    /// Rozliczenia - delegacje - edycja
    /// </summary>
    public const string CanSettlementsDelegationEdit = "19";

    /// <summary>
    /// Rozliczenia - delegacje - edycja zakończonych nowsze niż czterech miesięcy
    /// </summary>
    public const string CanSettlementsDelegationEditCompleted = "20";

    /// <summary>
    /// Rozliczenia - delegacje - akceptacja
    /// </summary>
    public const string CanSettlementsDelegationAcceptance = "21";

    /// <summary>
    /// Wymuszenie - Rozliczenia - delegacje - akceptacja (STATUS)
    /// </summary>
    public const string CanSettlementsDelegationAcceptanceForce = "21a";

    /// <summary>
    /// Rozliczenia - UCP - Import
    /// </summary>
    public const string CanSettlementsUcp = "22";

    /// <summary>
    /// Rozliczenia - UCP - Akceptacja
    /// </summary>
    public const string CanSettlementsUcpAcceptance = "23";

    /// <summary>
    /// Rozliczenia :: Benefity
    /// </summary>
    public const string CanSettlementsBenefits = "14a";

    /// <summary>
    /// Rozliczenia - Benefity - Podgląd
    /// </summary>
    public const string CanSettlementsBenefitsView = "14b";

    /// <summary>
    /// Kalendarz
    /// </summary>
    public const string CanCalendar = "24";

    /// <summary>
    /// Kalendarz - uprawnienia do firmowego kalendarza nieobecności
    /// </summary>
    public const string CanCalendarCompanyCalendar = "24a";

    /// <summary>
    /// Kalendarz - udostępnij grafik pracy pracownikowi
    /// </summary>
    public const string CanCalendarCompanyCalendarShareUserSchedule = "24b";

    /// <summary>
    /// Kalendarz - udostępnij pracownikowi widok grafiki pracy dla działu
    /// </summary>
    public const string CanCalendarDepartmentCalendarShareUserSchedule = "24b1";

    /// <summary>
    /// Kalendarz - uprawnienia do informacji o obecności pracownika w kalendarzu
    /// </summary>
    public const string CanCalendarCompanyCalendarShowPresence = "24c";

    /// <summary>
    /// Kalendarz - eksportu widoku danych do xls, csv, pdf
    /// </summary>
    public const string CanCalendarSaveExportView = "24d";

    /// <summary>
    /// Declared after "24d" but listed second in the calendar group of AllRoles. Position in either
    /// list has no effect on lookups.
    /// </summary>
    public const string CanCalendarDepartmentCalendar = "24e";

    /// <summary>
    /// Kalendarz - mój plan pracy
    /// </summary>
    public const string CanCalendarUserWorkScheme = "25a"; //możliwość otwarcia widoku przycisk - View  

    /// <summary>
    /// Kalendarz - mój plan pracy - podgląd
    /// </summary>
    public const string CanCalendarUserWorkSchemeView = "25b" ;

    /// <summary>
    /// Kalendarz - mój plan pracy - edycja
    /// </summary>
    public const string CanCalendarUserWorkSchemeEdit = "25c"; 

    /// <summary>
    /// Kalendarz - ustawienia 
    /// </summary>
    public const string CanCalendarUserCalendarSettings = "25d"; 

    /// <summary>
    /// Kalendarz -  ustawienia - baza do naliczenia zaokrąglenia
    /// </summary>
    public const string CanCalendarUserCalendarSettingsRounding = "25e";

    /// <summary>
    /// Kalendarz - ustawienia - podgląd
    /// </summary>
    public const string CanCalendarUserCalendarSettingsRoundingView = "25f";

    /// <summary>
    /// Kalendarz - ustawienia - edycja
    /// </summary>
    public const string CanCalendarUserCalendarSettingsRoundingEdit = "25g";

    /// <summary>
    /// Kalendarz - tabela
    /// </summary>
    public const string CanCalendarTable = "25";

    /// <summary>
    /// Kalendarz - tabela - podgląd
    /// </summary>
    public const string CanCalendarTableView = "26";

    /// <summary>
    /// Kalendarz - tabela - podgląd wszystkie grafiki
    /// </summary>
    public const string CanCalendarTableAllSchedules = "26a";

    /// <summary>
    /// Kalendarz - tabela - podgląd grafiki działu
    /// </summary>
    public const string CanCalendarTableDepartmentSchedules = "26a1";
    
    /// <summary>
    /// Kalendarz - tabela - generowanie domyślnego czasu pracy dla grafików
    /// </summary>
    public const string CanCalendarTableGenerateDefaultWorkTimes = "26c";

    /// <summary>
    /// Kalendarz - tabela - podgląd poprawności i porównanie z danymi z dostępu i portierów, wyświetlenie tekstowej formy
    /// </summary>
    public const string CanCalendarTableImportedWorkTimeLog = "26d";
    
    /// <summary>
    /// Kalendarz - tabela - wyłączenie walidacji dnia w tabeli
    /// </summary>
    public const string CanCalendarTableDisableWorkTimeDayValidation = "26e";

    /// <summary>
    /// Kalendarz - tabela - podgląd przełożony
    /// </summary>
    public const string CanCalendarTableAdminView = "27";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - sprawdzanie grafiku
    /// </summary>
    public const string CanCalendarWorkTimeCheckSchedule = "28";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - sprawdzanie lokalizacji automat - we wniosku
    /// </summary>
    public const string CanCalendarWorkTimeCheckLocation = "28c";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - pobieranie lokalizacji podczas zaznaczania wejścia lub wyjścia
    /// </summary>
    public const string CanCalendarWorkTimeGetPosition = "28a";

    /// <summary>
    /// Kalendarz - wejścia wyjścia
    /// </summary>
    public const string CanCalendarWorkTime = "29";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - nadgodziny
    /// </summary>
    public const string CanCalendarWorkTimeOvertime = "29a";

    /// <summary>
    /// Bilans godzin nadliczbowych
    /// </summary>
    public const string CanCalendarWorkTimeOvertimeBalanceWidget = "29d";

    /// <summary>
    /// Kalendarz :: Nadgodziny :: Automatyczne rejestrowanie wniosku o zamianę nadgodzin na dni wolne
    /// </summary>
    public const string CanCalendarWorkTimeOvertimeAutoApplicationReceive = "29k";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - przeliczanie/nadgodzin
    /// </summary>
    public const string CanCalendarWorkTimeOvertimeAutoCalculate = "29c";

    #region Rejestry czasu pracy
    /// <summary>
    /// Kalendarz - wejścia wyjścia - import
    /// </summary>
    public const string CanCalendarWorkTimeReport = "30";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - edycja
    /// </summary>
    public const string CanCalendarWorkTimeEdit = "31";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - edycja - wyjscie podczas przerwy
    /// </summary>
    public const string CanCalendarWorkTimeAllowExitDuringBreak = "32b1";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd
    /// </summary>
    public const string CanCalendarWorkTimeView = "32";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - praca
    /// </summary>
    public const string CanCalendarWorkTimeTypeWork = "32t1";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - praca zdalna
    /// </summary>
    public const string CanCalendarWorkTimeTypeRemoteWork = "32t2";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - przerwa
    /// </summary>
    public const string CanCalendarWorkTimeTypeBreak = "32t3";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - wyjście służbowe
    /// </summary>
    public const string CanCalendarWorkTimeTypeBusinessExit = "32t4";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - wyjście prywatne
    /// </summary>
    public const string CanCalendarWorkTimeTypePrivateExit = "32t5";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - obecność - informacyjne
    /// </summary>
    public const string CanCalendarWorkTimeTypePresence = "32t6";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - praca zdalna incydentalna
    /// </summary>
    public const string CanCalendarWorkTimeTypeRemoteWorkOccasional = "32t7";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - obecność - informacyjne określone godziny pracy (poprawa normy dziennej)
    /// </summary>
    public const string CanCalendarWorkTimeTypePresenceRemoteWork = "32t8";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - obecność - informacyjne praca zdalna incydentalna
    /// </summary>
    public const string CanCalendarWorkTimeTypePresenceRemoteWorkOccasional = "32t9";

    /// <summary>
    /// Wnioski - akceptacja - obecność informacyjny - hybryda
    /// </summary>
    public const string CanCalendarWorkTimeTypePresenceHybrid = "32t10";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - podczas urlopu nie wyświetlaj informacji z czy
    /// </summary>
    public const string CanCalendarWorkTimeHideLeaveInfo = "32t11";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - wymagany grafik pracy - obecność - wniosek o poprawę normy dziennej wejście i wyjście normowane
    /// </summary>
    public const string CanCalendarWorkTimeTypePresenceByDayNorm = "32t12";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - wyjście specjalne
    /// </summary>
    public const string CanCalendarWorkTimeTypeSpecialExit = "32t13";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - wymagany grafik pracy - obecność - praca zdalna z wymaganym grafikiem
    /// </summary>
    public const string CanCalendarWorkTimeTypePresenceRemoteWorkByDayNorm = "32t14";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - podgląd - wymagany grafik pracy - obecność - incydentalna praca zdalna z wymaganym grafikiem
    /// </summary>
    public const string CanCalendarWorkTimeTypePresenceRemoteWorkOccasionalByDayNorm = "32t15";


    /// <summary>
    /// Kalendarz - wejścia wyjścia - nowe
    /// </summary>
    public const string CanCalendarWorkTimeCreate = "33";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - inteligentne dodawanie wejść i wyjść
    /// </summary>
    public const string CanCalendarWorkTimeCreateSmart = "34";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - usuwanie
    /// </summary>
    public const string CanCalendarWorkTimeRemove = "35";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - pracownik
    /// </summary>
    public const string CanCalendarWorkTimeWorkers = "36";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - pracownik - nowy
    /// </summary>
    public const string CanCalendarWorkTimeWorkersCreate = "37";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - pracownik - edycja
    /// </summary>
    public const string CanCalendarWorkTimeWorkersEdit = "38";

    /// <summary>
    /// Kalendarz - wejścia wyjścia - pracownik - usuwanie
    /// </summary>
    public const string CanCalendarWorkTimeWorkersRemove = "39";
    #endregion

    #region Plany pracy - Grafiki
    /// <summary>
    /// Kalendarz - plan pracy - grafiki
    /// </summary>
    public const string CanCalendarWorkTimeSchedule = "39.1";

    /// <summary>
    /// Kalendarz - plan pracy - przełączanie grafiku
    /// </summary>
    public const string CanCalendarWorkTimeScheduleSwitch = "39.2";

    /// <summary>
    /// Kalendarz - plan pracy - grafiki - zmiana rejestrów czasu pracy innej osobie
    /// </summary>
    public const string CanCalendarWorkTimeScheduleOthersTimesheet = "39.3";

    /// <summary>
    /// Kalendarz - plan pracy - grafiki - dostęp
    /// </summary>
    public const string CanCalendarSchedule = "40";

    /// <summary>
    /// Kalendarz - plan pracy - grafiki - dostęp - podgląd
    /// </summary>
    public const string CanCalendarScheduleView = "41";

    /// <summary>
    /// Kalendarz - plan pracy - grafiki - dostęp - tworzenie
    /// </summary>
    public const string CanCalendarScheduleCreate = "42";

    /// <summary>
    /// Kalendarz - plan pracy - grafiki - dostęp - usuwanie
    /// </summary>
    public const string CanCalendarScheduleDelete = "42a";

    /// <summary>
    /// Kalendarz - plan pracy - grafiki - dostęp - zarządzanie
    /// </summary>
    public const string CanCalendarScheduleManage = "42b";

    /// <summary>
    /// Kalendarz - plan pracy - grafiki - import danych
    /// </summary>
    public const string CanCalendarScheduleImport = "43";

    /// <summary>
    /// Kalendarz - plan pracy - powiadomienia o braku wejścia
    /// </summary>
    public const string CanCalendarNoEntranceNotify = "43a";

    /// <summary>
    /// Kalendarz - plan pracy - powiadomienia o nieudanym eksporcie grafików przez błędy we wnioskach
    /// </summary>
    public const string CanCalendarScheduleExportErrorEmailNotify = "43b";
    
    /// <summary>
    /// Kalendarz - plan pracy - grafiki - powtórne wyliczenie wszystkich grafików i wysyłanie pliku do ERP
    /// </summary>
    public const string CanCalendarResendSchedulesToErp = "43c";
    #endregion
    #endregion

    #region Wynagrodzenia
    /// <summary>
    /// Wynagrodzenia
    /// </summary>
    public const string CanSalary = "44";

    /// <summary>
    /// Wynagrodzenia - paski płacowe
    /// </summary>
    public const string CanSalaryPayslip = "45";
    /// <summary>
    /// The payslip codes "45a" to "49" have no summaries, and their readable names come only from
    /// these identifiers through AllRoles. Declaration order differs from AllRoles here: Import is
    /// "47" and Order is "48", but AllRoles lists Order before Import.
    /// </summary>
    public const string CanSalaryPayslipUserList = "45a";
    public const string CanSalaryPayslipView = "46";
    public const string CanSalaryPayslipImport = "47";
    public const string CanSalaryPayslipOrder = "48";
    public const string CanSalaryPayslipPeriodSort = "49";

    /// <summary>
    /// Wynagrodzenia - karty płacowe
    /// </summary>
    public const string CanSalaryPayrollCard = "50";
    /// <summary>
    /// Mirrors the payslip block five numbers higher, from "50a" to "54", with the same order of
    /// actions.
    /// </summary>
    public const string CanSalaryPayrollCardUserList = "50a";
    public const string CanSalaryPayrollCardView = "51";
    public const string CanSalaryPayrollCardImport = "52";
    public const string CanSalaryPayrollCardOrder = "53";
    public const string CanSalaryPayrollCardPeriodSort = "54";
    public const string CanSalaryAllUsers = "54a";
    #endregion

    #region Wnioski
    /// <summary>
    /// Wnioski
    /// </summary>
    public const string CanApplication = "55";


    /// <summary>
    /// Wnioski - definicje - edycja limitów - zakładka - edycja - funkcjonalność - dostępne z pliku konfiguracji!!
    /// </summary>
    public const string CanApplicationEditHrValues = "69a";

    /// <summary>
    /// Wnioski - definicje - edycja - zakładka - funkcja - możliwość akceptowania jako pracownik w bonusach BOARD
    /// </summary>
    public const string CanApplicationBonusAcceptanceAsBoard = "69b";

    /// <summary>
    /// Wnioski - definicje - edycja - zakładka - funkcja - widoczność bonusów / dodatku / premii do zaakceptowania przez HR
    /// </summary>
    public const string CanApplicationBonusFinalizationByHr = "69c";

    /// <summary>
    /// Wnioski - edycja daty zgłoszenia
    /// </summary>
    public const string CanApplicationChangeDate = "61a";

    /// <summary>
    /// Wnioski - anuluj zaakceptowane od innej osoby
    /// </summary>
    public const string CanApplicationCancelAcceptedAll = "62";

    /// <summary>
    /// Wnioski - kafelek ze statystykami
    /// </summary>
    public const string CanApplicationStatisticWidget = "63";

    /// <summary>
    /// Wnioski - ukrycie wszystkich przycisków do dodania wniosku (w tym szybkie)
    /// </summary>
    public const string CanHideNewApplicationButton = "63a";

    /// <summary>
    /// Wnioski - szybkie wnioski (QR)
    /// </summary>
    public const string CanApplicationQrAdd = "56";

    /// <summary>
    /// Wnioski - anulowanie zaakceptowanego
    /// </summary>
    public const string CanApplicationCancelAccepted = "61";

    /// <summary>
    /// Wnioski - lista - podgląd
    /// </summary>
    public const string CanApplicationView = "57";

    /// <summary>
    /// Wnioski - lista - podgląd - użycie widoku kalendarza w szybkich wnioskach
    /// </summary>
    public const string CanApplicationViewCalendar = "57a";

    /// <summary>
    /// Wnioski - kafelek z bilansem
    /// </summary>
    public const string CanApplicationBalanceWidget = "57b";

    /// <summary>
    /// Wnioski - pełna lista
    /// </summary>
    public const string CanApplicationAdminView = "58";

    /// <summary>
    /// Wnioski - lista - tworzenie
    /// </summary>
    public const string CanApplicationCreate = "60";

    /// <summary>
    /// Wnioski - lista - tworzenie dla innego użytkownika
    /// </summary>
    public const string CanApplicationCreateForUser = "64";

    /// <summary>
    /// Wnioski - lista - akceptacja
    /// </summary>
    public const string CanApplicationAccept = "65";

    /// <summary>
    /// Wnioski - lista - wymuszenie akceptacji (STATUS)
    /// </summary>
    public const string CanApplicationAcceptForce = "66";

    /// <summary>
    /// Wnioski - lista - wymuszenie akceptacji dla administratora (STATUS)
    /// </summary>
    public const string CanApplicationAcceptForceAdmin = "67";

    /// <summary>
    /// Wnioski - lista - akceptacja dla innego użytkownika
    /// </summary>
    public const string CanApplicationAcceptDeputyAdmin = "68";

    /// <summary>
    /// Wnioski - powiadomienie email w przypadku anulowania w ERP
    /// </summary>
    public const string CanApplicationErpEmailNotify = "59";

    /// <summary>
    /// Wnioski - anulowany w ERP
    /// </summary>
    public const string CanApplicationRemovedFromErp = "59a";

    /// <summary>
    /// Wnioski - wysyłanie wniosków do ERP
    /// </summary>
    public const string CanApplicationSendToErp = "69";
    #endregion

    #region Administracja
    /// <summary>
    /// Administracja - kalendarza
    /// </summary>
    public const string CanAdministrationCalendar = "90";

    /// <summary>
    /// Administracja - kalendarza - edycja
    /// </summary>
    public const string CanAdministrationCalendarEdit = "91";

    /// <summary>
    /// Administracja - kalendarza - widok
    /// </summary>
    public const string CanAdministrationCalendarView = "92";

    /// <summary>
    /// Administracja - wynagrodzenia, wypłaty
    /// </summary>
    public const string CanAdministrationSalary = "87";

    /// <summary>
    /// Administracja - wynagrodzenia, wypłaty - edycja
    /// </summary>
    public const string CanAdministrationSalaryEdit = "89";

    /// <summary>
    /// Administracja - wynagrodzenia, wypłaty - podgląd
    /// </summary>
    public const string CanAdministrationSalaryView = "88";

    /// <summary>
    /// Administracja
    /// </summary>
    public const string CanAdministration = "84";

    /// <summary>
    /// Administracja - wnioski i zatwierdzenia
    /// </summary>
    public const string CanAdministrationProposal = "96";
    /// <summary>
    /// "97" sits between CanAdministrationProposal "96" and CanAdministrationProposalView "98".
    /// </summary>
    public const string CanAdministrationProposalEdit = "97";

    /// <summary>
    /// Administracja - wnioski i zatwierdzenia - podgląd
    /// </summary>
    public const string CanAdministrationProposalView = "98";

    /// <summary>
    /// Struktura i kontakty - użytkownicy - karta - dostęp
    /// </summary>
    public const string CanStructureAndContactUserDetails = "73";

    /// <summary>
    /// Struktura i kontakty - użytkownicy - karta - dostęp - reset hasła
    /// </summary>
    public const string CanStructureAndContactUserDetailsResetPassword = "74";

    /// <summary>
    /// Struktura i kontakty - użytkownicy - karta - dostęp - historia
    /// </summary>
    public const string CanStructureAndContactUserDetailsHistory = "77";

    /// <summary>
    /// Struktura i kontakty - użytkownicy - karta - dostęp - zarządzanie historią
    /// </summary>
    public const string CanStructureAndContactUserDetailsHistoryManage = "78";

    /// <summary>
    /// Struktura i kontakty - użytkownicy - karta - dostęp - edycja własnej
    /// </summary>
    public const string CanStructureAndContactUserDetailsEditOwn = "75";

    /// <summary>
    /// Struktura i kontakty - użytkownicy - karta - dostęp - edycja użytkowników
    /// </summary>
    public const string CanStructureAndContactUserDetailsEditOthers = "76";

    /// <summary>
    /// Administracja - pozostałe parametry - struktura
    /// </summary>
    public const string CanAdministrationStructure = "123";

    /// <summary>
    /// Administracja - pozostałe parametry - konfiguracja
    /// </summary>
    public const string CanAdministrationConfiguration = "124";

    /// <summary>
    /// Administracja - pozostałe parametry - tłumaczenia
    /// </summary>
    public const string CanAdministrationTranslation = "125";

    /// <summary>
    /// Struktura i kontakty
    /// </summary>
    public const string CanStructureAndContact = "70";

    /// <summary>
    /// Struktura i kontakty - podgląd
    /// </summary>
    public const string CanStructureAndContactView = "71";

    /// <summary>
    /// Struktura i kontakty - podgląd admin
    /// </summary>
    public const string CanStructureAndContactAdminView = "72";

    /// <summary>
    /// Brak wymaganej zgody RODO - podgląd struktury
    /// </summary>
    public const string CanStructureFullView = "72a";

    /// <summary>
    /// Administracja - rozliczenia i wykonane usługi
    /// </summary>
    public const string CanAdministrationSettlement = "93";

    /// <summary>
    /// Administracja - rozliczenia i wykonane usługi - edycja
    /// </summary>
    public const string CanAdministrationSettlementEdit = "94";

    /// <summary>
    /// Administracja - rozliczenia i wykonane usługi - podgląd
    /// </summary>
    public const string CanAdministrationSettlementView = "95";

    /// <summary>
    /// Administracja - firmy
    /// </summary>
    public const string CanAdministrationCompany = "110";
    /// <summary>
    /// Company codes run from "110" to "115" but not in declaration order: Create is "112",
    /// ChangeActive "113" and DetailEdit "114". Refer to these by constant name, never by position.
    /// </summary>
    public const string CanAdministrationCompanyDetail = "111";
    public const string CanAdministrationCompanyDetailEdit = "114";
    public const string CanAdministrationCompanyDetailAddLicence = "115";
    public const string CanAdministrationCompanyCreate = "112";
    public const string CanAdministrationCompanyChangeActive = "113";
    /// <summary>
    /// The name reported for "86" is this identifier exactly as written. Renaming it changes the
    /// text FindRoleName returns and the text FindRoleKey expects.
    /// </summary>
    public const string CanAdministrationDicationary = "86";
    public const string CanAdministrationImport = "85";

    /// <summary>
    /// The user codes run from "103" to "109a". ResetPassword, "106", is registered in AllRoles
    /// apart from the rest of this block, which changes nothing for lookups.
    /// </summary>
    public const string CanAdministrationUserCreate = "103";
    public const string CanAdministrationUserDetail = "104";
    public const string CanAdministrationUserDetailEdit = "105";
    public const string CanAdministrationUserResetPassword = "106";
    public const string CanAdministrationUserBlock = "107";
    public const string CanAdministrationUserView = "108";
    /// <summary>
    /// The broader CanAdministrationUser is "109", a higher number than the specific user actions
    /// "103" to "108". The size of a code says nothing about its scope.
    /// </summary>
    public const string CanAdministrationUser = "109";
    public const string CanAdministrationUserLocationView = "109a";

    /// <summary>
    /// The permission codes run from "116" to "122": UserRolesEdit is "118" and RoleCreate is
    /// "122", an order different from the one in AllRoles.
    /// </summary>
    public const string CanAdministrationPermission = "116";
    public const string CanAdministrationPermissionUserRoles = "117";
    public const string CanAdministrationPermissionUserRolesEdit = "118";
    public const string CanAdministrationPermissionUserRolesDetail = "119";
    public const string CanAdministrationPermissionRole = "120";
    public const string CanAdministrationPermissionRoleEdit = "121";
    public const string CanAdministrationPermissionRoleCreate = "122";

    /// <summary>
    /// Among the group codes, Create is "127" and List is "128", while AllRoles lists List first.
    /// </summary>
    public const string CanAdministrationGroup = "126";
    public const string CanAdministrationGroupCreate = "127";
    public const string CanAdministrationGroupList = "128";
    public const string CanAdministrationGroupEdit = "129";
    /// <summary>
    /// The contact codes run from "99" to "102", numbered below the user block though declared
    /// after it.
    /// </summary>
    public const string CanAdministrationContact = "99";
    public const string CanAdministrationContactEdit = "100";
    public const string CanAdministrationContactGeneral = "101";
    public const string CanAdministrationListOfContacts = "102";

    /// <summary>
    /// Panel administracyjny
    /// </summary>
    public const string CanAdminPanel = "130";
    /// <summary>
    /// "130a" is registered in AllRoles near the top, away from the other admin panel entries.
    /// </summary>
    public const string CanAdminPanelEventLog = "130a";

    /// <summary>
    /// Panel administracyjny - menadżer zadań
    /// </summary>
    public const string CanAdminPanelTaskManager = "131";

    /// <summary>
    /// Panel administracyjny - hangfire
    /// </summary>
    public const string CanAdminPanelTaskManagerHangfire = "132";
    public const string CanAdminPanelTaskManagerServiceBar = "133";

    /// <summary>
    /// Administracja - raporty
    /// </summary>
    public const string CanReport = "134";

    /// <summary>
    /// Raporty - wyświetlanie
    /// </summary>
    public const string CanReportView = "135";

    /// <summary>
    /// Administracja - raport - tworzenie nowego raportu
    /// </summary>
    public const string CanReportCreate = "136";

    /// <summary>
    /// Administracja - powiadomienia
    /// </summary>
    public const string CanAdministrationNotification = "137";

    /// <summary>
    /// Administracja - powiadomienia - tworzenie, edycja
    /// </summary>
    public const string CanAdministrationNotificationCreateEdit = "138";

    /// <summary>
    /// Administracja - powiadomienia - usuwanie
    /// </summary>
    public const string CanAdministrationNotificationDelete = "139";

    /// <summary>
    /// Powiadomienia - widget
    /// </summary>
    public const string CanHrComponentNotificationWidget = "140";

    /// <summary>
    /// Administracja - składniki wynagrodzenia - usuwanie danych użytkownika
    /// </summary>
    public const string CanHrComponentUserValueRemove = "141";

    /// <summary>
    /// Raport - edycja dostepu do raportu
    /// </summary>
    public const string CanReportAccessEdit = "142";
    /// <summary>
    /// The news codes "143" to "145" and the resource codes "146" to "150" have no summaries. Their
    /// only readable form is the identifier, through AllRoles.
    /// </summary>
    public const string CanNews = "143";
    public const string CanNewsView = "144";
    public const string CanNewsEdit = "145";
    public const string CanResources = "146";
    /// <summary>
    /// "147" and "147a" to "147c" are four independent keys. Holding one implies nothing about the
    /// others within this class.
    /// </summary>
    public const string CanResourcesManage  ="147";
    public const string CanResourcesAdd = "147a";
    public const string CanResourcesRemove = "147b";
    public const string CanResourcesEdit = "147c";
    public const string CanResourcesTransfers = "148";
    public const string CanResourcesTransfersAllUsers = "148a";
    public const string CanResourcesView = "149";
    public const string CanResourcesTypeLock = "150";
    /// <summary>
    /// "151" is the highest plain number here. Check a new code against every key, letter and dot
    /// forms included, because a repeat breaks type initialization.
    /// </summary>
    public const string CanAdministrationTheme = "151";
    #endregion

    #region Publiczene
    /// <summary>
    /// Publiczene
    /// </summary>
    public const string CanPublic = "79";

    /// <summary>
    /// Publiczene - wnioski
    /// </summary>
    public const string CanPublicApplication = "80";
    /// <summary>
    /// "80a" to "80c" are registered in AllRoles near the top, not next to CanPublicApplication
    /// "80".
    /// </summary>
    public const string CanPublicApplicationDefinitions = "80a";
    public const string CanPublicUserApplicationImport = "80b";
    public const string CanPublicUserApplicationCancel = "80c";
    /// <summary>
    /// "81" is declared after the "80" letter codes, and the order carries no meaning.
    /// </summary>
    public const string CanPublicApplicationGet = "81";


    /// <summary>
    /// Publiczene - grupy
    /// </summary>
    public const string CanPublicGroup = "82";
    public const string CanPublicGroupChangeManager = "83";

    /// <summary>
    /// Publiczene - użytkownicy
    /// </summary>
    public const string CanPublicUser = "84a";
    /// <summary>
    /// "84a" to "84j" belong to the CanPublic area by name, yet share the "84" prefix with
    /// CanAdministration. Codes are matched whole, so nothing here ties them to "84".
    /// </summary>
    public const string CanPublicUserFindByEmail = "84b";
    public const string CanPublicUserGroupImport = "84c";
    public const string CanPublicUserExport = "84d";

    /// <summary>
    /// Publiczene - struktura
    /// </summary>
    public const string CanPublicStructureExport = "84e";

    /// <summary>
    /// Publiczene - składniki wynagrodzenia
    /// </summary>
    public const string CanPublicHrComponent = "84f";
    public const string CanPublicHrComponentGetDefinitions = "84g";
    public const string CanPublicHrComponentExportUserData = "84h";

    /// <summary>
    /// Publiczne - harmonogram pracy - eksport danych
    /// </summary>
    public const string CanPublicSchedule = "84i";
    public const string CanPublicScheduleExport = "84j";
    #endregion
}
