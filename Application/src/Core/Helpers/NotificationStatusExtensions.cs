/*
 * Turns a NotificationStatus value into a display label through a single extension method, with an
 * outer switch on the status and, inside each status arm, a switch on the language code. It keeps
 * no state and reads only its two arguments, so callers can write status.ToFriendlyString() or
 * pass a code.
 */
using Domain.Enums;
using System;

namespace Application.Core.Helpers
{
    /// <summary>
    /// Extension methods must sit in a static, non-generic, non-nested class, so this holder is
    /// static. Callers need the Application.Core.Helpers namespace in scope to call
    /// ToFriendlyString on a status.
    /// </summary>
    public static class NotificationStatusExtensions
    {
        /// <summary>
        /// Maps the delivery status to a label. The language code must be "pl", "de", "en", "ru" or
        /// "ua", matched exactly, and the default is Polish. Unknown codes or statuses throw
        /// ArgumentOutOfRangeException. Adding a status means adding a branch here with all five
        /// languages.
        /// </summary>
        public static string ToFriendlyString(this NotificationStatus status, string language = "pl")
        {
            // The status is tested first, so an undefined status such as a cast integer throws
            // naming status, whatever the language. For a known status, matching is ordinal and
            // case-sensitive: Failed with "en" gives "Error", but Failed with "EN" or "en-US"
            // throws naming language instead of falling back to Polish. An explicit null language
            // also throws, since null matches none of the constant patterns.
            return status switch
            {
                NotificationStatus.None => language switch
                {
                    "pl" => "Brak",
                    "de" => "Mangel",
                    "en" => "None",
                    "ru" => "Отсутствие",
                    "ua" => "Відсутність",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                NotificationStatus.New => language switch
                {
                    "pl" => "Nowy",
                    "de" => "Neu",
                    "en" => "New",
                    "ru" => "Новый",
                    "ua" => "Новий",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                NotificationStatus.Failed => language switch
                {
                    "pl" => "Błąd",
                    "de" => "Fehler",
                    "en" => "Error",
                    "ru" => "Ошибка",
                    "ua" => "Помилка",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                NotificationStatus.Successful => language switch
                {
                    "pl" => "Pomyślny",
                    "de" => "Erfolgreich",
                    "en" => "Successful",
                    "ru" => "Успешно",
                    "ua" => "Успішний",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                NotificationStatus.Retry => language switch
                {
                    "pl" => "Ponów próbę",
                    "de" => "Wiederholen",
                    "en" => "Retry",
                    "ru" => "Повторить",
                    "ua" => "Повторити",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                NotificationStatus.Deleted => language switch
                {
                    "pl" => "Usunięto",
                    "de" => "Gelöscht",
                    "en" => "Deleted",
                    "ru" => "Удалено",
                    "ua" => "Видалено",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                _ => throw new ArgumentOutOfRangeException(nameof(status), status, null),
            };
        }
    }
}
