/*
 * Report column kinds numbered implicitly in declaration order, from None at 0 to
 * ApplicationDelegationProject at 40. Inserting a member anywhere but the end shifts the number of
 * every member after it. Appending keeps all existing values.
 */
namespace Domain.Enums;

public enum ReportColumnType
{
    None,
    HrComponent,
    UserDisplayName,
    UserDepartment,
    UserDepartmentPosition,
    HrComponentStartDate,
    HrComponentEndDate,
    ApplicationName,
    ApplicationWorkDay,
    ApplicationCalendarDay,
    ApplicationTimeTotalHour,
    ApplicationDelegationTypeOfTransport,
    ApplicationDelegationDestination,
    ApplicationDelegationGoal,
    ApplicationDelegationReason,
    ApplicationDelegationDietAmount,
    /// <summary>
    /// The Amount columns sit at 16–19 and the plain Km columns at 24–27. For example,
    /// KmCarSmallerAmount is 16 while KmCarSmaller is 24.
    /// </summary>
    ApplicationDelegationKmCarSmallerAmount,
    ApplicationDelegationKmCarBiggerAmount,
    ApplicationDelegationKmMotorcycleAmount,
    ApplicationDelegationKmMopedAmount,
    ApplicationDelegationTotalCost,
    ApplicationDelegationBankAccount,
    ApplicationDelegationYear,
    ApplicationDelegationNumber,
    ApplicationDelegationKmCarSmaller,
    ApplicationDelegationKmCarBigger,
    ApplicationDelegationKmMotorcycle,
    ApplicationDelegationKmMoped,
    ApplicationDelegationKmSum,
    ApplicationDelegationMonth,
    ApplicationDelegationQuarter,
    ApplicationAcceptance,
    ApplicationStatus,
    ApplicationJustification,
    ApplicationDaysNumber,
    ApplicationStartTime,
    ApplicationEndTime,
    ApplicationDelegationStatus,
    ApplicationCreatedDate,
    ManagerDisplayName,
    ApplicationDelegationProject
}
