/*
 * Gives a display name for a notification provider, with Polish as the default language.
 */
using Domain.Enums;
using System;

namespace Application.Core.Helpers
{
    public static class NotificationProviderExtensions
    {
        /// <summary>
        /// Language codes must be exactly "pl", "de", "en", "ru" or "ua". Only None has translated
        /// text; Email, Sms and Push give the same text in every language.
        /// </summary>
        public static string ToFriendlyString(this NotificationProvider provider, string language = "pl")
        {
            // The language code is still checked for Email, Sms and Push, so Sms with "fr" throws
            // instead of returning "SMS". An unlisted provider value throws
            // ArgumentOutOfRangeException naming provider.
            return provider switch
            {
                NotificationProvider.None  => language switch
                {
                    "pl" => "Brak",
                    "de" => "Mangel",
                    "en" => "None",
                    "ru" => "Отсутствие",
                    "ua" => "Відсутність",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                NotificationProvider.Email => language switch
                {
                    "pl" => "E-mail",
                    "de" => "E-mail",
                    "en" => "E-mail",
                    "ru" => "E-mail",
                    "ua" => "E-mail",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                NotificationProvider.Sms => language switch
                {
                    "pl" => "SMS",
                    "de" => "SMS",
                    "en" => "SMS",
                    "ru" => "SMS",
                    "ua" => "SMS",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                NotificationProvider.Push => language switch
                {
                    "pl" => "Push",
                    "de" => "Push",
                    "en" => "Push",
                    "ru" => "Push",
                    "ua" => "Push",
                    _ => throw new ArgumentOutOfRangeException(nameof(language), language, null)
                },
                _ => throw new ArgumentOutOfRangeException(nameof(provider), provider, null),
            };
        }
    }
}
