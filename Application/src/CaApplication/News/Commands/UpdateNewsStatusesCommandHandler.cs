/*
 * Recomputes the status of every non-archived news item and saves the results. It then publishes
 * one NewsPublishedEvent for each company where at least one item newly became Published. Events
 * go out only after the save completes.
 */
using Application.Abstractions;
using Domain;
using Domain.Enums;
using Domain.NewsModels;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.News.Commands
{
    public sealed class UpdateNewsStatusesCommandHandler : IRequestHandler<UpdateNewsStatusesCommand>
    {
        private readonly IAppDbContext _context;
        private readonly IPublisher _publisher;

        public UpdateNewsStatusesCommandHandler(IAppDbContext context, IPublisher publisher)
        {
            _context = context;
            _publisher = publisher;
        }

        public async Task Handle(UpdateNewsStatusesCommand request, CancellationToken cancellationToken)
        {
            var companyIds = new HashSet<Guid>();
            // Despite the name, this holds news rows from every company, tracked so that the
            // changes made by UpdateStatus are saved.
            var events = await _context.News
                .Where(x => x.Status != NewsStatus.Archived)
                .ToListAsync(cancellationToken);

            foreach (var news in events) {
                var prevStatus = news.Status;
                news.UpdateStatus();

                // Comparing with the previous status counts only transitions into Published. A
                // company with two such items is still recorded once.
                if (!companyIds.Contains(news.CompanyId) && news.Status == NewsStatus.Published && prevStatus != NewsStatus.Published) {
                    companyIds.Add(news.CompanyId);
                }
            }

            await _context.SaveChangesAsync(cancellationToken);

            foreach (var companyId in companyIds) {
                await _publisher.Publish(new NewsPublishedEvent(null, companyId), cancellationToken);
            }
        }
    }
}
