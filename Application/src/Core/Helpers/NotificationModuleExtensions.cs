/*
 * Gives a display name for a notification module in one of five languages, with Polish as the
 * default.
 */
using Domain.Enums;
using System;

namespace Application.Core.Helpers
{
    public static class NotificationModuleExtensions
    {
        /// <summary>
        /// Accepted codes are exactly "pl", "de", "en", "ru" and "ua", matched case-sensitively.
        /// Any other code, including "EN" or null, throws ArgumentOutOfRangeException naming
        /// language, even when the module itself is valid.
        /// </summary>
        public static string ToFriendlyString(this NotificationModule module, string language = "pl")
        {
            // Module is checked first, then language. For example, WorkTime gives "RCP" by default
            // and "Time recorder" for "en". Any enum value outside the five listed members, such
            // as one cast from an unrelated integer, throws ArgumentOutOfRangeException naming
            // module.
            return module switch
            {
                NotificationModule.None => language switch
                {
                    "pl" => "Brak",
                    "de" => "Mangel",
                    "en" => "None",
                    "ru" => "Отсутствие",
                    "ua" => "Відсутність",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                NotificationModule.Application => language switch
                {
                    "pl" => "Wniosek",
                    "de" => "Bewerbung",
                    "en" => "Application",
                    "ru" => "Заявление",
                    "ua" => "Заява",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                NotificationModule.Delegation => language switch
                {
                    "pl" => "Delegacja",
                    "de" => "Delegation",
                    "en" => "Delegation",
                    "ru" => "Делегация",
                    "ua" => "Делегація",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                NotificationModule.WorkTime => language switch
                {
                    "pl" => "RCP",
                    "de" => "Zeitschreiber",
                    "en" => "Time recorder",
                    "ru" => "Учет рабочего времени",
                    "ua" => "Облік робочого часу",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                NotificationModule.Synchronization => language switch
                {
                    "pl" => "Synchronizacja",
                    "de" => "Synchronisation",
                    "en" => "Synchronization",
                    "ru" => "Синхронизация",
                    "ua" => "Синхронізація",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                _ => throw new ArgumentOutOfRangeException(nameof(module), module, null),
            };
        }
    }
}
