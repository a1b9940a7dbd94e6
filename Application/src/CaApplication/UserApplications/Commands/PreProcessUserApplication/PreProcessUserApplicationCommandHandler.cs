/*
 * Checks a requested start date before an application is processed: it must not fall before today
 * minus the application's NumberOfDaysBack. Only Id and NumberOfDaysBack are read from the
 * database. A missing application raises NotFoundException, and a date that is too early raises
 * SepException. Nothing is written.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Core.Exceptions;
using Domain;
using Domain.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Commands.PreProcessUserApplication
{
    public class PreProcessUserApplicationCommandHandler : IRequestHandler<PreProcessUserApplicationCommand>
    {
        private readonly IAppDbContext _context;
        private readonly IDateTime _dateTime;

        public PreProcessUserApplicationCommandHandler(
            IAppDbContext context,
            IDateTime dateTime)
        {
            _context = context;
            _dateTime = dateTime;
        }

        public async Task Handle(PreProcessUserApplicationCommand request, CancellationToken cancellationToken)
        {
            // Validate the days back: the start date must not be too early.
            var application = await _context.Applications
                .Select(x => new
                {
                    x.Id,
                    x.NumberOfDaysBack,
                })
                .FirstOrDefaultAsync(x => x.Id == request.ApplicationId, cancellationToken);

            if (application == null)
            {
                throw new NotFoundException(nameof(Domain.Application), request.ApplicationId);
            }

            ValidateNumberOfDaysBack(application.NumberOfDaysBack, request.StartDate);
        }

        private void ValidateNumberOfDaysBack(int? numberOfDaysBack, DateTime startDate)
        {
            // When no limit is set it counts as zero days, so the start date may not be earlier
            // than today.
            if (!numberOfDaysBack.HasValue)
            {
                numberOfDaysBack = 0;
            }

            // For example, if today is the 10th and NumberOfDaysBack is 3, dateBack is the 7th. A
            // start date on the 6th throws, and one on the 7th passes.
            var dateBack = _dateTime.Today.AddDays(numberOfDaysBack.Value * -1);

            if (startDate < dateBack)
            {
                throw new SepException("Data rozpoczęcia wniosku nie może być wcześniejsza od " + dateBack.ToString());
            }
        }
    }
}
