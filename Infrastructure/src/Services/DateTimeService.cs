/*
 * Exposes the machine's local clock and today's date through IDateTime.
 */
using Domain.Abstractions;

namespace Infrastructure.Services;

internal sealed class DateTimeService : IDateTime
{
    public DateTime Now => DateTime.Now;
    public DateTime Today => DateTime.Today;
}
