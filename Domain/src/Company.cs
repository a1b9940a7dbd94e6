/*
 * Holds one company's record: its name and address, ERP and SQL Server connection settings, mail,
 * text-message and sign-in options, the HR element ids its jobs read, work-time rules and the
 * child collections that belong to it. Each secret is kept as three byte arrays: the ciphertext,
 * its key and its IV. The Set methods write all three together through Encrypt, and the Get
 * methods read them back through Decrypt, so the three arrays of one secret must never be changed
 * on their own. GetScheduleSyncDatePeriod turns the two calendar month counts into a date range.
 * Domain events are gathered in a private in-memory list that the NotMapped property exposes
 * read-only.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Broker;
using Domain.Common;
using Domain.Enums;
using MailKit.Security;
using Crypto = ePracownik_crypto.Crypto;

namespace Domain;

/// <summary>
/// A company served by this installation, with its settings and the collections that belong to it.
/// </summary>
public class Company : Abstractions.IEntity
{
    public Guid Id { get; set; }

    [Required, StringLength(254)]
    public string Name { get; set; }
    public string Shortcut { get; set; }
    /// <summary>
    /// Starts as an empty string rather than null. GetScheduleSyncDatePeriod does not read it.
    /// </summary>
    public string Timezone { get; set; } = string.Empty;
    public bool IsActive { get; set; }
    public string? Domain { get; set; }
    public string? LogoLink { get; set; }
    public string? UserTemplate { get; set; }

    public string? Nip { get; set; }
    public string? Street { get; set; }
    public string? HouseNumber { get; set; }
    public string? ApartmentNumber { get; set; }
    public string? PostalCode { get; set; }
    public string? City { get; set; }

    public ImportStatus? ImportStatus { get; set; }
    public LoginConfig LoginConfig { get; set; }
    public EmailConfig EmailConfig { get; set; }

    public bool CanTranslatePl { get; set; }
    public bool CanTranslateEn { get; set; }
    public bool CanTranslateRu { get; set; }
    public bool CanTranslateUa { get; set; }
    public bool CanTranslateDe { get; set; }

    public GuardType GuardType { get; set; }
    public bool GuardForCloudModuleEnabled { get; set; }
    public bool GuardForPayrollModuleEnabled { get; set; }


    /// <summary>
    /// ERP connection: the SQL Server, its catalog and login, and the ERP user.
    /// </summary>
    public bool UseErp { get; set; }
    public IntegratorType IntegratorType { get; set; }
    public string? Server { get; set; }
    public string? InitialCatalog { get; set; }
    public string? User { get; set; }
    /// <summary>
    /// A plain string. The encrypted SQL and ERP passwords are held separately in the byte-array
    /// properties below and are read through their own Get methods.
    /// </summary>
    public string? Password { get; set; }
    public string? UserErp { get; set; }
    public string? ErpApiPath { get; set; }
    public string? ErpFilePath { get; set; }
    public bool ErpFlatStructure { get; set; }
    public bool ErpSkipApplications { get; set; }
    public bool ErpSkipHrData { get; set; }
    public bool ErpSkipSchedules { get; set; }
    public bool ErpSkipMedicalExams { get; set; }
    public bool ErpSkipExportSchedulesBeforeImport { get; set; }
    public bool UseKiPScheduleSyncV2 { get; set; }
    public int R2ActiveUsersImportType { get; set; }
    public DateTime? LastSynchronizationDate { get; set; }
    public DateTime? LastSynchronizationScheduleDate { get; set; }
    /// <summary>
    /// Whole months counted back from the current month by GetScheduleSyncDatePeriod. Zero starts
    /// the range on the first day of the current month.
    /// </summary>
    public int CalendarCalculationPrevMonths { get; set; }
    /// <summary>
    /// Whole months counted forward from the current month by GetScheduleSyncDatePeriod. Zero ends
    /// the range on the last day of the current month.
    /// </summary>
    public int CalendarCalculationNextMonths { get; set; }
    public bool SchedulesOldValuesAutoRemove { get; set; }
    public bool ApplicationOldValuesAutoRemove { get; set; }
    public DataOrigin ApplicationOldValuesAutoRemoveOrigin { get; set; }
    public bool RemoveDisabledUsersFromGroup { get; set; }

    /// <summary>
    /// Passwords are kept encrypted, each with its own key and IV.
    /// </summary>
    public byte[]? SqlPassword { get; set; }
    /// <summary>
    /// Key and IV belong only to the ciphertext in the property above. Decrypt returns null as soon
    /// as any one of the three is null.
    /// </summary>
    public byte[]? SqlPasswordKey { get; set; }
    public byte[]? SqlPasswordIV { get; set; }
    public byte[]? ErpPassword { get; set; }
    public byte[]? ErpPasswordKey { get; set; }
    public byte[]? ErpPasswordIV { get; set; }
    /// <summary>
    /// Despite the name, this is not a one-way hash. It is written by SetEmailServicePassword
    /// through the same reversible Encrypt and read back in clear by GetEmailPassword.
    /// </summary>
    public byte[]? ServiceHashPassword { get; set; }
    public byte[]? ServiceHashPasswordKey { get; set; }
    public byte[]? ServiceHashPasswordIV { get; set; }
    public byte[]? EmailOAuthSecret { get; set; }
    public byte[]? EmailOAuthSecretKey { get; set; }
    public byte[]? EmailOAuthSecretIV { get; set; }

    /// <summary>
    /// Outgoing mail server of the company.
    /// </summary>
    public string? ServiceHost { get; set; }
    public int ServicePort { get; set; }
    public string? ServiceUserName { get; set; }
    public string? ServiceEmail { get; set; }
    public string? ServiceDisplayName { get; set; }
    public bool ServiceUseDefaultCredentials { get; set; }
    public bool ServiceOldMailVariant { get; set; }
    /// <summary>
    /// The MailKit option that decides whether and how the mail connection is secured.
    /// </summary>
    public SecureSocketOptions ServiceSocketSecureOption { get; set; }
    public bool ServiceCheckCertificateRevocation { get; set; }
    public string? EmailSenderName { get; set; }
    public EmailAuthMethod EmailAuthMethod { get; set; }
    public string? EmailOAuthClientId { get; set; }
    public string? EmailOAuthScope { get; set; }
    public string? EmailOAuthAddress { get; set; }
    /// <summary>
    /// Serialized OAuth2 tokens of the mail account.
    /// </summary>
    public string? OAuth2Store { get; set; }
    public string? AdministrationEmail { get; set; }

    /// <summary>
    /// Text messages: the gateway and its account.
    /// </summary>
    public SmsSender SmsSender { get; set; }
    public string? SmsFrom { get; set; }
    public string? SmsSid { get; set; }
    public string? SmsToken { get; set; }

    /// <summary>
    /// Sign-in settings.
    /// </summary>
    public LoginConfig LoginAdConfig { get; set; }
    public string? LoginDomain { get; set; }
    public bool LoginDomainAlignRight { get; set; }
    public string? LoginPrefix { get; set; }
    public string? LoginSufix { get; set; }
    public bool LoginForbidDetails { get; set; }
    public bool TwoFactorAuthentication { get; set; }
    public TwoFactorAuthenticationType TwoFactorAuthenticationType { get; set; }
    public PasswordGenerationType PasswordGenerationType { get; set; }
    public string? PrimaryColor { get; set; }
    public string? ExportViewSettings { get; set; }

    /// <summary>
    /// HR elements (and their parents) that hold the values the company's jobs read.
    /// </summary>
    public int? HrNumberId { get; set; }
    public int? HrNumberParentId { get; set; }
    public int? StanowiskoId { get; set; }
    public int? StanowiskoParentId { get; set; }
    public int? DailyNormId { get; set; }
    public int? DailyNormParentId { get; set; }
    public int? WorkNormId { get; set; }
    public int? WorkNormParentId { get; set; }
    public int? HrBenefitBankAccountNumberId { get; set; }
    public int? HrBenefitBankAccountNumberParentId { get; set; }
    public int? UniKdExportRcpNumberId { get; set; }
    public int? UniKdExportRcpNumberParentId { get; set; }
    public int? WorkTimeToleranceEntranceElementId { get; set; }
    public int? WorkTimeToleranceExitElementId { get; set; }
    public int? NightHourExportElementId { get; set; }
    public int? NightHourExportParentId { get; set; }
    public int? DinnerElementId { get; set; }
    public int? DinnerParentElementId { get; set; }

    /// <summary>
    /// Work time (RCP) settings.
    /// </summary>
    public WorkTimeType DefaultWorkTimeType { get; set; }
    public bool ForceDefaultWorkTimeType { get; set; }
    public bool WorkTimeTolerancePresenceTypeEnabled { get; set; }
    public RcpExitCalculationType RcpExitCalculationType { get; set; }
    public RcpGenerationMode RcpGenerationMode { get; set; }
    public PresenceSmartEntranceMode PresenceSmartEntranceMode { get; set; }
    public bool AutoBusinessEntranceExitOff { get; set; }
    public bool AutoBusinessEntranceExitBasedOnDuration { get; set; }
    /// <summary>
    /// Created together with the company, so a new instance never starts with a null warning
    /// configuration.
    /// </summary>
    public CompanyRcpWarningConfiguration RcpWarningConfiguration { get; set; } = new();
    public TimeSpan? NightHourStart { get; set; }
    public TimeSpan? NightHourEnd { get; set; }
    public NightHoursExportType NightHoursExportType { get; set; }

    public int? DefaultPeriodPatterId { get; set; }
    /// <summary>
    /// Navigation for DefaultPeriodPatterId above. The same pairing holds for the without-work
    /// pattern below.
    /// </summary>
    public PatternPeriod? DefaultPeriodPatter { get; set; }
    public int? DefaultPeriodWithoutWorkPatterId { get; set; }
    public PatternPeriod? DefaultPeriodWithoutWorkPatter { get; set; }

    public string? DinnerConnectionString { get; set; }
    public string? DinnerQuery { get; set; }

    public bool ContactShowPhoto { get; set; }
    public bool ContactHrElementsByGroup { get; set; }
    public bool ContactHrElementsCaptionFromPrint { get; set; }

    /// <summary>
    /// V-Desk delegation synchronisation.
    /// </summary>
    public string? VDeskApiUrl { get; set; }
    public int? VDeskDelegationDefinitionId { get; set; }
    public int VDeskSyncPastDays { get; set; }
    public int VDeskSyncFutureDays { get; set; }

    public DateTime? SchedulesRestrictStartDate { get; set; }
    public DateTime? ApplicationRestrictStartDate { get; set; }
    public DateTime? HrDataRestrictStartDate { get; set; }

    public BrokerClient? BrokerClient { get; set; }
    public Wizard? Wizard { get; set; }
    public CalendarConfiguration? CalendarConfiguration { get; set; }
    /// <summary>
    /// Every collection starts as an empty list, so code can add to it on a new company without a
    /// null check.
    /// </summary>
    public ICollection<License> Licenses { get; set; } = new List<License>();
    public ICollection<CompanyAddress> Addresses { get; set; } = new List<CompanyAddress>();
    public ICollection<CompanyRcpColor> RcpColors { get; set; } = new List<CompanyRcpColor>();
    public ICollection<ApplicationUserCompany> ApplicationUserCompany { get; set; } = new List<ApplicationUserCompany>();
    public ICollection<PatternPeriod> PatternPeriods { get; set; } = new List<PatternPeriod>();
    public ICollection<CompanyRcpGenerationRole> RcpGenerationRoles { get; set; } = new List<CompanyRcpGenerationRole>();
    public ICollection<Resource> Resources { get; set; } = new List<Resource>();
    public ICollection<ResourceType> ResourceTypes { get; set; } = new List<ResourceType>();
    public ICollection<ResourceLog> ResourceLogs { get; set; } = new List<ResourceLog>();
    public ICollection<UserApplicationOvertimeExportConfiguration> UserApplicationOvertimeExportConfigurations { get; set; } = new List<UserApplicationOvertimeExportConfiguration>();

    /// <summary>
    /// True as soon as at least one of the five language flags is set.
    /// </summary>
    public bool CanTranslate() => CanTranslatePl || CanTranslateEn || CanTranslateRu || CanTranslateUa || CanTranslateDe;

    /// <summary>
    /// The months that schedule synchronisation covers: from the first day of the month
    /// CalendarCalculationPrevMonths back to the last day of the month CalendarCalculationNextMonths
    /// ahead.
    /// </summary>
    public (DateOnly startDate, DateOnly endDate) GetScheduleSyncDatePeriod()
    {
        // Uses the machine's local date, not the Timezone property. With
        // CalendarCalculationPrevMonths 1 and CalendarCalculationNextMonths 2, a day in month M
        // gives the first day of M−1 through the last day of M+2.
        var today = DateOnly.FromDateTime(DateTime.Today);
        var firstOfMonth = new DateOnly(today.Year, today.Month, 1);
        return (firstOfMonth.AddMonths(-CalendarCalculationPrevMonths),
            firstOfMonth.AddMonths(CalendarCalculationNextMonths + 1).AddDays(-1));
    }

    /// <summary>
    /// A null or empty password sets all three arrays to null, which clears the stored SQL
    /// password.
    /// </summary>
    public void SetMsSqlPassword(string password) =>
        (SqlPassword, SqlPasswordKey, SqlPasswordIV) = Encrypt(password);

    /// <summary>
    /// Returns null when no password was set or when it was cleared.
    /// </summary>
    public string? GetMsSqlUserPassword() => Decrypt(SqlPassword, SqlPasswordKey, SqlPasswordIV);

    public void SetErpPassword(string password) =>
        (ErpPassword, ErpPasswordKey, ErpPasswordIV) = Encrypt(password);

    public string? GetErpUserPassword() => Decrypt(ErpPassword, ErpPasswordKey, ErpPasswordIV);

    public void SetEmailServicePassword(string password) =>
        (ServiceHashPassword, ServiceHashPasswordKey, ServiceHashPasswordIV) = Encrypt(password);

    public string? GetEmailPassword() => Decrypt(ServiceHashPassword, ServiceHashPasswordKey, ServiceHashPasswordIV);

    public void SetEmailOAuthSecret(string secret) =>
        (EmailOAuthSecret, EmailOAuthSecretKey, EmailOAuthSecretIV) = Encrypt(secret);

    public string? GetEmailOAuthSecret() => Decrypt(EmailOAuthSecret, EmailOAuthSecretKey, EmailOAuthSecretIV);

    public void SetOAuth2Store(string data) => OAuth2Store = data;

    public string? GetOAuth2Store() => OAuth2Store;

    public void ClearOAuth2Store() => OAuth2Store = null;

    /// <summary>
    /// Links a user to the company under the user's own login and email.
    /// </summary>
    public void AddUser(ApplicationUser user) =>
        ApplicationUserCompany.Add(new ApplicationUserCompany(user.UserName, user.Email, null, false, user));

    /// <summary>
    /// A null or empty value clears the stored password.
    /// </summary>
    private static (byte[]?, byte[]?, byte[]?) Encrypt(string? value)
    {
        // The ciphertext, key and IV returned by Crypto.Aes.Encrypt are all kept, because Decrypt
        // needs all three.
        if (string.IsNullOrEmpty(value))
            return (null, null, null);
        var result = Crypto.Aes.Encrypt(value);
        return (result.EncryptedPassword, result.Key, result.IV);
    }

    /// <summary>
    /// A secret whose three arrays were cleared by Encrypt reads back as null and never reaches
    /// Crypto.Aes.Decrypt.
    /// </summary>
    private static string? Decrypt(byte[]? cipher, byte[]? key, byte[]? iv) =>
        cipher is null || key is null || iv is null ? null : Crypto.Aes.Decrypt(cipher, key, iv);

    public string? LicenseFileName { get; set; }
    public int ViewVersion { get; set; }
    public TimeSpan? CloseBusinessEntrancesAfter { get; set; }

    /// <summary>
    /// Body of the request that asks the R2P service for the company's work time pattern definitions.
    /// </summary>
    public object GetRequestBodyWorkTimePatternsDefinitions(string apiKey) => new { apiKey, companyId = Id };

    /// <summary>
    /// Kept only in memory on this instance; it starts empty for every new instance.
    /// </summary>
    private readonly List<Abstractions.BaseEvent> _domainEvents = new();

    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public IReadOnlyCollection<Abstractions.BaseEvent> DomainEvents => _domainEvents.AsReadOnly();

    public void AddDomainEvent(Abstractions.BaseEvent domainEvent) => _domainEvents.Add(domainEvent);

    /// <summary>
    /// Removes only the first equal event. An event that is not in the list is ignored.
    /// </summary>
    public void RemoveDomainEvent(Abstractions.BaseEvent domainEvent) => _domainEvents.Remove(domainEvent);

    public void ClearDomainEvents() => _domainEvents.Clear();
}
