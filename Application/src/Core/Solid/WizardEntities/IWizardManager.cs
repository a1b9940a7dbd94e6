/*
 * Declares a setup wizard identified by the int id that Create returns. Each setup area (initial
 * data, license, SMTP, security, database configuration, synchronization, application and HR
 * templates, structure and payroll) is read or written through calls keyed by that id.
 * CompleteWizard yields a Guid. GenerateDefaultPayrollData is keyed by a Guid company id instead
 * of the wizard id.
 */
using Microsoft.AspNetCore.Http;

namespace Application.Core.Solid.WizardEntities;

public interface IWizardManager
{
    Task<int> Create(WizardInitialDataDto dto);
    Task Remove(int id);
    Task UpdateInitialData(int id, WizardInitialDataDto dto);
    Task<WizardInitialDataDto> GetInitialData(int id);
    Task<List<WizardDto>> GetAll();
    /// <summary>
    /// Takes the license as an uploaded form file, together with a user id.
    /// </summary>
    Task UploadLicense(int wizardId, IFormFile file, string userId);
    Task<WizardLicenseDto> GetLicenseData(int id);
    Task UpdateSmtpData(int id, WizardSmtpData dto);
    Task<WizardSmtpData> GetSmtpData(int id);
    Task<WizardSecurityDto> GetSecurityData(int id);
    Task UpdateSecurityData(int id, WizardSecurityDto dto);
    Task<WizardDbConfigurationDto> GetDbConfiguration(int id);
    Task UpdateDbConfiguration(int id, WizardDbConfigurationDto dto);
    /// <summary>
    /// Synchronization is split into three calls: start, status query and completion.
    /// </summary>
    Task StartSynchronization(int wizardId);
    Task<WizardSynchronizationDto> GetSynchronizationStatus(int wizardId);
    Task SynchronizationCompleted(int wizardId);
    Task UpdateApplications(int wizardId, List<TemplateResource> templateResources);
    Task<Guid> CompleteWizard(int wizardId);
    Task<IEnumerable<GroupedTemplateDto>> GetApplicationTemplates(int wizardId);
    Task UpdateHr(int wizardId, List<TemplateResource> templateResources);
    Task<IEnumerable<GroupedTemplateDto>> GetHrComponentTemplates(int wizardId);
    Task<WizardStructureDto> GetStructure(int wizardId);
    Task<List<WizardStructureGroupUserDto>> GetWorkersWhoCanJoinGroup(int wizardId);
    /// <summary>
    /// Needs a manager id in addition to the wizard id.
    /// </summary>
    Task<List<WizardStructureGroupUserDto>> GetWorkersToAssignManager(int wizardId, string managerId);
    Task UpdatePayrollData(int wizardId);
    Task GenerateDefaultPayrollData(Guid companyId);
}
