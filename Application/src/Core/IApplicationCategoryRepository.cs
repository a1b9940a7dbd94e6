/*
 * Repository contract for application categories: asynchronous create, lookup by id that can
 * optionally include relations, and synchronous removal.
 */
using System.Threading.Tasks;
using Domain;

namespace Application.Core
{
    public interface IApplicationCategoryRepository
    {
        Task Create(Domain.ApplicationCategory category);
        Task<ApplicationCategory> Find(int id, bool includeRelations = false);
        void Remove(ApplicationCategory category);
    }
}
