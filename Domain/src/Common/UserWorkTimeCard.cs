/*
 * Pairs a card id and a user id with start and end dates, and implements IDates.
 */
using Domain.Abstractions;

namespace Domain.Common;

public class UserWorkTimeCard : IDates
{
    public string CardId { get; set; }
    public string UserId { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}
