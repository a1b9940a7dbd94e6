using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using Domain.Enums;

namespace Domain.Helpers;

/// <summary>
/// Shared constants and the start-up step that provides the JWT keys.
/// </summary>
public static class Constants
{
    public const string JwtSettingsSection = "ApplicationConfiguration";
    public const string JwtSigningKeyName = "SecretKey";
    public const string JwtEncryptionKeyName = "JwtSecret";

    public static class Culture
    {
        public static CultureInfo GetPolishCulture() => CultureInfo.GetCultureInfo("pl-PL");
    }

    public static readonly JsonSerializerOptions CaseInsensitiveDeserializationOption = new() { PropertyNameCaseInsensitive = true };

    /// <summary>
    /// Prefix of one line in a list of messages.
    /// </summary>
    public static string DotPrefix() => "• ";

    /// <summary>
    /// Random letters and digits, e.g. for a generated password; it holds a capital and a small
    /// letter, a digit and a special character, as the password rules of Identity ask.
    /// </summary>
    public static string RandomString(int length)
    {
        var password = (RandomNumberGenerator.GetString("ABCDEFGHIJKLMNOPQRSTUVWXYZ", 1) + RandomNumberGenerator.GetString("abcdefghijklmnopqrstuvwxyz", 1)
            + RandomNumberGenerator.GetString("0123456789", 1) + RandomNumberGenerator.GetString("!#$%&*?@", 1) + RandomKey(length - 4)).ToCharArray();
        RandomNumberGenerator.Shuffle(password.AsSpan());
        return new string(password);
    }

    /// <summary>
    /// Names of the HR elements that the code looks up by name.
    /// </summary>
    public static class HrElements
    {
        public static string UserCardElementName() => "Numer karty RCP";
        public static string UserRegistrationNumber() => "Numer ewidencyjny";
        public static string UserPeselElementName() => "PESEL";
        public static string WorkKindElementName() => "Rodzaj pracy";
        public static string WorkplaceElementName() => "Stanowisko";
        public static string ContractEndDateElementName() => "Data zakończenia";

        /// <summary>
        /// The accepted names of the gender element, and the name of its parent element.
        /// </summary>
        public static (string[] names, string parent) UserGenderElementNames() => (["Płeć", "Plec"], "Dane osobowe");

        /// <summary>
        /// The ERP element id of the HR component holding a user's rounding options of the given
        /// kind. The ERP's ids of these components are not known here, so no id matches a
        /// component and a company is treated as one without the rounding component.
        /// </summary>
        public static int GetRoundingElementId(ScheduleRoundingType type) => -1 - (int)type;
    }

    public static class NightDefaults
    {
        public static readonly TimeSpan DefaultNightHourStart = TimeSpan.FromHours(22);
        public static readonly TimeSpan DefaultNightHourEnd = TimeSpan.FromHours(6);
        public const NightHoursExportType DefaultExportType = NightHoursExportType.Monthly;
    }

    public static class CacheKeys
    {
        public static string ResourceTypesKey(Guid companyId) => $"resource-types-{companyId}";
        public static string CompanyThemeKey(Guid companyId) => $"company-theme-{companyId}";
        public static string OvertimeCalculationType(Guid companyId) => $"overtime-calculation-type-{companyId}";

        public static string UserApplicationFilterValuesKey(Guid companyId, string userId, string language, string field, bool importantOnly)
            => $"user-application-filter-{companyId}-{userId}-{language}-{field}-{importantOnly}";
    }

    /// <summary>
    /// A CSS border of the given colour and width.
    /// </summary>
    public static class Borders
    {
        public static string GetBorder(string color, string width) => $"{width} solid {color}";
    }

    public static class Strings
    {
        /// <summary>
        /// The names of the checks a calendar day goes through; each is also the text reported.
        /// </summary>
        public static class CalendarErrors
        {
            public static string[] GetAllErrors() =>
            [
                "Brak wyjścia",
                "Brak wejścia",
                "Błąd chronologii dat",
                "Kolidujące wnioski",
                "Brak godzin RCP",
                "Kolidujące godziny pracy",
                "Brak harmonogramu",
                "Ilość godzin RCP mniejsza od godzin w harmonogramie"
            ];
        }

        private static string Text(string language, string pl, string en) => language == "pl" ? pl : en;

        /// <summary>
        /// Texts of the account emails and text messages, in Polish unless another language is asked
        /// for.
        /// </summary>
        public static class Gmail
        {
            public static string Hi(string language = "pl") => Text(language, "Witaj", "Hi");

            public static class Subject
            {
                public static string AccountCreated(string language = "pl") => Text(language, "Utworzono konto", "Your account has been created");
                public static string PasswordChanged(string language = "pl") => Text(language, "Zmiana hasła", "Password change");
                public static string PasswordRestored(string language = "pl") => Text(language, "Przywrócono hasło", "Your password has been restored");
                public static string TwoFactorAuthentication(string language = "pl") => Text(language, "Kod weryfikacyjny", "Verification code");
                public static string PasswordReset(string language, string productName) => Text(language, $"Ustawienie hasła w {productName}", $"Set your {productName} password");
            }

            public static class Header
            {
                public static string AccountCreated(string language = "pl") => Text(language, "Twoje konto zostało utworzone", "Your account has been created");
                public static string PasswordReset(string language, string productName) => Text(language, $"Ustawienie hasła w {productName}", $"Setting your {productName} password");
                public static string PasswordRestored(string language = "pl") => Text(language, "Twoje hasło zostało przywrócone", "Your password has been restored");
                public static string TwoFactorAuthentication(string language, string productName) => Text(language, $"Logowanie do {productName}", $"Signing in to {productName}");
            }

            public static class Body
            {
                public static string TwoFactorAuthentication(string language = "pl") => Text(language, "Twój kod weryfikacyjny:", "Your verification code:");
                public static string PasswordResetSms(string language = "pl") => Text(language, "Kod do ustawienia hasła:", "Your code to set the password:");
                public static string PasswordRestored(string language = "pl") => Text(language, "Twoje hasło zostało przywrócone.", "Your password has been restored.");
                public static string PasswordAlreadyChanged(string language = "pl") => Text(language, "Hasło zostało już zmienione.", "The password has already been changed.");
                public static string PasswordResetEmailTop(string language, string productName) => Text(language, $"Otrzymaliśmy prośbę o ustawienie hasła do {productName}.", $"We received a request to set your {productName} password.");
                public static string PasswordResetEmailBottom(string language = "pl") => Text(language, "Jeśli to nie Ty, zignoruj tę wiadomość.", "If this was not you, ignore this message.");
                public static string YourLogin(string language = "pl") => Text(language, "Twój login:", "Your login:");
            }

            public static class Buttons
            {
                public static string PasswordReset(string language = "pl") => Text(language, "Ustaw hasło", "Set password");
                public static string SignIn(string language = "pl") => Text(language, "Zaloguj się", "Sign in");
            }
        }

        /// <summary>
        /// Messages of the schedule checks, in Polish unless another language is asked for.
        /// </summary>
        public static class ScheduleErrors
        {

            public static string DailyWorkLimit(string language = "pl") =>
                Text(language, "Przekroczono dobowy limit czasu pracy.", "The daily working time limit is exceeded.");

            public static string Workday(string language = "pl") =>
                Text(language, "Praca w dniu wolnym od pracy.", "Work on a day off.");

            public static string DailyRest(double minRestHours, string language = "pl") =>
                Text(language, $"Nie zachowano {minRestHours} h odpoczynku dobowego.", $"The daily rest of {minRestHours} h is not kept.");

            public static string WeeklyRest(double minRestHours, string language = "pl") =>
                Text(language, $"Nie zachowano {minRestHours} h odpoczynku tygodniowego.", $"The weekly rest of {minRestHours} h is not kept.");

            public static string NumberOfObligatoryDaysOffMoreThanNorm(string language = "pl") =>
                Text(language, "Liczba dni wolnych przekracza normę.", "The number of days off exceeds the norm.");

            public static string WeeklyWorkLimit(string language = "pl") =>
                Text(language, "Przekroczono tygodniowy limit czasu pracy.", "The weekly working time limit is exceeded.");
        }
    }

    /// <summary>
    /// Writes a signing key (32 characters, for HMAC-SHA256) and an encryption key (16 characters,
    /// for AES-128 key wrap) into the appsettings.json of the content root (the current directory,
    /// where the host reads its settings), each only where it is missing or empty. Existing keys are
    /// never replaced, so issued tokens stay valid across restarts.
    /// </summary>
    public static void GenerateJwtKeysAppSettings()
    {
        var path = Path.Combine(Directory.GetCurrentDirectory(), "appsettings.json");
        var root = System.IO.File.Exists(path)
            ? JsonNode.Parse(System.IO.File.ReadAllText(path), documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true })?.AsObject() ?? new JsonObject()
            : new JsonObject();

        if (root[JwtSettingsSection] is not JsonObject section)
        {
            section = new JsonObject();
            root[JwtSettingsSection] = section;
        }

        var changed = false;
        if (string.IsNullOrEmpty(section[JwtSigningKeyName]?.GetValue<string>()))
        {
            section[JwtSigningKeyName] = RandomKey(32);
            changed = true;
        }
        if (string.IsNullOrEmpty(section[JwtEncryptionKeyName]?.GetValue<string>()))
        {
            section[JwtEncryptionKeyName] = RandomKey(16);
            changed = true;
        }

        if (changed)
            System.IO.File.WriteAllText(path, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
    }

    private static string RandomKey(int length)
        => RandomNumberGenerator.GetString("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789", length);
}
