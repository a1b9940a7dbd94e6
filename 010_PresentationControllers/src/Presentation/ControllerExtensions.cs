using Microsoft.AspNetCore.Mvc;

namespace Presentation;

public static class ControllerExtensions
{
    /// <summary>
    /// Scheme and host the request came to, e.g. "https://hr.example.com", for links sent out in
    /// notifications.
    /// </summary>
    public static string GetWebHost(this ControllerBase controller) =>
        $"{controller.Request.Scheme}://{controller.Request.Host}";
}
