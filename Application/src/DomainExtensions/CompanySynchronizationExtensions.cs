/*
 * Decides which data areas an ERP synchronization run imports for a company. A run for one
 * specific region imports that region. A run for All always imports users and imports each other
 * area unless the company's matching skip flag is set. Medical exams are imported only for
 * companies whose integrator is IntegratorType.Medfile, whatever the region.
 */
using Application.CaApplication.Imports.Dto;
using Domain;
using Domain.Enums;

namespace Application.DomainExtensions;

public static class CompanySynchronizationExtensions
{
    /// <summary>
    /// The company is not consulted; only All and Users import users.
    /// </summary>
    public static bool WillImportUsers(this Company company, SynchronizationRegion region)
        => region switch
           {
               SynchronizationRegion.All => true,
               SynchronizationRegion.Users => true,
               _ => false
           };

    public static bool WillImportSchedules(this Company company, SynchronizationRegion region)
        => region == SynchronizationRegion.Schedules 
           || (region == SynchronizationRegion.All && !company.ErpSkipSchedules);

    public static bool WillImportApplications(this Company company, SynchronizationRegion region)
        => region == SynchronizationRegion.Applications 
           || (region == SynchronizationRegion.All && !company.ErpSkipApplications);

    public static bool WillImportHrData(this Company company, SynchronizationRegion region)
        => region == SynchronizationRegion.Hr 
           || (region == SynchronizationRegion.All && !company.ErpSkipHrData);

    public static bool WillImportMedicalExams(this Company company, SynchronizationRegion region)
        => company.IntegratorType == IntegratorType.Medfile 
           && (region == SynchronizationRegion.MedicalExams
               || (region == SynchronizationRegion.All && !company.ErpSkipMedicalExams));
}
