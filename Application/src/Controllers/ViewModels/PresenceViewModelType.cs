using System.Dynamic;

namespace Application.Controllers.ViewModels
{
    /// <summary>
    /// Mirrors UserTimeEventOrigin: WorkTime covers actual work time, Application covers a user's
    /// request.
    /// </summary>
    public enum PresenceViewModelType
    {
        WorkTime,      // dotyczy wyłącznie działu pracy. Zdarzenia typu php_stb
        Application    // wniosek; dotyczy użytkownika
    }
}
