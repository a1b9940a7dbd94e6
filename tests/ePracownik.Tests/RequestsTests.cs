/*
 * Integration tests that drive the running application over HTTP and read its database to check
 * request types, filing by owners and on their behalf, deputy and manager decisions, cancellation,
 * listing and printing, automatic acceptance, bonus workflows and exports to the ERP. Every test
 * first calls Staff, which waits for the ERP import and then grants roles and permissions only
 * where they are absent, so repeated calls across the collection add no duplicates. Most tests
 * then create their own uniquely named request type through Definition, file requests with File or
 * FileFor, and read the outcome from the database through a fresh scope. Background jobs run
 * through RunJob, and ERP exports through RunJobWithErp, which switches the company's UseErp flag
 * on only for the job's duration. Sent ERP payloads and mail are checked through the records
 * app.Kept returns.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Job;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ePracownik.Tests;

/// <summary>Leave and other requests: definitions, filing, acceptance, browsing, bonus attachments, recurring work and the ERP.</summary>
[Collection(nameof(ProgramCollection))]
public class RequestsTests(AppFactory app)
{
    /// <summary>
    /// Turns a month and day of a fixed year into Unix milliseconds at midnight UTC, the form the
    /// request endpoints take for StartDate and EndDate. For example, Day(3, 3) minus Day(3, 1) is
    /// 2 × 86,400,000 = 172,800,000 ms, and there is no time-zone shift because the offset is zero.
    /// </summary>
    private static long Day(int month, int day) => new DateTimeOffset(2027, month, day, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();

    /// <summary>The ERP's staff (Jan manages Anna and Piotr), able to sign in as employees; Jan also as a manager.</summary>
    private async Task<(string Jan, string Anna, string Piotr)> Staff(HttpClient admin)
    {
        (await admin.GetAsync("/api/Import/manually/wait")).EnsureSuccessStatusCode();
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
        // Keys the user ids by user name, and ToDictionaryAsync throws if one of the three names
        // appears in more than one row. The indexers below throw KeyNotFoundException if any of
        // them is missing.
        var ids = await context.ApplicationUserCompany.Where(c => c.UserName == "jan.kowalski" || c.UserName == "anna.nowak" || c.UserName == "piotr.wisniewski")
            .ToDictionaryAsync(c => c.UserName, c => c.ApplicationUserId);
        // Role ids are keyed by shortcut within the test company only, so roles[role] needs both
        // the "pracownik" and "kierownik" shortcuts to exist there.
        var roles = await context.ApplicationRoles.Where(r => r.CompanyId == Guid.Parse(app.CompanyId)).ToDictionaryAsync(r => r.Shortcut, r => r.Id);
        // The manager account gets both the employee and manager roles, the other two only the
        // employee role, and each pair is added only when the link table lacks it.
        foreach (var (user, role) in new[] { ("jan.kowalski", "pracownik"), ("jan.kowalski", "kierownik"), ("anna.nowak", "pracownik"), ("piotr.wisniewski", "pracownik") })
            if (!await context.ApplicationRoleApplicationUser.AnyAsync(r => r.ApplicationUserId == ids[user] && r.ApplicationRoleId == roles[role]))
                context.ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser { ApplicationUserId = ids[user], ApplicationRoleId = roles[role] });
        // FirstAsync throws if the permission role is missing. The permission is granted to jan
        // alone and scoped to the test company.
        var accept = await context.Roles.Where(r => r.Name == "canApplicationAccept").Select(r => r.Id).FirstAsync();
        if (!await context.AdditionalUserPermissions.AnyAsync(p => p.ApplicationUserId == ids["jan.kowalski"] && p.IdentityRoleId == accept))
            context.AdditionalUserPermissions.Add(new AdditionalUserPermission { ApplicationUserId = ids["jan.kowalski"], IdentityRoleId = accept, CompanyId = Guid.Parse(app.CompanyId) });
        // All the new role links and the permission are written in a single save before the user
        // cache is reloaded.
        await context.SaveChangesAsync();
        // The cache is reloaded after the save so that it sees the new role links, which the
        // polling loop below waits for.
        scope.ServiceProvider.GetRequiredService<IApplicationUserRepository>().ReloadCacheUsers();
        var cache = scope.ServiceProvider.GetRequiredService<ICache>();
        // Polls at most 80 times with 250 ms between tries, about 20 s in all, until the cached
        // user for piotr has at least one role link. The pattern "is not > 0" is true for a null
        // user and for a zero count alike. The loop ends either way and does not throw.
        for (var i = 0; i < 80 && cache.FindUser(ids["piotr.wisniewski"])?.ApplicationRoleApplicationUser.Count is not > 0; i++)
            await Task.Delay(250);
        return (ids["jan.kowalski"], ids["anna.nowak"], ids["piotr.wisniewski"]);
    }

    private Task<HttpClient> SignIn(string userName) => app.SignIn(userName);

    /// <summary>A day-based request type with mail to its acceptors and the ERP's leave event.</summary>
    private async Task<int> Definition(HttpClient admin, string name, int? autoAcceptInterval = null, int deputyAccess = 2, object[]? prints = null, bool isBonusApplication = false, int? hrComponent = null)
    {
        // The ERP event id is read in its own scope, which is disposed before the HTTP calls
        // below.
        int eventId;
        using (var scope = app.Services.CreateScope())
            eventId = await scope.ServiceProvider.GetRequiredService<IAppDbContext>().HrEventDefinitions.Where(e => e.Name == "Urlop wypoczynkowy").Select(e => e.Id).FirstAsync();
        // Each call creates a separate active category named after the type, and the response body
        // is read as the new category's id.
        var category = await (await admin.PostAsJsonAsync("/api/Application/category", new { Name = "Urlopy " + name, Active = true })).Content.ReadFromJsonAsync<int>();
        // UsePrint is true only when prints are passed, and HrData holds one element that
        // references the HR component only when hrComponent is given. The single attachment
        // definition with Size 5 is what J19 relies on: a 1024-byte file is accepted and a 6 ×
        // 1024-byte one is refused.
        var created = await admin.PostAsJsonAsync("/api/Application", new
        {
            Name = name, Shortcut = "UW", Description = name, Icon = "beach", Color = "#00aa00", SubstantiationDescription = "", ApplicationHeader = "", ApplicationFooter = "",
            CategoryId = category, DeputyAccess = deputyAccess, UseEmailService = true, HrEventDefinitionId = eventId, AutoAcceptInterval = autoAcceptInterval,
            UsePrint = prints != null, ApplicationPrints = prints ?? [],
            AttachmentDefinitions = new[] { new { Name = "Zaswiadczenie", Size = 5 } }, IsBonusApplication = isBonusApplication,
            HrData = hrComponent is null ? [] : new[] { new { Element = new { ElementId = hrComponent }, Description = "d" } },
        });
        // The response body is read as the new type's id without checking the status code.
        return await created.Content.ReadFromJsonAsync<int>();
    }

    private static async Task<int> File(HttpClient client, int definition, long start, long end)
    {
        // The JSON body carries no owner, and J15 shows that the owner becomes the signed-in user.
        // TermsAccepted is always sent as true here.
        var response = await client.PostAsJsonAsync("/api/UserApplication", new { ApplicationId = definition, StartDate = start, EndDate = end, Substantiation = "wypoczynek", TermsAccepted = true });
        return await response.Content.ReadFromJsonAsync<int>();
    }

    /// <summary>A request filed through the form, as someone filing for an employee does.</summary>
    private static Task<HttpResponseMessage> FileFor(HttpClient client, int definition, string owner, long start, long end, string? substantiation = "wypoczynek", string? deputy = null)
    {
        // Multipart form with an explicit OwnerId. Unlike File, it sends no TermsAccepted field,
        // and it returns the raw response so that callers can assert refusals.
        var form = new MultipartFormDataContent
        {
            { new StringContent(definition.ToString()), "ApplicationId" }, { new StringContent(owner), "OwnerId" },
            { new StringContent(start.ToString()), "StartDate" }, { new StringContent(end.ToString()), "EndDate" },
        };
        // Passing null leaves the Substantiation field out of the form entirely, which is the case
        // J15 expects to be refused.
        if (substantiation != null) form.Add(new StringContent(substantiation), "Substantiation");
        // DeputyId is added only when a deputy is given, so the required-deputy check sees no
        // field at all otherwise.
        if (deputy != null) form.Add(new StringContent(deputy), "DeputyId");
        return client.PostAsync("/api/UserApplication", form);
    }

    private async Task<List<UserApplication>> Requests(params int[] ids)
    {
        using var scope = app.Services.CreateScope();
        // Reads through a fresh scope without tracking, so the result shows what is stored now,
        // with each request's acceptance history included.
        return await scope.ServiceProvider.GetRequiredService<IAppDbContext>().UserApplications.Include(a => a.Acceptances)
            .Where(a => ids.Contains(a.Id)).OrderBy(a => a.Id).AsNoTracking().ToListAsync();
    }

    private async Task RunJob(Func<JobManager, Task> job)
    {
        using var scope = app.Services.CreateScope();
        // Each job gets its own scope. ActivatorUtilities resolves JobManager from the scope, or
        // builds it from the scope's services if it is not registered.
        await job(ActivatorUtilities.GetServiceOrCreateInstance<JobManager>(scope.ServiceProvider));
    }

    [Fact]
    public async Task J14_a_request_type_keeps_its_settings_and_is_offered_in_its_category()
    {
        var admin = await app.AdminClient();
        await Staff(admin);
        var id = await Definition(admin, "Urlop J14");

        // The type list must include the new type by its serialized camel-case name.
        Assert.Contains("\"name\":\"Urlop J14\"", await admin.GetStringAsync("/api/Application"));
        // A payload with only Name and UseBenefits set is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.PostAsJsonAsync("/api/Application", new { Name = "Zapomoga J14", UseBenefits = true })).StatusCode);
        var definition = await admin.GetFromJsonAsync<JsonElement>($"/api/Application/{id}");
        Assert.True(definition.GetProperty("useEmailService").GetBoolean());
        Assert.False(definition.GetProperty("timeRequired").GetBoolean());
        Assert.False(definition.GetProperty("showMap").GetBoolean());
        Assert.Equal("Zaswiadczenie", definition.GetProperty("attachmentDefinitions")[0].GetProperty("name").GetString());
        // The fetched definition is edited as raw JSON and sent back whole, so every field not
        // changed here round-trips unchanged.
        var edited = JsonNode.Parse(definition.GetRawText())!;
        edited["attachmentDefinitions"] = new JsonArray(new JsonObject { ["name"] = "Skierowanie", ["description"] = "od lekarza" });
        // Group issuing with no deputy field raises the deputy field to optional, as on creation.
        edited["allowGroupApplicationIssuing"] = true;
        // The value 1 is sent, but the read-back below expects 2, per the existing rule about
        // group issuing.
        edited["deputyAccess"] = 1;
        edited["showOnQuickAccessBar"] = true;
        // The update returns 204 with no body.
        Assert.Equal(HttpStatusCode.NoContent, (await admin.PutAsJsonAsync("/api/Application", edited)).StatusCode);
        // The quick access bar names the type in the portal's language ("ua" for Ukrainian), from the company's own
        // translation or the shared one, never from another company's.
        async Task<string?[]> Labels(string language) => (await admin.GetFromJsonAsync<JsonElement>($"/api/Application/QuickAccessBarIcons?Language={language}")).EnumerateArray().Select(a => a.GetProperty("label").GetString()).ToArray();
        await app.WithOtherCompany(async other =>
        {
            // A translation of the type's name in the English column is stored under the other
            // company.
            await app.Arrange(c => Task.FromResult(c.Translations.Add(new Domain.Translations.Translation { Key = "Urlop J14", NormalizedKey = "URLOP J14", English = "Leave elsewhere", CompanyId = other })));
            var english = await Labels("en");
            // The other company's translation is deleted before the assertion, so a failing
            // assertion still leaves no row behind for later tests.
            await app.Read(c => c.Translations.Where(t => t.CompanyId == other).ExecuteDeleteAsync());
            // The English label stays the untranslated type name because the only English
            // translation belongs to the other company.
            Assert.Contains("Urlop J14", english);
        });
        (await admin.PostAsJsonAsync("/api/Translation", new { Key = "Urlop J14", Ukrainian = "Відпустка J14", FromLanguage = "pl" })).EnsureSuccessStatusCode();
        Assert.Contains("Відпустка J14", await Labels("ua"));
        var saved = await admin.GetFromJsonAsync<JsonElement>($"/api/Application/{id}");
        Assert.Equal(2, saved.GetProperty("deputyAccess").GetInt32());
        var kept = saved.GetProperty("attachmentDefinitions");
        // The attachment list is replaced, not merged: "Zaswiadczenie" from creation is gone and
        // only the edited entry remains, with its name and description joined as shown.
        Assert.Equal(["Skierowanie: od lekarza"], kept.EnumerateArray().Select(a => $"{a.GetProperty("name")}: {a.GetProperty("description")}"));
        var bonus = await Definition(admin, "Premia J14", isBonusApplication: true);
        // The definition endpoint must report the bonus flag that was set at creation.
        Assert.True((await admin.GetFromJsonAsync<JsonElement>($"/api/Application/definition/{bonus}")).GetProperty("isBonusApplication").GetBoolean());
        // The ERP event list must include the event name that Definition looks up.
        Assert.Contains("Urlop wypoczynkowy", await admin.GetStringAsync("/api/Application/erp/event"));
        // A replacement rule set that fails partway keeps the element's rules as they were.
        object Rule(int application, string value) => new { ApplicationId = application, ElementId = 916, Values = new[] { new { Id = 916, Value = value, ElementId = 916 } } };
        // The first rule set, with the value "250", is stored and answered with 204.
        Assert.Equal(HttpStatusCode.NoContent, (await admin.PostAsJsonAsync($"/api/ApplicationHrItemDefaultValueRule/{id}/916", new[] { Rule(id, "250") })).StatusCode);
        // The second set starts with a valid rule but also carries one for the id offset by
        // 100000, a type this test did not create, and the whole call must fail.
        Assert.False((await admin.PostAsJsonAsync($"/api/ApplicationHrItemDefaultValueRule/{id}/916", new[] { Rule(id, "300"), Rule(id + 100000, "300") })).IsSuccessStatusCode);
        // After the failed replacement the stored rules still hold only "250", not the "300" of
        // the first rule in that set.
        Assert.Equal(["250"], (await admin.GetFromJsonAsync<JsonElement>($"/api/ApplicationHrItemDefaultValueRule/{id}")).EnumerateArray().Select(r => r.GetProperty("values")[0].GetProperty("value").GetString()));
    }

    [Fact]
    public async Task J15_leave_filed_by_employees_waits_for_their_manager_who_is_mailed()
    {
        var admin = await app.AdminClient();
        await AppFactory.UseStandInMail(admin);
        var (jan, anna, piotr) = await Staff(admin);
        var definition = await Definition(admin, "Urlop J15");

        // anna files for herself as JSON, while the admin files for piotr below through the form
        // with an explicit OwnerId.
        var annas = await File(await SignIn("anna.nowak"), definition, Day(3, 1), Day(3, 3));
        var piotrs = await (await FileFor(admin, definition, piotr, Day(3, 8), Day(3, 9))).Content.ReadFromJsonAsync<int>();

        // A leave overlapping only part of Anna's is a conflict.
        var check = await (await admin.PostAsJsonAsync("/api/UserApplication/multi-validation", new { UserIds = new[] { anna }, ApplicationId = definition, StartDate = Day(3, 2), EndDate = Day(3, 5) })).Content.ReadFromJsonAsync<JsonElement>();
        // One result is expected per user id sent, and the one for anna must report conflicting
        // days.
        Assert.True(check[0].GetProperty("conflictedDays").GetBoolean());

        // A request type with no ERP event doesn't break the conflict dates of the types that have one.
        var category = await (await admin.PostAsJsonAsync("/api/Application/category", new { Name = "Inne J15", Active = true })).Content.ReadFromJsonAsync<int>();
        (await admin.PostAsJsonAsync("/api/Application", new { Name = "Inny J15", Shortcut = "IN", Description = "d", Icon = "beach", Color = "#00aa00", SubstantiationDescription = "", ApplicationHeader = "", ApplicationFooter = "", CategoryId = category, DeputyAccess = 2, ApplicationPrints = Array.Empty<object>(), AttachmentDefinitions = Array.Empty<object>() })).EnsureSuccessStatusCode();
        (await admin.GetAsync($"/api/UserApplication/conflictDates/1/{anna}")).EnsureSuccessStatusCode();

        var filed = await Requests(annas, piotrs);
        // Both requests end up owned by the right users: the self-filed one through the signed-in
        // account and the other through OwnerId.
        Assert.Equal([anna, piotr], filed.Select(a => a.OwnerId));
        // Whichever way it was filed, each request's acceptor is the manager set up in Staff.
        Assert.All(filed, a => Assert.Equal(jan, a.AcceptanceUserId));
        Assert.All(filed, a => Assert.Equal(ApplicationStatus.Nowy, a.Status));

        // Mail for the company is sent only when this job runs.
        await RunJob(job => job.SendMailsTask(Guid.Parse(app.CompanyId)));
        // Exactly two mails, one per request, must go to the manager's address with the type's
        // name as subject.
        Assert.Equal(2, app.Kept("mail").Count(m => m.GetProperty("to")[0].GetString() == "jan.kowalski@example.com" && m.GetProperty("subject").GetString() == "Urlop J15"));
    }

    [Fact]
    public async Task J16_the_manager_accepts_one_request_and_rejects_another()
    {
        var admin = await app.AdminClient();
        var (jan, annaId, piotr) = await Staff(admin);
        // An HR item without an attachment, on an ERP component (element id) with neither mode nor decimal pipe.
        var name = AppFactory.Unique("Dodatek J16 ");
        // The component is tied to ERP element 916, and the response body is its id.
        var component = await (await admin.PostAsJsonAsync("/api/HrComponent", new { Name = name, Description = "d", PrintDescription = "d", Type = 0, ValueType = 0, ElementId = 916 })).Content.ReadFromJsonAsync<int>();
        // The type's HrData references the component, so requests of this type can carry values
        // for it.
        var definition = await Definition(admin, "Urlop J16", hrComponent: component);
        var anna = await SignIn("anna.nowak");
        // anna files the first request herself, naming piotr as deputy.
        var first = await (await FileFor(anna, definition, annaId, Day(4, 5), Day(4, 6), deputy: piotr)).Content.ReadFromJsonAsync<int>();
        (await admin.PutAsJsonAsync($"/api/UserApplicationHrValue/{first}", new { UserApplicationId = first, Values = new[] { new { HrComponentModelId = component, Value = "250", Guid = Guid.NewGuid() } } })).EnsureSuccessStatusCode();
        var second = await (await FileFor(admin, definition, annaId, Day(4, 12), Day(4, 13), deputy: piotr)).Content.ReadFromJsonAsync<int>();
        (await (await SignIn("piotr.wisniewski")).PutAsJsonAsync($"/api/UserApplication/acceptDeputy/{first}", new { Note = "ok" })).EnsureSuccessStatusCode();
        Assert.Equal(ApplicationStatus.AkceptacjaPrzelozonego, (await Requests(first))[0].Status);

        var manager = await SignIn("jan.kowalski");
        (await manager.PostAsJsonAsync($"/api/UserApplication/accept/{first}", new { Note = "ok" })).EnsureSuccessStatusCode();
        (await manager.PutAsJsonAsync($"/api/UserApplication/reject/{second}", new { Note = "nie" })).EnsureSuccessStatusCode();

        var decided = await Requests(first, second);
        // The first request is accepted and the second rejected, in id order.
        Assert.Equal([ApplicationStatus.Zaakceptowany, ApplicationStatus.Odrzucony], decided.Select(a => a.Status));
        // Both decisions are recorded in the history under the manager's id.
        Assert.All(decided, a => Assert.Contains(a.Acceptances, h => h.UserId == jan));
        // Only the accepted request is queued for sending to the ERP.
        Assert.Equal(ErpStatus.OczekiwanieNaWysylke, decided[0].ErpStatus);
        // SingleAsync asserts that exactly one deputy row exists for the first request.
        Assert.Equal(piotr, await app.Read(c => c.ApplicationUserDeputy.Where(d => d.ApplicationId == first).Select(d => d.UserId).SingleAsync()));
        // Acceptance copied the request's HR value onto anna's own component value, so exactly one
        // such value holds "250".
        Assert.Equal("250", await app.Read(c => c.HrComponentUserValue.Where(v => v.HrComponentUser.HrComponentModelId == component && v.HrComponentUser.ApplicationUserId == annaId).Select(v => v.Value).SingleAsync()));
        await RunJobWithErp(job => job.RunHrDataExportTask(Guid.Parse(app.CompanyId)));
        // The export must post the component by its name with the value "250" to the API endpoint.
        Assert.Contains(app.Kept("erp-" + HRComponentsValuesEndpoints.HRComponentsValuesAPI).SelectMany(e => e.GetProperty("Data").EnumerateArray()),
            d => d.GetProperty("ComponentName").GetString() == name && d.GetProperty("Value").GetString() == "250");

        // An e-mailed link whose token another installation signed decides nothing here.
        var link = new Microsoft.IdentityModel.JsonWebTokens.JsonWebTokenHandler().CreateToken(JsonSerializer.Serialize(new { type = 8, user_app = jan, comp = app.CompanyId, app = second.ToString(), @bool = 1, tk = 0 }),
            new Microsoft.IdentityModel.Tokens.SigningCredentials(new Microsoft.IdentityModel.Tokens.SymmetricSecurityKey(new byte[32]), "HS256"));
        // The token goes in the query string and the body names the same request. The client comes
        // from CreateClient and carries no sign-in, so the token is the only credential.
        var confirm = new HttpRequestMessage(HttpMethod.Get, $"/api/UserApplication/Confirm?tk={link}") { Content = JsonContent.Create(new { Type = 8, ApplicationUserId = jan, app.CompanyId, ApplicationLineId = second }) };
        // The link is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await app.CreateClient().SendAsync(confirm)).StatusCode);
    }

    [Fact]
    public async Task J17_requests_are_listed_and_shown_with_their_details()
    {
        var admin = await app.AdminClient();
        var (_, _, piotr) = await Staff(admin);
        // A single print template whose placeholders the PDF check below expects to be filled.
        var definition = await Definition(admin, "Urlop J17", prints: [new { Name = "Wniosek", PrintHtml = "<p>Wniosek [UserOwnerName] z dnia [ApplicationDate]</p>" }]);
        // Both employees file for the same two days, so the calendar count below is 2.
        var first = await File(await SignIn("anna.nowak"), definition, Day(5, 3), Day(5, 4));
        var second = await File(await SignIn("piotr.wisniewski"), definition, Day(5, 3), Day(5, 4));

        var list = await admin.GetStringAsync("/api/UserApplication");
        // The trailing comma keeps one id from matching another that merely starts with it; for
        // example, id 12 would otherwise match "id":123.
        Assert.Contains($"\"id\":{first},", list);
        Assert.Contains($"\"id\":{second},", list);
        // Rows are filtered to this type, and the limit of 5 covers both requests.
        var table = await admin.GetFromJsonAsync<List<JsonElement>>($"/api/UserApplication/Table?applicationTypeId={definition}&limit=5");
        // The owner names are sorted before comparing, so the row order in the table does not
        // matter.
        Assert.Equal(["Anna Nowak", "Piotr Wisniewski"], table!.Select(r => r.GetProperty("ownerName").GetString()).Order());
        var details = await admin.GetFromJsonAsync<JsonElement>($"/api/UserApplication/{second}/Details");
        Assert.Equal("Urlop J17", details.GetProperty("applicationName").GetString());
        Assert.Equal(piotr, details.GetProperty("ownerId").GetString());
        var print = await admin.GetAsync($"/api/UserApplication/Print/{second}/0");
        Assert.Equal("application/pdf", print.Content.Headers.ContentType?.MediaType);
        // The download name is the type's name and the request id joined by an underscore, sent as
        // the RFC 5987 filename* value.
        Assert.Equal($"Urlop J17_{second}.pdf", print.Content.Headers.ContentDisposition?.FileNameStar);
        using var pdf = UglyToad.PdfPig.PdfDocument.Open(await print.Content.ReadAsByteArrayAsync());
        // The PDF's words joined by spaces must be the template with the owner's name filled in
        // surname first and the filing day as today in yyyy-MM-dd.
        Assert.Equal($"Wniosek Wisniewski Piotr z dnia {DateTime.Today:yyyy-MM-dd}", string.Join(" ", pdf.GetPage(1).GetWords()));
        // Flattens the series of every calendar entry into a single sequence of day points.
        var calendar = (await admin.GetFromJsonAsync<JsonElement>("/api/UserApplication/calendar")).EnumerateArray().SelectMany(w => w.GetProperty("series").EnumerateArray());
        // Both requests cover that day, so its point counts 2.
        Assert.Equal(2, calendar.Single(d => d.GetProperty("date").GetInt64() == Day(5, 3)).GetProperty("value").GetInt32());
    }

    [Fact]
    public async Task J37_the_overtime_balance_on_a_request_is_the_owner_s_balance_account()
    {
        var admin = await app.AdminClient();
        var (_, anna, _) = await Staff(admin);
        var definition = await Definition(admin, "Odbior nadgodzin J37");
        // The response body is read as the new component's id.
        var component = await (await admin.PostAsJsonAsync("/api/HrComponent", new { Name = "Saldo nadgodzin J37", Description = "d", PrintDescription = "d", Type = 2, ValueType = 0 })).Content.ReadFromJsonAsync<int>();
        (await admin.PutAsJsonAsync($"/api/HrComponent/{component}", new { Id = component, Name = "Saldo nadgodzin J37", Description = "d", PrintDescription = "d", ValueType = 0, RoleIds = new[] { new { Id = await app.AdminRole(), Source = 0 } } })).EnsureSuccessStatusCode();
        (await admin.PostAsJsonAsync("/api/ApplicationUser/hrComponent/contact/value", new { HrComponentId = component, UserId = anna, Values = new[] { new { Key = "", Value = "12,5" } } })).EnsureSuccessStatusCode();
        // The type's balance account is stored data, as no form sets it.
        await app.Arrange(async c => (await c.Applications.FirstAsync(a => a.Id == definition)).OvertimeBalanceAccountId = component);
        // The type was changed directly in the database, so its cache entry is reloaded. Otherwise
        // the balance lookup would be served from the cached type without the account.
        using (var scope = app.Services.CreateScope())
            await scope.ServiceProvider.GetRequiredService<ICacheService<Domain.Application, ApplicationBase>>()
                .LoadByCondition(a => a.Id == definition, scope.ServiceProvider.GetRequiredService<IAppDbContext>());

        var balance = await admin.GetFromJsonAsync<JsonElement>($"/api/UserApplication/overtime-balance?applicationId={definition}&userId={anna}&day=2027-03-01");
        // The stored "12,5" comes back as "12.5", with a decimal point.
        Assert.Equal("12.5", balance.GetProperty("balance").GetString());
    }

    [Fact]
    public async Task J18_a_request_past_its_acceptance_time_is_accepted_by_the_importer()
    {
        var admin = await app.AdminClient();
        await Staff(admin);
        // An acceptance interval of 1 makes requests of this type eligible for automatic
        // acceptance once they are old enough.
        var definition = await Definition(admin, "Urlop J18", autoAcceptInterval: 1);
        var overdue = await File(await SignIn("anna.nowak"), definition, Day(6, 7), Day(6, 8));
        var recent = await File(await SignIn("piotr.wisniewski"), definition, Day(6, 7), Day(6, 8));
        // Only the first request is backdated. The second keeps its fresh creation time and serves
        // as the control.
        await Age(overdue);

        await RunJob(job => job.ApplicationAutoAcceptTask());

        var after = await Requests(overdue, recent);
        Assert.Equal(ApplicationStatus.Zaakceptowany, after[0].Status);
        // The fresh request is not accepted by the same run.
        Assert.NotEqual(ApplicationStatus.Zaakceptowany, after[1].Status);
    }

    [Fact]
    public async Task J18_an_overdue_request_waits_for_its_deputy()
    {
        var admin = await app.AdminClient();
        var (_, _, piotr) = await Staff(admin);
        var definition = await Definition(admin, "Urlop J18 zastepca", autoAcceptInterval: 1);
        // Filed as JSON with a deputy and without TermsAccepted.
        var response = await (await SignIn("anna.nowak")).PostAsJsonAsync("/api/UserApplication",
            new { ApplicationId = definition, StartDate = Day(12, 6), EndDate = Day(12, 7), Substantiation = "wypoczynek", DeputyId = piotr });
        var request = await response.Content.ReadFromJsonAsync<int>();
        // The request is made overdue just as in the test above, so the only difference is the
        // deputy.
        await Age(request);

        await RunJob(job => job.ApplicationAutoAcceptTask());

        var after = (await Requests(request))[0];
        Assert.Equal(piotr, after.DeputyId);
        // The deputy is still recorded, and the overdue request is not accepted because the deputy
        // has not decided.
        Assert.NotEqual(ApplicationStatus.Zaakceptowany, after.Status);
    }

    private async Task Age(int request)
    {
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
        (await context.UserApplications.FirstAsync(a => a.Id == request)).Created = DateTime.Now.AddHours(-2);
        await context.SaveChangesAsync();
        // The request cache entry is reloaded after the save, so readers of the cache see the
        // backdated creation time as well.
        await scope.ServiceProvider.GetRequiredService<ICacheService<UserApplication, UserApplicationCacheModel>>().LoadByCondition(a => a.Id == request, context);
    }

    [Fact]
    public async Task J22_a_bonus_line_attachment_is_downloaded_through_its_own_request_only()
    {
        var admin = await app.AdminClient();
        var (_, _, piotr) = await Staff(admin);
        var definition = await Definition(admin, "Urlop J22");
        var (annaClient, piotrClient) = (await SignIn("anna.nowak"), await SignIn("piotr.wisniewski"));
        var annas = await File(annaClient, definition, Day(9, 13), Day(9, 14));
        var piotrs = await File(piotrClient, definition, Day(9, 15), Day(9, 16));
        // A board-only bonus workflow for the ninth month of the year.
        var workflow = Domain.BonusWorkflow.BonusWorkflowData.Create(2027, 9, Domain.BonusWorkflow.BonusWorkflowPath.BoardOnly, false, false);
        // The workflow belongs to piotr's request, and that is the only request through which its
        // attachment may be fetched.
        workflow.UserApplicationId = piotrs;
        var line = Domain.BonusWorkflow.BonusWorkflowLine.Create(piotr, 10);
        // Three bytes with their size of 3, so the download below can be compared byte for byte.
        line.AddAttachment(Domain.BonusWorkflow.BonusWorkflowLineAttachment.Create([1, 2, 3], 3, "premia.pdf", "application/pdf", piotr));
        workflow.AddLine(line);
        await app.Arrange(c => Task.FromResult(c.BonusWorkflowData.Add(workflow)));
        // The attachment id is read only after the workflow has been added through Arrange.
        var attachment = line.Attachments.Single().Id;
        // The owner's own request returns exactly the stored bytes.
        Assert.Equal([1, 2, 3], await piotrClient.GetByteArrayAsync($"/api/UserApplication/{piotrs}/bonus-workflow/attachment/{attachment}/download"));
        // Anna's own request opens no attachment of Piotr's bonus.
        Assert.Equal(HttpStatusCode.NotFound, (await annaClient.GetAsync($"/api/UserApplication/{annas}/bonus-workflow/attachment/{attachment}/download")).StatusCode);
    }

    [Fact]
    public async Task J22_a_bonus_workflow_held_by_hr_in_the_board_s_place_is_finalized()
    {
        var admin = await app.AdminClient();
        var (_, _, piotr) = await Staff(admin);
        // The admin files the bonus request on piotr's behalf through the form.
        var piotrs = await (await FileFor(admin, await Definition(admin, "Premia J22"), piotr, Day(10, 4), Day(10, 5))).Content.ReadFromJsonAsync<int>();
        var workflow = Domain.BonusWorkflow.BonusWorkflowData.Create(2027, 10, Domain.BonusWorkflow.BonusWorkflowPath.BoardOnly, true, true);
        workflow.UserApplicationId = piotrs;
        var line = Domain.BonusWorkflow.BonusWorkflowLine.Create(piotr, 10);
        // The board's bonus percent is 5, which the finalization below must keep.
        line.SetBoardBonusPercent(5, null);
        workflow.AddLine(line);
        // The workflow level is set through the change tracker's property entry, not a setter, so
        // it is stored as the level where HR stands in for the board.
        await app.Arrange(c => Task.FromResult(c.Add(workflow).Property(nameof(workflow.CurrentWorkflowLevel)).CurrentValue = Domain.BonusWorkflow.BonusWorkflowLevel.HrSubstituteForBoard));
        var manager = await SignIn("jan.kowalski");
        // At this level an ordinary accept is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await manager.PostAsJsonAsync($"/api/UserApplication/{piotrs}/bonus-workflow/accept", new { })).StatusCode);
        (await manager.PostAsJsonAsync($"/api/UserApplication/{piotrs}/bonus-workflow/finalize", new { Lines = Array.Empty<object>() })).EnsureSuccessStatusCode();
        // Exactly one finalized workflow exists for the request, and its single line's final
        // percent is the board's 5.
        Assert.Equal(5m, await app.Read(c => c.BonusWorkflowData.Where(w => w.UserApplicationId == piotrs && w.FinalizedAt != null).Select(w => w.Lines.Single().FinalBonusPercent).SingleAsync()));
    }

    [Fact]
    public async Task J20_accepted_requests_are_exported_to_the_erp()
    {
        var admin = await app.AdminClient();
        var (jan, _, _) = await Staff(admin);
        var definition = await Definition(admin, "Urlop J20");
        var request = await File(await SignIn("anna.nowak"), definition, Day(7, 5), Day(7, 9));
        // The acceptance is not checked here; the export below is what the test asserts.
        await (await SignIn("jan.kowalski")).PostAsJsonAsync($"/api/UserApplication/accept/{request}", new { Note = "ok" });
        await RunJobWithErp(job => job.RunApplicationExportTask(Guid.Parse(app.CompanyId)));

        // Across all posts the ERP endpoint received, exactly one item must carry this request's
        // id.
        var sent = app.Kept("erp-Applications").SelectMany(e => e.GetProperty("Data").EnumerateArray()).Single(i => i.GetProperty("EPracownikId").GetInt32() == request);
        // The item names anna by the ERP employee id 1002.
        Assert.Equal(1002, sent.GetProperty("EmployeeId").GetInt32());
        // After a successful export the request's ERP status moves to the state the test asserts.
        Assert.Equal(ErpStatus.PobranyZErp, (await Requests(request))[0].ErpStatus);
    }

    [Fact]
    public async Task J15_a_missing_substantiation_or_required_deputy_refuses_the_request()
    {
        var admin = await app.AdminClient();
        var (_, anna, piotr) = await Staff(admin);
        // The default deputyAccess of 2 is used, so only the substantiation check can refuse here.
        var optionalDeputy = await Definition(admin, "Urlop J15 uzasadnienie");
        // With deputyAccess 0 a request without a deputy must be refused.
        var requiredDeputy = await Definition(admin, "Urlop J15 zastepca", deputyAccess: 0);

        // The form leaves the substantiation field out entirely.
        var noSubstantiation = await FileFor(admin, optionalDeputy, anna, Day(8, 2), Day(8, 3), substantiation: null);
        Assert.Equal(HttpStatusCode.BadRequest, noSubstantiation.StatusCode);
        // The refusal's body must mention the missing substantiation.
        Assert.Contains("uzasadnienia", await noSubstantiation.Content.ReadAsStringAsync());
        // The substantiation is present this time, so only the missing deputy can cause the
        // refusal.
        var noDeputy = await FileFor(admin, requiredDeputy, anna, Day(8, 9), Day(8, 10));
        Assert.Equal(HttpStatusCode.BadRequest, noDeputy.StatusCode);
        // The refusal's body must name the deputy field.
        Assert.Contains("Zastępca", await noDeputy.Content.ReadAsStringAsync());

        // The same days are filed again with a deputy, which is accepted, and the deputy is stored
        // on the request.
        var withDeputy = await (await FileFor(admin, requiredDeputy, anna, Day(8, 9), Day(8, 10), deputy: piotr)).Content.ReadFromJsonAsync<int>();
        Assert.Equal(piotr, (await Requests(withDeputy))[0].DeputyId);
    }

    [Fact]
    public async Task J16_only_the_acceptor_may_accept()
    {
        var admin = await app.AdminClient();
        await Staff(admin);
        var definition = await Definition(admin, "Urlop J16 kolega");
        var request = await File(await SignIn("anna.nowak"), definition, Day(9, 6), Day(9, 7));

        var colleague = await SignIn("piotr.wisniewski");
        // A colleague who is not the request's acceptor gets 403.
        Assert.Equal(HttpStatusCode.Forbidden, (await colleague.PostAsJsonAsync($"/api/UserApplication/accept/{request}", new { Note = "ok" })).StatusCode);
        // The refused attempt leaves the request new.
        Assert.Equal(ApplicationStatus.Nowy, (await Requests(request))[0].Status);
    }

    [Fact]
    public async Task J16_an_employee_cancels_her_pending_requests_together()
    {
        var admin = await app.AdminClient();
        await Staff(admin);
        var definition = await Definition(admin, "Urlop J16 anulowanie");
        var anna = await SignIn("anna.nowak");
        var first = await File(anna, definition, Day(11, 8), Day(11, 9));
        var second = await File(anna, definition, Day(11, 15), Day(11, 16));
        var manager = await SignIn("jan.kowalski");
        // Only the body is checked here, for a 403 status inside it, not the response's own status
        // code.
        Assert.Contains("\"status\":403", await (await manager.PutAsJsonAsync($"/api/UserApplication/{first}/Cancel", new { UserApplicationId = first, Note = "nie" })).Content.ReadAsStringAsync());

        (await anna.PutAsJsonAsync("/api/UserApplication/cancel/range", new { Ids = new[] { first, second }, Note = "zmiana planow" })).EnsureSuccessStatusCode();

        // Cancelling the range as the owner sets both requests to cancelled.
        Assert.All(await Requests(first, second), a => Assert.Equal(ApplicationStatus.Anulowany, a.Status));
    }

    [Fact]
    public async Task J19_a_request_the_erp_refused_goes_back_to_the_erp_queue()
    {
        var admin = await app.AdminClient();
        var (_, _, piotr) = await Staff(admin);
        var definition = await Definition(admin, "Urlop J19");
        var refused = await File(await SignIn("anna.nowak"), definition, Day(10, 4), Day(10, 5));
        var pending = await File(await SignIn("piotr.wisniewski"), definition, Day(10, 4), Day(10, 5));
        var manager = await SignIn("jan.kowalski");
        // Both requests are accepted, so both are queued for the ERP before one of them is marked
        // as refused below.
        foreach (var id in new[] { refused, pending })
            (await manager.PostAsJsonAsync($"/api/UserApplication/accept/{id}", new { Note = "ok" })).EnsureSuccessStatusCode();
        using (var scope = app.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            var request = await context.UserApplications.FirstAsync(a => a.Id == refused);
            // The ERP refusal is written directly, with its error message.
            request.ErpStatus = ErpStatus.BladWyslania;
            request.ErpError = "Unknown employee";
            await context.SaveChangesAsync();
        }

        // Resending is allowed only for the request in the error state and answers 204.
        Assert.Equal(HttpStatusCode.NoContent, (await admin.GetAsync($"/api/UserApplication/resend/{refused}")).StatusCode);
        // The other request is not in error, so resending it is refused with 403, even for the
        // admin.
        Assert.Equal(HttpStatusCode.Forbidden, (await admin.GetAsync($"/api/UserApplication/resend/{pending}")).StatusCode);
        // The HR values the request gave its owner go back to the ERP queue.
        var component = await (await admin.PostAsJsonAsync("/api/HrComponent", new { Name = "Dodatek J19", Description = "d", PrintDescription = "d", Type = 2, ValueType = 0 })).Content.ReadFromJsonAsync<int>();
        (await admin.PutAsJsonAsync($"/api/HrComponent/{component}", new { Id = component, Name = "Dodatek J19", Description = "d", PrintDescription = "d", ValueType = 0, RoleIds = new[] { new { Id = await app.AdminRole(), Source = 0 } } })).EnsureSuccessStatusCode();
        (await admin.PostAsJsonAsync("/api/ApplicationUser/hrComponent/contact/value", new { HrComponentId = component, UserId = piotr, Values = new[] { new { Key = "", Value = "500" } } })).EnsureSuccessStatusCode();
        // The HR value is tied to the pending request, so sending its values again has something
        // to re-queue.
        await app.Arrange(c => Task.FromResult(c.UserApplicationHrValues.Add(new UserApplicationHrValue { UserApplicationId = pending, HrComponentModelId = component, Value = "500" })));
        // The owner of the other request is refused with 403.
        Assert.Equal(HttpStatusCode.Forbidden, (await (await SignIn("anna.nowak")).PostAsync($"/api/UserApplication/{pending}/send-hr-values-again", null)).StatusCode);
        (await admin.PostAsync($"/api/UserApplication/{pending}/send-hr-values-again", null)).EnsureSuccessStatusCode();
        // The owner's value for the component is queued for posting to the ERP again.
        Assert.Equal(ErpSynchronizationStatus.NeedToBePostedToErp, await app.Read(c => c.HrComponentUserValue.Where(v => v.HrComponentUser.HrComponentModelId == component).Select(v => v.ErpStatus).SingleAsync()));
        // The refused request is back in the ERP queue after the resend, and the pending one still
        // is.
        Assert.All(await Requests(refused, pending), a => Assert.Equal(ErpStatus.OczekiwanieNaWysylke, a.ErpStatus));
        // A replacement attachment over the definition's size limit keeps the file already attached.
        var attachmentDefinition = await app.Read(c => c.AttachmentDefinitions.Where(d => d.ApplicationId == definition).Select(d => d.Id).SingleAsync());
        // Posts a zero-filled file of the given size as an attachment of the pending request,
        // under its type's only attachment definition.
        Task<HttpResponseMessage> Attach(int size) => admin.PostAsync($"/api/UserApplicationHrValue/attachment/{pending}/{attachmentDefinition}/{component}/0/0",
            new MultipartFormDataContent { { new ByteArrayContent(new byte[size]), "file", "zaswiadczenie.pdf" } });
        // 1024 bytes is within the limit and answers 204.
        Assert.Equal(HttpStatusCode.NoContent, (await Attach(1024)).StatusCode);
        // 6 × 1024 bytes is over the limit from Definition, and the call fails.
        Assert.False((await Attach(6 * 1024)).IsSuccessStatusCode);
        // Only the first file remains, at 1024 bytes.
        Assert.Equal([1024L], await app.Read(c => c.UserApplicationHrValueAttachments.Where(a => a.UserApplicationId == pending).Select(a => a.Size).ToListAsync()));
        // A settlement item approved by its last acceptor, with no manager above, is accepted.
        var item = new UserApplicationHrItem(Guid.Parse(app.CompanyId), null) { UserId = piotr, UserApplicationId = pending, Value = "100", Status = UserApplicationHrItemStatus.InProgress, AcceptanceUserId = await app.AdminId() };
        item.AcceptanceQueue.Add(new UserApplicationHrItemAcceptanceQueue { Type = ApplicationAcceptanceType.Structure });
        await app.Arrange(c => Task.FromResult(c.UserApplicationHrItems.Add(item)));
        using (var scope = app.Services.CreateScope())
        {
            // The repository's changes are saved through the context taken from the same scope.
            await scope.ServiceProvider.GetRequiredService<IUserApplicationRepository>().AcceptHrItem(item.Id, item.AcceptanceUserId);
            await scope.ServiceProvider.GetRequiredService<IAppDbContext>().SaveChangesAsync();
        }
        // With no acceptor above, the item ends up accepted.
        Assert.Equal(UserApplicationHrItemStatus.Accepted, await app.Read(c => c.UserApplicationHrItems.Where(i => i.Id == item.Id).Select(i => i.Status).SingleAsync()));
    }

    [Fact]
    public async Task J16_an_acceptor_approves_and_rejects_by_the_request_id()
    {
        var admin = await app.AdminClient();
        var (jan, _, _) = await Staff(admin);
        // This permission is given to the manager before the decisions below are taken.
        await Grant(jan, "canApplicationErpEmailNotify");
        var definition = await Definition(admin, "Urlop J16 decyzja");
        var anna = await SignIn("anna.nowak");
        var first = await File(anna, definition, Day(2, 8), Day(2, 9));
        var second = await File(anna, definition, Day(2, 15), Day(2, 16));

        var manager = await SignIn("jan.kowalski");
        // The id in the route and the one in the body differ, and the call is refused with 403.
        Assert.Equal(HttpStatusCode.Forbidden, (await manager.PutAsJsonAsync($"/api/UserApplication/{first}/Approve", new { UserApplicationId = second, Note = "ok" })).StatusCode);
        (await manager.PutAsJsonAsync($"/api/UserApplication/{first}/Approve", new { UserApplicationId = first, Note = "ok" })).EnsureSuccessStatusCode();
        (await manager.PutAsJsonAsync($"/api/UserApplication/{second}/Reject", new { UserApplicationId = second, Note = "nie" })).EnsureSuccessStatusCode();

        // The first request is accepted and the second rejected, in id order.
        Assert.Equal([ApplicationStatus.Zaakceptowany, ApplicationStatus.Odrzucony], (await Requests(first, second)).Select(a => a.Status));
    }

    private async Task Grant(string user, string permission)
    {
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
        // FirstAsync throws if no role has this permission name.
        var role = await context.Roles.Where(r => r.Name == permission).Select(r => r.Id).FirstAsync();
        // The permission is added only when the user lacks it, so granting twice leaves a single
        // row.
        if (!await context.AdditionalUserPermissions.AnyAsync(p => p.ApplicationUserId == user && p.IdentityRoleId == role))
            context.AdditionalUserPermissions.Add(new AdditionalUserPermission { ApplicationUserId = user, IdentityRoleId = role, CompanyId = Guid.Parse(app.CompanyId) });
        await context.SaveChangesAsync();
        // The user cache is reloaded so that it sees the new permission. Unlike Staff, this helper
        // does not wait for the reload.
        scope.ServiceProvider.GetRequiredService<IApplicationUserRepository>().ReloadCacheUsers();
    }

    [Fact]
    public async Task J20_accepted_settlement_items_are_sent_to_the_erp()
    {
        var admin = await app.AdminClient();
        var (_, anna, piotr) = await Staff(admin);
        var definition = await Definition(admin, "Urlop J20 pozycje");
        var requests = new[] { await File(await SignIn("anna.nowak"), definition, Day(7, 19), Day(7, 20)), await File(await SignIn("piotr.wisniewski"), definition, Day(7, 19), Day(7, 20)) };
        var items = new List<UserApplicationHrItem>();
        using (var scope = app.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            // One accepted item per request, with the values "120" and "80", each already waiting
            // to be sent to the ERP.
            foreach (var (request, owner, value) in new[] { (requests[0], anna, "120"), (requests[1], piotr, "80") })
                items.Add(context.UserApplicationHrItems.Add(new UserApplicationHrItem(Guid.Parse(app.CompanyId), null)
                    { UserId = owner, UserApplicationId = request, Value = value, Status = UserApplicationHrItemStatus.Accepted, EventErpStatus = ErpStatus.OczekiwanieNaWysylke }).Entity);
            // Both items are written in a single save before the export job runs.
            await context.SaveChangesAsync();
        }
        await RunJobWithErp(job => job.RunSettlementHrItemsExportTask(Guid.Parse(app.CompanyId)));

        // Here each kept post's Data is a single object, not an array, and only the posts for this
        // test's items are taken.
        var sent = app.Kept("erp-HrItemImport").Select(e => e.GetProperty("Data")).Where(d => items.Any(i => i.Id == d.GetProperty("Id").GetInt32())).ToList();
        // The values come out in the order they were posted: anna's first, then piotr's.
        Assert.Equal(["120", "80"], sent.Select(d => d.GetProperty("Value").GetString()));
        Assert.Equal([anna, piotr], sent.Select(d => d.GetProperty("UserId").GetString()));
    }

    [Fact]
    public async Task J20_hr_values_queued_for_the_erp_are_sent()
    {
        var admin = await app.AdminClient();
        var (_, anna, piotr) = await Staff(admin);
        // Each value is queued for a different endpoint.
        var (name, component) = await ExportHrValues(admin, (anna, "300", HRComponentsValuesEndpoints.HRComponentsValuesAPI), (piotr, "400", HRComponentsValuesEndpoints.HRComponentsValues));

        // The API endpoint takes each value by its id, the other one a pack of values by a grouping number.
        IEnumerable<(int, int, string?)> Sent(HRComponentsValuesEndpoints endpoint) => app.Kept("erp-" + endpoint).SelectMany(e => e.GetProperty("Data").EnumerateArray())
            .Where(d => d.GetProperty("ComponentName").GetString() == name).Select(d => (d.GetProperty("LanreRexId").GetInt32(), d.GetProperty("EmployeeId").GetInt32(), d.GetProperty("Value").GetString()));
        // On the API endpoint only the employee and value are compared, since that endpoint
        // identifies each value by its own id.
        Assert.Equal((1002, "300"), Sent(HRComponentsValuesEndpoints.HRComponentsValuesAPI).Select(d => (d.Item2, d.Item3)).Single());
        // The other endpoint gets a single item carrying grouping number 1, piotr's ERP employee
        // id 1003, and "400".
        Assert.Equal((1, 1003, "400"), Sent(HRComponentsValuesEndpoints.HRComponentsValues).Single());
        // After the export every value of the component is marked as having nothing to send.
        using (var scope = app.Services.CreateScope())
            Assert.All(await scope.ServiceProvider.GetRequiredService<IAppDbContext>().HrComponentUserValue.Where(v => v.HrComponentUser.HrComponentModelId == component).ToListAsync(),
                v => Assert.Equal(ErpSynchronizationStatus.NothingToSend, v.ErpStatus));
    }

    [Fact]
    public async Task J20_hr_value_packs_of_two_employees_go_out_under_their_own_grouping_numbers()
    {
        var admin = await app.AdminClient();
        var (jan, _, piotr) = await Staff(admin);
        // Both values go to the endpoint that groups values, which is what makes the grouping
        // numbers comparable.
        var (name, _) = await ExportHrValues(admin, (jan, "500", HRComponentsValuesEndpoints.HRComponentsValues), (piotr, "400", HRComponentsValuesEndpoints.HRComponentsValues));

        // Replies are matched by the grouping number, so two packs under one number would share one reply.
        var sent = app.Kept("erp-" + HRComponentsValuesEndpoints.HRComponentsValues).SelectMany(e => e.GetProperty("Data").EnumerateArray())
            .Where(d => d.GetProperty("ComponentName").GetString() == name).Select(d => d.GetProperty("LanreRexId").GetInt32()).ToList();
        // One item per employee.
        Assert.Equal(2, sent.Count);
        // Each pack must carry its own grouping number.
        Assert.NotEqual(sent[0], sent[1]);
    }

    /// <summary>Makes an HR component, queues the given values of it for the ERP and runs the HR data export.</summary>
    private async Task<(string Name, int Component)> ExportHrValues(HttpClient admin, params (string User, string Value, HRComponentsValuesEndpoints Endpoint)[] values)
    {
        // Six hex characters of a new Guid keep component names apart between runs and tests.
        var name = "Premia J20 " + Guid.NewGuid().ToString("N")[..6];
        var component = await (await admin.PostAsJsonAsync("/api/HrComponent", new { Name = name, Description = name, PrintDescription = name, Type = 0, ValueType = 0 })).Content.ReadFromJsonAsync<int>();
        using (var scope = app.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            foreach (var (user, value, endpoint) in values)
            {
                // Each user gets an entry for the component with the given value and a start date
                // in the fixed year.
                var entry = context.HrComponentUser.Add(new HrComponentUser(component, user, value, null, new DateTime(2027, 1, 1))).Entity;
                (entry.Values.Single().ErpStatus, entry.Values.Single().ErpEndpoint) = (ErpSynchronizationStatus.NeedToBePostedToErp, endpoint);
            }
            // All queued values are saved before the export job starts.
            await context.SaveChangesAsync();
        }
        // The export runs with ERP use on, which RunJobWithErp switches off again afterwards.
        await RunJobWithErp(job => job.RunHrDataExportTask(Guid.Parse(app.CompanyId)));
        return (name, component);
    }

    /// <summary>Runs a job with the company's ERP use switched on, and switches it off again.</summary>
    private async Task RunJobWithErp(Func<JobManager, Task> job)
    {
        // ERP use is switched on only around the job, since the company row is shared by the whole
        // collection.
        await SetUseErp(true);
        try
        {
            // If the job throws, the exception still propagates after the finally block has run.
            await RunJob(job);
        }
        finally
        {
            // Runs even when the job fails, so later tests see ERP use off.
            await SetUseErp(false);
        }
    }

    private async Task SetUseErp(bool value)
    {
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
        (await context.Companies.FirstAsync(c => c.Id == Guid.Parse(app.CompanyId))).UseErp = value;
        await context.SaveChangesAsync();
    }
}
