/*
 * Integration tests that drive the running program through its HTTP API with an admin client and
 * then check the outcome in JSON responses or straight in the database, through a scoped
 * IAppDbContext or app.Read. They cover payroll import and payslips, the payroll layout editor,
 * news posts, notifications, lent equipment, push tokens, canteen meal import and broker calls.
 * The tests share one program instance and database through the xUnit collection. For that reason
 * they tag the names they create, restore any company setting they change, and use
 * WithOtherCompany to build cross-company cases. The second class runs under the licensed fixture,
 * where signing in starts a broker registration.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ePracownik.Tests;

/// <summary>Payroll, news, notifications, equipment and canteen jobs run through the program.</summary>
[Collection(nameof(ProgramCollection))]
public class CompanyTests(AppFactory app)
{
    /// <summary>
    /// Turns a non-success response into an HttpRequestException so a test fails at the failing
    /// call. It then reads the body as the int id that the create endpoints return.
    /// </summary>
    private static async Task<int> Id(HttpResponseMessage response)
    {
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<int>();
    }

    /// <summary>
    /// Format "N" gives 32 hex digits with no dashes, and the first 8 are kept. These are appended
    /// to titles and names so that rows from this run differ from rows left by earlier runs, and
    /// queries can filter to them.
    /// </summary>
    private static string Tag() => Guid.NewGuid().ToString("N")[..8];

    [Fact]
    public async Task J41_payroll_is_imported_from_the_erp()
    {
        // The manual import must answer 204 No Content before the test changes the company's
        // integrator below.
        var client = await app.AdminClient();
        Assert.Equal(HttpStatusCode.NoContent, (await client.GetAsync("/api/Import/manually/wait")).StatusCode);
        // The scope, and the context it provides, must outlive the try block, because the finally
        // block saves the restored integrator through the same tracked company entity.
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        var company = await context.Companies.SingleAsync(c => c.Id == Guid.Parse(app.CompanyId));
        // The current integrator is kept here so the finally block can put it back, even when an
        // assertion fails.
        var integrator = company.IntegratorType;
        company.IntegratorType = Domain.Enums.IntegratorType.Optima;
        // The HR component with element id 1 is only added when missing, so reruns against the
        // same database don't create a second one.
        if (!await context.HrComponents.AnyAsync(c => c.CompanyId == company.Id && c.ElementId == 1))
            context.HrComponents.Add(new Domain.HrComponentModel { CompanyId = company.Id, ElementId = 1, Name = "Gross pay" });
        await context.SaveChangesAsync();
        try
        {
            // The query string carries Unix milliseconds, so both range ends are converted that
            // way.
            var start = new DateTimeOffset(2026, 11, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
            // December is imported too: its values stay out of November's payslip.
            var end = new DateTimeOffset(2026, 12, 31, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
            // Import polls at most 60 times, 500 ms apart (about 30 s). It re-sends the import
            // request only when i is 0, 6, 12 and so on, which is every 3 s. It stops as soon as
            // the sorted values equal the expected pair. The last read is returned, so after a
            // timeout the assertion shows what was actually stored.
            async Task<List<(string, double)>> Import()
            {
                var values = new List<(string, double)>();
                // Asked again until done: a period already queued is refused until its import ends.
                for (var i = 0; i < 60 && !values.SequenceEqual([("Kowalski", 8500.0), ("Nowak", 6200.0)]); i++, await Task.Delay(500))
                {
                    // The delay sits in the for-iterator, so it runs after each pass; on the first
                    // pass values is empty and the request goes out at once.
                    if (i % 6 == 0)
                        await client.GetAsync($"/api/Import/payroll?StartDate={start}&EndDate={end}");
                    // AsNoTracking makes each poll read current rows rather than entities the
                    // context already tracks. The tuples are built and sorted in memory after
                    // ToListAsync, which orders them by last name and then value, so row order in
                    // the database doesn't matter.
                    values = (await context.PayrollValues.AsNoTracking().Where(v => v.CompanyId == company.Id && v.PeriodId == 202611)
                        .Select(v => new { v.User.LastName, v.Value }).ToListAsync()).Select(v => (v.LastName, v.Value)).Order().ToList();
                }
                return values;
            }
            // Each of the two imported employees must end up with exactly one November value,
            // matching the figures in the expected pair.
            Assert.Equal([("Kowalski", 8500.0), ("Nowak", 6200.0)], await Import());

            // A second import of the period replaces the stored values instead of adding to them.
            await context.PayrollValues.Where(v => v.CompanyId == company.Id && v.PeriodId == 202611).ExecuteUpdateAsync(v => v.SetProperty(p => p.Value, 1));
            // Both values were set to 1 just above. The poll only ends when the originals come
            // back and no extra rows appear, so an import that added rows or skipped the update
            // would time out here.
            Assert.Equal([("Kowalski", 8500.0), ("Nowak", 6200.0)], await Import());

            // Kowalski's payslip of November shows the imported value of the component its row names.
            var component = await context.HrComponents.Where(c => c.CompanyId == company.Id && c.ElementId == 1).Select(c => c.Id).SingleAsync();
            // This builds the smallest payslip layout: a section of type 0 with one column, one
            // row and one element pointing at the component. Each step needs the id returned by
            // the one before.
            var section = await Id(await client.PostAsJsonAsync("/api/Salary/configuration/section", new { Title = "Payslip", Subtitle = "s", Type = 0 }));
            var column = await Id(await client.PostAsJsonAsync("/api/Salary/configuration/column", new { SectionId = section }));
            var row = await Id(await client.PostAsJsonAsync("/api/Salary/configuration/row", new { ColumnId = column, Discriminator = "Row", Title = "Gross" }));
            await Id(await client.PostAsJsonAsync("/api/Salary/configuration/element", new { RowId = row, ElementId = component, Type = 1, CalculateType = 0 }));
            // SingleAsync throws if more than one user has this last name, so the test relies on
            // the seeded surname being unique.
            var kowalski = await context.Users.Where(u => u.LastName == "Kowalski").Select(u => u.Id).SingleAsync();
            // DateTimeOffset built from a DateTime with unspecified kind takes the local offset,
            // so this is local midnight of the first day, unlike the UTC range above. Type 0
            // matches the section type created above.
            var payslip = await (await client.PostAsJsonAsync("/api/Salary/Payslip", new { UserId = kowalski, Type = 0, Date = new DateTimeOffset(new DateTime(2026, 11, 1)).ToUnixTimeMilliseconds() })).Content.ReadFromJsonAsync<JsonElement>();
            // The value comes back as a string, and the stored 8500.0 is expected as "8500",
            // without decimals.
            Assert.Equal("8500", payslip.GetProperty("items").EnumerateArray().Single(i => i.GetProperty("elementId").GetInt32() == component).GetProperty("value").GetString());
            var periods = await client.GetFromJsonAsync<JsonElement>($"/api/Salary/GetPayslipList?UserId={kowalski}&Type=0&Date={new DateTimeOffset(new DateTime(2026, 11, 1)).ToUnixTimeMilliseconds()}");
            // Only month 11 may be listed, even though the import range also covered December.
            Assert.Equal([11], periods.EnumerateArray().Select(p => p.GetProperty("month").GetInt32()));

            // A structure's payroll periods are the company's own, not another company's under the same structure id.
            await app.WithOtherCompany(async elsewhere =>
            {
                // One existing payroll row is copied twice under structure 777: once for this
                // company with a period starting in month 7, and once for the other company
                // starting in month 1. Each end date is six months after the start minus one day,
                // so the month-7 copy ends on the last day of month 12.
                foreach (var (owner, periodStart) in new[] { (company.Id, new DateTime(2026, 7, 1)), (elsewhere, new DateTime(2026, 1, 1)) })
                {
                    // The row is read without tracking inside the loop, so each pass gets a
                    // separate copy. With Id reset to 0 below, Add inserts a new row instead of
                    // touching the original.
                    var value = await context.PayrollValues.AsNoTracking().FirstAsync(v => v.CompanyId == company.Id && v.ComponentModelId == component);
                    (value.Id, value.CompanyId, value.CompanyStructureId, value.PeriodId, value.Month, value.Year, value.StartDate, value.EndDate) = (0, owner, 777, 0, 0, 0, periodStart, periodStart.AddMonths(6).AddDays(-1));
                    context.PayrollValues.Add(value);
                }
                await context.SaveChangesAsync();
                var structurePeriods = await client.GetFromJsonAsync<JsonElement>($"/api/Salary/payslip/period?CompanyStructureId=777&ElementId={component}");
                // Only this company's period may come back. The other company's copy under the
                // same structure id must be left out, and startDate is expected as a local
                // timestamp with no offset.
                Assert.Equal(["2026-07-01T00:00:00"], structurePeriods.EnumerateArray().Select(p => p.GetProperty("startDate").GetString()));
            });
        }
        finally
        {
            // This restores the integrator on the tracked entity. The payroll rows, the HR
            // component and the payslip layout created above are not removed.
            company.IntegratorType = integrator;
            await context.SaveChangesAsync();
        }
    }

    [Fact]
    public async Task J42_the_payroll_view_is_built_and_reordered()
    {
        var client = await app.AdminClient();
        // Type 3 is also the path segment used to read the sections back. The tagged title keeps
        // this section apart from others of type 3 in the shared database.
        var section = await Id(await client.PostAsJsonAsync("/api/Salary/configuration/section", new { Title = "Pay " + Tag(), Subtitle = "s", Type = 3 }));
        var first = await Id(await client.PostAsJsonAsync("/api/Salary/configuration/column", new { SectionId = section }));
        var second = await Id(await client.PostAsJsonAsync("/api/Salary/configuration/column", new { SectionId = section }));
        // The row goes into the second column, so after reordering it must show up in the first
        // column listed.
        var row = await Id(await client.PostAsJsonAsync("/api/Salary/configuration/row", new { ColumnId = second, Discriminator = "d", Title = "Gross" }));
        await Id(await client.PostAsJsonAsync("/api/Salary/configuration/element", new { RowId = row, Type = 0, CalculateType = 0 }));
        (await client.PutAsJsonAsync("/api/Salary/configuration/column/order", new[] { second, first })).EnsureSuccessStatusCode();

        var sections = await client.GetFromJsonAsync<JsonElement>("/api/Salary/configuration/section/3");
        // Columns are sorted by their order property rather than by position in the response, so
        // the check depends only on the stored order.
        var columns = sections.EnumerateArray().Single(s => s.GetProperty("id").GetInt32() == section).GetProperty("columns").EnumerateArray()
            .OrderBy(c => c.GetProperty("order").GetInt32()).ToList();
        Assert.Equal([second, first], columns.Select(c => c.GetProperty("id").GetInt32()));
        // After reordering, columns[0] is the second column, which holds the only row and its one
        // element.
        Assert.Equal("Gross", columns[0].GetProperty("rows")[0].GetProperty("title").GetString());
        Assert.Single(columns[0].GetProperty("rows")[0].GetProperty("elements").EnumerateArray());
        // Another company's element named in an order keeps its place.
        var own = await Id(await client.PostAsJsonAsync("/api/Salary/configuration/element", new { RowId = row, Type = 0, CalculateType = 0 }));
        await app.WithOtherCompany(async elsewhere =>
        {
            // The foreign element starts with order 5 and belongs to a section of the other
            // company, built directly in the database.
            var foreign = new Domain.SalaryConfigurations.SalaryConfigurationRowElement { Order = 5 };
            await app.Arrange(c => { c.SalaryConfigurationSections.Add(new() { CompanyId = elsewhere, Columns = { new() { Rows = { new() { Elements = { foreign } } } } } }); return Task.CompletedTask; });
            (await client.PutAsJsonAsync("/api/Salary/configuration/element/order", new[] { foreign.Id, own })).EnsureSuccessStatusCode();
            // Ordering by a bool puts false first, so the list reads own, then foreign. The
            // expected 1 is the own element's new order, and 5 is the foreign one left unchanged.
            var orders = await app.Read(c => c.SalaryConfigurationColumnElements.Where(e => e.Id == own || e.Id == foreign.Id).OrderBy(e => e.Id == foreign.Id).Select(e => (int)e.Order).ToListAsync());
            Assert.Equal([1, 5], orders);
        });

        // No section has id -1, so creating a column in it must answer 404.
        Assert.Equal(HttpStatusCode.NotFound, (await client.PostAsJsonAsync("/api/Salary/configuration/column", new { SectionId = -1 })).StatusCode);
    }

    [Fact]
    public async Task J49_news_posts_are_published_read_commented_and_deleted()
    {
        var client = await app.AdminClient();
        // The start time is five minutes in the past, so posts dated with it are already
        // published; the planned post is two hours ahead. DateTime.Now is local time.
        var start = DateTime.Now.AddMinutes(-5);
        var admin = await app.AdminId();
        // The params array becomes AllowedUserIds, so a call with no users sends an empty user
        // list.
        object News(string title, DateTime start, params string[] users) => new { Title = title, Content = "<p>Hello</p>", Type = 0, Priority = 1, PublishedAtDate = DateOnly.FromDateTime(start), PublishedAtTime = TimeOnly.FromDateTime(start), AccessRules = new { DefaultBehaviour = 0, AllowedUserIds = users } };
        var kept = await Id(await client.PutAsJsonAsync("/api/News", News("Kept " + Tag(), start)));
        var deleted = await Id(await client.PutAsJsonAsync("/api/News", News("Deleted " + Tag(), start, admin)));
        var planned = await Id(await client.PutAsJsonAsync("/api/News", News("Planned " + Tag(), start.AddHours(2))));
        // An empty title must be refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PutAsJsonAsync("/api/News", News("", start))).StatusCode);

        // The admin can see at least the kept and deleted posts. The check uses >= because posts
        // from other tests may also be unseen.
        Assert.True((await client.GetFromJsonAsync<JsonElement>("/api/News/unseen")).GetProperty("news").GetInt32() >= 2);
        (await client.PostAsJsonAsync("/api/News/comment", new { NewsId = kept, Content = "First!" })).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync("/api/News/comment", new { NewsId = deleted, Content = "Gone" })).EnsureSuccessStatusCode();
        (await client.GetAsync("/api/News/mark-as-read")).EnsureSuccessStatusCode();
        // After both comments and mark-as-read, the unseen count must drop to 0.
        Assert.Equal(0, (await client.GetFromJsonAsync<JsonElement>("/api/News/unseen")).GetProperty("news").GetInt32());
        (await client.DeleteAsync($"/api/News/{deleted}")).EnsureSuccessStatusCode();

        var ids = (await client.GetFromJsonAsync<JsonElement>("/api/News")).EnumerateArray().Select(n => n.GetProperty("id").GetInt32()).ToList();
        Assert.Contains(kept, ids);
        Assert.DoesNotContain(deleted, ids);
        Assert.Contains("First!", (await client.GetFromJsonAsync<JsonElement>($"/api/News/{kept}")).ToString());
        // The planned post is dated two hours ahead, so the list must not include it yet.
        Assert.DoesNotContain(planned, ids);
        // A quoted message may break its line inside one record of an import file.
        var csv = new MultipartFormDataContent { { new StringContent("numer karty rcp;link;wiadomość;tytuł postu\r\nK1;https://a.example;\"Dzień dobry,\r\nzapraszamy\";Zebranie\r\n"), "File", "import.csv" } };
        var preview = await (await client.PostAsync("/api/News/import-preview", csv)).Content.ReadFromJsonAsync<JsonElement>();
        Assert.Equal("Zebranie", preview.GetProperty("title").GetString());
        // The report must have a single row, which proves the quoted line break stayed inside one
        // record.
        Assert.Single(preview.GetProperty("report").GetProperty("rows").EnumerateArray());

        // A post without access lists is public; one with a list is shown to those it names.
        (await client.GetAsync("/api/Import/manually/wait")).EnsureSuccessStatusCode();
        var employee = await app.Read(c => c.ApplicationUserCompany.Where(u => u.UserName == "piotr.wisniewski").Select(u => u.ApplicationUserId).FirstAsync());
        var restricted = await Id(await client.PutAsJsonAsync("/api/News", News("Restricted " + Tag(), start, admin)));
        // A group list is read in the company asked about, also outside a request.
        var companyId = Guid.Parse(app.CompanyId);
        // Group membership is filtered to this company, because the employee may belong to groups
        // in other companies too.
        var group = await app.Read(c => c.ApplicationUserGroup.Where(g => g.ApplicationUserId == employee && g.Group.CompanyId == companyId).Select(g => g.GroupId).FirstAsync());
        var byGroup = await Id(await client.PutAsJsonAsync("/api/News", new { Title = "Group " + Tag(), Content = "<p>Hello</p>", Type = 0, Priority = 1, PublishedAtDate = DateOnly.FromDateTime(start), PublishedAtTime = TimeOnly.FromDateTime(start), AccessRules = new { DefaultBehaviour = 0, AllowedGroupIds = new[] { group } } }));
        // The access service is taken from its own scope, outside any HTTP request, and is given
        // the company id explicitly.
        var access = app.Services.CreateScope().ServiceProvider.GetRequiredService<Application.CaApplication.Abstractions.Access.IAccessService>();
        // The access collections are included so IsAccessible sees the user, role and group lists.
        // The expected list pairs with the kept, restricted and group posts in ascending Id.
        var posts = await app.Read(c => c.News.Include(n => n.AccessGroups).Include(n => n.AccessRoles).Include(n => n.AccessUsers).Where(n => n.Id == kept || n.Id == restricted || n.Id == byGroup).OrderBy(n => n.Id).ToListAsync());
        // The employee sees the public post and the post for their group, but not the one whose
        // user list names only the admin.
        Assert.Equal([true, false, true], posts.Select(p => access.IsAccessible(p, companyId, employee)));

        // The recurring status update publishes a planned post once its time has come.
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        // ExecuteUpdateAsync writes PublishedAt straight to the database, moving the planned post
        // to a time already passed.
        await context.News.Where(n => n.Id == planned).ExecuteUpdateAsync(n => n.SetProperty(p => p.PublishedAt, start));
        // The status update command is sent through MediatR directly, the same way a recurring job
        // would send it, so the post is published without waiting for a schedule.
        await scope.ServiceProvider.GetRequiredService<MediatR.IMediator>().Send(Application.CaApplication.News.Commands.UpdateNewsStatusesCommand.Instance);
        Assert.Contains((await client.GetFromJsonAsync<JsonElement>("/api/News")).EnumerateArray(), n => n.GetProperty("id").GetInt32() == planned);
    }

    [Fact]
    public async Task J58_equipment_is_lent_to_an_employee_and_taken_back()
    {
        var client = await app.AdminClient();
        var name = "Laptop " + Tag();
        // The dictionary is the request body. Copying it with the indexer initializer changes one
        // key in the copy and leaves the base untouched for later requests.
        var resource = new Dictionary<string, object?> { ["Name"] = name, ["Details"] = "Dell 14", ["Quantity"] = 3, ["Supplier"] = "s", ["PurchaseDocumentNumber"] = "p", ["AllowAddingNewResources"] = true, ["AdditionalValues"] = Array.Empty<object>() };
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync("/api/Resource", new Dictionary<string, object?>(resource) { ["Name"] = "" })).StatusCode);
        var created = await client.PostAsJsonAsync("/api/Resource", resource);
        // The response body is passed as the failure message, so a validation error shows up in
        // the test output.
        Assert.True(HttpStatusCode.Created == created.StatusCode, await created.Content.ReadAsStringAsync());
        var id = await created.Content.ReadFromJsonAsync<int>();
        // A small base64 body is sent with an image/webp content type and a file name.
        var image = new { Content = "UklGRhoAAABXRUJQVlA4TA0AAAAvAAAAEAcQERGIiP4HAA==", ContentType = "image/webp", FileName = "laptop.webp" };
        Assert.Equal(HttpStatusCode.OK, (await client.PostAsJsonAsync($"/api/Resource/image/{id}", image)).StatusCode);
        var admin = await app.AdminId();

        (await client.PostAsJsonAsync("/api/Resource/to-worker", new[] { new { ResourceId = id, WorkerId = admin, Quantity = 2 } })).EnsureSuccessStatusCode();
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync("/api/Resource/to-worker", new[] { new { ResourceId = id, WorkerId = admin, Quantity = 2 } })).StatusCode);
        (await client.PostAsJsonAsync("/api/Resource/from-worker", new[] { new { ResourceId = id, WorkerId = admin, Quantity = 1 } })).EnsureSuccessStatusCode();
        // The worker holds only 1 after returning 1, so taking back 5 must be refused.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync("/api/Resource/from-worker", new[] { new { ResourceId = id, WorkerId = admin, Quantity = 5 } })).StatusCode);
        (await client.PostAsync($"/api/Resource/{id}/2", null)).EnsureSuccessStatusCode();
        (await client.DeleteAsync($"/api/Resource/{id}/1")).EnsureSuccessStatusCode();
        // Used-up items removed from a worker don't go back to stock.
        var gloves = await Id(await client.PostAsJsonAsync("/api/Resource", new Dictionary<string, object?>(resource) { ["Name"] = "Gloves " + Tag(), ["Irreclaimable"] = true, ["AllowAddingNewResources"] = false }));
        (await client.PostAsJsonAsync("/api/Resource/to-worker", new[] { new { ResourceId = gloves, WorkerId = admin, Quantity = 2 } })).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync("/api/Resource/from-worker", new[] { new { ResourceId = gloves, WorkerId = admin, Quantity = 1, RemoveIrreclaimable = true } })).EnsureSuccessStatusCode();

        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        // The expected 3 fits stock counted as 3 − 2 lent + 1 returned + 2 added − 1 removed.
        Assert.Equal(3, (await context.Resources.SingleAsync(r => r.Id == id)).Quantity);
        // Gloves: 3 − 2 lent = 1, and the irreclaimable return leaves it at 1.
        Assert.Equal(1, (await context.Resources.SingleAsync(r => r.Id == gloves)).Quantity);
        // The admin still holds 1 laptop, from 2 lent minus 1 returned, summed over all ownership
        // rows.
        Assert.Equal(1, await context.UserResources.Where(u => u.ResourceId == id && u.OwnerId == admin).SumAsync(u => u.Quantity));
        var owned = await client.GetStringAsync("/api/Resource/owned");
        Assert.Contains(name, owned);
    }

    [Fact]
    public async Task J58_an_owner_only_field_shows_to_its_holder_alone_and_an_unlocked_type_takes_any_password()
    {
        var client = await app.AdminClient();
        var name = "Phone " + Tag();
        // The IMEI field is restricted to the resource's owner through ShowToOwner.
        var fields = new[] { new { Name = "IMEI", Value = "352099", Restrictions = new { ShowToOwner = true } } };
        var resource = new Dictionary<string, object?> { ["Name"] = name, ["Details"] = "Nokia 3310", ["Quantity"] = 1, ["Supplier"] = "s", ["PurchaseDocumentNumber"] = "p", ["AllowAddingNewResources"] = true, ["AdditionalValues"] = fields };
        var id = await Id(await client.PostAsJsonAsync("/api/Resource", resource));
        var admin = await app.AdminId();
        (await client.PostAsJsonAsync("/api/Resource/to-worker", new[] { new { ResourceId = id, WorkerId = admin, Quantity = 1 } })).EnsureSuccessStatusCode();
        // The resource type is found by the resource's name. Single asserts that the type has
        // exactly one additional field.
        var type = await app.Read(c => c.ResourceTypes.Where(t => t.Name == name).Select(t => new { t.Id, Field = t.AdditionalResourceFields.Single().Id }).SingleAsync());

        using var scope = app.Services.CreateScope();
        var resources = scope.ServiceProvider.GetRequiredService<Application.CaApplication.Resources.IResourceService>();
        Assert.True(await resources.CanUserSeeAdditionalFieldAsync(type.Field, admin, Guid.Parse(app.CompanyId), id));
        // A fresh random user id owns nothing, so the owner-only field must be hidden from it.
        Assert.False(await resources.CanUserSeeAdditionalFieldAsync(type.Field, Guid.NewGuid().ToString(), Guid.Parse(app.CompanyId), id));

        // The type has not been locked yet, so any password must pass the check.
        var check = await client.PostAsJsonAsync($"/api/Resource/types/lock/check/{type.Id}", new { Password = "any" });
        Assert.True(check.IsSuccessStatusCode, await check.Content.ReadAsStringAsync());

        // On a locked type edited without its password, a value sent by field name alone replaces
        // the stored one instead of adding a second.
        (await client.PostAsJsonAsync("/api/Resource/types/lock", new { Ids = new[] { type.Id }, Password = "pw" })).EnsureSuccessStatusCode();
        (await client.PatchAsJsonAsync($"/api/Resource/{id}", new { Details = "Nokia 3310", AdditionalValues = new[] { new { Name = "IMEI", Value = "352100" } } })).EnsureSuccessStatusCode();
        // Only one value may remain, and it must be the new one, which shows the name-only value
        // replaced the stored one.
        Assert.Equal(["352100"], await app.Read(c => c.AdditionalResourceFieldValues.Where(v => v.ResourceId == id).Select(v => v.Value).ToListAsync()));
    }

    [Fact]
    public async Task J53_queued_notifications_are_mailed_and_empty_ones_fail()
    {
        var client = await app.AdminClient();
        await AppFactory.UseStandInMail(client);
        var tag = Tag();
        var admin = await app.AdminId();
        var company = Guid.Parse(app.CompanyId);
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        // Each notification uses the admin and this company, an empty second string, an HTML body,
        // the Application module and the Email provider. Only the destination and the title vary.
        Domain.Notification Queued(string destination, string title) => new(admin, company, title, "", "<p>Body</p>", Domain.Enums.NotificationModule.Application, Domain.Enums.NotificationProvider.Email, destination);
        var sent = new[] { Queued($"a{tag}@example.com", "Notice " + tag), Queued($"b{tag}@example.com", "Notice " + tag) };
        // One notification has an empty destination and the other a whitespace-only title. Both
        // must fail with their own comments instead of being sent.
        var empty = new[] { Queued("", "Notice " + tag), Queued($"c{tag}@example.com", " ") };
        context.Notifications.AddRange([.. sent, .. empty]);
        await context.SaveChangesAsync();

        // One send call is expected to process the queued notifications and answer 204.
        Assert.Equal(HttpStatusCode.NoContent, (await client.PostAsync("/api/Notification/send", null)).StatusCode);
        // No notification content has id -1, so the lookup must answer 404.
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/api/NotificationContent/-1")).StatusCode);

        // Messages are matched by this run's subject, and each one's first recipient is taken and
        // sorted, so only the two valid notifications may appear.
        var mails = app.Kept("mail").Where(m => m.GetProperty("subject").GetString() == "Notice " + tag).Select(m => m.GetProperty("to")[0].GetString()).Order();
        Assert.Equal([$"a{tag}@example.com", $"b{tag}@example.com"], mails);
        // The whitespace-title notification has no tag in its title, so it is found by its
        // destination prefix instead. Ordering by Id lines up the two sent rows before the two
        // failed ones, in insertion order.
        var statuses = await context.Notifications.AsNoTracking().Where(n => n.Content.Title.EndsWith(tag) || n.Destination.StartsWith("c" + tag))
            .OrderBy(n => n.Id).Select(n => new { n.Status, n.Comment }).ToListAsync();
        Assert.Equal([Domain.Enums.NotificationStatus.Successful, Domain.Enums.NotificationStatus.Successful, Domain.Enums.NotificationStatus.Failed, Domain.Enums.NotificationStatus.Failed], statuses.Select(s => s.Status));
        // The comments pair with the empty destination and the whitespace title, in that order.
        Assert.Equal(["Empty destination", "Empty content or title"], statuses.Skip(2).Select(s => s.Comment));
    }

    [Fact]
    public async Task J56_a_device_registers_its_push_token_and_a_reused_token_moves_to_the_new_device()
    {
        var client = await app.AdminClient();
        var tag = Tag();
        using var scope = app.Services.CreateScope();
        var tokens = scope.ServiceProvider.GetRequiredService<Application.CaApplication.PushTokens.IPushTokenService>();
        var admin = await app.AdminId();
        // Active keeps only this run's tokens, sorted so the comparisons ignore the order they
        // come back in.
        async Task<IEnumerable<string>> Active() => (await tokens.GetActiveTokensAsync(admin, CancellationToken.None)).Where(t => t.EndsWith(tag)).Order();

        (await client.PostAsJsonAsync("/api/Device/register", new { Platform = 1, DeviceId = "phone-" + tag, Token = "t1-" + tag })).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync("/api/Device/register", new { Platform = 2, DeviceId = "tablet-" + tag, Token = "t1-" + tag })).EnsureSuccessStatusCode();
        // The token registered from the tablet after the phone must stay a single active token
        // rather than two.
        Assert.Equal(["t1-" + tag], await Active());
        (await client.PostAsJsonAsync("/api/Device/register", new { Platform = 1, DeviceId = "phone-" + tag, Token = "t2-" + tag })).EnsureSuccessStatusCode();
        // The phone's new token is added, and the first token stays active because it now belongs
        // to the tablet.
        Assert.Equal(["t1-" + tag, "t2-" + tag], await Active());
    }

    [Fact]
    public async Task J59_canteen_meals_import_pads_cards_and_the_canteen_database_is_out_of_reach()
    {
        var client = await app.AdminClient();
        (await client.PutAsJsonAsync("/api/Company/card/dinner", new { Type = 1, RcpCardLength = 6 })).EnsureSuccessStatusCode();
        var rows = new[] { new { Name = "Unknown", RcpCard = "123", Supplement = 10m, Subsidy = 2m }, new { Name = "Other", RcpCard = "4567", Supplement = 5m, Subsidy = 1m } };
        var imported = await (await client.PostAsJsonAsync("/api/Dinner/import/1", new { Month = 10, Year = 2026, Data = rows })).Content.ReadFromJsonAsync<JsonElement>();
        // The card numbers are left-padded with zeros to the configured length of 6: "123" becomes
        // "000123" and "4567" becomes "004567".
        Assert.Equal(["000123", "004567"], imported.EnumerateArray().Select(r => r.GetProperty("cardId").GetString()));
        // Neither padded card belongs to a user, so each row is reported as not imported.
        Assert.All(imported.EnumerateArray(), r => Assert.False(r.GetProperty("successfully").GetBoolean()));

        // Type 0 reads meals from a separate SQL Server database. The query keeps its %start_date%
        // placeholder as sent.
        var sql = new { Type = 0, RcpCardLength = 6, Query = "SELECT card, money, name FROM meals WHERE day >= '%start_date%'", Server = "127.0.0.1,1", InitialCatalog = "canteen", User = "sa", Password = "secret" };
        (await client.PutAsJsonAsync("/api/Company/card/dinner", sql)).EnsureSuccessStatusCode();
        var card = await client.GetFromJsonAsync<JsonElement>("/api/Company/card/dinner");
        // The server, catalog and user come back as they were stored.
        Assert.Equal(("127.0.0.1,1", "canteen", "sa"), (card.GetProperty("server").GetString(), card.GetProperty("initialCatalog").GetString(), card.GetProperty("user").GetString()));
        // The stored password must not appear anywhere in the returned settings.
        Assert.DoesNotContain("secret", card.ToString());
        // The database-backed import of type 0 must answer 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync("/api/Dinner/import/0", new { Month = 10, Year = 2026 })).StatusCode);
    }

    [Fact]
    public async Task J50_news_from_a_broker_node_that_never_registered_is_refused()
    {
        // This client is not signed in. It only sends a node id header carrying a fresh GUID that
        // was never registered.
        var broker = app.CreateClient();
        broker.DefaultRequestHeaders.Add("X-Api-NodeId", Guid.NewGuid().ToString());
        var news = new { Title = "Central", Content = "From the broker" };
        // Both the receive and remove broker endpoints must refuse an unregistered node with 401.
        Assert.Equal(HttpStatusCode.Unauthorized, (await broker.PutAsJsonAsync("/api/Broker/receive/news", news)).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await broker.DeleteAsync("/api/Broker/remove/news/1")).StatusCode);

        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        // The refused calls must not have created any broker client row.
        Assert.False(await context.BrokerClients.AnyAsync());
    }
}

/// <summary>Broker registration, which begins behind the licence check.</summary>
[Collection(nameof(LicensedCollection))]
public class CompanyLicensedTests(LicensedAppFactory app)
{
    [Fact]
    public async Task J51_a_licensed_company_asks_the_broker_to_register_and_is_refused()
    {
        // Signing in under the licensed fixture starts the broker registration, and Kept must show
        // that request was made.
        using var client = await app.AdminClient();
        Assert.NotEmpty(app.Kept("broker-register"));

        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        // The broker refuses the registration, so no broker client row may be stored.
        Assert.False(await context.BrokerClients.AnyAsync());
    }
}
