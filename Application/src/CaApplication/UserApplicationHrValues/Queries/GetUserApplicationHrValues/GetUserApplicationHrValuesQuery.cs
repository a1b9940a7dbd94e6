/*
 * Immutable MediatR request for one user application's HR values, answered with a collection of
 * value DTOs and marked with ISecureLoggingBehaviour.
 */
using System.Collections.Generic;
using Application.CaApplication.Common.Interfaces;
using Domain.ToRemove;
using MediatR;

namespace Application.CaApplication.UserApplicationHrValues.Queries.GetUserApplicationHrValues;
/// <summary>
/// Callers that omit WithStatus get false.
/// </summary>
public record GetUserApplicationHrValuesQuery(int UserApplicationId, ICollection<ApplicationHrItemDto> HrDefinitions, bool WithStatus = false) 
    : IRequest<ICollection<UserApplicationHrValueDto>>, ISecureLoggingBehaviour;
