using System.ComponentModel.DataAnnotations;
using Domain.Common;
using Domain.Enums;

namespace Domain;

/// <summary>
/// A company served by this installation, with its settings and the collections that belong to it.
/// </summary>
public class Company
{
    public Guid Id { get; set; }

    [Required, StringLength(254)]
    public string Name { get; set; }
    public string Shortcut { get; set; }
    public string Timezone { get; set; }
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
    public LoginConfig? LoginConfig { get; set; }
    public EmailConfig? EmailConfig { get; set; }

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
    public string? Password { get; set; }
    public string? UserErp { get; set; }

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

    public DateTime? SchedulesRestrictStartDate { get; set; }
    public DateTime? ApplicationRestrictStartDate { get; set; }
    public DateTime? HrDataRestrictStartDate { get; set; }

    public ICollection<ApplicationUserCompany> ApplicationUserCompany { get; set; } = new List<ApplicationUserCompany>();
    public ICollection<PatternPeriod> PatternPeriods { get; set; } = new List<PatternPeriod>();
    public ICollection<CompanyRcpGenerationRole> RcpGenerationRoles { get; set; } = new List<CompanyRcpGenerationRole>();
    public ICollection<Resource> Resources { get; set; } = new List<Resource>();
    public ICollection<ResourceType> ResourceTypes { get; set; } = new List<ResourceType>();
    public ICollection<ResourceLog> ResourceLogs { get; set; } = new List<ResourceLog>();
    public ICollection<UserApplicationOvertimeExportConfiguration> UserApplicationOvertimeExportConfigurations { get; set; } = new List<UserApplicationOvertimeExportConfiguration>();
}
