/*
 * Adds no members, so it has exactly the shape of UserWorkTimeCard.
 */
using Domain.Common;

namespace Application.Core.Repositories.Calendar;

public class UserWorkTimeEmail : UserWorkTimeCard
{
}
