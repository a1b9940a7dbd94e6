/*
 * Handles the news-deleted notification by recomputing statistics for all users of the
 * notification's company through the injected news repository.
 */
using Application.CaApplication.News;
using Domain.NewsModels;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaDomain.Events
{
    public sealed class NewsDeletedEventHandler : INotificationHandler<NewsDeletedEvent>
    {
        private INewsRepository newsRepository;
        public NewsDeletedEventHandler(INewsRepository newsRepository)
        {
            this.newsRepository = newsRepository;
        }
        public Task Handle(NewsDeletedEvent notification, CancellationToken cancellationToken)
        {
            // Passes the repository task straight back, so the notification publisher awaits the
            // update itself.
            return newsRepository.UpdateAllUsersStatsAsync(notification.CompanyId, cancellationToken);
        }
    }
}
