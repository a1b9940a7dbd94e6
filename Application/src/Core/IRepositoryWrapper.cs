/*
 * Groups the log, application category, user application, news and user repositories behind one
 * object that has a Commit task.
 */
using Application.CaApplication.News;
using System.Threading.Tasks;

namespace Application.Core
{
    public interface IRepositoryWrapper
    {
        ILogRepository Log { get; }
        
        IApplicationCategoryRepository ApplicationCategory { get; }
        IUserApplicationRepository UserApplication { get; }

        INewsRepository News { get; }
        
        IUserRepository User { get; }
        Task Commit();
    }
}
