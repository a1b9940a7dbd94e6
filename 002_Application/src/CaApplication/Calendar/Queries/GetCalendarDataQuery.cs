namespace Application.CaApplication.Calendar.Queries;

using Application.Controllers.Resources;

using AutoMapper;

using global::DevExtreme.AspNet.Data;

using MediatR;

using System.Collections.Generic;

using Domain;
using Persistence;

using Microsoft.EntityFrameworkCore;

/// <summary>
/// Sent through MediatR; record equality also compares Filter using Filter's own Equals.
/// </summary>
public sealed record GetCalendarDataQuery(
        int Year, short Month, short Day,
        CalendarFilterModel Filter): IRequest<List<CalendarEvent>>;
