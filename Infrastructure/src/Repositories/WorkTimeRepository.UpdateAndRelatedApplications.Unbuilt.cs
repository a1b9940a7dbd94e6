// Left out of the build: members of WorkTimeRepository.UpdateAndRelatedApplications.cs, as the first commit gave them, written against a model this program
// doesn't have (types, sets and services no file declares); the built pieces implement what they did
// with the present model. See the README's list of files left out.
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Extensions.Calendar;
using Application.Core.Models.Dto;
using Application.Core.Models.Resources.Cruds.Models;
using Application.Core.Repositories.Calendar;
using Application.Core.Schedule.CostCenters;
using Application.Core.Schedule.Definitions.SchedulingTasks;
using Application.Core.Solid.Cache;
using Application.Core.Solid.Tickets;
using Application.Core.Solid.WorkTimeSchedule;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Constants;
using Domain.Dto;
using Domain.Dto.WorkTimes;
using Domain.Employees;
using Domain.Helpers;
using Domain.Widgets;
using EntityFrameworkCore.Exceptions;
using Mailing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Persistence.Contexts;
using Persistence.Core.Helpers;
using System.Data;
using static Domain.Constants.DefaultApplicationCategory;
using static Domain.Constants.HelpingSlaApplicationDefinitions;

namespace Infrastructure.Repositories
{
public partial class WorkTimeRepository
{

    private async Task<bool> ValidatedWorkTimeRemoteAcceptanceApplication(UserApplicationCacheModel userApplication)
        => (await _context.UserApplications.AsNoTracking()
        .Where(ap => ap.OwnerId == userApplication.OwnerId && ap.Day == userApplication.Day && ap.Definition!.WorkTimeApplication)
        .Where(ap => ap.Definition!.ApplicationCategory!.Id == RemoteAcceptanceCategory)
        .ToArrayAsync()).Any();


    private async Task<bool> ValidatedWorkTimeRemoteOccasionalAcceptanceApplication(UserApplicationCacheModel userApplication)
        => (await _context.UserApplications.AsNoTracking()
        .Where(ap => ap.OwnerId == userApplication.OwnerId && ap.Day == userApplication.Day && ap.Definition!.WorkTimeApplication)
        .Where(ap => ap.Definition!.ApplicationCategory!.Id == RemoteOccasionalAcceptanceCategory)
        .ToArrayAsync()).Any();

}
}
