/*
 * Handles the news-published notification like deletion: the injected repository recomputes
 * statistics for every user of the notification's company.
 */
using Application.CaApplication.News;
using Domain.NewsModels;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaDomain.Events
{
    public sealed class NewsPublishedHandler : INotificationHandler<NewsPublishedEvent>
    {
        private INewsRepository newsRepository;
        public NewsPublishedHandler(INewsRepository newsRepository)
        {
            this.newsRepository = newsRepository;
        }
        public async Task Handle(NewsPublishedEvent notification, CancellationToken cancellationToken)
        {
            // Awaited here, so the handler completes only after the statistics update and its
            // failures reach the publisher.
            await newsRepository.UpdateAllUsersStatsAsync(notification.CompanyId, cancellationToken);
        }
    }
}
