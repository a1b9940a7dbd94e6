/*
 * Drives the program end to end through its HTTP API and checks results both in responses and
 * directly in the database, through scoped services taken from the shared factory. Each test in
 * RequestModulesTests builds its own request type with RequestType and files a request against it
 * with FileRequest. It then walks one module: settlements along a role path, a request's
 * conversation, housing loans, business trips or declaration files. Admin, Roles and RequestStatus
 * read the database in short-lived scopes, and HoldRole changes role membership and waits for the
 * user cache to catch up. Read and Succeeded turn non-success responses into assertion failures
 * that show the start of the body, and a second factory swaps the default HttpClient's handler so
 * the currency and country imports in CurrencyImportTests get fixed answers.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ePracownik.Tests;

/// <summary>Settlements, chat on requests, benefits (housing loans), business trips, declaration files, and currency rates and countries.</summary>
[Collection(nameof(ProgramCollection))]
public class RequestModulesTests(AppFactory app)
{
    /// <summary>
    /// Files one request with two settlements on a single-role path, then accepts one and rejects
    /// the other, expecting the request's status to track what is still open.
    /// </summary>
    [Fact]
    public async Task J21_settlements_are_costed_and_accepted_or_rejected_along_the_role_path()
    {
        var client = await app.AdminClient();
        var (adminId, roleId) = await Admin();
        var type = await RequestType(client, new() { ["UseSettlements"] = true, ["RoleIds"] = new[] { new { RoleId = roleId, Order = 0 } } });
        // Local midnight three days ahead in Unix milliseconds; settlement times are offsets from
        // it, so 8 * hour is 08:00 and 25 * hour is 01:00 the next day.
        var day = new DateTimeOffset(DateTime.Today.AddDays(3)).ToUnixTimeMilliseconds();
        const long hour = 3600_000;
        // Settlement rows go in as indexed form keys so they bind as a list; the second runs from
        // 22:00 to 01:00, crossing midnight.
        var requestId = await FileRequest(client, type, adminId, day, new()
        {
            ["Settlements[0].Number"] = "S-1", ["Settlements[0].RatePerHour"] = "40", ["Settlements[0].Date"] = $"{day}",
            ["Settlements[0].TimeStart"] = $"{day + 8 * hour}", ["Settlements[0].TimeEnd"] = $"{day + 10 * hour}", ["Settlements[0].UserId"] = adminId,
            ["Settlements[1].Number"] = "S-2", ["Settlements[1].RatePerHour"] = "30", ["Settlements[1].Date"] = $"{day}",
            ["Settlements[1].TimeStart"] = $"{day + 22 * hour}", ["Settlements[1].TimeEnd"] = $"{day + 25 * hour}", ["Settlements[1].UserId"] = adminId,
        });
        // Sorted by number so index 0 is S-1 and index 1 is S-2, matching the order of the
        // expected values below.
        var settlements = (await client.GetFromJsonAsync<List<JsonElement>>($"/api/UserApplication/settlement/{requestId}"))!.OrderBy(s => s.GetProperty("number").GetString()).ToList();
        // Two hours at 40, and three hours past midnight at 30; the employer's cost adds a fifth.
        Assert.Equal([80m, 90m], settlements.Select(s => s.GetProperty("calculatedValue").GetDecimal()));
        // Traced: 80 * 1.2 = 96 and 90 * 1.2 = 108.
        Assert.Equal([96m, 108m], settlements.Select(s => s.GetProperty("employersCost").GetDecimal()));
        // A request no longer waiting for its owner keeps its settlements as filed.
        Assert.Equal(HttpStatusCode.Forbidden, (await client.PutAsJsonAsync("/api/UserApplication/settlement", new { Id = settlements[0].GetProperty("id").GetInt32(), Number = "S-1", RatePerHour = 99, Date = day, TimeStart = day + 8 * hour, TimeEnd = day + 10 * hour, UserId = adminId })).StatusCode);

        // With one settlement accepted and the other still open, the request is expected at
        // AkceptacjaPrzelozonego.
        await Succeeded(await client.PostAsJsonAsync("/api/UserApplication/settlement/accept", new[] { new { Id = settlements[0].GetProperty("id").GetInt32() } }));
        Assert.Equal(ApplicationStatus.AkceptacjaPrzelozonego, await RequestStatus(requestId));
        // Once the second is rejected nothing is open, and the request ends Zaakceptowany even
        // though one settlement was refused.
        await Succeeded(await client.PostAsJsonAsync("/api/UserApplication/settlement/reject", new[] { new { Id = settlements[1].GetProperty("id").GetInt32() } }));
        Assert.Equal(ApplicationStatus.Zaakceptowany, await RequestStatus(requestId));
        // The unfiltered list also holds other tests' settlements, so it is narrowed to this
        // request and ordered by number.
        var all = await client.GetFromJsonAsync<List<JsonElement>>("/api/UserApplication/settlement");
        Assert.Equal([(int)ApplicationStatus.Zaakceptowany, (int)ApplicationStatus.Odrzucony],
            all!.Where(s => s.GetProperty("applicationId").GetInt32() == requestId).OrderBy(s => s.GetProperty("number").GetString()).Select(s => s.GetProperty("status").GetInt32()));
    }

    /// <summary>
    /// The path has four roles; the admin holds the first through Admin and is given the third only
    /// while this test runs.
    /// </summary>
    [Fact]
    public async Task J21_an_acceptor_holding_a_later_role_passes_the_settlement_to_the_next_higher_role()
    {
        var client = await app.AdminClient();
        var (adminId, roleId) = await Admin();
        // Creates a role with a unique name and reads its id from the response dictionary, where
        // System.Text.Json leaves each value as a JsonElement.
        async Task<int> Role() => ((JsonElement)(await (await client.PostAsJsonAsync("/api/Auth/role", new { Name = AppFactory.Unique("J21 ") })).Content.ReadFromJsonAsync<Dictionary<string, object>>())!["id"]).GetInt32();
        var (second, third, fourth) = (await Role(), await Role(), await Role());
        // Of a path of four roles the acceptor holds the first and the third.
        await HoldRole(adminId, third, true);
        // The finally block takes the role off the admin again, so later tests in the shared
        // program see its usual roles even when an assertion here fails.
        try
        {
            var type = await RequestType(client, new() { ["UseSettlements"] = true, ["RoleIds"] = new[] { new { RoleId = roleId, Order = 0 }, new { RoleId = second, Order = 1 }, new { RoleId = third, Order = 2 }, new { RoleId = fourth, Order = 3 } } });
            var day = new DateTimeOffset(DateTime.Today.AddDays(4)).ToUnixTimeMilliseconds();
            var requestId = await FileRequest(client, type, adminId, day, new()
            {
                ["Settlements[0].Number"] = "S-1", ["Settlements[0].RatePerHour"] = "40", ["Settlements[0].Date"] = $"{day}",
                ["Settlements[0].TimeStart"] = $"{day + 8 * 3600_000}", ["Settlements[0].TimeEnd"] = $"{day + 10 * 3600_000}", ["Settlements[0].UserId"] = adminId,
            });
            var settlement = (await client.GetFromJsonAsync<List<JsonElement>>($"/api/UserApplication/settlement/{requestId}"))!.Single().GetProperty("id").GetInt32();
            // Accepting as holder of orders 0 and 2 passes over order 1 and leaves the settlement
            // waiting at order 3.
            await Succeeded(await client.PostAsJsonAsync("/api/UserApplication/settlement/accept", new[] { new { Id = settlement } }));

            using var scope = app.Services.CreateScope();
            // Read without tracking from a fresh scope, so the values are those the accept call
            // saved.
            var waiting = await scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>().Settlements.AsNoTracking().FirstAsync(s => s.Id == settlement);
            // Still AkceptacjaPrzelozonego, but now waiting on the fourth role.
            Assert.Equal((ApplicationStatus.AkceptacjaPrzelozonego, fourth), (waiting.Status, waiting.AcceptanceRoleId));
        }
        finally
        {
            await HoldRole(adminId, third, false);
        }
    }

    /// <summary>
    /// Adds or removes the user's link to a role in the database, reloads the user cache, then
    /// polls it every 250 ms, at most 80 times or about 20 seconds, until the cached user shows the
    /// role held or not as asked. A user missing from the cache keeps the loop going, since null
    /// compared with hold is unequal; when the limit runs out the method returns without failing.
    /// </summary>
    private async Task HoldRole(string userId, int roleId, bool hold)
    {
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        if (hold)
            context.ApplicationRoleApplicationUser.Add(new Domain.ApplicationRoleApplicationUser { ApplicationUserId = userId, ApplicationRoleId = roleId });
        else
            context.ApplicationRoleApplicationUser.RemoveRange(context.ApplicationRoleApplicationUser.Where(r => r.ApplicationUserId == userId && r.ApplicationRoleId == roleId));
        await context.SaveChangesAsync();
        // Polling follows, so the caller does not depend on the cache being current as soon as
        // this call returns.
        scope.ServiceProvider.GetRequiredService<Application.Core.IApplicationUserRepository>().ReloadCacheUsers();
        var cache = scope.ServiceProvider.GetRequiredService<Application.Core.Container.ICache>();
        for (var i = 0; i < 80 && cache.FindUser(userId)?.ApplicationRoleApplicationUser.Any(r => r.ApplicationRoleId == roleId) != hold; i++)
            await Task.Delay(250);
    }

    /// <summary>
    /// Opens a conversation for a fresh request, reads its id from the request row, posts two
    /// messages and expects them back in posting order.
    /// </summary>
    [Fact]
    public async Task J52_messages_about_a_request_gather_in_its_conversation()
    {
        var client = await app.AdminClient();
        var (adminId, _) = await Admin();
        var requestId = await FileRequest(client, await RequestType(client, new()), adminId, new DateTimeOffset(DateTime.Today.AddDays(5)).ToUnixTimeMilliseconds(), new());
        await Succeeded(await client.PostAsJsonAsync("/api/Messenger/conversation", new { ApplicationId = requestId }));
        // The create call's response is not read; the id comes from the request's ConversationId,
        // which must be set by then or Value throws.
        int conversation;
        using (var scope = app.Services.CreateScope())
            conversation = (await scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>().UserApplications.FirstAsync(a => a.Id == requestId)).ConversationId!.Value;

        // The first message is sent padded with spaces and expected back trimmed.
        await Succeeded(await client.PostAsJsonAsync("/api/Messenger/message", new { ConversationId = conversation, Message = " hello " }));
        await Succeeded(await client.PostAsJsonAsync("/api/Messenger/message", new { ConversationId = conversation, Message = "second" }));
        var messages = (await client.GetFromJsonAsync<JsonElement>($"/api/Messenger/conversation/{conversation}")).GetProperty("messages").EnumerateArray().ToList();
        // Only text messages are compared, because the conversation also holds at least one system
        // message, checked next.
        Assert.Equal(["hello", "second"], messages.Where(m => m.GetProperty("messageType").GetInt32() == (int)Domain.Chats.ChatMessageType.Text).Select(m => m.GetProperty("message").GetString()));
        Assert.Contains(messages, m => m.GetProperty("messageType").GetInt32() == (int)Domain.Chats.ChatMessageType.System);
    }

    [Fact]
    public async Task J27_a_housing_loan_is_decided_paid_out_and_repaid_in_instalments()
    {
        var client = await app.AdminClient();
        var (adminId, _) = await Admin();
        var roles = await Roles();
        // The company's first role serves as committee and its last as decision role; with a
        // single role they coincide.
        var type = await RequestType(client, new() { ["UseBenefits"] = true, ["BenefitRoles"] = new { CommitteeRoleId = roles[0], DecisionRoleId = roles[^1] } });
        var loan = new Dictionary<string, string>
        {
            ["Benefit.TypeOfBenefit"] = $"{(int)TypeOfBenefitLoan.LoanForHousingPurposes}", ["Benefit.BasisForLoanEntitlement"] = "1", ["Benefit.RequestedAmount"] = "1000",
            ["Benefit.InstallmentsAmount"] = "3", ["Benefit.RequestedDate"] = DateTime.Today.AddMonths(1).ToString("yyyy-MM-dd"),
        };
        (await client.GetAsync("/api/Import/manually/wait")).EnsureSuccessStatusCode();
        // The manual import is awaited first so the imported users exist; the loan is filed for
        // the first user with the looked-up first name rather than the admin, so the admin may pay
        // it out.
        string anna;
        using (var scope = app.Services.CreateScope())
            anna = (await scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>().Users.FirstAsync(u => u.FirstName == "Anna")).Id;
        // Each call gets a copy of loan, since FileRequest writes its fixed keys into the
        // dictionary it is given and loan is reused below.
        var requestId = await FileRequest(client, type, anna, new DateTimeOffset(DateTime.Today.AddDays(7)).ToUnixTimeMilliseconds(), new(loan));
        // The three steps run in this order, before any payment is made.
        foreach (var step in new[] { "to-decision", "approve", "start" })
            await Succeeded(await client.GetAsync($"/api/Benefit/{requestId}/{step}"));
        await Succeeded(await client.PutAsJsonAsync("/api/Benefit/pay", new { UserApplicationId = requestId, Amount = 500 }));

        // 1000 in three monthly instalments, the last taking the rounding; 500 pays the first and part of the second.
        var instalments = await Read<List<JsonElement>>(await client.GetAsync($"/api/Benefit/{requestId}/installments"));
        // Traced: 1000 / 3 gives 333.33 twice, and the last is 1000 - 666.66 = 333.34.
        Assert.Equal([333.33m, 333.33m, 333.34m], instalments.Select(i => i.GetProperty("amount").GetDecimal()));
        // The first instalment falls on the requested date a month ahead, each next one a month
        // later.
        Assert.Equal([DateTime.Today.AddMonths(1), DateTime.Today.AddMonths(2), DateTime.Today.AddMonths(3)], instalments.Select(i => i.GetProperty("date").GetDateTime()));
        // 500 - 333.33 = 166.67 goes to the second, leaving it partly paid and NotPayed; the third
        // gets nothing and stays Awaiting.
        Assert.Equal([333.33m, 166.67m, 0m], instalments.Select(i => i.GetProperty("payedAmount").GetDecimal()));
        Assert.Equal([(int)InstallmentStatus.Payed, (int)InstallmentStatus.NotPayed, (int)InstallmentStatus.Awaiting], instalments.Select(i => i.GetProperty("status").GetInt32()));
        // The loan list is wrapped under data; after this payout the loan is expected as Payed
        // even with instalments still open.
        var paid = (await Read<JsonElement>(await client.GetAsync("/api/Benefit"))).GetProperty("data").EnumerateArray().Single(l => l.GetProperty("userApplicationId").GetInt32() == requestId);
        Assert.Equal((int)LoanStatus.Payed, paid.GetProperty("status").GetInt32());
        // The daily job marks an unpaid instalment past its date expired; the list goes by date.
        using (var scope = app.Services.CreateScope())
        {
            // Only the part-paid instalment is NotPayed; moving its date to yesterday also places
            // it before the first instalment, which is a month ahead.
            await scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>().Installments.Where(i => i.Loan.UserApplicationId == requestId && i.Status == InstallmentStatus.NotPayed)
                .ExecuteUpdateAsync(s => s.SetProperty(i => i.Date, DateOnly.FromDateTime(DateTime.Today.AddDays(-1))));
            // The job method is reached through the concrete JobManager and run once directly,
            // without waiting for its schedule.
            await ((Application.Core.Repositories.Job.JobManager)scope.ServiceProvider.GetRequiredService<Application.Core.Repositories.Job.IJobManager>()).UpdateInstallmentStatus();
        }
        // In date order the moved instalment now comes first as Expired, then the paid one and the
        // untouched Awaiting one.
        Assert.Equal([(int)InstallmentStatus.Expired, (int)InstallmentStatus.Payed, (int)InstallmentStatus.Awaiting],
            (await Read<List<JsonElement>>(await client.GetAsync($"/api/Benefit/{requestId}/installments"))).Select(i => i.GetProperty("status").GetInt32()));

        // The owner never marks his own loan's instalments paid, admin or not.
        var own = await FileRequest(client, type, adminId, new DateTimeOffset(DateTime.Today.AddDays(8)).ToUnixTimeMilliseconds(), new(loan));
        // The admin owns this loan, so paying it is refused with 400, although the same call
        // succeeded for the other user's loan.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PutAsJsonAsync("/api/Benefit/pay", new { UserApplicationId = own, Amount = 500 })).StatusCode);
        // Without the advances role a group action cancels only the caller's own loans.
        var refused = await Read<List<JsonElement>>(await client.PostAsJsonAsync("/api/Benefit/group-action", new { Action = LoanGroupAction.Cancel, Ids = new[] { requestId, own } }));
        // The response lists the ids the action refused: the other user's loan, while the admin's
        // own one goes through.
        Assert.Equal([requestId], refused.Select(e => e.GetProperty("id").GetInt32()));
        // The admin's own loan is now Cancelled.
        Assert.Equal((int)LoanStatus.Cancelled, (await Read<JsonElement>(await client.GetAsync("/api/Benefit"))).GetProperty("data").EnumerateArray().Single(l => l.GetProperty("userApplicationId").GetInt32() == own).GetProperty("status").GetInt32());
    }

    [Fact]
    public async Task J25_a_business_trip_without_acceptors_is_accepted_when_sent_and_listed_as_unsettled()
    {
        var client = await app.AdminClient();
        var (adminId, _) = await Admin();
        // The type uses delegations and is given no acceptance roles.
        var type = await RequestType(client, new() { ["UseDelegations"] = true });
        var requestId = await FileRequest(client, type, adminId, new DateTimeOffset(DateTime.Today.AddDays(13)).ToUnixTimeMilliseconds(),
            new() { ["DelegationDestination"] = "Kraków", ["DelegationGoal"] = "meeting" });
        int delegation;
        using (var scope = app.Services.CreateScope())
            delegation = (await scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>().UserApplications.FirstAsync(a => a.Id == requestId)).DelegationId!.Value;
        // Finds this trip's status in the list at the given path; SingleOrDefault gives null when
        // the trip is absent and throws if it appears twice.
        async Task<int?> Status(string list) => (await Read<JsonElement>(await client.GetAsync("/api/Delegation" + list))).GetProperty("data").EnumerateArray()
            .Where(d => d.GetProperty("id").GetInt32() == delegation).Select(d => (int?)d.GetProperty("status").GetInt32()).SingleOrDefault();
        // Right after filing the trip is Saved and absent from the unsettled list.
        Assert.Equal((int)DelegationStatus.Saved, await Status(""));
        Assert.Null(await Status("/unsettled"));

        // Sending it for acceptance with no acceptors makes it Accepted at once, and it then shows
        // in the unsettled list.
        await Succeeded(await client.GetAsync($"/api/Delegation/waitForAccept/{delegation}"));
        Assert.Equal((int)DelegationStatus.Accepted, await Status("/unsettled"));
        // A trip is returned to its owner only with a note.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PutAsJsonAsync("/api/Delegation/return", new { Ids = new[] { delegation }, Note = " " })).StatusCode);
    }

    /// <summary>
    /// Asserts success first so a failing call shows its body, then deserialises; the
    /// null-forgiving operator passes on null when the body is the JSON literal null.
    /// </summary>
    private static async Task<T> Read<T>(HttpResponseMessage response)
    {
        await Succeeded(response);
        return (await response.Content.ReadFromJsonAsync<T>())!;
    }

    /// <summary>
    /// Fails on any non-2xx status with at most the first 1500 characters of the body as message;
    /// it is internal so CurrencyImportTests can reuse it.
    /// </summary>
    internal static async Task Succeeded(HttpResponseMessage response) =>
        Assert.True(response.IsSuccessStatusCode, string.Concat((await response.Content.ReadAsStringAsync()).Take(1500)));

    [Fact]
    public async Task J23_declaration_files_are_uploaded_listed_downloaded_and_deleted()
    {
        var client = await app.AdminClient();
        var (adminId, _) = await Admin();
        var requestId = await FileRequest(client, await RequestType(client, new()), adminId, new DateTimeOffset(DateTime.Today.AddDays(11)).ToUnixTimeMilliseconds(), new());
        // The name is unique per request, since downloads by file name carry no request id.
        var name = "PIT-" + requestId;
        await Succeeded(await client.PostAsync($"/api/UserApplication/uat-file/{requestId}", Upload(name + ".xml", "<deklaracja/>")));
        // The first upload goes to the base path and the second to /add; the list then holds both,
        // so /add keeps the existing file.
        await Succeeded(await client.PostAsync($"/api/UserApplication/uat-file/{requestId}/add", Upload(name + ".xsd", "<xs:schema/>")));
        var files = await Read<List<JsonElement>>(await client.GetAsync($"/api/UserApplication/uat-file/download/{requestId}/list"));
        Assert.Equal([name + ".xml", name + ".xsd"], files!.Select(f => f.GetProperty("fileName").GetString()).Order());
        // The download answers JSON carrying the file's bytes as base64 in content.
        var xml = await Read<JsonElement>(await client.GetAsync($"/api/UserApplication/uat-file/download/{name}.xml"));
        Assert.Equal("<deklaracja/>", System.Text.Encoding.UTF8.GetString(xml.GetProperty("content").GetBytesFromBase64()));

        // A new upload replaces the files; a deletion takes out the named one.
        await Succeeded(await client.PostAsync($"/api/UserApplication/uat-file/{requestId}", Upload(name + ".xml", "<deklaracja wersja=\"2\"/>")));
        // HttpClient's DeleteAsync takes no body, so the file name travels in a hand-built DELETE
        // message.
        await Succeeded(await client.SendAsync(new HttpRequestMessage(HttpMethod.Delete, $"/api/UserApplication/uat-file/{requestId}") { Content = JsonContent.Create(new { FileName = name + ".xml" }) }));
        // The list ends empty: the re-upload dropped the .xsd and left only the new .xml, which
        // the deletion then removed.
        Assert.Empty(await Read<List<JsonElement>>(await client.GetAsync($"/api/UserApplication/uat-file/download/{requestId}/list")));
    }

    /// <summary>
    /// A one-part multipart body with form field File and type application/xml, the text encoded as
    /// UTF-8.
    /// </summary>
    private static MultipartFormDataContent Upload(string fileName, string text) =>
        new() { { new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(text)) { Headers = { ContentType = new("application/xml") } }, "File", fileName } };

    /// <summary>
    /// Returns the admin user's id and the id of a role it holds in the factory's company;
    /// FirstAsync throws when either is missing, and with several roles the one returned depends on
    /// database order.
    /// </summary>
    private async Task<(string UserId, int RoleId)> Admin()
    {
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        var admin = await context.Users.FirstAsync(u => u.UserName == "admin");
        var role = await context.ApplicationRoleApplicationUser.Where(r => r.ApplicationUserId == admin.Id && r.ApplicationRole.CompanyId == Guid.Parse(app.CompanyId)).Select(r => r.ApplicationRoleId).FirstAsync();
        return (admin.Id, role);
    }

    /// <summary>
    /// Each call reads through a fresh scope without tracking, so it sees the latest saved status.
    /// </summary>
    private async Task<ApplicationStatus> RequestStatus(int requestId)
    {
        using var scope = app.Services.CreateScope();
        return (await scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>().UserApplications.AsNoTracking().FirstAsync(a => a.Id == requestId)).Status;
    }

    /// <summary>
    /// Ids of every role in the factory's company, in database order; the loan test uses the first
    /// and the last.
    /// </summary>
    private async Task<List<int>> Roles()
    {
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        var admin = await context.Users.FirstAsync(u => u.UserName == "admin");
        return await context.ApplicationRoles.Where(r => r.CompanyId == Guid.Parse(app.CompanyId)).Select(r => r.Id).ToListAsync();
    }

    /// <summary>
    /// Creates a category with a random six-character name, then a request type in it, writing the
    /// fields the API needs into the caller's dictionary in place and overwriting any clash.
    /// Returns the new type's id.
    /// </summary>
    private static async Task<int> RequestType(HttpClient client, Dictionary<string, object> fields)
    {
        var category = await client.PostAsJsonAsync("/api/Application/category", new { Name = "R2 " + Guid.NewGuid().ToString("N")[..6], Active = true });
        fields["Name"] = "R2 " + Guid.NewGuid().ToString("N")[..6];
        fields["CategoryId"] = await category.Content.ReadFromJsonAsync<int>();
        fields["Active"] = true;
        fields["ApplicationHeader"] = fields["ApplicationFooter"] = "";
        fields["Color"] = "#3F51B5";
        fields["DeputyAccess"] = 1;
        fields["SubstantiationDescription"] = "-";
        var created = await client.PostAsJsonAsync("/api/Application", fields);
        Assert.True(created.IsSuccessStatusCode, string.Concat((await created.Content.ReadAsStringAsync()).Take(1500)));
        return await created.Content.ReadFromJsonAsync<int>();
    }

    /// <summary>
    /// Posts a form-encoded request of the given type for ownerId, starting and ending on day in
    /// Unix milliseconds, and returns the new request's id; the fixed keys are written into fields,
    /// so a dictionary reused across calls must be passed as a copy.
    /// </summary>
    private static async Task<int> FileRequest(HttpClient client, int type, string ownerId, long day, Dictionary<string, string> fields)
    {
        fields["ApplicationId"] = $"{type}";
        fields["OwnerId"] = ownerId;
        fields["StartDate"] = $"{day}";
        fields["EndDate"] = $"{day}";
        fields["Substantiation"] = "because";
        fields["TermsAccepted"] = "true";
        var filed = await client.PostAsync("/api/UserApplication", new FormUrlEncodedContent(fields));
        Assert.True(filed.IsSuccessStatusCode, string.Concat((await filed.Content.ReadAsStringAsync()).Take(1500)));
        return await filed.Content.ReadFromJsonAsync<int>();
    }
}

/// <summary>The program with a stand-in behind its default HttpClient for the NBP rates and the allowances CSV, fixed internet addresses.</summary>
public class NbpAppFactory : AppFactory
{
    /// <summary>
    /// Keeps the base setup and replaces only the primary handler of the default named HttpClient;
    /// ConfigureTestServices runs after the program's own registrations, so this handler is the one
    /// used.
    /// </summary>
    protected override void ConfigureWebHost(Microsoft.AspNetCore.Hosting.IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        Microsoft.AspNetCore.TestHost.WebHostBuilderExtensions.ConfigureTestServices(builder, services =>
            services.AddHttpClient(Microsoft.Extensions.Options.Options.DefaultName).ConfigurePrimaryHttpMessageHandler(() => new StandIn()));
    }

    private sealed class StandIn : HttpMessageHandler
    {
        /// <summary>
        /// Chooses a response by URL: the table-A path gets a one-table JSON array whose number
        /// ends with the first four characters of the last path segment, the allowances path gets a
        /// CSV with three data rows, the last having only three fields, and anything else gets a
        /// 404 with a text body.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var url = request.RequestUri!.ToString();
            var day = url.Split('/').Last();
            var response = url switch
            {
                _ when url.Contains("/tables/a/") => new HttpResponseMessage(HttpStatusCode.OK) { Content = JsonContent.Create(new[] { new { Table = "A", No = "235/A/NBP/" + day[..4], EffectiveDate = day,
                    Rates = new[] { new { Currency = "euro", Code = "EUR", Mid = 4.2156m }, new { Currency = "dolar amerykański", Code = "USD", Mid = 3.6049m } } } }) },
                _ when url.EndsWith("foreign-allowances.csv") => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("kraj;waluta;dieta;limit;od\r\nNiemcy ;eur;49;150;2023-01-01\r\nJaponia;JPY;7532;22000;2023-01-01\r\nNiepełny;EUR;1\r\n") },
                _ => new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent("404 NotFound - Not Found - Brak danych") },
            };
            // Answers synchronously through an already completed task.
            return Task.FromResult(response);
        }
    }
}

/// <summary>
/// Tests in this collection share one NbpAppFactory, separate from the program used by
/// ProgramCollection.
/// </summary>
[CollectionDefinition(nameof(NbpCollection))]
public class NbpCollection : ICollectionFixture<NbpAppFactory>;

[Collection(nameof(NbpCollection))]
public class CurrencyImportTests(NbpAppFactory app)
{
    [Fact]
    public async Task J26_currency_rates_and_countries_are_imported_from_the_stand_in_sources()
    {
        var client = await app.AdminClient();
        // Rates for one day and countries from the CSV are imported before anything is read back.
        await RequestModulesTests.Succeeded(await client.PostAsJsonAsync("/api/Currency/import", new { Day = "2026-12-01" }));
        await RequestModulesTests.Succeeded(await client.PostAsync("/api/Country/import", null));

        var euro = await client.GetFromJsonAsync<JsonElement>("/api/Currency/by-code?Code=EUR&Day=2026-12-01");
        Assert.Equal(4.2156m, euro.GetProperty("mid").GetDecimal());
        var logs = await client.GetFromJsonAsync<List<JsonElement>>("/api/CurrencyRequestLog");
        // The successful fetch is logged with status 200 and the table number the handler built
        // from the day's first four characters.
        Assert.Contains(logs!, l => l.GetProperty("status").GetInt16() == 200 && l.GetProperty("no").GetString() == "235/A/NBP/2026");
        // Some request fell through to the 404 branch, and its log comment carries that response's
        // text.
        Assert.Contains(logs!, l => l.GetProperty("status").GetInt16() == 404 && l.GetProperty("comment").GetString()!.Contains("Brak danych"));
        var countries = await client.GetFromJsonAsync<List<JsonElement>>("/api/Country");
        // Only the two complete CSV rows become countries; the three-field row is left out and the
        // padded name comes back trimmed.
        Assert.Equal(["Japonia", "Niemcy"], countries!.Select(c => c.GetProperty("name").GetString()).Order());
        // Asked for the following day, the past-work-day lookup returns the imported rate,
        // effective the day before the one asked for.
        var friday = await client.GetFromJsonAsync<JsonElement>("/api/Currency/by-code-past-work-day?Code=EUR&Day=2026-12-02");
        Assert.Equal("2026-12-01", friday.GetProperty("effectiveDate").GetString());
    }
}
