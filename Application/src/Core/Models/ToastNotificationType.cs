/*
 * Four kinds of toast notification: error, warning, info and success.
 */
namespace Application.Core.Models;

public enum ToastNotificationType
{
    Error,
    Warning,
    Info,
    Success
}
