/*
 * Value type holding a user's overtime balance in hours from business days and holidays and in
 * days from holidays.
 */
namespace Application.Core.Repositories.Overtimes;

public struct UserOvertimeBalance
{
    public double HoursFromBusinessDays { get; set; }
    public double HoursFromHolidays { get; set; }
    public double DaysFromHolidays { get; set; }
}
