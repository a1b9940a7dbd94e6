// Left out of the build: members of the first commit's WorkTimeRepository.cs written against a model this program
// doesn't have (types, sets and services no file declares); the built pieces implement what they did
// with the present model. See the README's list of files left out.
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Configuration;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Overtimes;
using Application.Core.Services;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Solid.UserEntities;
using Application.Core.Solid.WorkTimeSchedule;
using Application.Core.Email;
using Application.Signalr;
using DevExtreme.AspNet.Data;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using Domain.Helpers;
using Domain.Models;
using Domain.WorkSchedules;
using Domain.WorkTimes;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using AutoMapper.QueryableExtensions;
using DevExtreme.AspNet.Data.ResponseModel;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;

namespace Infrastructure.Repositories
{
public partial class WorkTimeRepository
{

        /// <summary>
        /// Queues one reminder mail per user key in postData, covering the work times listed for
        /// that user. Each mail is delayed by the company's default delay plus any extra delay the
        /// user has set for work time reminders.
        /// </summary>
        private async Task SendWorkTimeReminders(Dictionary<string, List<WorkTimeReminderModel>> postData, Guid companyId)
        {
            var companyNotifications = await GetCompanyNotifications(companyId);

            // Keeps each user's WorkTimeReminder delay. Grouping by user and taking the first
            // entry stops ToDictionary from throwing when a user has more than one such
            // notification.
            var delayAdditionCache = companyNotifications.Notifications
                .Where(c => c.Type == EmailSettingsType.WorkTimeReminder)
                .GroupBy(c => c.UserId)
                .ToDictionary(k => k.Key, k => k.First().Delay);

            foreach (var reminder in postData)
            {
                var userId = reminder.Key;
                var userName = await _userRepository.GetNameSurname(userId);

                // The user's extra delay is added to the company default. With a default of 30 and
                // an extra delay of 15 this gives 45; a user with no entry gets 30.
                var delayOnEnd = delayAdditionCache.TryGetValue(userId, out var _) ? companyNotifications.DefaultDelay + delayAdditionCache[userId] : companyNotifications.DefaultDelay;

                // The schedule data is computed for local time plus the same delay that the mail
                // is queued with.
                var delayedTime = DateTime.Now.AddMinutes(delayOnEnd);
                var dxQueryable = _workTimeScheduleDxManager.GetQueueableWorkTimeScheduleRecords(new List<string> { userId }, reminder.Value.Select(c => c.WorkTimeId).ToList());

                // Take equals the number of work time ids passed in, so the load can return a row
                // for each of them from the start of the queryable.
                var loadOptions = new WorkTimeDxResourceListLoadOptions { Skip = 0, Take = reminder.Value.Count };
                var dxData = await _workTimeScheduleDxManager.GetWorkTimeScheduleListDX(dxQueryable, loadOptions, delayedTime, companyId);

                // When mailing cache is enabled, the mail carries the value returned by
                // _cache.GetAndSetAsync, keyed by the user and their reminder list for 24 hours,
                // in place of dxData.
                var cacheData = _calendarOptions.EnableMailingCache
                    ? await _cache.GetAndSetAsync(Keys.WorkTimeMemoryPostData(userId, reminder.Value), dxData, TimeSpan.FromHours(24))
                    : dxData;

                // The address comes from the user's first reminder entry. First() throws if that
                // user's list is empty.
                await _emailService.QueueMail(new OpenedWorkTimeReminderRequest
                {
                    To = reminder.Value.First().Email,
                    Name = userName,
                    CompanyId = companyId,
                    Delay = TimeSpan.FromMinutes(delayOnEnd),
                    CacheData = cacheData,
                    UserId = userId,
                    Configuration = reminder.Value
                });
            }
        }

}
}
