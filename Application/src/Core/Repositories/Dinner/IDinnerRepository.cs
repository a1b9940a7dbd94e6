/*
 * Dinner configuration reads, imports and exports per company.
 */
using Domain.Dinners;

namespace Application.Core.Repositories.Dinner;

public interface IDinnerRepository
{
    Task<DinnerConfigurationDto> GetConfigurationDto(Guid companyId);
    Task<DinnerConfiguration> GetConfiguration(Guid companyId);
    /// <summary>
    /// Two types share the name DinnerImportResource: the result uses the Domain.Dinners one, and
    /// the fully qualified argument is the controller resource.
    /// </summary>
    Task<List<DinnerImportResource>> Import(DinnerImportType importType, Guid companyId, Application.Controllers.Resources.DinnerImportResource resource);
    Task Export(Guid companyId);
}
