using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Application.Abstractions;
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ePracownik.Tests;

/// <summary>Calendar, schedules, work time and reports (J28-J33, J57), each in a month of its own.</summary>
[Collection(nameof(ProgramCollection))]
public class CalendarTests(AppFactory app)
{
    /// <summary>
    /// Turns a local date and hour into Unix milliseconds, the form the API takes for dates. The
    /// local offset of that moment is used, so Ms(2027, 3, 1) is midnight of 1 March 2027 on the
    /// test machine's clock, and it matches the DateTime values the tests compare in the database.
    /// </summary>
    private static long Ms(int year, int month, int day, int hour = 0) =>
        new DateTimeOffset(new DateTime(year, month, day, hour, 0, 0, DateTimeKind.Local)).ToUnixTimeMilliseconds();

    /// <summary>The ERP's employees, imported as J43 does: Jan and Anna.</summary>
    private async Task<string[]> Employees(HttpClient client)
    {
        (await client.GetAsync("/api/Import/manually/wait")).Sure();
        // The import does not put new employees in the user cache; this is the reload that LoadFilteredUsers runs.
        using var scope = app.Services.CreateScope();
        // Loads every user without tracking, so the list reflects the import just finished.
        var users = await scope.ServiceProvider.GetRequiredService<Application.Core.IApplicationUserRepository>().GetAllAsync(asNoTracking: true);
        scope.ServiceProvider.GetRequiredService<Application.Core.Container.ICache>().UpdateUsers(users);
        // Ordering by first name puts Anna at index 0 and Jan at index 1, which the tests rely on
        // when they write [0] or [1].
        return users.Where(u => u.FirstName == "Jan" || u.FirstName == "Anna").OrderBy(u => u.FirstName).Select(u => u.Id).ToArray();
    }

    /// <summary>A week of five 8:00-16:00 days and two days off, assigned to the users from the given day for two weeks.</summary>
    private static async Task<int> Week(HttpClient client, DateTime from, params string[] userIds) => await Assign(client, await Week(client), from, userIds);

    /// <summary>
    /// Creates a seven-day pattern and returns its id without assigning it. The pattern starts on 6
    /// January 2020, a Monday, so indices 0 to 4 fall on Monday to Friday and the two days off fall
    /// on the weekend, which the J30 test checks.
    /// </summary>
    private static async Task<int> Week(HttpClient client)
    {
        // A random six-character key makes the names and shortcuts unique in the shared database,
        // so a second call in the same run creates new day patterns instead of clashing with
        // earlier ones.
        var key = Guid.NewGuid().ToString("N")[..6];
        // Posts one day pattern and reads the new pattern's id from the body of the answer.
        async Task<int> Day(object pattern) => await (await client.PostAsJsonAsync("/api/Calendar/dayPattern", pattern)).Sure().Content.ReadFromJsonAsync<int>();
        var work = await Day(new { Name = "D" + key, UniqueShortcut = "D" + key, Color = "#000", BackgroundColor = "#fff", TimeDefinition = new[] { new { StartTime = "08:00", EndTime = "16:00", WorkTime = "08:00", Index = 0 } } });
        var off = await Day(new { Name = "W" + key, UniqueShortcut = "W" + key, DayOff = true, Color = "#000", BackgroundColor = "#fff" });
        // Index i of the week gets the work day for 0-4 and the day off for 5-6.
        var days = Enumerable.Range(0, 7).Select(i => new { Index = i, Id = i < 5 ? work : off });
        return await (await client.PostAsJsonAsync("/api/Calendar/periodPattern", new { Name = "P" + key, StartDate = Ms(2020, 1, 6), IsActive = true, Days = days })).Sure().Content.ReadFromJsonAsync<int>();
    }

    /// <summary>
    /// Assigns a pattern with priority 1 for fourteen days starting at the given day and returns
    /// the same pattern id, so Week can be chained with it.
    /// </summary>
    private static async Task<int> Assign(HttpClient client, int id, DateTime from, params string[] userIds)
    {
        // The end is built as from.Day + 13 in the same month, so the start must leave thirteen
        // more days in that month; every caller starts between the 1st and the 6th, and 4 October
        // gives an end of 17 October.
        var assign = new { PatternId = id, Priority = 1, StartDate = Ms(from.Year, from.Month, from.Day), EndDate = Ms(from.Year, from.Month, from.Day + 13), UserIds = userIds };
        (await client.PostAsJsonAsync("/api/Calendar/periodPattern/users", assign)).Sure();
        // Returning the id lets callers reuse the pattern for later assignments or ERP ids.
        return id;
    }

    /// <summary>
    /// Three users (Anna, Jan and the admin) get one pattern for 1-14 March 2027, which is two full
    /// weeks starting on a Monday.
    /// </summary>
    [Fact]
    public async Task J30_a_weekly_pattern_assigned_to_users_plans_their_days()
    {
        var client = await app.AdminClient();
        var users = (await Employees(client)).Append(await app.AdminId()).ToArray();
        var pattern = await Week(client, new DateTime(2027, 3, 1), users);
        // The query repeats userIds once per user; the answer should list each user once, each
        // pointing at the new pattern, whose name starts with "P".
        var assigned = await client.GetFromJsonAsync<JsonElement>($"/api/Calendar/has-conflicts?startDate={Ms(2027, 3, 1)}&endDate={Ms(2027, 3, 14)}&{string.Join("&", users.Select(u => "userIds=" + u))}");
        Assert.Equal(users.Order(), assigned.EnumerateArray().Select(c => c.GetProperty("userId").GetString()).Order());
        Assert.All(assigned.EnumerateArray(), c => Assert.Equal((pattern, "P"), (c.GetProperty("definitionId").GetInt32(), c.GetProperty("name").GetString()![..1])));

        foreach (var user in users)
        {
            // 8 March is a Monday in the second week, so every user should have an 8:00 start and
            // eight hours in ticks.
            var monday = await client.GetFromJsonAsync<JsonElement>($"/api/Calendar/day/{user}/2027/3/8");
            Assert.Equal("2027-03-08T08:00:00", monday.GetProperty("scheduleStart").GetString());
            Assert.Equal(TimeSpan.FromHours(8).Ticks, monday.GetProperty("scheduleWorkHoursTicks").GetInt64());
        }
        // Reads the stored calendar days of the three users over the two weeks straight from the
        // database.
        var days = await app.Read(c => c.CalendarDays.Where(d => users.Contains(d.UserId) && d.Day >= new DateTime(2027, 3, 1) && d.Day <= new DateTime(2027, 3, 14)).ToListAsync());
        // Three users times ten weekdays gives 30 planned work days with a start time.
        Assert.Equal(3 * 10, days.Count(d => !d.ScheduleIsDayOff && d.ScheduleStart != null));
        Assert.All(days.Where(d => d.Day.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday), d => Assert.Equal(0, d.ScheduleWorkHoursTicks));
        // The same pattern again over the same days with a higher priority changes only the days' priority, which is kept.
        (await client.PostAsJsonAsync("/api/Calendar/periodPattern/users", new { PatternId = pattern, Priority = 2, StartDate = Ms(2027, 3, 1), EndDate = Ms(2027, 3, 14), UserIds = new[] { users[0] } })).Sure();
        // Only users[0] was reassigned, so only that user's day is read back, expecting the new
        // priority of 2.
        Assert.Equal(2, await app.Read(c => c.CalendarDays.Where(d => d.UserId == users[0] && d.Day == new DateTime(2027, 3, 8)).Select(d => d.SchedulePriority).SingleAsync()));

        // A span with no work time in it is not work time.
        var idle = await (await client.PostAsJsonAsync("/api/Calendar/dayPattern", new { Name = "I" + pattern, UniqueShortcut = "I" + pattern, Color = "#000", BackgroundColor = "#fff", TimeDefinition = new[] { new { StartTime = "08:00", EndTime = "16:00", WorkTime = "00:00", Index = 0 } } })).Sure().Content.ReadFromJsonAsync<int>();
        // The idle day pattern takes the pattern id in its name and shortcut to keep them unique;
        // its span of 08:00-16:00 with 00:00 of work time should be stored as NotWorkTime.
        Assert.Equal(Domain.Enums.ScheduleBelongs.NotWorkTime, await app.Read(c => c.PatternDayTimeDefinition.Where(t => t.PatternDayId == idle).Select(t => t.BelongsToWorkTime).SingleAsync()));
    }

    /// <summary>
    /// An assignment posted with EndDate 0, in 2035 so no other test's schedules can overlap it.
    /// </summary>
    [Fact]
    public async Task J30_an_assignment_without_an_end_plans_the_days_after_its_start()
    {
        var client = await app.AdminClient();
        // Index 0 of the ordered employees is Anna.
        var anna = (await Employees(client))[0];
        // No end date leaves the assignment open; it begins in a year of its own.
        (await client.PostAsJsonAsync("/api/Calendar/periodPattern/users", new { PatternId = await Week(client), Priority = 1, StartDate = Ms(2035, 6, 4), EndDate = 0, UserIds = new[] { anna } })).Sure();
        // 12 June 2035 is the Tuesday of the second week after the Monday start, so it is a work
        // day of the pattern.
        var tuesday = await client.GetFromJsonAsync<JsonElement>($"/api/ApplicationUser/schedule/{anna}/{Ms(2035, 6, 12)}");
        Assert.Equal("08:00:00", tuesday.GetProperty("scheduleStart").GetString());
        // A range after its start lies inside the open assignment, so it is a conflict.
        var conflicts = await client.GetFromJsonAsync<JsonElement>($"/api/Calendar/has-conflicts?startDate={Ms(2035, 7, 2)}&endDate={Ms(2035, 7, 13)}&userIds={anna}");
        // 2-13 July lies a month after the start, which an assignment with an end of start plus
        // thirteen days would not reach.
        Assert.Contains(conflicts.EnumerateArray(), c => c.GetProperty("userId").GetString() == anna);
    }

    /// <summary>
    /// Anna gets an eight-hour daily norm and limit, then two overlapping two-week assignments
    /// (from 5 and from 12 April 2027), both also given to the admin.
    /// </summary>
    [Fact]
    public async Task Schedules_overlapping_assignments_conflict_and_rest_rules_flag_a_long_day()
    {
        var client = await app.AdminClient();
        var anna = (await Employees(client))[0];
        var scheme = new { BillingPeriodStartDate = Ms(2027, 4, 5), DailyNorm = "08:00", DailyLimit = "08:00", WeeklyNorm = "40:00", WeeklyLimit = "48:00" };
        (await client.PostAsJsonAsync($"/api/ApplicationUser/work-scheme/{anna}", scheme)).Sure();
        await Week(client, new DateTime(2027, 4, 5), anna, await app.AdminId());
        await Week(client, new DateTime(2027, 4, 12), anna, await app.AdminId());

        // Two assignments overlap in the week; only the caller's own are shown, not those of a user he doesn't manage.
        var conflicts = await (await client.PostAsJsonAsync("/api/Calendar/periodPattern/conflicts", new { StartDate = Ms(2027, 4, 12), EndDate = Ms(2027, 4, 18), UserIds = new[] { anna, await app.AdminId() } })).Content.ReadFromJsonAsync<JsonElement>();
        // Two entries come back for the overlapping week 12-18 April.
        Assert.Equal(2, conflicts.GetArrayLength());

        // Sends one day of work on 7 April for Anna to the daily working-time check with the "pl"
        // language and returns the list of findings.
        async Task<JsonElement> Validate(string start, string end, string work) =>
            await (await client.PostAsJsonAsync($"/api/Schedule/daily-working-time-validation/{anna}/pl",
                new[] { new { Date = Ms(2027, 4, 7), TimeStart = start, TimeEnd = end, WorkTime = work } })).Content.ReadFromJsonAsync<JsonElement>();
        // A 7-hour day between 08:00 and 15:00 stays within the 8-hour limit, so nothing is
        // reported.
        Assert.Equal(0, (await Validate("08:00", "15:00", "07:00")).GetArrayLength());
        // A 16-hour day from 06:00 to 23:00 is expected to be flagged on 7 April and on 8 April,
        // the findings' ids being those days in Unix milliseconds.
        var longDay = await Validate("06:00", "23:00", "16:00");
        Assert.Contains(longDay.EnumerateArray(), r => r.GetProperty("id").GetInt64() == Ms(2027, 4, 7));
        Assert.Contains(longDay.EnumerateArray(), r => r.GetProperty("id").GetInt64() == Ms(2027, 4, 8));
    }

    /// <summary>
    /// Jan and the admin get a two-week pattern from Monday 3 May 2027, and the caller records
    /// 08:00-15:00 on 4 May; the month's events, the table, leave filtering and the day overview
    /// are then read.
    /// </summary>
    [Fact]
    public async Task J28_the_calendar_shows_schedules_and_work_times_of_the_month()
    {
        var client = await app.AdminClient();
        var admin = await app.AdminId();
        var jan = (await Employees(client))[1];
        await Week(client, new DateTime(2027, 5, 3), admin, jan);
        (await client.PostAsJsonAsync("/api/Calendar/rcp", new { Date = Ms(2027, 5, 4), Entrance = Ms(2027, 5, 4, 8), Exit = Ms(2027, 5, 4, 15), TimeType = 0 })).Sure();

        // Asks the month's events with schedules, time-clock entries and requests shown.
        var filter = new { ShowSchedule = true, ShowRcp = true, ShowApplications = true, UserIds = new[] { jan } };
        var events = await (await client.PostAsJsonAsync("/api/Calendar/2027/5/1", filter)).Sure().Content.ReadFromJsonAsync<JsonElement>();
        var list = events.EnumerateArray().ToList();
        // Ten events of type 2 that are not days off, one per weekday of the two assigned weeks,
        // are expected for Jan and for the admin alike.
        Assert.Equal(10, list.Count(e => e.GetProperty("type").GetInt32() == 2 && e.GetProperty("ownerId").GetString() == jan && !e.GetProperty("dayOff").GetBoolean()));
        Assert.Equal(10, list.Count(e => e.GetProperty("type").GetInt32() == 2 && e.GetProperty("ownerId").GetString() == admin && !e.GetProperty("dayOff").GetBoolean()));
        // Exactly one event of type 0 is expected: the entry recorded above, with its times as
        // HH:mm.
        var rcp = Assert.Single(list, e => e.GetProperty("type").GetInt32() == 0);
        Assert.Equal(("08:00", "15:00"), (rcp.GetProperty("timeStart").GetString(), rcp.GetProperty("timeEnd").GetString()));

        // A column added to the table (the schedule sum, whose page total passes 24 h) and a business exit still open (a type appended to the enum) are shown too.
        (await client.PostAsJsonAsync("/api/Calendar/table", new { Description = "Suma", Shortcut = "SU", BottomValue = 2 })).Sure();
        (await client.PostAsJsonAsync("/api/Calendar/rcp", new { Date = Ms(2027, 5, 5), Entrance = Ms(2027, 5, 5, 9), TimeType = 66 })).Sure();
        // Reads the month's table for both users with a page size of 10.
        var table = await (await client.PostAsJsonAsync("/api/Calendar/table/2027/5", new { Size = 10, ShowSchedule = true, ShowRcp = true, UserIds = new[] { admin, jan } })).Sure().Content.ReadFromJsonAsync<JsonElement>();
        // The added column's summary totals 160:00: two users times ten weekdays times eight
        // hours, written as hours rather than wrapped at 24.
        Assert.Contains(table.GetProperty("verticalSummaries").EnumerateArray(), s => s.GetProperty("additionalColumnIndex").ValueKind == JsonValueKind.Number && s.GetProperty("bottom").GetString() == "160:00");
        var rows = table.GetProperty("array").EnumerateArray().ToList();
        Assert.Equal(new[] { admin, jan }.Order(), rows.Select(r => r.GetProperty("userId").GetString()).Order());
        // Each row's cell for 3 May, found by its column index in Unix milliseconds, shows the
        // schedule start as "8:00", without a leading zero.
        Assert.All(rows, r => Assert.Equal("8:00", r.GetProperty("schedules").EnumerateArray().First(c => c.GetProperty("columnIndex").GetInt64() == Ms(2027, 5, 3)).GetProperty("scheduleStartTime").GetString()));

        // Jan's new leave shows in the table, but not when only accepted requests or another type are asked for.
        var category = await (await client.PostAsJsonAsync("/api/Application/category", new { Name = "Urlopy J28", Active = true })).Content.ReadFromJsonAsync<int>();
        // A request type with a category and the shortcut "UJ", then one request of it by Jan for
        // 6 May, sent as multipart form data like the request form does.
        var leave = await (await client.PostAsJsonAsync("/api/Application", new { Name = "Urlop J28", Shortcut = "UJ", Description = "d", Icon = "beach", Color = "#00aa00", SubstantiationDescription = "", ApplicationHeader = "", ApplicationFooter = "", CategoryId = category, DeputyAccess = 2, ApplicationPrints = Array.Empty<object>(), AttachmentDefinitions = Array.Empty<object>() })).Sure().Content.ReadFromJsonAsync<int>();
        var form = new MultipartFormDataContent { { new StringContent(leave.ToString()), "ApplicationId" }, { new StringContent(jan), "OwnerId" }, { new StringContent(Ms(2027, 5, 6).ToString()), "StartDate" }, { new StringContent(Ms(2027, 5, 6).ToString()), "EndDate" }, { new StringContent("wypoczynek"), "Substantiation" } };
        (await client.PostAsync("/api/UserApplication", form)).Sure();
        // Returns the bottom text of 6 May in the first row of the table for the given filter, or
        // null when nothing is shown there.
        async Task<string?> Leave(object filter) => (await (await client.PostAsJsonAsync("/api/Calendar/table/2027/5", filter)).Sure().Content.ReadFromJsonAsync<JsonElement>())
            .GetProperty("array")[0].GetProperty("schedules").EnumerateArray().First(c => c.GetProperty("columnIndex").GetInt64() == Ms(2027, 5, 6)).GetProperty("bottom").GetString();
        // With only Jan asked for, the new request shows its shortcut on that day.
        Assert.Equal("UJ", await Leave(new { Size = 10, ShowApplications = true, UserIds = new[] { jan } }));
        // Status 3 alone, or a type id that is not the request's, should hide it.
        Assert.Null(await Leave(new { Size = 10, ShowApplications = true, UserIds = new[] { jan }, FilteredApplicationStatuses = new[] { 3 } }));
        Assert.Null(await Leave(new { Size = 10, ShowApplications = true, UserIds = new[] { jan }, FilteredApplicationTypes = new[] { leave + 1 } }));
        // The day overview of 4 May is expected to contain the recorded 08:00 start.
        var day = await (await client.PostAsync($"/api/Calendar/GetCalendarDayOverView?date={Ms(2027, 5, 4)}", null)).Sure().Content.ReadAsStringAsync();
        Assert.Contains("08:00", day);
        (await client.GetAsync($"/api/Calendar/application-balances-widget/{admin}")).Sure();
        (await client.GetAsync($"/api/Calendar/user/settings/{admin}/{Ms(2027, 5, 4)}")).Sure();
    }

    /// <summary>
    /// A unit check of the balance rule with no HTTP or database: one request of type 7 that lowers
    /// the time balance with a limit of 30 minutes.
    /// </summary>
    [Fact]
    public void J28_a_request_lowering_the_balance_without_hours_counts_the_schedule_hours_past_its_limit_as_negative()
    {
        var request = new Application.Core.Repositories.Calendar.UserApplicationCacheModel { ApplicationId = 7, DecreaseTimeBalance = true, DecreaseTimeBalanceLimit = 30 };
        // With 90 minutes of schedule and a limit of 30 minutes, the 60 minutes past the limit
        // come back as minus 60 minutes.
        Application.DomainExtensions.UserApplicationExtensions.CalculateWorkHoursByDefinitions([request], [7], TimeSpan.FromMinutes(90), out _, out var hours);
        Assert.Equal(TimeSpan.FromMinutes(-60), hours);
    }

    /// <summary>
    /// One entry for the admin and Jan on 2 June 2027, 07:00-15:00, is recorded, checked against a
    /// collision, and one copy is removed.
    /// </summary>
    [Fact]
    public async Task J32_work_time_is_recorded_validated_and_removed()
    {
        var client = await app.AdminClient();
        var admin = await app.AdminId();
        var jan = (await Employees(client))[1];
        var entry = new { Date = Ms(2027, 6, 2), Entrance = Ms(2027, 6, 2, 7), Exit = Ms(2027, 6, 2, 15), TimeType = 0, UserIds = new[] { admin, jan } };
        // Recording answers 204 No Content, so the saved rows are read from the database instead
        // of the answer.
        Assert.Equal(HttpStatusCode.NoContent, (await client.PostAsJsonAsync("/api/Calendar/rcp", entry)).Sure().StatusCode);

        // The day is the only filter, which works because no other test writes June 2027.
        var saved = await app.Read(c => c.WorkTimes.Where(w => w.Day == new DateTime(2027, 6, 2)).ToListAsync());
        Assert.Equal(new[] { admin, jan }.Order(), saved.Select(w => w.UserId).Order());
        // Both copies keep the 15:00 exit given in milliseconds.
        Assert.All(saved, w => Assert.Equal(new DateTime(2027, 6, 2, 15, 0, 0), w.EndDate));

        // A 09:00-10:00 entry for the caller lies inside the admin's 07:00-15:00, so it may not be
        // created.
        var collision = await (await client.PostAsJsonAsync("/api/Calendar/rcp/validate", new { Date = Ms(2027, 6, 2), Entrance = Ms(2027, 6, 2, 9), Exit = Ms(2027, 6, 2, 10) })).Content.ReadFromJsonAsync<JsonElement>();
        Assert.False(collision.GetProperty("canCreate").GetBoolean());

        // Deleting the admin's copy by id leaves only Jan's row for the day.
        Assert.Equal(HttpStatusCode.NoContent, (await client.DeleteAsync($"/api/Calendar/rcp/{saved.First(w => w.UserId == admin).Id}")).StatusCode);
        Assert.Equal(1, await app.Read(c => c.WorkTimes.CountAsync(w => w.Day == new DateTime(2027, 6, 2))));
    }

    /// <summary>
    /// Opens and closes today's entry for the caller with the smart endpoints, then reads the
    /// admin's newest row of today.
    /// </summary>
    [Fact]
    public async Task J32_smart_entrance_and_exit_open_and_close_the_day()
    {
        var client = await app.AdminClient();
        var admin = await app.AdminId();
        (await client.PostAsJsonAsync("/api/Calendar/rcp/smart-entrance", new { Type = 0 })).Sure();
        (await client.PostAsJsonAsync("/api/Calendar/rcp/smart-exit", new { Type = 0 })).Sure();
        // The newest row by id is taken, since earlier runs of the same day may leave more rows
        // for today.
        var today = await app.Read(c => c.WorkTimes.Where(w => w.UserId == admin && w.Day == DateTime.Today).OrderByDescending(w => w.Id).FirstAsync());
        Assert.NotNull(today.StartDate);
        Assert.NotNull(today.EndDate);
    }

    /// <summary>
    /// Anna and Jan get the pattern from Monday 1 July 2024, and default work times are generated
    /// from it.
    /// </summary>
    [Fact]
    public async Task J33_default_work_times_follow_the_schedule()
    {
        var client = await app.AdminClient();
        var users = await Employees(client);
        await Week(client, new DateTime(2024, 7, 1), users);
        Assert.Equal(HttpStatusCode.NoContent, (await client.PostAsJsonAsync("/api/WorkTime/generate-default-work-times", new { Date = "2024-07-01", UserIds = users })).Sure().StatusCode);

        var made = await app.Read(c => c.WorkTimes.Where(w => users.Contains(w.UserId) && w.Day.Year == 2024 && w.Day.Month == 7).ToListAsync());
        // Two users times ten weekdays give 20 generated entries, each starting at 08:00 as the
        // work day pattern says.
        Assert.Equal(2 * 10, made.Count);
        Assert.All(made, w => Assert.Equal(w.Day.AddHours(8), w.StartDate));

        // An open business exit is closed at the end of its day plus the company's offset.
        var company = Guid.Parse(app.CompanyId);
        // Sets the company's closing offset to two hours directly in the database.
        await app.Arrange(c => c.Companies.Where(x => x.Id == company).ExecuteUpdateAsync(x => x.SetProperty(y => y.CloseBusinessEntrancesAfter, TimeSpan.FromHours(2))));
        (await client.PostAsJsonAsync("/api/Calendar/rcp", new { Date = Ms(2024, 6, 28), Entrance = Ms(2024, 6, 28, 9), TimeType = 66, UserIds = new[] { users[1] } })).Sure();
        (await client.GetAsync("/api/Calendar/close-business-workTimes")).Sure();
        // The entry posted as type 66 is read back as WorkFromOutside; opened at 09:00 on 28 June,
        // it is expected to close at the end of that day plus two hours, 02:00 on 29 June, within
        // a second.
        var exit = await app.Read(c => c.WorkTimes.SingleAsync(w => w.TimeType == WorkTimeType.WorkFromOutside && w.Day == new DateTime(2024, 6, 28)));
        Assert.Equal(new DateTime(2024, 6, 29, 2, 0, 0), exit.EndDate!.Value, TimeSpan.FromSeconds(1));
        // The RCP export reads the work-time cache, which shows the exit closed too.
        var export = await client.GetFromJsonAsync<JsonElement>("/api/Export/rcp?startDate=2024-06-28");
        // In the export the same exit is expected to show from 09:00:00 to a time starting with
        // 01:59:59.
        Assert.Contains(export.EnumerateArray().SelectMany(e => e.GetProperty("workingHours").EnumerateArray()), h => h.GetProperty("from").GetString() == "09:00:00" && h.GetProperty("to").ToString().StartsWith("01:59:59"));
    }

    /// <summary>
    /// Saves the time-clock defaults and rounding steps, reads them back, then clears the rounding
    /// options again, since the host and its database are shared by the class's tests.
    /// </summary>
    [Fact]
    public async Task J29_time_clock_rules_are_saved_and_read_back()
    {
        var client = await app.AdminClient();
        var rules = new { DefaultWorkTimeType = 6, ForceDefaultWorkTimeType = true, EntranceOptions = new[] { new { Type = 1, Step = 15 } }, ExitOptions = new[] { new { Type = 2, Step = 30 }, new { Type = 1, Step = 5 } } };
        (await client.PutAsJsonAsync("/api/Calendar/configuration/rcp/defaultType", rules)).Sure();
        var read = await client.GetFromJsonAsync<JsonElement>("/api/Calendar/configuration/rcp/defaultType");
        Assert.Equal(6, read.GetProperty("defaultWorkTimeType").GetInt32());
        // The two exit options come back as two entries, and the single entrance option keeps its
        // 15-minute step.
        Assert.Equal(2, read.GetProperty("roundingOptions").GetProperty("exit").GetArrayLength());
        Assert.Equal(15, read.GetProperty("roundingOptions").GetProperty("entrance")[0].GetProperty("step").GetInt32());
        (await client.PutAsJsonAsync("/api/Calendar/configuration/rcp/defaultType", new { EntranceOptions = Array.Empty<object>(), ExitOptions = Array.Empty<object>() })).Sure();

        // A report configuration takes the next place in the company's list.
        var report = await (await client.PostAsJsonAsync("/api/Calendar/report/configuration", new { Name = "Obecnosc", Shortcut = "OB", ShowOnPrint = true })).Sure().Content.ReadFromJsonAsync<int>();
        // Lists the company's report configurations after the new one is added.
        var reports = await client.GetFromJsonAsync<JsonElement>("/api/Calendar/report/configuration");
        // The new configuration's place (lp) equals the list's length, so it sits last.
        Assert.Equal(reports.GetArrayLength(), reports.EnumerateArray().Single(r => r.GetProperty("id").GetInt32() == report).GetProperty("lp").GetInt32());
    }

    /// <summary>
    /// A whole-day request in November 2027, accepted and marked as a work-time request, should add
    /// no hours to the month export.
    /// </summary>
    [Fact]
    public async Task J29_the_month_export_is_made_with_a_full_day_work_time_request()
    {
        var client = await app.AdminClient();
        var anna = (await Employees(client))[0];
        var name = "Zdalna " + Guid.NewGuid().ToString("N")[..6];
        // The category and request type get a random name, so reruns in the same database do not
        // collide.
        var category = await (await client.PostAsJsonAsync("/api/Application/category", new { Name = name, Active = true })).Sure().Content.ReadFromJsonAsync<int>();
        var remote = await (await client.PostAsJsonAsync("/api/Application", new { Name = name, Shortcut = "PZ", Description = "p", Icon = "home", Color = "#0000aa", SubstantiationDescription = "", ApplicationHeader = "", ApplicationFooter = "", CategoryId = category, DeputyAccess = 2, WorkTimeConflict = true })).Sure().Content.ReadFromJsonAsync<int>();
        var day = Ms(2027, 11, 3).ToString();
        // Anna's request covers only 3 November, with no start or end time.
        var request = await (await client.PostAsync("/api/UserApplication", new MultipartFormDataContent
        {
            { new StringContent(remote.ToString()), "ApplicationId" }, { new StringContent(anna), "OwnerId" }, { new StringContent("dom"), "Substantiation" },
            { new StringContent(day), "StartDate" }, { new StringContent(day), "EndDate" },
        })).Sure().Content.ReadFromJsonAsync<int>();
        // The definition API has no field for a work time request, and the export takes accepted requests only:
        // both are set in the database and reloaded.
        await app.Arrange(c => c.Applications.Where(a => a.Id == remote).ExecuteUpdateAsync(a => a.SetProperty(x => x.WorkTimeApplication, true)));
        // Sets the request to Zaakceptowany without going through the accept endpoint.
        await app.Arrange(c => c.UserApplications.Where(a => a.Id == request).ExecuteUpdateAsync(a => a.SetProperty(x => x.Status, Domain.Enums.ApplicationStatus.Zaakceptowany)));
        // Both changes bypass the caches, so the definition and the request are reloaded into
        // their cache services by id before the export reads them.
        using (var scope = app.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            await scope.ServiceProvider.GetRequiredService<Application.Core.Solid.Cache.ICacheService<Domain.Application, ApplicationBase>>().LoadByCondition(a => a.Id == remote, context);
            await scope.ServiceProvider.GetRequiredService<Application.Core.Solid.Cache.ICacheService<UserApplication, Application.Core.Repositories.Calendar.UserApplicationCacheModel>>().LoadByCondition(a => a.Id == request, context);
        }

        // The request has no start or end time, so it adds no time to the day.
        var export = await (await client.GetAsync($"/api/Calendar/GenerateExport?year=2027&month=11&userIds={anna}")).Sure().Content.ReadFromJsonAsync<JsonElement>();
        // Day 3 of the export is expected to show zero work hours.
        Assert.Equal(0, export.GetProperty("items").EnumerateArray().Single(i => i.GetProperty("day").GetInt32() == 3).GetProperty("hours").GetProperty("work").GetDouble());
    }

    [Fact]
    public async Task J31_schedules_go_to_the_export_caller_with_the_token_only()
    {
        var client = await app.AdminClient();
        var users = await Employees(client);
        await Week(client, new DateTime(2027, 8, 2), users);
        // EmployeeIds 1001 and 1002 are what the export is asked for; the company id is passed by
        // name.
        var query = new { EmployeeIds = new[] { 1001, 1002 }, app.CompanyId, From = "2027-08-01", To = "2027-08-31" };

        // A client with no bearer token, to check the token header alone.
        var anonymous = app.CreateClient();
        Assert.Equal(HttpStatusCode.Unauthorized, (await anonymous.PostAsJsonAsync("/api/Export/work-schedules", query)).StatusCode);
        anonymous.DefaultRequestHeaders.Add("x-export-token", "local-export-token");
        var export = await (await anonymous.PostAsJsonAsync("/api/Export/work-schedules", query)).Sure().Content.ReadAsStringAsync();
        Assert.Contains("1001", export);
        Assert.Contains("1002", export);

        // A pattern the ERP knows, assigned to its employees, goes out with the export job.
        var pattern = await Week(client);
        // The pattern gets ERP id 77 directly in the database, since the tests set it that way.
        await app.Read(c => c.PatternPeriods.Where(p => p.Id == pattern).ExecuteUpdateAsync(p => p.SetProperty(x => x.ErpId, 77)));
        await Assign(client, pattern, new DateTime(2027, 9, 6), users);
        // A one-day pattern with times goes out as hour lines, each on its own day.
        var key = Guid.NewGuid().ToString("N")[..6];
        var day = await (await client.PostAsJsonAsync("/api/Calendar/dayPattern", new { Name = "O" + key, UniqueShortcut = "O" + key, Color = "#000", BackgroundColor = "#fff", TimeDefinition = new[] { new { StartTime = "08:00", EndTime = "16:00", WorkTime = "08:00", Index = 0 } } })).Sure().Content.ReadFromJsonAsync<int>();
        // A pattern of a single day with times, given ERP id 78 below.
        var single = await (await client.PostAsJsonAsync("/api/Calendar/periodPattern", new { Name = "S" + key, StartDate = Ms(2020, 1, 6), IsActive = true, Days = new[] { new { Index = 0, Id = day } } })).Sure().Content.ReadFromJsonAsync<int>();
        await app.Read(c => c.PatternPeriods.Where(p => p.Id == single).ExecuteUpdateAsync(p => p.SetProperty(x => x.ErpId, 78)));
        // Admin stands for an employee the ERP does not hold; Jan is told of refused schedules.
        var (admin, company) = (await app.AdminId(), Guid.Parse(app.CompanyId));
        // Looks up the permission that the new role below grants; the role is given to Jan, so Jan
        // should get the refusal mail.
        var notify = await app.Read(c => c.Roles.Where(r => r.Name == "canCalendarScheduleExportErrorEmailNotify").Select(r => r.Id).FirstAsync());
        await app.Arrange(c => Task.FromResult(c.UserForeignIds.Add(new UserForeignId { ForeignId = 9999, CompanyId = company, ApplicationUserId = admin })));
        await app.Arrange(c => Task.FromResult(c.ApplicationRoles.Add(new ApplicationRole { Name = "E" + key, NormalizedName = "E" + key, CompanyId = company, IsActive = true,
            ApplicationRolePermission = [new() { IdentityRoleId = notify }], ApplicationRoleApplicationUser = [new() { ApplicationUserId = users[1] }] })));
        // Reloads the user cache, so the new foreign id and role are seen by the job.
        await Employees(client);
        await AppFactory.UseStandInMail(client);
        // The single-day pattern goes to Anna, Jan and the admin for 4-17 October 2027.
        await Assign(client, single, new DateTime(2027, 10, 4), [.. users, admin]);
        // UseErp is switched on only around the job run and switched off again, so the other tests
        // in the shared database run without it.
        await app.Read(c => c.Companies.Where(x => x.Id == company).ExecuteUpdateAsync(x => x.SetProperty(y => y.UseErp, true)));
        // The job manager is resolved from a scope, or made with its dependencies from the scope
        // when it is not registered.
        using (var scope = app.Services.CreateScope())
            await ActivatorUtilities.GetServiceOrCreateInstance<Application.Core.Repositories.Job.JobManager>(scope.ServiceProvider).RunExportScheduleTask(company);
        await app.Read(c => c.Companies.Where(x => x.Id == company).ExecuteUpdateAsync(x => x.SetProperty(y => y.UseErp, false)));

        var sent = app.Kept("erp-CalendarPatterns").SelectMany(k => k.GetProperty("Data").EnumerateArray()).SelectMany(i => i.GetProperty("PeriodicPatterns").EnumerateArray()).Where(p => p.GetProperty("PatternId").GetInt32() == 77);
        // Both employee ids from the assignment are expected among them.
        Assert.Equal([1001, 1002], sent.Select(p => p.GetProperty("EmployeeId").GetInt32()).Order());
        // Every assignment of that pattern is marked as sent.
        Assert.All(await app.Read(c => c.PatternPeriodApplicationUser.Where(u => u.PatternPeriodId == pattern).ToListAsync()), u => Assert.Equal(Domain.Common.ErpStatus.Wyslany, u.ErpStatus));
        // Employee 1001 should get one hour line per day of 4-17 October, fourteen in all, each
        // starting at 08:00 on its own day.
        var hours = app.Kept("erp-CalendarPatterns").SelectMany(k => k.GetProperty("Data").EnumerateArray()).SelectMany(i => i.GetProperty("Hours").EnumerateArray()).Where(h => h.GetProperty("EmployeeId").GetInt32() == 1001 && h.GetProperty("Day").GetString()!.StartsWith("2027-10")).ToList();
        Assert.Equal(14, hours.Count);
        Assert.All(hours, h => Assert.Equal(h.GetProperty("Day").GetString()![..10] + "T08:00:00", h.GetProperty("StartTime").GetString()![..19]));
        // Each of admin's fourteen hour lines is refused; his assignment is listed once in the mail, by name.
        var mail = app.Kept("mail").Last(m => m.GetProperty("subject").GetString() == "Błąd eksportu harmonogramów" && m.GetProperty("to")[0].GetString() == "jan.kowalski@example.com");
        var name = await app.Read(c => c.Users.Where(u => u.Id == admin).Select(u => u.FirstName + " " + u.LastName).SingleAsync());
        // The body's lines are split at "<br/>"; exactly one should hold the assignment's start
        // date, as the admin's full name and the range 2027-10-04 - 2027-10-17.
        Assert.Equal(name + ": 2027-10-04 - 2027-10-17", Assert.Single(mail.GetProperty("body").GetString()!.Split("<br/>"), l => l.Contains("2027-10-04")).Trim());
        // Removes the admin's foreign id and reloads the cache, so other tests see the admin as
        // before.
        await app.Read(c => c.UserForeignIds.Where(f => f.ApplicationUserId == admin).ExecuteDeleteAsync());
        await Employees(client);
    }

    /// <summary>
    /// Creates, lists and deletes a custom report, then checks a vacation-plan report and a custom
    /// report of two HR columns against data set up in the database.
    /// </summary>
    [Fact]
    public async Task J57_a_custom_report_is_created_listed_and_removed()
    {
        var client = await app.AdminClient();
        var name = "R " + Guid.NewGuid().ToString("N")[..6];
        var id = await (await client.PostAsJsonAsync("/api/Report", new { Name = name, Description = "d", Category = "Cal", Type = 2, Origin = 1 })).Sure().Content.ReadFromJsonAsync<int>();
        Assert.Contains(name, await client.GetStringAsync("/api/Report"));
        // A report with an empty name fails validation; the answer lists errors under "name".
        Assert.Contains("\"name\":[", await (await client.PostAsJsonAsync("/api/Report", new { Name = "" })).Content.ReadAsStringAsync());
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/api/Report/delegation")).StatusCode);
        (await client.GetAsync($"/api/Report/custom?reportId={id}&startDate=2027-01-01&endDate=2027-12-31")).Sure();
        // A report id of -1 answers 404.
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/api/Report/custom?reportId=-1")).StatusCode);
        (await client.DeleteAsync($"/api/Report/{id}")).Sure();
        Assert.DoesNotContain(name, await client.GetStringAsync("/api/Report"));

        // The vacation plan: Anna's leave balance (4 days in 2026, 26 in 2027), two requests in October, one accepted.
        var plan = await (await client.PostAsJsonAsync("/api/Report", new { Name = name, Category = "Cal", Type = 3, Origin = 6 })).Sure().Content.ReadFromJsonAsync<int>();
        var anna = (await Employees(client))[0];
        // An HR component holds Anna's leave balance, with 4 for 2026 ending 31 December and 26
        // from 2027.
        var balance = await (await client.PostAsJsonAsync("/api/HrComponent", new { Name = "Bilans " + name, Description = "b", PrintDescription = "b", Type = 0, ValueType = 0 })).Sure().Content.ReadFromJsonAsync<int>();
        await app.Arrange(async c =>
        {
            var values = new HrComponentUser(balance, anna, "4", null, new DateTime(2026, 1, 1));
            // The first value is closed at the end of 2026, so only the 26 belongs to 2027.
            values.Values.Single().EndDate = new DateTime(2026, 12, 31);
            values.Values.Add(new HrComponentUser(balance, anna, "26", null, new DateTime(2027, 1, 1)).Values.Single());
            c.HrComponentUser.Add(values);
            // EmploymentRate is hidden for this report, which the report's hiddenColumns should
            // echo.
            c.PredefinedReportColumnsConfiguration.Add(new PredefinedReportColumnsConfiguration { ReportId = plan, ColumnName = "EmploymentRate", Hidden = true });
        });
        await Employees(client);
        (await client.PutAsJsonAsync("/api/Public/group/manager", new { UserId = anna, ManagerId = await app.AdminId() })).Sure();
        // Anna gets the pattern from Monday 4 October 2027, so the leave's work days are counted
        // from her schedule.
        await Week(client, new DateTime(2027, 10, 4), anna);
        var category = await (await client.PostAsJsonAsync("/api/Application/category", new { Name = "Urlopy " + name, Active = true })).Sure().Content.ReadFromJsonAsync<int>();
        var leave = await (await client.PostAsJsonAsync("/api/Application", new { Name = "Urlop " + name, Shortcut = "UW", Description = "u", Icon = "beach", Color = "#00aa00", SubstantiationDescription = "", ApplicationHeader = "", ApplicationFooter = "", CategoryId = category, DeputyAccess = 2,
            HrEventDefinitionId = await app.Read(c => c.HrEventDefinitions.Where(e => e.Name == "Urlop wypoczynkowy").Select(e => e.Id).FirstAsync()), VacationBalanceId = balance })).Sure().Content.ReadFromJsonAsync<int>();
        // Files Anna's leave for the given October days and returns the new request's id.
        async Task<int> File(int from, int to) => await (await client.PostAsync("/api/UserApplication", new MultipartFormDataContent
        {
            { new StringContent(leave.ToString()), "ApplicationId" }, { new StringContent(anna), "OwnerId" }, { new StringContent("wypoczynek"), "Substantiation" },
            { new StringContent(Ms(2027, 10, from).ToString()), "StartDate" }, { new StringContent(Ms(2027, 10, to).ToString()), "EndDate" },
        })).Sure().Content.ReadFromJsonAsync<int>();
        // The 4-6 October request is accepted below; the 11-12 October request stays pending.
        var (accepted, pending) = (await File(4, 6), await File(11, 12));
        (await client.PostAsJsonAsync($"/api/UserApplication/accept/{accepted}", new { Note = "ok" })).Sure();
        // Each request's planned work days are read in id order, accepted first; the checks below
        // use these numbers instead of fixed ones.
        var days = await app.Read(c => c.UserApplications.Where(a => a.Id == accepted || a.Id == pending).OrderBy(a => a.Id).Select(a => a.PlannedWorkDays!.Value).ToListAsync());

        var report = await client.GetFromJsonAsync<JsonElement>($"/api/Report/vacation-plan?year=2027&id={plan}");
        var row = report.GetProperty("rows").EnumerateArray().Single(r => r.GetProperty("userId").GetString() == anna);
        Assert.True(days[1] > 0);
        // If the days are 3 and 2, October and the total show 5, the current year shows 26 - 3 =
        // 23, and the remaining days show 30 - 5 = 25.
        Assert.Equal(days.Sum(), row.GetProperty("october").GetDouble());
        Assert.Equal(days.Sum(), row.GetProperty("totalPlannedDays").GetDouble());
        Assert.Equal(26 - days[0], row.GetProperty("vacationCurrentYear").GetDouble());
        // The 2026 value of 4 is reported as overdue.
        Assert.Equal(4, row.GetProperty("vacationOverdueR1").GetDouble());
        Assert.Equal(30 - days[0] - days[1], row.GetProperty("remainingDays").GetDouble());
        Assert.Equal("Nie", row.GetProperty("managerAcceptance").GetString());
        Assert.True(report.GetProperty("hiddenColumns").GetProperty("employmentRate").GetBoolean());
        Assert.False(report.GetProperty("hiddenColumns").GetProperty("october").GetBoolean());

        // A custom report of two HR columns, where Jan and Anna hold the same two values in swapped columns: both rows are listed.
        var (jan, columns) = ((await Employees(client))[1], new List<int>());
        foreach (var part in new[] { "A ", "B " })
            columns.Add(await (await client.PostAsJsonAsync("/api/HrComponent", new { Name = part + name, Description = "c", PrintDescription = "c", Type = 0, ValueType = 0 })).Sure().Content.ReadFromJsonAsync<int>());
        // Jan holds x and y and Anna holds y and x in the same two columns, so both rows carry the
        // same pair of values.
        await app.Arrange(async c => c.HrComponentUser.AddRange(new HrComponentUser(columns[0], jan, "x", null, new DateTime(2020, 1, 1)), new HrComponentUser(columns[1], jan, "y", null, new DateTime(2020, 1, 1)),
            new HrComponentUser(columns[0], anna, "y", null, new DateTime(2020, 1, 1)), new HrComponentUser(columns[1], anna, "x", null, new DateTime(2020, 1, 1))));
        await Employees(client);
        var custom = await (await client.PostAsJsonAsync("/api/Report", new { Name = name, Category = "Cal", Type = 2, Origin = 1, Items = columns.Select(c => new { HrComponentId = c }) })).Sure().Content.ReadFromJsonAsync<int>();
        // Each row holds a property named by the column's id.
        var rows = (await client.GetFromJsonAsync<JsonElement>($"/api/Report/custom?reportId={custom}&startDate=2027-01-01&endDate=2027-12-31")).GetProperty("dataSource").EnumerateArray();
        // Joining each row's two cells gives "xy" for Jan and "yx" for Anna, so both rows are
        // listed.
        Assert.Equal(["xy", "yx"], rows.Select(r => r.GetProperty($"{columns[0]}").GetString() + r.GetProperty($"{columns[1]}").GetString()).Order());
    }
}

/// <summary>
/// Sure returns a successful response unchanged; otherwise it throws with the status, the request
/// URI and at most the first 1500 characters of the body, so a 4000-character error body is cut to
/// 1500 and a short one is kept whole. The body is read synchronously, once for the text and once
/// for its length.
/// </summary>
internal static class CalendarResponses
{
    /// <summary>EnsureSuccessStatusCode that tells what the program answered.</summary>
    public static HttpResponseMessage Sure(this HttpResponseMessage response) =>
        response.IsSuccessStatusCode ? response : throw new HttpRequestException($"{(int)response.StatusCode} {response.RequestMessage?.RequestUri}: {response.Content.ReadAsStringAsync().Result[..Math.Min(1500, response.Content.ReadAsStringAsync().Result.Length)]}");
}
