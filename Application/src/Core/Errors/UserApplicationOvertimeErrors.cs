/*
 * Holds fixed English messages for overtime failures: an overlapping collect application, missing
 * work-scheme data, a date outside the current billing period, and a balance too small. Any text
 * comparison must match these constants exactly.
 */
namespace Application.Core.Errors;

public static class UserApplicationOvertimeErrors
{
    public const string SomeOvertimeCollectApplicationExistInRequestedTimeRange = "Some overtime collect application exist in requested time range";
    public const string UserDoesNotContainWorkSchemeData = "User does not contain work scheme data";
    public const string CannotCollectOvertimeOutsideActualBillingPeriod = "Cannot collect overtime outside actual billing period";

    public const string TheBalanceIsTooSmallToCollectThisAmountForOvertime =
        "The balance is too small to collect this amount for overtime";
}
