/*
 * Imports declaration files for chosen users into a directory, removes files by id, and creates a
 * company's default categories; DeclarationType lists the file kinds.
 */
using Application.Controllers.Resources;

namespace Application.Core.Repositories.File;

public interface ICloudRepository
{
    Task<List<CloudImportResponseModel>> ImportDeclarations(Guid companyId, string createdByUserId,
        string directory, ICollection<CreateFileResource> files, ICollection<string> userIds);
    
    Task RemoveFiles(List<int> fileIds, Guid companyId);
    
    Task CreateDefaultCategories(Guid companyId);
}

public enum DeclarationType
{
    pit11,
    RMUA,
    Pasek,
    AnyFile
}
