/*
 * Turns an error code into its message, which is just the enum member name.
 */
namespace Presentation.Controllers;

public static class AppExceptionCodeMessage
{
    public static string Get(AppExceptionCode code) => code.ToString();
}
