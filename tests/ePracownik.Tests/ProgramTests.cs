/*
 * Drives the hosted program over HTTP through AppFactory. The collection fixture gives every class
 * in ProgramCollection one shared host and its seeded company. AdminClient returns a client that
 * carries a bearer token in its default headers, and CreateClient gives an anonymous client to
 * compare against. OutsideHostTests covers work that leaves the host, mail and the ERP import. It
 * checks the results through AppFactory.Kept, the database and the public endpoints.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ePracownik.Tests;

/// <summary>
/// xUnit creates one AppFactory for all classes tagged with this collection and does not run those
/// classes in parallel with each other.
/// </summary>
[CollectionDefinition(nameof(ProgramCollection))]
public class ProgramCollection : ICollectionFixture<AppFactory>;

/// <summary>Jobs run through the program as Startup joins it.</summary>
[Collection(nameof(ProgramCollection))]
public class ProgramTests(AppFactory app)
{
    [Fact]
    public async Task J01_login_select_company_and_logout()
    {
        var client = await app.AdminClient();
        var companies = await client.GetFromJsonAsync<List<Dictionary<string, object>>>("/api/Company");
        // Values deserialised into Dictionary<string, object> arrive as JsonElement, so the id is
        // compared in its string form.
        Assert.Contains(companies!, c => c["id"].ToString() == app.CompanyId);
        Assert.Equal(HttpStatusCode.Unauthorized, (await app.CreateClient().GetAsync("/api/Company")).StatusCode);

        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/Auth/logout")).StatusCode);
        // The same token is refused after logout, so logging out invalidates it on the server and
        // not just in the client.
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/Company")).StatusCode);
    }

    [Fact]
    public async Task J47_a_company_colour_is_set_by_its_admin_and_read_by_anyone()
    {
        var client = await app.AdminClient();
        var anonymous = app.CreateClient();
        var url = $"/api/Company/theme/primary-color/{app.CompanyId}";
        // An anonymous client reads the colour by company id and first gets the value the seeded
        // company starts with.
        Assert.Equal("#64dc3b", await anonymous.GetStringAsync(url));

        // The PUT route carries no company id, so the company whose colour changes comes from the
        // caller's identity. Without a token the call is refused.
        Assert.Equal(HttpStatusCode.Unauthorized, (await anonymous.PutAsJsonAsync("/api/Company/theme/primary-color", new { PrimaryColor = "#123456" })).StatusCode);
        (await client.PutAsJsonAsync("/api/Company/theme/primary-color", new { PrimaryColor = "#123456" })).EnsureSuccessStatusCode();
        Assert.Equal("#123456", await anonymous.GetStringAsync(url));
    }

    [Fact]
    public async Task J54_the_hub_takes_a_connection_with_the_token_only()
    {
        var client = await app.AdminClient();
        // The bearer token is taken from the admin client's Authorization header so it can be sent
        // in the query string instead.
        var token = client.DefaultRequestHeaders.Authorization!.Parameter;
        var anonymous = app.CreateClient();
        // The token travels as access_token in the query, and negotiation succeeds without any
        // Authorization header. The next call shows the same request without it returns 401.
        Assert.Equal(HttpStatusCode.OK, (await anonymous.PostAsync($"/hub/negotiate?negotiateVersion=1&access_token={token}", null)).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await anonymous.PostAsync("/hub/negotiate?negotiateVersion=1", null)).StatusCode);
    }
}

[Collection(nameof(ProgramCollection))]
public class OutsideHostTests(AppFactory app)
{
    [Fact]
    public async Task J04_forgotten_password_mail_reaches_the_company_smtp_server()
    {
        var client = await app.AdminClient();
        // Points mail at the setup AppFactory.UseStandInMail provides for the admin's company.
        // Messages it sends are read back through Kept("mail").
        await AppFactory.UseStandInMail(client);

        (await app.CreateClient().PostAsJsonAsync("/api/Auth/forgotPassword", new { UserData = "admin", Language = "pl" })).EnsureSuccessStatusCode();

        // Last picks the newest message to that recipient, since the shared host may have sent
        // earlier ones to the same address.
        var sent = app.Kept("mail").Last(m => m.GetProperty("to")[0].GetString() == "admin@mail.example");
        Assert.Equal("hr@example.com", sent.GetProperty("from").GetString());
    }

    [Fact]
    public async Task J43_synchronisation_imports_the_erp_employees()
    {
        var client = await app.AdminClient();
        // The test reads the database right after this call, so it relies on the wait endpoint
        // returning 204 only once the import has run.
        Assert.Equal(HttpStatusCode.NoContent, (await client.GetAsync("/api/Import/manually/wait")).StatusCode);

        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        var imported = await context.Users.Where(u => u.FirstName == "Jan" || u.FirstName == "Anna" || u.FirstName == "Piotr").Select(u => u.LastName).ToListAsync();
        // Sorting the last names makes the check independent of the order in which rows come back.
        Assert.Equal(["Kowalski", "Nowak", "Wisniewski"], imported.Order());
        var groups = await context.Groups.Where(g => g.ImportName == "Zarzad" || g.ImportName == "Produkcja").ToDictionaryAsync(g => g.ImportName!);
        // The imported groups keep the ERP hierarchy: one group's parent id is the other group's
        // id.
        Assert.Equal(groups["Zarzad"].Id, groups["Produkcja"].ParentGroupId);

        // Jan's ERP schedule (the week pattern 310), and his value of ERP element 501 once a component holds it, imported twice.
        var jan = await context.ApplicationUserCompany.Where(c => c.UserName == "jan.kowalski").Select(c => c.ApplicationUserId).SingleAsync();
        // The structure holds the groups at once, Jan the manager of Produkcja's staff as the ERP names him.
        var production = (await client.GetFromJsonAsync<JsonElement>("/api/Public/structure/export")).EnumerateArray().Single(g => g.GetProperty("name").GetString() == "Produkcja");
        // Assert.All also passes on an empty users array, so this checks only that no listed user
        // has another manager.
        Assert.All(production.GetProperty("users").EnumerateArray(), u => Assert.Equal(jan, u.GetProperty("managerId").GetString()));
        Assert.Contains(310, await context.PatternPeriodApplicationUser.Where(p => p.UserId == jan).Select(p => p.PatternPeriod.ErpId).ToListAsync());
        (await client.GetAsync($"/api/Calendar/day/schedule/{jan}/2026/11")).EnsureSuccessStatusCode();
        // The sum is read after the month's schedule request. Ticks are compared so that 160 hours
        // matches the stored ScheduleWorkHoursTicks column exactly.
        Assert.Equal(TimeSpan.FromHours(160).Ticks, await context.CalendarDays.Where(d => d.UserId == jan && d.Day.Year == 2026 && d.Day.Month == 11).SumAsync(d => d.ScheduleWorkHoursTicks));
        // Creating the component returns its new id as a bare int, which ties the component to the
        // ERP element.
        var component = await (await client.PostAsJsonAsync("/api/HrComponent", new { Name = "Stanowisko", Description = "Stanowisko", PrintDescription = "Stanowisko", ElementId = 501 })).Content.ReadFromJsonAsync<int>();
        // Creating the group returns an object, so its id is read from the id property.
        var group = await (await client.PostAsJsonAsync("/api/HrComponent/group", new { Name = "Kadry" })).Content.ReadFromJsonAsync<JsonElement>();
        (await client.PostAsJsonAsync("/api/HrComponent/company-range", new[] { new { Id = component, GroupId = group.GetProperty("id").GetInt32() } })).EnsureSuccessStatusCode();
        // The import runs twice. SingleAsync below then fails if the second run added a duplicate
        // value instead of reusing the first.
        for (var i = 0; i < 2; i++)
            (await client.GetAsync("/api/Values/importHrValues")).EnsureSuccessStatusCode();
        Assert.Equal("Kierownik produkcji", await context.HrComponentUserValue.Where(v => v.HrComponentUser.ApplicationUserId == jan && v.HrComponentUser.HrComponentModelId == component).Select(v => v.Value).SingleAsync());
    }
}
