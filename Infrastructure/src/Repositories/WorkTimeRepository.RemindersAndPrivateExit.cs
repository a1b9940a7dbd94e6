/*
 * Handles three jobs for work times: emailing reminders about unfinished events, checking whether
 * a cached work time is past its scheduled end, and creating a private-exit application for the
 * time between a job's end and the scheduled end of the day. Reminders are grouped by recipient
 * address. A group is skipped when an identical notification already exists for that user, and a
 * notification record is written after each send. Private-exit creation returns null whenever a
 * condition fails. It can link the work time to the application or queue the application in the
 * context, but it does not save changes.
 */
using Application.Core;
using Application.Core.Email;
using Application.Core.Repositories.Calendar;
using Application.CaApplication.Notifications.Commands.CreateNotification;
using Application.CaApplication.Notifications.Queries.IsNotificationExists;
using Domain;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using System.Data;
using System.Collections.Generic;
using MediatR;
using System.Linq;
using System;
using System.Threading.Tasks;
using Application.Core.Repositories;
using Domain.WorkTimes;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    /// <summary>
    /// Each key of postData is a recipient email address, and its value holds that recipient's
    /// reminder rows.
    /// </summary>
    private async Task SendReminders(Guid companyId, Dictionary<string, List<WorkTimeReminderModel>> postData)
    {
        if (postData.Count < 1)
        {
            return;
        }

        // Nothing is sent when the company has no configured email settings.
        var emailArgs = await _emailService.CreateArgs(companyId, _context);

        if (!emailArgs.IsConfigured)
        {
            return;
        }

        emailArgs.Subject = "Przypomnienie o niezakończonych zdarzeniach RCP";

        foreach (var data in postData)
        {
            if (data.Value.Count == 0 || !MimeKit.MailboxAddress.TryParse(data.Key, out _))
            {
                continue;
            }

            // The same emailArgs object is reused for every recipient, so To and Body are
            // overwritten on each pass while Subject stays fixed.
            emailArgs.To = data.Key;
            emailArgs.Body = WorkTimeReminderHtmlBody.Create(data.Value, _emailService.GetCallbackUrl(), emailArgs.CompanyLogoLink).Body;

            // FirstAsync throws when no company user row matches the address.
            var userId = await _context.ApplicationUserCompany
                .Where(u => u.CompanyId == companyId)
                .Where(u => u.Email != null)
                .Where(u => EF.Functions.Like(u.Email, data.Key))
                .Select(x => new { x.ApplicationUserId })
                .FirstAsync();

            // A notification is treated as a duplicate when the rendered body, user, module and
            // provider all match an existing one.
            var validate = await _mediator.Send(new IsNotificationExistsQuery
            {
                Content = emailArgs.Body,
                CompanyId = companyId,
                UserId = userId.ApplicationUserId,
                Module = NotificationModule.Edo,
                Provider = NotificationProvider.Email
            });

            if (validate)
            {
                continue;
            }

            await _emailService.Post(emailArgs);

            // The notification is recorded only after Post, so the duplicate check stops later
            // runs from sending the same body again.
            await _mediator.Send(new CreateNotificationCommand
            {
                Destination = data.Key,
                Comment = emailArgs.Subject,
                Module = NotificationModule.Edo,
                Status = NotificationStatus.Successful,
                Provider = NotificationProvider.Email,
                ContentContent = emailArgs.Body,
                ContentTitle = emailArgs.Subject,
                ContentSubTitle = emailArgs.Subject,
                CompanyId = companyId,
                UserId = userId.ApplicationUserId
            });
        }
    }

    /// <summary>
    /// For example, with a schedule end of 16:00 and a tolerance of 15, this returns true from
    /// 16:15 local time. When no schedule end is known, it returns true.
    /// </summary>
    private async Task<bool> ShouldApply(WorkTimeCacheModel workTime, int scheduleTimeTolerance)
    {
        var calendarDay = await _calendarDayService.Get(workTime.Date, workTime.UserId, workTime.CompanyId);

        if (calendarDay?.ScheduleEnd is null)
        {
            return true;
        }

        return DateTime.Now >= calendarDay.ScheduleEnd.Value.Add(TimeSpan.FromMinutes(scheduleTimeTolerance));
    }

    private async Task<UserApplication?> CreatePrivateExitApplication(WorkTime workTime, int definitionId, int? applicationIdToValidate, bool trackEntry, bool addContext)
    {
        // An earlier private exit is closed only when no existing application is being validated.
        if (applicationIdToValidate is null)
        {
            await TryClosePreviousPrivateExitApplication(workTime, definitionId);
        }
        if (!workTime.Closed())
        {
            return null;
        }
        if (workTime.TimeType != WorkTimeType.Job)
        {
            return null;
        }
        if (workTime.Origin == WorkTimeOrigin.Application)
        {
            // The work time is attached so that the change of TimeType to None is tracked.
            _context.WorkTimes.Attach(workTime);

            workTime.TimeType = WorkTimeType.None;
        }

        var calendarDay = await _calendarDayService.Get(workTime.Day, workTime.UserId, workTime.CompanyId);
        var dateFrom = workTime.EndDate!.Value;
        var dateTo = calendarDay?.ScheduleEnd;

        // For example, a job ending at 14:30 with a scheduled end of 16:00 gives an application
        // from 14:30 to 16:00. A job ending at 16:10 gives none.
        if (dateTo is null || dateFrom >= dateTo)
        {
            return null;
        }
        if (_userApplicationRepository.Any(definitionId, workTime.UserId, dateFrom, dateTo.Value))
        {
            return null;
        }

        // The same day's date is passed as both start and end day, and a null
        // applicationIdToValidate becomes 0.
        var application = await _userApplicationRepository.Create(
            workTime.CompanyId,
            workTime.UserId,
            definitionId,
            workTime.Day.Date,
            workTime.Day.Date,
            dateFrom,
            dateTo,
            applicationIdToValidate ?? 0,
            true
        );

        if (application is null)
        {
            return null;
        }

        application.WorkTimeId = workTime.Id;

        if (trackEntry)
        {
            application.WorkTime = workTime;
        }
        if (addContext)
        {
            await _context.UserApplications.AddAsync(application);
        }

        return application;
    }
}
