/*
 * Runs end-to-end tests against one shared application host from the collection fixture, using an
 * admin or anonymous HTTP client and services resolved from the host's container. Tests seed rows
 * through app.Arrange or a scoped IAppDbContext, then call the REST API and check the JSON, the
 * database or the Hangfire storage. Json asserts success before parsing, and Eventually polls
 * outcomes that only appear once background or recurring work has run. The database is shared
 * between tests, so names, emails and foreign ids get a random suffix, and the company translation
 * setting is restored in a finally block.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Application.Abstractions;
using Application.CaInfrastructure.Services.File;
using Application.Core.Authorization;
using Application.Core.BackgroundTasks;
using Hangfire;
using Hangfire.Storage;
using Microsoft.AspNetCore.Html;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ePracownik.Tests;

/// <summary>Translations, the integration API, the broker's answers, files, tasks, start-up and hosted work.</summary>
[Collection(nameof(ProgramCollection))]
public class RestTests(AppFactory app)
{
    /// <summary>
    /// Fails with the response body as the assertion message, so a server error shows its own text
    /// instead of only a status code. It then parses the body as an untyped JsonElement.
    /// </summary>
    private static async Task<JsonElement> Json(HttpResponseMessage response)
    {
        Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    /// <summary>
    /// Polls for results of asynchronous work. It reads once, and while done rejects the value it
    /// waits 500 ms and reads again. It returns the last value even if done never passed, so the
    /// caller's own assertion reports the failure.
    /// </summary>
    private static async Task<T> Eventually<T>(Func<Task<T>> read, Func<T, bool> done)
    {
        var value = await read();
        // The bound of 60 allows at most 61 reads, about 30 seconds of waiting plus the time the
        // reads take. A value accepted on the first read returns with no delay at all.
        for (var i = 0; i < 60 && !done(value); i++)
        {
            await Task.Delay(500);
            value = await read();
        }
        return value;
    }

    /// <summary>
    /// Returns the value of the first entry whose key matches. It returns null when no entry
    /// matches, which the deletion check relies on.
    /// </summary>
    private static string? Value(List<JsonElement> translations, string key) =>
        translations.Where(t => t.GetProperty("key").GetString() == key).Select(t => t.GetProperty("value").GetString()).FirstOrDefault();

    /// <summary>
    /// Enables English and German machine translation on the company card, then checks create,
    /// edit, list, validate and delete of one translation.
    /// </summary>
    [Fact]
    public async Task J60_translations_are_machine_translated_into_the_enabled_languages_and_validated()
    {
        var client = await app.AdminClient();
        (await client.PutAsJsonAsync("/api/Company/card/google-translate", new { CanTranslateEn = true, CanTranslateDe = true })).EnsureSuccessStatusCode();
        // The finally block sends an empty settings object, which turns translation back off for
        // the other tests in the collection.
        try
        {
            // The assertions expect each machine translation to be the source text followed by the
            // language code in brackets.
            var created = await Json(await client.PostAsJsonAsync("/api/Translation", new { Key = "Dobranoc", FromLanguage = "pl" }));
            Assert.Equal("Dobranoc [en]", created.GetProperty("english").GetString());
            Assert.Equal("Dobranoc [de]", created.GetProperty("deutsch").GetString());
            var id = created.GetProperty("id").GetInt32();

            (await client.PutAsJsonAsync($"/api/Translation/{id}", new { Key = "Dobranoc", English = "Good night", FromLanguage = "pl" })).EnsureSuccessStatusCode();
            // After the update supplies English only, the English list must return the
            // hand-written value for the key.
            var english = await client.GetFromJsonAsync<List<JsonElement>>("/api/Translation/en");
            Assert.Equal("Good night", Value(english!, "Dobranoc"));

            // The check translates the system strings (holiday names) into every enabled language.
            JobStorage.Current = app.Services.GetRequiredService<JobStorage>();
            (await client.PostAsync("/api/Translation/validate", null)).EnsureSuccessStatusCode();
            // Validation finishes later, so the German list is polled until the holiday name has
            // an entry. JobStorage.Current is set just before this so that Hangfire's static
            // client writes to the host's own storage.
            var german = await Eventually(() => client.GetFromJsonAsync<List<JsonElement>>("/api/Translation/de")!, t => Value(t!, "Boże Ciało") != null);
            // The comparison ignores case.
            Assert.Equal("Boże Ciało [de]", Value(german!, "Boże Ciało"), ignoreCase: true);

            // A successful delete answers 204 No Content, and the key must then be gone from the
            // English list.
            Assert.Equal(HttpStatusCode.NoContent, (await client.DeleteAsync($"/api/Translation/{id}")).StatusCode);
            Assert.Null(Value((await client.GetFromJsonAsync<List<JsonElement>>("/api/Translation/en"))!, "Dobranoc"));
        }
        finally
        {
            (await client.PutAsJsonAsync("/api/Company/card/google-translate", new { })).EnsureSuccessStatusCode();
        }
    }

    /// <summary>
    /// Covers the refusals: a whitespace key on create gives 403, an empty key on update gives 400,
    /// and id 999999, expected not to exist, gives 404 for both update and delete.
    /// </summary>
    [Fact]
    public async Task A_translation_without_a_key_is_refused_and_an_unknown_one_is_not_found()
    {
        var client = await app.AdminClient();
        Assert.Equal(HttpStatusCode.Forbidden, (await client.PostAsJsonAsync("/api/Translation", new { Key = " ", FromLanguage = "pl" })).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PutAsJsonAsync("/api/Translation/1", new { Key = "", English = "x" })).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.PutAsJsonAsync("/api/Translation/999999", new { Key = "Brak", English = "x" })).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.DeleteAsync("/api/Translation/999999")).StatusCode);
    }

    /// <summary>
    /// Imports two users and one group through the public integration API, reads them back, checks
    /// per-item refusals, and posts time-clock hours.
    /// </summary>
    [Fact]
    public async Task J61_outside_systems_import_users_and_structure_and_read_them_back()
    {
        var client = await app.AdminClient();
        // Six hex characters from a new GUID keep user names, emails and the group name unique in
        // the shared database.
        var tag = Guid.NewGuid().ToString("N")[..6];
        // Random.Next excludes its upper bound, so fid falls in 100000..899999. The second user
        // and the group use fid+1 and fid+2.
        var fid = Random.Shared.Next(100_000, 900_000);
        var import = new
        {
            Users = new[]
            {
                new { UserName = "ext1" + tag, FirstName = "Ewa", LastName = "Zięba" + tag, Email = $"ewa{tag}@ext.example", BirthDate = "1990-05-01", ForeignId = fid },
                new { UserName = "ext2" + tag, FirstName = "Olaf", LastName = "Kruk" + tag, Email = $"olaf{tag}@ext.example", BirthDate = "1985-02-11", ForeignId = fid + 1 },
            },
            Groups = new[] { new { Name = "Magazyn" + tag, ForeignId = fid + 2, Users = Array.Empty<object>() } },
        };
        (await client.PostAsJsonAsync("/api/Public/import", import)).EnsureSuccessStatusCode();

        // The user export must include the second imported user, found by email.
        var users = await client.GetFromJsonAsync<List<JsonElement>>("/api/Public/user/export");
        Assert.Contains(users!, u => u.GetProperty("email").GetString() == $"olaf{tag}@ext.example");
        // Looking a user up by email returns a display name in the form last name, space, first
        // name.
        var ewa = await Json(await client.GetAsync($"/api/Public/user?email=ewa{tag}@ext.example"));
        Assert.Equal($"Zięba{tag} Ewa", ewa.GetProperty("displayName").GetString());
        var structure = await client.GetFromJsonAsync<List<JsonElement>>("/api/Public/structure/export");
        Assert.Contains(structure!, g => g.GetProperty("name").GetString() == "Magazyn" + tag);

        // Calling the lookup without an email query gives 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.GetAsync("/api/Public/user")).StatusCode);
        // An application for definition 999999, expected not to exist, still returns a successful
        // response. The array holds one result per submitted item.
        var unknown = await client.PostAsJsonAsync("/api/Public/application", new[] { new { UserId = ewa.GetProperty("id").GetString(), DefinitionId = 999999, StartDate = 1_900_000_000_000, EndDate = 1_900_000_000_000 } });
        // The result of the only submitted item carries success false and an error text.
        var refused = (await Json(unknown))[0];
        Assert.False(refused.GetProperty("success").GetBoolean());
        Assert.Equal("Event definition does not exist.", refused.GetProperty("error").GetString());
        // Only the body text is checked for the empty-id refusal, not the status code.
        Assert.Contains("No ids provided.", await (await client.PostAsJsonAsync("/api/Public/application/cancel", Array.Empty<int>())).Content.ReadAsStringAsync());

        // Time-clock hours sent for the imported employees are read back; a start after the end is a night shift.
        var rcp = new[]
        {
            new { EmployeeId = fid, WorkingHours = new[] { new { Date = "2031-06-02", From = "08:00:00", To = "16:00:00" }, new { Date = "2031-06-03", From = "07:30:00", To = "15:30:00" } } },
            new { EmployeeId = fid + 1, WorkingHours = new[] { new { Date = "2031-06-02", From = "22:00:00", To = "06:00:00" } } },
        };
        (await client.PostAsJsonAsync("/api/Public/rcp", rcp)).EnsureSuccessStatusCode();
        // Exports time-clock hours from the start date. The first employee's two days must both be
        // present.
        var exported = await client.GetFromJsonAsync<List<JsonElement>>("/api/Public/rcp?startDate=2031-06-01");
        Assert.Equal(2, exported!.Single(e => e.GetProperty("employeeErpId").GetInt32() == fid).GetProperty("workingHours").GetArrayLength());
        // The export maps each employee's ERP id to an application user id. That id is used to
        // find the stored night shift.
        var olaf = exported!.Single(e => e.GetProperty("employeeErpId").GetInt32() == fid + 1).GetProperty("userId").GetString();
        using var scope = app.Services.CreateScope();
        // SingleAsync also checks that the second user has exactly one work time row.
        var night = await scope.ServiceProvider.GetRequiredService<IAppDbContext>().WorkTimes.SingleAsync(w => w.UserId == olaf);
        // A From later than To rolls the end into the next day. For example, 2031-06-02 22:00 to
        // 06:00 is stored with an end of 2031-06-03 06:00.
        Assert.Equal(new DateTime(2031, 6, 3, 6, 0, 0), night.EndDate);
    }

    /// <summary>
    /// Asks the documentation assistant a question and checks both the answer and what the broker
    /// was sent.
    /// </summary>
    [Fact]
    public async Task J62_the_documentation_assistant_answers_through_the_broker_with_the_access_key()
    {
        var client = await app.AdminClient();
        // A random suffix makes the question unique, so the request record below can be matched to
        // exactly one entry.
        var question = "Jak złożyć wniosek " + Guid.NewGuid().ToString("N")[..6] + "?";
        // The rolling summary is sent with the question and must be passed on unchanged to the
        // broker.
        var answer = await Json(await client.PostAsJsonAsync("/api/Ai/rag", new { Question = question, RollingSummary = "wcześniej" }));

        // The expected answer is the broker's reply for a question that no documentation block
        // matches.
        Assert.Equal("No documentation block answers: " + question, answer.GetProperty("answer").GetString());
        // The first of lastTurns echoes the question just asked.
        Assert.Equal(question, answer.GetProperty("lastTurns")[0].GetProperty("question").GetString());
        // app.Kept("ask") must hold exactly one entry with this question, and that entry carries
        // the rolling summary.
        var asked = app.Kept("ask").Single(a => a.GetProperty("question").GetString() == question);
        Assert.Equal("wcześniej", asked.GetProperty("rollingSummary").GetString());
    }

    /// <summary>
    /// Calls the broker's geocoding with an explicit node id, then checks that the company's own
    /// geocoding endpoints refuse.
    /// </summary>
    [Fact]
    public async Task J63_addresses_are_geocoded_by_the_broker_only_for_a_registered_node()
    {
        var client = await app.AdminClient();
        // A fresh random node id is enough for the broker endpoint in this host.
        var node = Guid.NewGuid();
        var gdansk = await Json(await client.GetAsync($"/api/Broker/geo?address=Gdańsk&nodeId={node}"));
        var krakow = await Json(await client.GetAsync($"/api/Broker/geo?address=Kraków&nodeId={node}"));
        // Two different addresses must resolve to different latitudes.
        Assert.NotEqual(gdansk.GetProperty("latitude").GetDouble(), krakow.GetProperty("latitude").GetDouble());
        // The longitude must fall within the given range.
        Assert.InRange(gdansk.GetProperty("longitude").GetDouble(), 14.1, 24.1);

        // A blank address, sent as %20, is rejected with a message in the body.
        Assert.Contains("Address is required.", await (await client.GetAsync($"/api/Broker/geo?address=%20&nodeId={node}")).Content.ReadAsStringAsync());

        // The company's node comes from broker registration, which the licence refuses here.
        Assert.Equal(HttpStatusCode.FailedDependency, (await client.GetAsync("/api/geo/Gdańsk")).StatusCode);
        // Autocomplete needs the same company node, so it also answers 424 Failed Dependency.
        Assert.Equal(HttpStatusCode.FailedDependency, (await client.GetAsync("/api/geo/autocomplete?input=Gda")).StatusCode);
    }

    /// <summary>
    /// Covers directory configuration create, rename, tenant isolation and delete, then the storage
    /// and serving of images pasted into HTML.
    /// </summary>
    [Fact]
    public async Task J64_file_manager_folders_and_stored_html_images()
    {
        var client = await app.AdminClient();
        var tag = Guid.NewGuid().ToString("N")[..6];
        // The create endpoint returns the new directory's id as a bare integer body.
        var parent = await (await client.PostAsJsonAsync("/api/FileManagerDirectoryConfiguration", new { Name = "Umowy" + tag })).Content.ReadFromJsonAsync<int>();
        // The child is created under the parent just returned.
        var child = await (await client.PostAsJsonAsync("/api/FileManagerDirectoryConfiguration", new { Name = "Aneksy" + tag, ParentId = parent })).Content.ReadFromJsonAsync<int>();
        (await client.PutAsJsonAsync($"/api/FileManagerDirectoryConfiguration/{child}", new { Id = child, Name = "Zlecenia" + tag })).EnsureSuccessStatusCode();
        // A body Id that differs from the route id is rejected with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PutAsJsonAsync($"/api/FileManagerDirectoryConfiguration/{child}", new { Id = parent, Name = "x" })).StatusCode);
        // Another company's folder is not renamed from this one.
        await app.WithOtherCompany(async other =>
        {
            // A directory owned by the other company is added directly to the database.
            var foreign = new Domain.FileManagerDirectoryConfiguration("Obce" + tag, other);
            await app.Arrange(c => Task.FromResult(c.FileManagerDirectoryConfigurations.Add(foreign)));
            // Renaming that directory from this company's client answers 404, as if the directory
            // did not exist.
            Assert.Equal(HttpStatusCode.NotFound, (await client.PutAsJsonAsync($"/api/FileManagerDirectoryConfiguration/{foreign.Id}", new { foreign.Id, Name = "Przejete" })).StatusCode);
        });
        // Deleting a directory marks its own folders deleted, not one of the same name and parent name in another branch.
        var adminId = await app.AdminId();
        // Builds file-manager folder rows for this company and the admin user. The under argument
        // links each folder to its parent.
        Domain.FileManager Folder(string name, Domain.FileManager? under) => new() { CompanyId = Guid.Parse(app.CompanyId), Name = name, UserId = adminId, Parent = under, Path = "" };
        // own is the path Umowy/Zlecenia, which matches the configured parent and child.
        var own = Folder("Zlecenia" + tag, Folder("Umowy" + tag, null));
        // elsewhere is Inne/Umowy/Zlecenia: the same name and parent name, but in a different
        // branch.
        var elsewhere = Folder("Zlecenia" + tag, Folder("Umowy" + tag, Folder("Inne" + tag, null)));
        // Both chains are saved through their Parent links.
        await app.Arrange(c => { c.FileManagers.AddRange(own, elsewhere); return Task.CompletedTask; });
        (await client.DeleteAsync($"/api/FileManagerDirectoryConfiguration/{child}")).EnsureSuccessStatusCode();
        // Ordering by the boolean puts own first (false) and elsewhere second (true). The expected
        // [true, false] therefore means only own was marked deleted.
        Assert.Equal([true, false], await app.Read(c => c.FileManagers.Where(f => f.Id == own.Id || f.Id == elsewhere.Id).OrderBy(f => f.Id == elsewhere.Id).Select(f => f.Deleted).ToListAsync()));
        (await client.DeleteAsync($"/api/FileManagerDirectoryConfiguration/{parent}")).EnsureSuccessStatusCode();
        // After the parent is deleted, the directory listing must no longer mention it.
        var listed = await client.GetStringAsync("/api/FileManagerDirectoryConfiguration");
        Assert.DoesNotContain("Umowy" + tag, listed);

        // An image pasted into HTML is kept encrypted in the store and served back by its address.
        byte[] png = [0x89, 0x50, 0x4E, 0x47, 1, 2, 3, 4];
        string html;
        // The image service is resolved from a scope, which is disposed before the HTTP checks.
        using (var scope = app.Services.CreateScope())
        {
            var images = scope.ServiceProvider.GetRequiredService<IHtmlImageService>();
            // The new HTML holds a base64 data URI and the previous HTML is empty. The returned
            // HTML has the data URI replaced by an image address.
            html = (await images.HandleImageProcessing(new HtmlString($"<p><img src=\"data:image/png;base64,{Convert.ToBase64String(png)}\"></p>"), new HtmlString(""), Guid.Parse(app.CompanyId), default)).Value!;
        }
        // Takes the text after "api/image/" up to the closing quote of the src attribute. This is
        // a company-relative file path.
        var path = html.Split("api/image/")[1].Split('"')[0];
        // Serving it must return the PNG content type and exactly the original bytes.
        var served = await client.GetAsync("/api/Image/" + path);
        Assert.Equal("image/png", served.Content.Headers.ContentType!.MediaType);
        Assert.Equal(png, await served.Content.ReadAsByteArrayAsync());
        // The file under data on disk, matched by file name within the path's directory, must not
        // hold the plain bytes.
        Assert.NotEqual(png, File.ReadAllBytes(Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data", Path.GetDirectoryName(path)!)).Single(f => f.Contains(Path.GetFileName(path)))));
        // A file name that was never stored answers 404.
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/api/Image/{app.CompanyId}/html-images/none.png")).StatusCode);
    }

    /// <summary>
    /// Creates a configured task, checks that it appears as a Hangfire recurring job, deletes it
    /// and checks that the job is gone. It then runs a manual synchronization and checks its log
    /// entry.
    /// </summary>
    [Fact]
    public async Task J65_a_configured_task_becomes_a_recurring_job_until_deleted()
    {
        var client = await app.AdminClient();
        // The storage is kept in a local as well as set as Hangfire's static storage, so Mailing
        // can open connections to it.
        var storage = JobStorage.Current = app.Services.GetRequiredService<JobStorage>();
        (await client.PostAsJsonAsync("/api/Job", new { Source = 5, Period = 2, Repeat = 1, StartDay = 1, EndDay = 31, Hour = 3, Minute = 17 })).EnsureSuccessStatusCode();

        var jobs = await client.GetFromJsonAsync<List<JsonElement>>("/api/Job");
        // Several runs can leave jobs at 03:17, so the one with the highest id is taken as the job
        // just created.
        var job = jobs!.Where(j => j.GetProperty("time").GetString() == "03:17").MaxBy(j => j.GetProperty("id").GetInt32());
        Assert.Equal("Dzień", job.GetProperty("period").GetString());
        List<RecurringJobDto> Mailing() { using var c = storage.GetConnection(); return c.GetRecurringJobs().Where(r => r.Job?.Method.Name == "SendMailsTask" && r.Cron == "17 3 */1 * *").ToList(); }
        // Registration happens asynchronously, so the storage is polled until the job appears.
        Assert.NotEmpty(await Eventually(() => Task.FromResult(Mailing()), m => m.Count > 0));

        (await client.DeleteAsync($"/api/Job/{job.GetProperty("id").GetInt32()}")).EnsureSuccessStatusCode();
        // After the delete, the storage is polled until the job is removed, and the task list must
        // no longer contain it.
        Assert.Empty(await Eventually(() => Task.FromResult(Mailing()), m => m.Count == 0));
        Assert.DoesNotContain((await client.GetFromJsonAsync<List<JsonElement>>("/api/Job"))!, j => j.GetProperty("id").GetInt32() == job.GetProperty("id").GetInt32());

        // A finished synchronization is logged for the log view.
        var since = DateTime.Now.AddSeconds(-1);
        // The manual import endpoint waits for the synchronization to finish and answers 204.
        Assert.Equal(HttpStatusCode.NoContent, (await client.GetAsync("/api/Import/manually/wait")).StatusCode);
        // A matching log entry carries the completion marker and a timestamp no earlier than one
        // second before the request.
        bool Done(JsonElement l) => l.GetProperty("stackTrace").GetString() == "The_synchronization_has_been_completed" && l.GetProperty("dateTime").GetDateTime() >= since;
        // The log page's data array is polled until the completion entry appears.
        var logs = await Eventually(async () => (await Json(await client.GetAsync("/api/Log"))).GetProperty("data"), d => d.EnumerateArray().Any(Done));
        // The entry is attributed to the admin's full name.
        Assert.Equal("Admin Admin", logs.EnumerateArray().First(Done).GetProperty("userFullname").GetString());
    }

    /// <summary>
    /// A daily task limited to days 5 to 6 of the month is stored as one cron row per day.
    /// </summary>
    [Fact]
    public async Task J65_a_daily_task_on_some_days_of_the_month_runs_once_on_each_at_its_time()
    {
        var client = await app.AdminClient();
        (await client.PostAsJsonAsync("/api/Job", new { Source = 5, Period = 2, Repeat = 1, StartDay = 5, EndDay = 6, Hour = 4, Minute = 23 })).EnsureSuccessStatusCode();
        // As above, the newest job at the chosen time is taken as the one just created.
        var job = (await client.GetFromJsonAsync<List<JsonElement>>("/api/Job"))!.Where(j => j.GetProperty("time").GetString() == "04:23").MaxBy(j => j.GetProperty("id").GetInt32()).GetProperty("id").GetInt32();
        // The crons are read and sorted before the delete, so the assertion runs after the
        // cleanup.
        var crons = await app.Read(c => c.JobCrons.Where(cr => cr.JobId == job).Select(cr => cr.Cron).OrderBy(cr => cr).ToListAsync());
        (await client.DeleteAsync($"/api/Job/{job}")).EnsureSuccessStatusCode();
        // Days 5 and 6 each get minute 23 of hour 4.
        Assert.Equal(["23 4 5 * *", "23 4 6 * *"], crons);
    }

    /// <summary>
    /// Seeds three imported work times, on the day before, the day and the day after, plus one ERP
    /// work time on the day. It then removes imported times from that day on.
    /// </summary>
    [Fact]
    public async Task Removing_imported_work_times_keeps_earlier_ones_and_those_of_other_origins()
    {
        var client = await app.AdminClient();
        var company = Guid.Parse(app.CompanyId);
        var day = new DateTime(2031, 3, 10);
        // Each row runs from 08:00 to 16:00 of its day. AdminId opens its own scope for every row.
        Domain.WorkTime Time(DateTime d, Domain.WorkTimes.WorkTimeOrigin origin) => new() { CompanyId = company, UserId = AdminId(), Day = d, StartDate = d.AddHours(8), EndDate = d.AddHours(16), Origin = origin };
        // The indexes matter: times[0] is the earlier imported row and times[3] is the ERP row.
        var times = new[] { Time(day.AddDays(-1), Domain.WorkTimes.WorkTimeOrigin.Imported), Time(day, Domain.WorkTimes.WorkTimeOrigin.Imported), Time(day.AddDays(1), Domain.WorkTimes.WorkTimeOrigin.Imported), Time(day, Domain.WorkTimes.WorkTimeOrigin.Erp) };
        // Saving gives the rows their ids, which the final check uses.
        using (var scope = app.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            context.WorkTimes.AddRange(times);
            await context.SaveChangesAsync();
        }

        (await client.GetAsync($"/api/Values/removeImportedWorkTimes/{new DateTimeOffset(day, TimeSpan.Zero).ToUnixTimeMilliseconds()}")).EnsureSuccessStatusCode();

        // A fresh scope reads the remaining rows, independent of the context that saved them.
        using var check = app.Services.CreateScope();
        var ids = times.Select(t => t.Id).ToList();
        var left = await check.ServiceProvider.GetRequiredService<IAppDbContext>().WorkTimes.Where(w => ids.Contains(w.Id)).Select(w => w.Id).ToListAsync();
        // Only the earlier imported row and the ERP row must remain. The ids found are sorted
        // before the comparison.
        Assert.Equal([times[0].Id, times[3].Id], left.Order());
    }

    /// <summary>
    /// Looks up the admin's application user id by user name. First throws if no admin link exists.
    /// </summary>
    private string AdminId()
    {
        using var scope = app.Services.CreateScope();
        return scope.ServiceProvider.GetRequiredService<IAppDbContext>().ApplicationUserCompany.First(c => c.UserName == "admin").ApplicationUserId;
    }

    /// <summary>
    /// Checks the endpoints that the front end can read without logging in, then two that need the
    /// admin.
    /// </summary>
    [Fact]
    public async Task J66_the_front_end_reads_its_start_up_info_anonymously()
    {
        // The client from CreateClient carries no credentials.
        var anonymous = app.CreateClient();
        var config = await Json(await anonymous.GetAsync("/api/Config"));
        Assert.Equal("127.0.0.1:5500", config.GetProperty("oktaDomain").GetString());
        Assert.Equal("Lorvomex ERP e-Pracownik", config.GetProperty("title").GetString());

        // The version is read in yy.MM.dd form.
        var version = await anonymous.GetStringAsync("/api/Version");
        var build = await anonymous.GetStringAsync("/api/Version/build");
        var assembly = typeof(Application.Core.Configuration.ApplicationConfiguration).Assembly.GetName().Version!;
        // The build string must equal the version when the assembly's Major, Minor and Build read
        // as the same date (year 2000+Major). Otherwise it must be the full assembly version.
        Assert.Equal(new DateTime(2000 + assembly.Major, assembly.Minor, assembly.Build) == DateTime.ParseExact(version!, "yy.MM.dd", null) ? version : assembly.ToString(), build);

        Assert.Equal("Beep Boop Boob", await anonymous.GetStringAsync("/api/Values/ping"));
        Assert.Equal("Wake up, Neo... The Matrix has you", await anonymous.GetStringAsync("/api/Values/wakeup"));
        // Encrypting must change the text, and a different key must give a different result for
        // the same text.
        var cipher = await anonymous.GetStringAsync("/api/Values/encrypt?key=k1&text=karta-17");
        Assert.NotEqual("karta-17", cipher);
        Assert.NotEqual(cipher, await anonymous.GetStringAsync("/api/Values/encrypt?key=k2&text=karta-17"));

        var client = await app.AdminClient();
        // The info and ERP endpoints report the integrator's name and type.
        Assert.Equal("Lorvomex ERP", (await Json(await client.GetAsync("/api/Info"))).GetProperty("settings").GetProperty("integratorName").GetString());
        Assert.Equal(0, (await Json(await client.GetAsync("/api/Info/erp"))).GetProperty("integratorType").GetInt32());
    }

    /// <summary>
    /// Checks what start-up leaves behind: health, seeded roles, cleared repair flags, calendar
    /// days, and recurring jobs that are not duplicated on a later start.
    /// </summary>
    [Fact]
    public async Task J67_start_up_seeds_roles_repairs_and_the_calendar_days()
    {
        // The health endpoint answers with the plain text Healthy.
        Assert.Equal("Healthy", await app.CreateClient().GetStringAsync("/health"));
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
        var roles = await context.Roles.Select(r => r.NormalizedName).ToListAsync();
        // Every role in AuthRoles.AllRoles must exist under its upper-invariant name.
        Assert.All(AuthRoles.AllRoles.Values, p => Assert.Contains(p.Name.ToUpperInvariant(), roles));
        var repairs = await context.MigrationHelper.SingleAsync();
        // All three repair flags must be cleared once start-up has run them.
        Assert.False(repairs.SeedCalendarDays || repairs.TrimUsernames || repairs.FixUserApplicationDates);
        // The first day of the current month, used as an inclusive start with the next month as an
        // exclusive end.
        var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        var admin = AdminId();
        // Seeding must create exactly one calendar day per day of the month for the admin.
        var days = await context.CalendarDays.CountAsync(d => d.UserId == admin && d.Day >= month && d.Day < month.AddMonths(1));
        Assert.Equal(DateTime.DaysInMonth(month.Year, month.Month), days);
        // The recurring jobs land in this host's own storage.
        using var connection = app.Services.GetRequiredService<JobStorage>().GetConnection();
        // Each job is listed as its method name and cron, joined by one space.
        var recurring = connection.GetRecurringJobs().Select(r => r.Job?.Method.Name + " " + r.Cron).ToList();
        // The installment job uses Hangfire's Cron.Daily() expression, and the news job runs every
        // minute.
        Assert.Contains("UpdateInstallmentStatus " + Cron.Daily(), recurring);
        Assert.Contains("UpdateNewsStatuses * * * * *", recurring);
        // A later start registers them again and keeps one of each.
        var jobManager = scope.ServiceProvider.GetRequiredService<Application.Core.Repositories.Job.IJobManager>();
        // Registers the auto-accept and absence-validation jobs again, as a later start would.
        jobManager.RunApplicationAutoAcceptTask();
        jobManager.RunValidateAbsenceTasks();
        var names = connection.GetRecurringJobs().Select(r => r.Job?.Method.Name).ToList();
        // Registering again must not add a second copy of either job.
        Assert.Single(names, n => n == "ApplicationAutoAcceptTask");
        Assert.Single(names, n => n == "ValidateAbsenceTask");
    }

    /// <summary>
    /// Queues three work items, holds the first, and checks the task list, the run order and that
    /// the list is emptied.
    /// </summary>
    [Fact]
    public async Task J68_queued_work_runs_in_order_past_a_failing_item_and_leaves_the_task_list()
    {
        // The queue comes from the root provider, so it is the instance the host's worker reads.
        var queue = app.Services.GetRequiredService<IBackgroundTaskQueue>();
        var done = new List<string>();
        // The gate keeps the first item running, so the later items are still waiting when the
        // task list is read.
        var gate = new TaskCompletionSource();
        // The export item records itself only after the gate opens.
        queue.QueueBackgroundWorkItem(async _ => { await gate.Task; done.Add("export"); }, new BackgroundTaskQueueArgs { Description = "Eksport wniosków" });
        // This item throws at once. The later item must still run.
        queue.QueueBackgroundWorkItem(_ => throw new InvalidOperationException("ERP offline"), new BackgroundTaskQueueArgs { Description = "Sprawdzenie ERP" });
        queue.QueueBackgroundWorkItem(_ => { done.Add("sync"); return Task.CompletedTask; }, new BackgroundTaskQueueArgs { Description = "Synchronizacja" });

        var client = await app.AdminClient();
        // While the first item is held, the list must include the failing item, which has not run
        // yet.
        var tasks = await client.GetStringAsync("/api/Values/tasks");
        Assert.Contains("Sprawdzenie ERP", tasks);
        // Opening the gate lets the queue run on.
        gate.SetResult();

        // Waits until both items that do not fail have recorded themselves.
        await Eventually(() => Task.FromResult(done.Count), n => n == 2);
        // They must run in queue order, with no entry from the failing item.
        Assert.Equal(["export", "sync"], done);
        // The task list is polled until it is an empty JSON array.
        Assert.Equal("[]", await Eventually(() => client.GetStringAsync("/api/Values/tasks"), t => t == "[]"));
    }
}
