/*
 * Integration tests that drive the application's HTTP API and background jobs to check how clocked
 * work time is imported, exported, validated and turned into overtime, night hours, mail reminders
 * and project reports. Every test starts from an admin client given by ClientWithErpEmployees. It
 * then feeds time clock records through the public rcp endpoint or a configured import, runs jobs
 * through RunJob, and reads the results back through the API or from the database inside a fresh
 * scope from InScope. Payloads sent to the ERP and mails are read back with app.Kept under a
 * channel name. The tests share one AppFactory and one company through the xUnit collection, so
 * company settings changed for a step (integrator type, UseErp) are written back in a finally
 * block.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Application.Abstractions;
using Application.Core.Repositories.Job;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ePracownik.Tests;

/// <summary>Work time from the time clock, its exports, checks, overtime, night hours and schedules.</summary>
[Collection(nameof(ProgramCollection))]
public class TimeclockTests(AppFactory app)
{
    /// <summary>
    /// Returns the admin client only after the manual import wait endpoint has answered NoContent.
    /// Later steps look up users by foreign ids such as 1001 and 1003 and expect those mappings to
    /// exist once this returns.
    /// </summary>
    private async Task<HttpClient> ClientWithErpEmployees()
    {
        var client = await app.AdminClient();
        Assert.Equal(HttpStatusCode.NoContent, (await client.GetAsync("/api/Import/manually/wait")).StatusCode);
        return client;
    }

    /// <summary>
    /// Runs work against a new DI scope that is disposed once the awaited task finishes, so scoped
    /// services such as the database context live only for that call. Queries must therefore be
    /// materialized with ToListAsync or SingleAsync inside work, not returned as deferred queries.
    /// </summary>
    private async Task<T> InScope<T>(Func<IServiceProvider, Task<T>> work)
    {
        using var scope = app.Services.CreateScope();
        return await work(scope.ServiceProvider);
    }

    /// <summary>
    /// Resolves IJobManager and casts it to the concrete JobManager, through which the job methods
    /// are called; the cast throws if a different implementation is registered. The returned 0 only
    /// gives InScope a result type.
    /// </summary>
    private Task RunJob(Func<JobManager, Task> job) => InScope(async s => { await job((JobManager)s.GetRequiredService<IJobManager>()); return 0; });

    /// <summary>
    /// Builds one time clock record for the public rcp endpoint with LastModified at the end of the
    /// same day. The import test near the end asserts that a record with a null LastModified does
    /// not replace an existing day, so records built here do replace.
    /// </summary>
    private static object Day(string date, string from, string? to) => new { Date = date, From = from, To = to, LastModified = date + "T23:59:00" };

    /// <summary>
    /// Shape of one exported working-hours entry. Being a record, it compares by value, which lets
    /// the export assertion use Assert.Equal on whole sequences.
    /// </summary>
    private record Hours(string Date, string? From, string? To);
    /// <summary>
    /// One employee of the export response, keyed by the same integer EmployeeId that the public
    /// rcp endpoint is fed with.
    /// </summary>
    private record Rcp(int EmployeeId, List<Hours> WorkingHours);

    [Fact]
    public async Task J34_the_import_job_reads_the_time_clock_into_work_times()
    {
        var client = await ClientWithErpEmployees();
        // The type number and connection string point the work time import at a local endpoint;
        // the days and hours asserted below are what that source is expected to serve.
        var graffiti = new { Type = 11, ConnectionString = "http://127.0.0.1:5400/graffiti" };
        (await client.PostAsJsonAsync("/api/WorkTimeImportConfiguration", graffiti)).EnsureSuccessStatusCode();

        var companyId = Guid.Parse(app.CompanyId);
        // Runs the import job directly instead of waiting for any schedule.
        await RunJob(j => j.RunWorkTimeImport(companyId));

        // Reads back only two days of this company, projected to anonymous objects. Anonymous
        // types compare by value, and the nullable casts in the expected objects below make their
        // types match this projection, so Contains can find them.
        var imported = await InScope(s => s.GetRequiredService<IAppDbContext>().WorkTimes
            .Where(w => w.CompanyId == companyId && w.Day >= new DateTime(2026, 12, 1) && w.Day <= new DateTime(2026, 12, 2))
            .Select(w => new { w.User.FirstName, w.StartDate, w.EndDate }).ToListAsync());
        Assert.Contains(new { FirstName = "Jan", StartDate = (DateTime?)new DateTime(2026, 12, 1, 8, 0, 0), EndDate = (DateTime?)new DateTime(2026, 12, 1, 16, 0, 0) }, imported);
        Assert.Contains(new { FirstName = "Jan", StartDate = (DateTime?)new DateTime(2026, 12, 2, 7, 30, 0), EndDate = (DateTime?)new DateTime(2026, 12, 2, 15, 45, 0) }, imported);
        Assert.Contains(new { FirstName = "Anna", StartDate = (DateTime?)new DateTime(2026, 12, 1, 9, 0, 0), EndDate = (DateTime?)new DateTime(2026, 12, 1, 17, 0, 0) }, imported);

        // Run again, it keeps one entry a day: an entry added beside the imported one goes, also from the work times that collisions are checked against.
        var jan = await InScope(s => s.GetRequiredService<IAppDbContext>().UserForeignIds.Where(f => f.CompanyId == companyId && f.ForeignId == 1001).Select(f => f.ApplicationUserId).SingleAsync());
        // Unix milliseconds for a time on the first imported day in UTC; Ms(0) is the day itself
        // and is sent as Date.
        long Ms(int hour, int minute = 0) => new DateTimeOffset(2026, 12, 1, hour, minute, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
        (await client.PostAsJsonAsync("/api/Calendar/rcp", new { Date = Ms(0), Entrance = Ms(17), Exit = Ms(18), UserIds = new[] { jan } })).EnsureSuccessStatusCode();
        // The second run meets the manual 17:00–18:00 entry added beside the imported 08:00–16:00
        // one. It must leave a single entry for the day, as SingleAsync below requires.
        await RunJob(j => j.RunWorkTimeImport(companyId));
        var left = await InScope(s => s.GetRequiredService<IAppDbContext>().WorkTimes.Where(w => w.UserId == jan && w.Day == new DateTime(2026, 12, 1)).SingleAsync());
        // Picks the hour of whichever entry was removed: if the kept one starts at 8, the manual
        // 17:00 entry went, otherwise the imported 8:00 one.
        var gone = left.StartDate!.Value.Hour == 8 ? 17 : 8;
        // Validates a window from quarter past to quarter to the hour inside the removed entry,
        // for example 17:15–17:45. Because that entry no longer takes part in the collision check,
        // canCreate must be true.
        var check = await (await client.PostAsJsonAsync("/api/Calendar/rcp/validate", new { Date = Ms(0), Entrance = Ms(gone, 15), Exit = Ms(gone, 45), UserIds = new[] { jan } })).Content.ReadFromJsonAsync<JsonElement>();
        Assert.True(check.GetProperty("canCreate").GetBoolean());

        // An API setting shows its password masked; saved back as shown, it keeps the password, and its address gets the closing slash.
        var api = await (await client.PostAsJsonAsync("/api/WorkTimeImportConfiguration", new { Type = 16, BaseUrl = "http://127.0.0.1:5400/offers/", Login = "rcp", Password = "tajne" })).Content.ReadFromJsonAsync<int>();
        // Reads the saved setting back through the API, where the password comes back as three
        // asterisks.
        var shown = await client.GetFromJsonAsync<JsonElement>($"/api/WorkTimeImportConfiguration/{api}");
        Assert.Equal("***", shown.GetProperty("password").GetString());
        (await client.PutAsJsonAsync("/api/WorkTimeImportConfiguration", new { Id = api, Type = 16, BaseUrl = "http://127.0.0.1:5400/offers", Login = "rcp", Password = shown.GetProperty("password").GetString() })).EnsureSuccessStatusCode();
        // The update above sent that masked value and an address without the closing slash. The
        // stored row must still hold the first password, and the address with the slash appended.
        var saved = await InScope(s => s.GetRequiredService<IAppDbContext>().WorkTimeImportConfigurations.Where(c => c.Id == api).Select(c => new { c.BaseUrl, c.Password }).SingleAsync());
        Assert.Equal(new { BaseUrl = (string?)"http://127.0.0.1:5400/offers/", Password = (string?)"tajne" }, saved);
        (await client.DeleteAsync($"/api/WorkTimeImportConfiguration/{api}")).EnsureSuccessStatusCode();

        // Another company's card reader is not removed from this one.
        await app.WithOtherCompany(async other =>
        {
            // A schedule configuration with one card reader, owned by the other company handed in
            // by WithOtherCompany. The reader's Id is read after Arrange has added the
            // configuration.
            var configuration = new Domain.WorkTimes.WorkTimeScheduleConfiguration(other) { Readers = { Domain.WorkTimeScheduleConfigurationCardReader.Create(0, "Brama", "R1", "Projekt", 1) } };
            await app.Arrange(c => Task.FromResult(c.WorkTimeScheduleConfigurations.Add(configuration)));
            // Deleting that reader with this company's client must answer NotFound rather than
            // remove it.
            Assert.Equal(HttpStatusCode.NotFound, (await client.DeleteAsync($"/api/WorkTimeScheduleConfigurationCardReader/{configuration.Readers.Single().Id}")).StatusCode);
        });
    }

    [Fact]
    public async Task J35_work_time_goes_out_through_the_export_api_and_to_the_erp()
    {
        var client = await ClientWithErpEmployees();
        // Two days for employee 1003 sent through the public rcp endpoint. Day gives each a
        // LastModified, so both are stored.
        object[] rcp = [new { EmployeeId = 1003, WorkingHours = new[] { Day("2026-11-02", "07:00:00", "15:00:00"), Day("2026-11-03", "06:00:00", "14:30:00") } }];
        (await client.PostAsJsonAsync("/api/Public/rcp", rcp)).EnsureSuccessStatusCode();

        // Exports from a start date. Days the employee may have from other tests are cut off by
        // keeping only dates before the third day and sorting; the dates are yyyy-MM-dd strings,
        // so string order follows calendar order.
        var exported = await client.GetFromJsonAsync<List<Rcp>>("/api/Export/rcp?startDate=2026-11-02");
        Assert.Equal([new("2026-11-02", "07:00:00", "15:00:00"), new("2026-11-03", "06:00:00", "14:30:00")],
            exported!.Single(e => e.EmployeeId == 1003).WorkingHours.Where(h => h.Date.CompareTo("2026-11-04") < 0).OrderBy(h => h.Date));

        var companyId = Guid.Parse(app.CompanyId);
        // Switches the company to the first integrator type only for the duration of the RCP
        // export job.
        await SetIntegrator(companyId, Domain.Enums.IntegratorType.Lorvomex, () => RunJob(j => j.ExportRcp(companyId)));
        // The last kept "erp-RCP" payload comes from the run just made. Its entry for employee
        // 1003 must carry the second day with its 14:30 end.
        var sent = app.Kept("erp-RCP").Last().GetProperty("WorkTimes").EnumerateArray()
            .Single(w => w.GetProperty("EmployeeId").GetInt32() == 1003).GetProperty("WorkingHours").EnumerateArray();
        Assert.Contains(sent, h => h.GetProperty("Date").GetString() == "2026-11-03" && h.GetProperty("To").GetString() == "14:30:00");

        // InsERT: the ERP answers the ids of the hours it took; those are marked and not sent again.
        var piotr = await InScope(s => s.GetRequiredService<IAppDbContext>().UserForeignIds.Where(f => f.CompanyId == companyId && f.ForeignId == 1003).Select(f => f.ApplicationUserId).SingleAsync());
        // Unix milliseconds for an hour of a later day in UTC, so the manual 08:00–16:00 entry
        // added next is a new, unexported work time.
        long Ms(int hour) => new DateTimeOffset(2026, 11, 4, hour, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
        (await client.PostAsJsonAsync("/api/Calendar/rcp", new { Date = Ms(0), Entrance = Ms(8), Exit = Ms(16), UserIds = new[] { piotr } })).EnsureSuccessStatusCode();
        // Sets the company's ErpApiPath to a local address before the export with the second
        // integrator type.
        await InScope(s => s.GetRequiredService<IAppDbContext>().Companies.Where(c => c.Id == companyId).ExecuteUpdateAsync(c => c.SetProperty(x => x.ErpApiPath, "http://127.0.0.1:5200")));
        await SetIntegrator(companyId, Domain.Enums.IntegratorType.InsERT, () => RunJob(j => j.ExportRcp(companyId)));
        // Counts the kept payloads before the repeat run, so the final check looks only at
        // payloads sent after this point.
        var runs = app.Kept("erp-RCP");
        // Takes the ids of the hours sent for employee 1003 in the last run. Every WorkTime with
        // one of those ids must then be flagged SynchronizedWithErp.
        var ids = runs.Last().GetProperty("WorkTimes").EnumerateArray().Single(w => w.GetProperty("EmployeeId").GetInt32() == 1003)
            .GetProperty("WorkingHours").EnumerateArray().Select(h => h.GetProperty("Id").GetInt32()).ToList();
        Assert.NotEmpty(ids);
        Assert.True(await InScope(s => s.GetRequiredService<IAppDbContext>().WorkTimes.Where(w => ids.Contains(w.Id)).AllAsync(w => w.SynchronizedWithErp)));
        // A second export with the same integrator type must send nothing for employee 1003, since
        // its hours are already marked.
        await SetIntegrator(companyId, Domain.Enums.IntegratorType.InsERT, () => RunJob(j => j.ExportRcp(companyId)));
        Assert.DoesNotContain(app.Kept("erp-RCP").Skip(runs.Count).SelectMany(r => r.GetProperty("WorkTimes").EnumerateArray()), w => w.GetProperty("EmployeeId").GetInt32() == 1003);
    }

    /// <summary>
    /// Sets the company's IntegratorType to type, runs work, then writes back the value read
    /// beforehand. Each read and write runs in its own scope through InScope.
    /// </summary>
    private async Task SetIntegrator(Guid companyId, Domain.Enums.IntegratorType type, Func<Task> work)
    {
        async Task Set(Domain.Enums.IntegratorType value) => await InScope(s => s.GetRequiredService<IAppDbContext>().Companies
            .Where(c => c.Id == companyId).ExecuteUpdateAsync(c => c.SetProperty(x => x.IntegratorType, value)));
        // Read before the change. The finally below writes it back even when work throws, and the
        // exception still propagates to the test.
        var before = await InScope(s => s.GetRequiredService<IAppDbContext>().Companies.Where(c => c.Id == companyId).Select(c => c.IntegratorType).SingleAsync());
        await Set(type);
        try { await work(); }
        finally { await Set(before); }
    }

    [Fact]
    public async Task J38_night_hours_are_counted_per_day_or_per_month_from_work_time_between_the_configured_hours()
    {
        var client = await ClientWithErpEmployees();
        // Three days for employee 1002: 20:00–02:30 crosses midnight, 08:00–16:00 lies wholly
        // outside the 22:00–06:00 window, and 22:00–06:00 fills it exactly.
        object[] rcp = [new { EmployeeId = 1002, WorkingHours = new[] { Day("2026-10-05", "20:00:00", "02:30:00"), Day("2026-10-06", "08:00:00", "16:00:00"), Day("2026-10-07", "22:00:00", "06:00:00") } }];
        (await client.PostAsJsonAsync("/api/Public/rcp", rcp)).EnsureSuccessStatusCode();
        // The employee is found by last name, so SingleAsync needs exactly one user with it.
        var anna = await InScope(s => s.GetRequiredService<IAppDbContext>().Users.Where(u => u.LastName == "Nowak").Select(u => u.Id).SingleAsync());

        // Saves the night window 22:00–06:00 with the given mode, then reads the night hours
        // table. It keeps this employee's rows of that month as (day, hours) pairs sorted by day;
        // the first ten characters of day are its date part.
        async Task<List<(string, double)>> October(int mode)
        {
            (await client.PutAsJsonAsync("/api/NightHours/configuration", new { Start = "22:00", End = "06:00", Mode = mode })).EnsureSuccessStatusCode();
            var table = await client.GetFromJsonAsync<JsonElement>("/api/NightHours/dx?skip=0&take=1000");
            return table.GetProperty("data").EnumerateArray()
                .Where(d => d.GetProperty("userId").GetString() == anna && d.GetProperty("day").GetString()!.StartsWith("2026-10"))
                .Select(d => (d.GetProperty("day").GetString()![..10], d.GetProperty("nightHoursTotalHours").GetDouble())).OrderBy(d => d).ToList();
        }

        // In mode 1 the rows are per day. 20:00–02:30 overlaps the window from 22:00 to 02:30,
        // giving 4.5, and 22:00–06:00 gives 8; the day shift has no row. In mode 0 there is one
        // row dated on the first of the month with 4.5 + 8 = 12.5.
        Assert.Equal([("2026-10-05", 4.5), ("2026-10-07", 8)], await October(1));
        Assert.Equal([("2026-10-01", 12.5)], await October(0));

        // Of a day's two work times only the queued one goes to the ERP, and its export is recorded.
        var companyId = Guid.Parse(app.CompanyId);
        // Two entries on one day, both inside the window: 22:00–23:00 gives 1 hour and 23:30–05:00
        // gives 5.5.
        object[] day = [new { EmployeeId = 1002, WorkingHours = new[] { Day("2026-10-12", "22:00:00", "23:00:00"), Day("2026-10-12", "23:30:00", "05:00:00") } }];
        (await client.PostAsJsonAsync("/api/Public/rcp", day)).EnsureSuccessStatusCode();
        // Creates an HR component to name as the export's definition element. It also picks the
        // day's earliest work time, the 22:00–23:00 entry, as the only one to queue.
        var (element, queued) = await InScope(async s =>
        {
            var context = s.GetRequiredService<IAppDbContext>();
            var element = new Domain.HrComponentModel { CompanyId = companyId, Name = "Godziny nocne", HrComponentContact = new() };
            context.HrComponents.Add(element);
            await context.SaveChangesAsync();
            return (element.Id, await context.WorkTimes.Where(w => w.UserId == anna && w.Day == new DateTime(2026, 10, 12)).OrderBy(w => w.StartDate).Select(w => w.Id).FirstAsync());
        });
        (await client.PutAsJsonAsync("/api/NightHours/configuration", new { Start = "22:00", End = "06:00", Mode = 1, DefinitionElementConfig = new { DefinitionElementId = element } })).EnsureSuccessStatusCode();
        // Queues just that one work time for export through INightHoursManager.
        await InScope(async s => { await s.GetRequiredService<Application.Core.Solid.NightHours.INightHoursManager>().ExportEnqueue([queued]); return 0; });
        // UseErp is turned on only around the export job and set back to false in finally; the
        // job's payloads are read from the "erp-NightHours" channel.
        await app.Read(c => c.Companies.Where(x => x.Id == companyId).ExecuteUpdateAsync(x => x.SetProperty(y => y.UseErp, true)));
        try { await RunJob(j => j.RunExportNightHoursTask(companyId)); }
        finally { await app.Read(c => c.Companies.Where(x => x.Id == companyId).ExecuteUpdateAsync(x => x.SetProperty(y => y.UseErp, false))); }
        // The single row sent for that day must carry "1", the hours of the queued 22:00–23:00
        // entry rather than the 5.5 of the other. Exactly one export record must exist for the
        // queued entry.
        var sent = app.Kept("erp-NightHours").SelectMany(e => e.GetProperty("Data").EnumerateArray()).Single(d => d.GetProperty("Start").GetString()!.StartsWith("2026-10-12"));
        Assert.Equal("1", sent.GetProperty("Value").GetString());
        Assert.Equal(1, await app.Read(c => c.WorkTimeExportedNightHours.CountAsync(e => e.WorkTimeId == queued)));
    }

    [Fact]
    public async Task J40_open_vdesk_delegations_become_requests_of_their_employees()
    {
        var client = await ClientWithErpEmployees();
        // A request category and a delegation request definition that imported delegations are
        // filed under.
        var category = await (await client.PostAsJsonAsync("/api/Application/category", new { Name = "Delegacje", Active = true })).Content.ReadFromJsonAsync<int>();
        var created = await client.PostAsJsonAsync("/api/Application", new { Name = "Delegacja V-Desk", Shortcut = "DV", Description = "d", Icon = "i", CategoryId = category, IsAvailable = true, NumberOfDaysBack = 365, DeputyAccess = 1, ApplicationHeader = "", ApplicationFooter = "", Color = "#3366cc", SubstantiationDescription = "" });
        var answer = await created.Content.ReadFromJsonAsync<JsonElement>();
        // The create answer is read either as a bare number or as an object with an id, so both
        // response shapes give the definition id.
        var definitionId = answer.ValueKind == JsonValueKind.Number ? answer.GetInt32() : answer.GetProperty("id").GetInt32();
        // Links delegations to that definition and to a local delegation service, with 60 past and
        // 30 future days to synchronize.
        var vdesk = new { VDeskDelegationDefinitionId = definitionId, VDeskApiUrl = "http://127.0.0.1:5300/", VDeskSyncPastDays = 60, VDeskSyncFutureDays = 30 };
        (await client.PutAsJsonAsync("/api/Calendar/configuration/rcp/vdesk-delegation", vdesk)).EnsureSuccessStatusCode();

        var companyId = Guid.Parse(app.CompanyId);
        await RunJob(j => j.RunVDeskDelegationImportTask(companyId));

        // Each imported delegation leaves an external reference to the request it created.
        // Ordering by ExternalId fixes the sequence, and the assertion compares owner last name
        // and start date while ignoring the time of day.
        var requests = await InScope(s => s.GetRequiredService<IAppDbContext>().UserApplicationExternalReferences
            .Where(r => r.CompanyId == companyId && r.UserApplication.ApplicationId == definitionId)
            .Select(r => new { r.ExternalId, r.UserApplication.Owner.LastName, r.UserApplication.StartDate }).OrderBy(r => r.ExternalId).ToListAsync());
        Assert.Equal([("101", "Kowalski", new DateTime(2026, 12, 1)), ("102", "Nowak", new DateTime(2026, 12, 7))],
            requests.Select(r => (r.ExternalId, r.LastName, r.StartDate.Date)));
    }

    [Fact]
    public async Task J37_overtime_is_calculated_from_the_work_time_of_days_without_a_schedule()
    {
        var client = await ClientWithErpEmployees();
        var companyId = Guid.Parse(app.CompanyId);
        // Maps the admin to foreign id 1999, so rcp records sent for that id land on the admin. It
        // also gives the admin a one-month billing period value starting at the year's start, held
        // under an HR component with a dictionary.
        var (admin, period) = await InScope(async s =>
        {
            var context = s.GetRequiredService<IAppDbContext>();
            var id = await context.Users.Where(u => u.UserName == "admin").Select(u => u.Id).SingleAsync();
            context.UserForeignIds.Add(new Domain.UserForeignId { CompanyId = companyId, ForeignId = 1999, ApplicationUserId = id });
            // The admin's billing period, one month, as the HR value the overtime configuration names.
            var month = new Domain.HrComponentDictionaryValue { Value = "1 miesiąc" };
            var period = new Domain.HrComponentModel { CompanyId = companyId, Name = "Okres rozliczeniowy", HrComponentContact = new(), HrComponentDictionary = new Domain.HrComponentDictionary { Name = "Okres rozliczeniowy", Values = { month } } };
            context.HrComponentUser.Add(new Domain.HrComponentUser { ApplicationUserId = id, HrComponentModel = period, Values = { new Domain.HrComponentUserValue { Guid = Guid.NewGuid(), Value = month.Value, HrComponentDictionaryValue = month, StartDate = new DateTime(2026, 1, 1) } } });
            await context.SaveChangesAsync();
            return (id, period.Id);
        });
        // Refreshes the HR component cache so later reads see the period value just stored.
        await RunJob(j => j.HrComponentCacheRefresh(companyId));

        // Overtime requests are made from the work time of the given days, also before any overtime configuration is saved.
        (await client.PostAsJsonAsync("/api/Public/rcp", new object[] { new { EmployeeId = 1002, WorkingHours = new[] { Day("2026-07-06", "07:00:00", "17:00:00") } } })).EnsureSuccessStatusCode();
        // Unique names keep this category and definition from clashing with those made by other
        // tests in the shared company.
        var category = await (await client.PostAsJsonAsync("/api/Application/category", new { Name = AppFactory.Unique("Nadgodziny"), Active = true })).Content.ReadFromJsonAsync<int>();
        var definition = await (await client.PostAsJsonAsync("/api/Application", new { Name = AppFactory.Unique("Nadgodziny"), Shortcut = "NG", Description = "n", Icon = "home", Color = "#0000aa", SubstantiationDescription = "", ApplicationHeader = "", ApplicationFooter = "", CategoryId = category, DeputyAccess = 2 })).Content.ReadFromJsonAsync<int>();
        (await client.GetAsync($"/api/Calendar/configuration/workTime/overtime/setApplication/{definition}")).EnsureSuccessStatusCode();
        (await client.GetAsync("/api/Calendar/configuration/workTime/overtime/switch")).EnsureSuccessStatusCode();
        // Runs between the two switch calls. The repository is asked for overtime requests for one
        // day, and exactly one request of the new definition must exist afterwards.
        await InScope(async s => { await s.GetRequiredService<Application.Core.Repositories.Calendar.IWorkTimeRepository>().CreateOvertimeApplicationForDates(companyId, admin, new DateOnly(2026, 7, 6), new DateOnly(2026, 7, 6)); return 0; });
        (await client.GetAsync("/api/Calendar/configuration/workTime/overtime/switch")).EnsureSuccessStatusCode();
        Assert.Equal(1, await InScope(s => s.GetRequiredService<IAppDbContext>().UserApplications.CountAsync(a => a.ApplicationId == definition)));

        // The admin clocks 4 hours on one day and 10 on another. With the calculation starting on
        // the first of that month, hoursWorked for the month is 14 hours, which is 50,400,000
        // milliseconds.
        object[] rcp = [new { EmployeeId = 1999, WorkingHours = new[] { Day("2026-09-05", "08:00:00", "12:00:00"), Day("2026-09-07", "08:00:00", "18:00:00") } }];
        (await client.PostAsJsonAsync("/api/Public/rcp", rcp)).EnsureSuccessStatusCode();

        var start = new DateTimeOffset(new DateTime(2026, 9, 1)).ToUnixTimeMilliseconds();
        (await client.PutAsJsonAsync("/api/Calendar/configuration/overtime", new { CalculationType = 0, StartDate = start, TypeOfBillingPeriodElementId = period })).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync("/api/Overtime/calculate", new { UserIds = new[] { admin } })).EnsureSuccessStatusCode();

        // The overtime table must hold exactly one row for the admin in that month.
        var table = await client.GetFromJsonAsync<JsonElement>("/api/Overtime/dx?skip=0&take=1000");
        var september = table.GetProperty("data").EnumerateArray()
            .Single(d => d.GetProperty("userId").GetString() == admin && d.GetProperty("date").GetString()!.StartsWith("2026-09"));
        Assert.Equal(TimeSpan.FromHours(14).TotalMilliseconds, september.GetProperty("hoursWorked").GetDouble());

        // The month view's balances to collect (kept in milliseconds) read as the same hours as the period's balances.
        var month = (await client.GetFromJsonAsync<JsonElement>("/api/Overtime?year=2026&month=9")).GetProperty("data");
        // An employee outside the admin's structure reads no month view of the admin's.
        var employee = await app.EmployeeClient(client, "piotr.wisniewski");
        Assert.Equal(HttpStatusCode.Forbidden, (await employee.GetAsync($"/api/Overtime?userId={admin}&year=2026&month=9")).StatusCode);
        // Both pairs are compared as the strings the month view returns.
        Assert.Equal(month.GetProperty("balanceOvertimeFromHolidays").GetString(), month.GetProperty("weekendHourBalance").GetString());
        Assert.Equal(month.GetProperty("balanceOvertimeFromWorkedDays").GetString(), month.GetProperty("overtimeToCollectByWorker").GetString());
    }

    [Fact]
    public async Task J36_an_employee_is_reminded_by_mail_of_yesterday_s_work_time_left_open()
    {
        var client = await ClientWithErpEmployees();
        // Mails sent from here on are read back through app.Kept("mail").
        await AppFactory.UseStandInMail(client);
        var companyId = Guid.Parse(app.CompanyId);
        // The reminder targets the company's role with shortcut "pracownik"; SingleAsync needs
        // exactly one such role.
        var employees = await InScope(s => s.GetRequiredService<IAppDbContext>().ApplicationRoles
            .Where(r => r.CompanyId == companyId && r.Shortcut == "pracownik").Select(r => r.Id).SingleAsync());
        var reminder = new { Enabled = true, DayTolerance = 3, ScheduleTimeTolerance = 0, RoleIds = new[] { employees } };
        (await client.PutAsJsonAsync("/api/Calendar/configuration/openedWorkTimesMailReminder", reminder)).EnsureSuccessStatusCode();
        var yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
        // A null To leaves yesterday's entry for employee 1003 open, which is the case the
        // reminder job mails about.
        object[] rcp = [new { EmployeeId = 1003, WorkingHours = new[] { Day(yesterday, "08:00:00", null) } }];
        (await client.PostAsJsonAsync("/api/Public/rcp", rcp)).EnsureSuccessStatusCode();

        // Runs the reminder job once. The last mail to the employee's address must carry the
        // reminder subject.
        await RunJob(j => j.RunOpenedWorkTimesEmailReminderTask(companyId));

        var sent = app.Kept("mail").Last(m => m.GetProperty("to")[0].GetString() == "piotr.wisniewski@example.com");
        Assert.Equal("Przypomnienie o niezakończonych zdarzeniach RCP", sent.GetProperty("subject").GetString());

        // The reminder is recorded as sent, so the notification sender doesn't mail it again.
        var count = app.Kept("mail").Count(m => m.GetProperty("to")[0].GetString() == "piotr.wisniewski@example.com");
        (await client.PostAsync("/api/Notification/send", null)).EnsureSuccessStatusCode();
        // The number of mails to that address must not grow after the notification sender runs.
        Assert.Equal(count, app.Kept("mail").Count(m => m.GetProperty("to")[0].GetString() == "piotr.wisniewski@example.com"));

        // The absence check asks for a validation request for the part of a scheduled day not worked.
        var admin = await app.AdminId();
        // Two days back, a schedule of 08:00–16:00 on all seven day indexes is assigned to the
        // admin for that single day. The admin then clocks only 08:00–12:00 through the calendar
        // endpoint, sent without UserIds.
        var day = DateTime.Today.AddDays(-2);
        // Converts a local date and time to Unix milliseconds; DateTime.Today is local, so
        // DateTimeOffset takes the machine's local offset.
        long Ms(DateTime d) => new DateTimeOffset(d).ToUnixTimeMilliseconds();
        var work = await (await client.PostAsJsonAsync("/api/Calendar/dayPattern", new { Name = "V8", UniqueShortcut = "V8", Color = "#000", BackgroundColor = "#fff", TimeDefinition = new[] { new { StartTime = "08:00", EndTime = "16:00", WorkTime = "08:00", Index = 0 } } })).Content.ReadFromJsonAsync<int>();
        var pattern = await (await client.PostAsJsonAsync("/api/Calendar/periodPattern", new { Name = "V8", StartDate = Ms(day), IsActive = true, Days = Enumerable.Range(0, 7).Select(i => new { Index = i, Id = work }) })).Content.ReadFromJsonAsync<int>();
        (await client.PostAsJsonAsync("/api/Calendar/periodPattern/users", new { PatternId = pattern, Priority = 1, StartDate = Ms(day), EndDate = Ms(day), UserIds = new[] { admin } })).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync("/api/Calendar/rcp", new { Date = Ms(day), Entrance = Ms(day.AddHours(8)), Exit = Ms(day.AddHours(12)), TimeType = 0 })).EnsureSuccessStatusCode();
        (await client.GetAsync("/api/Calendar/configuration/workTime/workTimeValidator/defaultApplication")).EnsureSuccessStatusCode();
        (await client.GetAsync("/api/Calendar/configuration/workTime/workTimeValidator/switch")).EnsureSuccessStatusCode();
        (await client.GetAsync("/api/Values/validate-absence")).EnsureSuccessStatusCode();
        (await client.GetAsync("/api/Calendar/configuration/workTime/workTimeValidator/switch")).EnsureSuccessStatusCode();
        // The validator gets its default request definition and is switched on only around
        // validate-absence. The request it creates must cover the unworked rest of the scheduled
        // day, from 12:00 to 16:00.
        var request = await app.Read(c => c.UserApplications.SingleAsync(a => a.OwnerId == admin && a.StartDate == day));
        Assert.Equal((day.AddHours(12), day.AddHours(16)), (request.StartTime, request.EndTime));
    }

    [Fact]
    public async Task Rcp_import_fills_a_day_replaces_it_only_from_dated_records_and_clears_it_with_an_empty_record()
    {
        var client = await ClientWithErpEmployees();
        var companyId = Guid.Parse(app.CompanyId);
        // Posts one record for employee 1001 and returns the start times of that employee's
        // entries on the day, found by last name. Each call sees the result of the ones before it.
        async Task<List<TimeSpan?>> Import(object day)
        {
            object[] rcp = [new { EmployeeId = 1001, WorkingHours = new[] { day } }];
            (await client.PostAsJsonAsync("/api/Public/rcp", rcp)).EnsureSuccessStatusCode();
            return (await InScope(s => s.GetRequiredService<IAppDbContext>().WorkTimes
                .Where(w => w.CompanyId == companyId && w.Day == new DateTime(2026, 8, 3) && w.User.LastName == "Kowalski")
                .Select(w => w.StartDate).ToListAsync())).Select(d => d?.TimeOfDay).ToList();
        }

        // Traced in order: the dated 08:00 record fills the day, the undated 09:00 record leaves
        // 08:00, the dated 10:00 record replaces it, and the record with null From, To and
        // LastModified leaves no entry.
        Assert.Equal([new TimeSpan(8, 0, 0)], await Import(Day("2026-08-03", "08:00:00", "16:00:00")));
        Assert.Equal([new TimeSpan(8, 0, 0)], await Import(new { Date = "2026-08-03", From = "09:00:00", To = "17:00:00", LastModified = (DateTime?)null }));
        Assert.Equal([new TimeSpan(10, 0, 0)], await Import(Day("2026-08-03", "10:00:00", "18:00:00")));
        Assert.Empty(await Import(new { Date = "2026-08-03", From = (string?)null, To = (string?)null, LastModified = (DateTime?)null }));
    }

    [Fact]
    public async Task J39_work_time_allocated_to_projects_appears_in_the_tpi_report()
    {
        var client = await ClientWithErpEmployees();
        var companyId = Guid.Parse(app.CompanyId);
        var day = DateTime.Today.AddDays(-3);
        object[] rcp = [new { EmployeeId = 1002, WorkingHours = new[] { Day(day.ToString("yyyy-MM-dd"), "08:00:00", "16:00:00") } }];
        (await client.PostAsJsonAsync("/api/Public/rcp", rcp)).EnsureSuccessStatusCode();
        // Creates a "Projekt" component backed by a one-value dictionary and a plain "Czas"
        // component. It returns their ids, the single work time of employee 1002 on the day, and
        // the dictionary value's id.
        var (project, time, workTime, chosen) = await InScope(async s =>
        {
            var context = s.GetRequiredService<IAppDbContext>();
            var dictionary = new Domain.HrComponentDictionary("Projekty") { Values = { new() { Value = "P-200" } } };
            var project = new Domain.HrComponentModel { CompanyId = companyId, Name = "Projekt", HrComponentContact = new(), HrComponentDictionary = dictionary };
            var time = new Domain.HrComponentModel { CompanyId = companyId, Name = "Czas", HrComponentContact = new() };
            context.HrComponents.AddRange(project, time);
            await context.SaveChangesAsync();
            var workTime = await context.WorkTimes.Where(w => w.CompanyId == companyId && w.Day == day && w.User.LastName == "Nowak").Select(w => w.Id).SingleAsync();
            return (project.Id, time.Id, workTime, dictionary.Values.Single().Id);
        });
        // Reordering before the company has a configuration leaves nothing to order.
        (await client.PutAsJsonAsync("/api/WorkTimeSchedule/configuration/order", new[] { project })).EnsureSuccessStatusCode();
        // The configuration lists the project element and the time element, with TimeValidate set
        // on the time element.
        var configuration = new { Elements = new object[] { new { ElementId = project }, new { ElementId = time, TimeValidate = true } } };
        (await client.PostAsJsonAsync("/api/WorkTimeSchedule/configuration", configuration)).EnsureSuccessStatusCode();
        // Two schedule entries on the work time: a free-text project value with 6:30, and a
        // dictionary choice with 1:30, whose report name comes from the dictionary value.
        var schedules = new[] { new { Elements = new object[] { new { ElementId = project, Value = "P-100" }, new { ElementId = time, Value = "6:30" } } },
            new { Elements = new object[] { new { ElementId = project, DictionaryId = chosen }, new { ElementId = time, Value = "1:30" } } } };
        (await client.PutAsJsonAsync("/api/WorkTimeSchedule", new { Id = workTime, WorkTimeScheduleElements = schedules })).EnsureSuccessStatusCode();

        // The timesheet adds an entry to the work time, with its time kept once more without a component.
        var added = new { Id = workTime, Elements = new object[] { new { ElementId = project, Value = "P-300" }, new { ElementId = time, Value = "0:30" } } };
        // The timesheet post must answer NoContent and adds a third entry of 0:30 to the same work
        // time.
        Assert.Equal(HttpStatusCode.NoContent, (await client.PostAsJsonAsync("/api/Timesheet", added)).StatusCode);

        // Each report row for the day lists "name time" per entry; sorted, all three entries must
        // appear.
        var report = await client.GetFromJsonAsync<List<JsonElement>>("/api/WorkTimeSchedule/tpi");
        var sheet = report!.Where(r => r.GetProperty("day").GetString() == day.ToString("yyyy-MM-dd")).SelectMany(r => r.GetProperty("timesheet").EnumerateArray())
            .Select(t => t.GetProperty("name").GetString() + " " + t.GetProperty("time").GetString());
        Assert.Equal(["P-100 6:30", "P-200 1:30", "P-300 0:30"], sheet.Order());

        // The report takes its range from the query string: the day's row sums the described time.
        var ms = new DateTimeOffset(day).ToUnixTimeMilliseconds();
        // startDate and endDate are both the day's local midnight in milliseconds. workTime 8:30
        // is 6:30 + 1:30 + 0:30, while workTimeTotal 8:00 is the clocked 08:00–16:00.
        var rows = (await client.GetFromJsonAsync<JsonElement>($"/api/WorkTimeSchedule/report?startDate={ms}&endDate={ms}")).GetProperty("data");
        Assert.Contains(rows.EnumerateArray(), r => (r.GetProperty("workTime").GetString(), r.GetProperty("workTimeTotal").GetString()) == ("8:30", "8:00"));

        // Another company's configuration keeps its card reader defaults.
        await app.WithOtherCompany(async other =>
        {
            var foreign = new Domain.WorkTimes.WorkTimeScheduleConfiguration(other);
            await app.Arrange(c => Task.FromResult(c.WorkTimeScheduleConfigurations.Add(foreign)));
            // Updating the other company's configuration with this company's client must answer
            // NotFound rather than change it.
            Assert.Equal(HttpStatusCode.NotFound, (await client.PutAsJsonAsync("/api/WorkTimeScheduleConfiguration", new { foreign.Id, CardReaderDefaultValueId = project })).StatusCode);
        });
    }
}
