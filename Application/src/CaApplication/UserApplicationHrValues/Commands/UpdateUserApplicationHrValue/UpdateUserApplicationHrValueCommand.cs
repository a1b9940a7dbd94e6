/*
 * Carries the ID of one user application and the HR values to write for it. Values starts as an
 * empty list, not null.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.UserApplicationHrValues.Commands.UpdateUserApplicationHrValue;

public class UpdateUserApplicationHrValueCommand : IRequest
{
    public int UserApplicationId { get; set; }
    public IList<UserApplicationHrValueResource> Values { get; set; } = new List<UserApplicationHrValueResource>();
}
