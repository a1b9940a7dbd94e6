/*
 * Integration tests that drive the program's HTTP API through clients from the test hosts, then
 * check the outcome either through further API calls or by reading the database through a scoped
 * IAppDbContext. PeopleLicensedTests runs in the host whose licence service is replaced,
 * PeopleTests in the shared program host without that replacement, and PeopleCompanyTests in a
 * host of its own. Tests in one host share its database, so names come from AppFactory.Unique, and
 * state that other tests would see (work schemes, RCP settings, an extra company) is undone at the
 * end. Background jobs run by building JobManager in a service scope and calling its method
 * directly.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ePracownik.Tests;

/// <summary>Employee accounts (J08) and the structure they form (J09), behind the licence check.</summary>
[Collection(nameof(LicensedCollection))]
public class PeopleLicensedTests(LicensedAppFactory app)
{
    /// <summary>
    /// Checks that both created users reach the database, then a photo upload, the profile read,
    /// and the grouped list's all-users flag for a plain employee.
    /// </summary>
    [Fact]
    public async Task J08_users_are_created_with_their_photo_and_profile()
    {
        // Created users get unique names, so runs sharing this host's database never clash on a
        // login.
        var client = await app.AdminClient();
        var names = new[] { AppFactory.Unique("ewa.a"), AppFactory.Unique("ewa.b") };
        var ids = new List<string>();
        foreach (var name in names)
            ids.Add(await AppFactory.CreateUser(client, name));
        // The database is read through a fresh scope, because the context is scoped and the test
        // has no request of its own.
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        // The comparison needs CreateUser to store the given name as the user's last name; both
        // sides are sorted, so creation order doesn't matter.
        Assert.Equal(names.Order(), await context.Users.Where(u => ids.Contains(u.Id)).Select(u => u.LastName).OrderBy(n => n).ToListAsync());

        // The hex bytes are turned into base64 and then wrapped in a data URL with the image/png
        // type, the form the photo endpoint takes in CroppedPhoto.
        var png = Convert.ToBase64String(Convert.FromHexString("89504E470D0A1A0A0000000D49484452000000010000000108060000001F15C4890000000D4944415478DA63F8CFC0F01F0005000201A5D6D2D40000000049454E44AE426082"));
        (await client.PostAsJsonAsync("/api/ApplicationUser/photo", new { UserId = ids[0], CroppedPhoto = "data:image/png;base64," + png })).EnsureSuccessStatusCode();
        // Only the first user gets a photo, so reading it back shows the upload was stored under
        // that id and is served with its media type.
        var photo = await client.GetAsync($"/api/ApplicationUser/photo/{ids[0]}");
        Assert.Equal("image/png", photo.Content.Headers.ContentType?.MediaType);
        // The profile of the second user is read, so a mix-up between the two ids would fail the
        // email check below.
        var profile = await client.GetFromJsonAsync<JsonElement>($"/api/ApplicationUser/profile/{ids[1]}");
        // The expected mail is the login plus the example.com domain, matching how CreateUser is
        // expected to build it.
        Assert.Equal(names[1] + "@example.com", profile.GetProperty("email").GetString());

        // The all-users flag of the grouped list shows all users only to those who may see them.
        var employee = await app.Read(c => c.ApplicationRoles.Where(r => r.CompanyId == Guid.Parse(app.CompanyId) && r.Shortcut == "pracownik").Select(r => r.Id).FirstAsync());
        (await client.PostAsJsonAsync($"/api/ApplicationUser/AssignRemoveRoles/{ids[0]}", new { Roles = new[] { new { Id = employee } }, AdditionalUserPermissions = Array.Empty<object>() })).EnsureSuccessStatusCode();
        // SignIn gives a client acting as the new user, who now holds only the role with shortcut
        // "pracownik" in this company.
        var user = await app.SignIn(names[0]);
        var grouped = await (await user.PostAsJsonAsync("/api/ApplicationUser/grouped", new { AllUsers = true })).Content.ReadFromJsonAsync<JsonElement>();
        // Although AllUsers is true, the flattened ids of all groups must be exactly this user's
        // own id, so no other user may appear.
        Assert.Equal([ids[0]], grouped.EnumerateArray().SelectMany(g => g.GetProperty("users").EnumerateArray()).Select(u => u.GetProperty("id").GetString()));
    }

    /// <summary>
    /// Checks the two duplicate checks on user creation, each with its own message code, and that
    /// joining from another company still needs a free login.
    /// </summary>
    [Fact]
    public async Task A_user_name_or_mail_already_taken_is_refused()
    {
        // A user is made first so that both his login and his mail are already taken.
        var client = await app.AdminClient();
        var name = AppFactory.Unique("jan.");
        await AppFactory.CreateUser(client, name);
        // A new login with the taken mail; the second request swaps in the taken login with a new
        // mail, so each request breaks exactly one rule.
        var user = new { UserName = AppFactory.Unique("jan."), FirstName = "Jan", LastName = "Inny", Email = name + "@example.com" };
        // The birth date is sent as Unix milliseconds, as the API expects.
        var sameMail = await client.PostAsJsonAsync("/api/ApplicationUser", new { User = user, Password = "Haslo#2026x", BirthDate = 631152000000L });
        // The taken mail alone must give message code 0x00028.
        Assert.Equal("0x00028", (await sameMail.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("messageCode").GetString());
        var sameName = await client.PostAsJsonAsync("/api/ApplicationUser", new { User = user with { UserName = name, Email = AppFactory.Unique("x") + "@example.com" }, Password = "Haslo#2026x", BirthDate = 631152000000L });
        // The taken login alone must give message code 0x00027, which tells the two checks apart.
        Assert.Equal("0x00027", (await sameName.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("messageCode").GetString());

        // Someone of another company joins this one under his own login, never under another user's.
        var other = AppFactory.Unique("ola.");
        // This user is moved to a second company below, so he becomes someone of another company
        // with his own login.
        var otherId = await AppFactory.CreateUser(client, other);
        var elsewhereId = Guid.NewGuid();
        using (var scope = app.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
            // The company row must be saved before the bulk update points a user's link at it.
            context.Companies.Add(new Domain.Company { Id = elsewhereId, Name = "Inna firma", Shortcut = AppFactory.Unique("IF") });
            await context.SaveChangesAsync();
            // ExecuteUpdateAsync writes straight to the database and skips the change tracker, so
            // nothing tracked in this context sees the move.
            await context.ApplicationUserCompany.Where(c => c.ApplicationUserId == otherId).ExecuteUpdateAsync(c => c.SetProperty(u => u.CompanyId, elsewhereId));
            // The users are loaded again and pushed into the ICache, so the API's cached view
            // agrees with the database after the bulk update.
            var users = await scope.ServiceProvider.GetRequiredService<Application.Core.IApplicationUserRepository>().GetAllAsync(asNoTracking: true);
            scope.ServiceProvider.GetRequiredService<Application.Core.Container.ICache>().UpdateUsers(users);
        }
        // The join reuses the login of the first user created in this test, a login that another
        // user already holds in this company.
        var joining = new { UserName = name, FirstName = "Ewa", LastName = other, Email = other + "@example.com" };
        var takenName = await client.PostAsJsonAsync("/api/ApplicationUser", new { User = joining, Password = "Haslo#2026x", BirthDate = 631152000000L, AllowAddToCompany = true });
        // Even with AllowAddToCompany set, the taken login is refused with the same code as a
        // plain duplicate.
        Assert.Equal("0x00027", (await takenName.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("messageCode").GetString());
        // The same request with the joining user's own login is accepted; the body is passed as
        // the assert message so a failure shows the server's answer.
        var ownName = await client.PostAsJsonAsync("/api/ApplicationUser", new { User = joining with { UserName = other }, Password = "Haslo#2026x", BirthDate = 631152000000L, AllowAddToCompany = true });
        // A failure prints the response body, which shows why the API refused.
        Assert.True(ownName.IsSuccessStatusCode, await ownName.Content.ReadAsStringAsync());
        // The other tests log in to the first company found, so the other company goes again.
        using (var scope = app.Services.CreateScope())
        {
            // A new scope gives a fresh context for the clean-up, after the join request has
            // changed data.
            var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
            // The links to the extra company are deleted before the company itself, so no link row
            // is left pointing at a missing company.
            await context.ApplicationUserCompany.Where(c => c.CompanyId == elsewhereId).ExecuteDeleteAsync();
            await context.Companies.Where(c => c.Id == elsewhereId).ExecuteDeleteAsync();
        }
    }

    /// <summary>
    /// Builds a department with a team below it, one manager and two workers, then checks
    /// membership flags, the hierarchy, and three refusals.
    /// </summary>
    [Fact]
    public async Task J09_groups_managers_and_the_hierarchy_below_a_manager()
    {
        // Three new users are made so that no manager or worker relation from other tests gets in
        // the way.
        var client = await app.AdminClient();
        var manager = await AppFactory.CreateUser(client, AppFactory.Unique("kier"));
        var workers = new[] { await AppFactory.CreateUser(client, AppFactory.Unique("prac")), await AppFactory.CreateUser(client, AppFactory.Unique("prac")) };
        // The parent group's id is read from the created group's JSON, then given as GroupId to
        // nest the team below it.
        var parent = await (await client.PostAsJsonAsync("/api/Group", new { Name = AppFactory.Unique("Dzial ") })).Content.ReadFromJsonAsync<JsonElement>();
        var child = await client.PostAsJsonAsync("/api/Group", new { Name = AppFactory.Unique("Zespol "), GroupId = parent.GetProperty("id").GetInt32() });
        var childId = (await child.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("id").GetInt32();

        (await client.GetAsync($"/api/Group/user/toggle/manager/{childId}/{manager}")).EnsureSuccessStatusCode();
        // Each worker joins the team and is given the manager through the public API, which builds
        // the chain the hierarchy endpoint reads.
        foreach (var worker in workers)
        {
            (await client.GetAsync($"/api/Group/user/toggle/member/{childId}/{worker}")).EnsureSuccessStatusCode();
            (await client.PutAsJsonAsync("/api/Public/group/manager", new { UserId = worker, ManagerId = manager })).EnsureSuccessStatusCode();
        }

        using (var scope = app.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
            // The group's user links are read back, each carrying Worker and Manager flags.
            var members = await context.Groups.Where(g => g.Id == childId).SelectMany(g => g.Users).ToListAsync();
            // Exactly the two workers hold the Worker flag, the manager not among them.
            Assert.Equal(workers.Order(), members.Where(u => u.Worker).Select(u => u.ApplicationUserId).Order());
            // Assert.Single fails if the manager has no link or more than one, then his link must
            // carry the Manager flag.
            Assert.True(Assert.Single(members, u => u.ApplicationUserId == manager).Manager);
        }
        // The hierarchy below the manager lists just his two workers, in any order.
        Assert.Equal(workers.Order(), (await client.GetFromJsonAsync<List<string>>($"/api/Hierarchy/{manager}"))!.Order());
        // A group with members stays; a manager can't be put below his own worker.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.DeleteAsync($"/api/Group/{childId}")).StatusCode);
        // Making the manager report to his own worker would close a loop, so the API answers 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PutAsJsonAsync("/api/Public/group/manager", new { UserId = manager, ManagerId = workers[0] })).StatusCode);
        // A manager who is a worker of another group becomes no worker here too.
        (await client.GetAsync($"/api/Group/user/toggle/member/{parent.GetProperty("id").GetInt32()}/{manager}")).EnsureSuccessStatusCode();
        // Being a worker of the parent group, the manager can't also be made a worker of the team
        // he manages, so the toggle answers 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.GetAsync($"/api/Group/user/toggle/member/{childId}/{manager}")).StatusCode);
    }
}

/// <summary>The HR data model and values (J10-J12), work schemes (J13) and licences (J46).</summary>
[Collection(nameof(ProgramCollection))]
public class PeopleTests(AppFactory app)
{
    /// <summary>
    /// Creates a component and returns the id the API sends back. With withRole true, a second
    /// request gives the admin's role access, which later value writes in these tests need.
    /// </summary>
    private async Task<int> CreateComponent(HttpClient client, string name, int valueType, bool withRole = true)
    {
        // Type is always 2 here; only ValueType changes between callers.
        var r = await client.PostAsJsonAsync("/api/HrComponent", new { Name = name, Description = name, PrintDescription = name, Type = 2, ValueType = valueType });
        Assert.True(r.IsSuccessStatusCode, await r.Content.ReadAsStringAsync());
        // The create endpoint answers with the new id alone as a JSON number.
        var id = await r.Content.ReadFromJsonAsync<int>();
        if (!withRole)
            return id;
        // The admin's role may see and keep the component's values.
        var put = await client.PutAsJsonAsync($"/api/HrComponent/{id}", new { Id = id, Name = name, Description = name, PrintDescription = name, ValueType = valueType, RoleIds = new[] { new { Id = await app.AdminRole(), Source = 0 } } });
        Assert.True(put.IsSuccessStatusCode, await put.Content.ReadAsStringAsync());
        return id;
    }

    /// <summary>
    /// Reads the id of the user the client is signed in as, used as the target of value and scheme
    /// requests.
    /// </summary>
    private static async Task<string> CurrentUser(HttpClient client) =>
        (await client.GetFromJsonAsync<JsonElement>("/api/ApplicationUser/current")).GetProperty("id").GetString()!;

    /// <summary>
    /// Gives midnight UTC of the date as Unix milliseconds, the form the API's date fields take;
    /// the same date always gives the same number, so results can be matched exactly.
    /// </summary>
    private static long Day(int year, int month, int day) => new DateTimeOffset(year, month, day, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();

    /// <summary>
    /// Checks that components put into a group show up in the contact module in order, that
    /// dictionary entries are kept, and that a virtual copy and an attribute leave the caches able
    /// to load.
    /// </summary>
    [Fact]
    public async Task J10_hr_components_with_a_dictionary_join_the_contact_module()
    {
        var client = await app.AdminClient();
        // Value type 0 is a plain value; the dictionary entries below are added only to the second
        // component.
        var phone = await CreateComponent(client, AppFactory.Unique("Telefon "), 0);
        var grade = await CreateComponent(client, AppFactory.Unique("Stopien "), 2);
        // The entries are added as senior then junior; they are compared after sorting, so their
        // stored order doesn't matter.
        foreach (var value in new[] { "senior", "junior" })
            (await client.PostAsJsonAsync($"/api/HrComponent/dictionary/{grade}", new { Value = value })).EnsureSuccessStatusCode();
        var group = await (await client.PostAsJsonAsync("/api/HrComponent/group", new { Name = AppFactory.Unique("Kontakt ") })).Content.ReadFromJsonAsync<JsonElement>();
        var groupId = group.GetProperty("id").GetInt32();
        (await client.PostAsJsonAsync("/api/HrComponent/company-range", new[] { new { Id = phone, GroupId = groupId }, new { Id = grade, GroupId = groupId } })).EnsureSuccessStatusCode();

        var module = await client.GetFromJsonAsync<JsonElement>("/api/Company/module/contact");
        // Single fails if the module lists the new group none or more than once.
        var contact = module.GetProperty("hrComponentGroups").EnumerateArray().Single(g => g.GetProperty("id").GetInt32() == groupId);
        // The group's elements must come back in the order they were put in, phone then grade.
        Assert.Equal([phone, grade], contact.GetProperty("elements").EnumerateArray().Select(e => e.GetProperty("elementId").GetInt32()));
        var values = await client.GetFromJsonAsync<List<JsonElement>>($"/api/HrComponentDictionaryValue/{grade}");
        Assert.Equal(["junior", "senior"], values!.Select(v => v.GetProperty("value").GetString()).Order());

        // A company's virtual copy is saved, and the caches still load as the start-up loads them.
        var element = new { Name = AppFactory.Unique("Stanowisko "), Description = "v", PrintDescription = "v", Type = 0 };
        // This base component is made without CreateComponent, so it has no role and Type 0.
        var baseId = await (await client.PostAsJsonAsync("/api/HrComponent", element)).Content.ReadFromJsonAsync<int>();
        var copy = await client.PostAsJsonAsync($"/api/HrComponent/virtual/{baseId}", element);
        Assert.True(copy.IsSuccessStatusCode, await copy.Content.ReadAsStringAsync());
        var copyId = await copy.Content.ReadFromJsonAsync<int>();
        // The copy is stored as a HrComponentVirtualModel row whose BaseId points at the component
        // it was made from.
        Assert.Equal(baseId, await app.Read(c => c.HrComponents.OfType<Domain.HrComponentVirtualModel>().Where(v => v.Id == copyId).Select(v => v.BaseId).SingleAsync()));
        // The element takes an attribute, and the component cache still maps it.
        var attributed = await client.PutAsJsonAsync($"/api/HrComponent/{baseId}", new { Id = baseId, element.Name, element.Description, element.PrintDescription, AddedAttributes = new[] { new { Id = phone } } });
        Assert.True(attributed.IsSuccessStatusCode, await attributed.Content.ReadAsStringAsync());
        // All cache loads are run again, as at start-up; the test fails if any load throws after
        // the copy and the attribute were added.
        await Task.WhenAll(app.Services.GetRequiredService<Application.Core.Solid.Cache.ICacheManager>().LoadAllTasks());
    }

    /// <summary>
    /// Posts two values with different start dates, then checks how the history closes the first,
    /// who may change a value or its note, values kept under an operation, and a value picked from
    /// a dictionary.
    /// </summary>
    [Fact]
    public async Task J11_a_new_hr_value_closes_the_previous_one_in_the_history()
    {
        var client = await app.AdminClient();
        var user = await CurrentUser(client);
        var phone = await CreateComponent(client, AppFactory.Unique("Tel "), 0);
        // The values start on 2026-01-01 and 2026-03-01, so the second one closes the first.
        foreach (var (value, start) in new[] { ("111", Day(2026, 1, 1)), ("222", Day(2026, 3, 1)) })
        {
            var r = await client.PostAsJsonAsync("/api/ApplicationUser/hrComponent/contact/value", new
            {
                HrComponentId = phone, UserId = user, StartDate = start, Values = new[] { new { Key = "", Value = value } },
            });
            Assert.True(r.IsSuccessStatusCode, await r.Content.ReadAsStringAsync());
        }
        var history = await client.GetFromJsonAsync<List<JsonElement>>($"/api/ApplicationUser/hrComponent/contact/value/{user}/{phone}/0");
        // Both values sit under one history entry for the component, in the order they were
        // posted.
        var values = Assert.Single(history!).GetProperty("values").EnumerateArray().ToList();
        Assert.Equal(["111", "222"], values.Select(v => v.GetProperty("value").GetString()));
        // The first value ends the day before the second starts: 2026-03-01 minus one day is
        // 2026-02-28, as 2026 is not a leap year.
        Assert.Equal("2026-02-28T00:00:00", values[0].GetProperty("endDate").GetString());
        // The latest value stays open, so its end date is JSON null.
        Assert.Equal(JsonValueKind.Null, values[1].GetProperty("endDate").ValueKind);

        // Another employee changes neither the value nor its note; a note goes to the value of the user and component named.
        var employee = await app.EmployeeClient(client, "piotr.wisniewski");
        var valueId = values[1].GetProperty("id").GetInt32();
        // The path holds user, component, value id, the new value, and a parent id of 0.
        Assert.Equal(HttpStatusCode.Forbidden, (await employee.GetAsync($"/api/ApplicationUser/SetHrComponentUserValue/{user}/{phone}/{valueId}/333/0")).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await employee.GetAsync($"/api/ApplicationUser/SetHrComponentUserValueNote/{user}/{phone}/{valueId}/x")).StatusCode);
        (await client.GetAsync($"/api/ApplicationUser/SetHrComponentUserValueNote/{user}/{phone}/{valueId}/checked")).EnsureSuccessStatusCode();
        // With the wrong component id the value isn't found under that user and component, so the
        // note request gives 404 rather than writing to the value.
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/api/ApplicationUser/SetHrComponentUserValueNote/{user}/{phone + 1}/{valueId}/y")).StatusCode);
        // Value and note are joined in one query, so a single check shows the value kept 222 and
        // took only the admin's note.
        Assert.Equal("222/checked", await app.Read(c => c.HrComponentUserValue.Where(v => v.Id == valueId).Select(v => v.Value + "/" + v.Note).SingleAsync()));
        // A value kept under an operation is set through its parent's id.
        var operation = await (await client.PostAsJsonAsync("/api/HrComponent", new { Name = AppFactory.Unique("Zmiana "), Description = "z", PrintDescription = "z", Type = 18 })).Content.ReadFromJsonAsync<int>();
        var colourName = AppFactory.Unique("Kolor ");
        var colour = await CreateComponent(client, colourName, 0);
        // The link of the colour attribute to the operation is put straight into the database.
        await app.Arrange(c => c.HrAttributeToElement.AddAsync(new Domain.HrAttributeToElement { AttributeId = colour, GroupedElementId = operation }).AsTask());
        (await client.PostAsJsonAsync("/api/ApplicationUser/hrComponent/contact/value", new { HrComponentId = operation, UserId = user, Values = new[] { new { Key = colourName, Value = "red" } } })).EnsureSuccessStatusCode();
        // The stored colour value is found through its component and its ParentId, which points at
        // the operation.
        var colourValue = await app.Read(c => c.HrComponentUserValue.Where(v => v.HrComponentUser.HrComponentModelId == colour && v.ParentId == operation).Select(v => v.Id).SingleAsync());
        (await client.GetAsync($"/api/ApplicationUser/SetHrComponentUserValue/{user}/{colour}/{colourValue}/green/{operation}")).EnsureSuccessStatusCode();
        // Setting through the operation's id in the last segment must change the stored value.
        Assert.Equal("green", await app.Read(c => c.HrComponentUserValue.Where(v => v.Id == colourValue).Select(v => v.Value).SingleAsync()));

        // A value picked from a dictionary is kept as the dictionary's entry.
        var grade = await CreateComponent(client, AppFactory.Unique("Stopien "), 2);
        var picked = await client.PostAsJsonAsync("/api/ApplicationUser/hrComponent/contact/value", new { HrComponentId = grade, UserId = user, StartDate = Day(2026, 1, 1), Values = new[] { new { Key = "", Value = "senior" } } });
        Assert.True(picked.IsSuccessStatusCode, await picked.Content.ReadAsStringAsync());
        var gradeHistory = await client.GetFromJsonAsync<List<JsonElement>>($"/api/ApplicationUser/hrComponent/contact/value/{user}/{grade}/0");
        // The history of the grade holds one entry whose first value is the string that was
        // posted.
        Assert.Equal("senior", Assert.Single(gradeHistory!).GetProperty("values")[0].GetProperty("value").GetString());
    }

    /// <summary>
    /// Stores a date value expiring in five days and two notification rules, runs the notification
    /// job for the company, then reads the mails it sent.
    /// </summary>
    [Fact]
    public async Task J12_the_notification_job_mails_the_employees_whose_hr_value_expires()
    {
        var client = await app.AdminClient();
        await AppFactory.UseStandInMail(client);
        var user = await CurrentUser(client);
        // Value type 1 holds a date; the value posted is today plus five days, in yyyy-MM-dd form.
        var exam = await CreateComponent(client, AppFactory.Unique("Badania do "), 1);
        (await client.PostAsJsonAsync("/api/ApplicationUser/hrComponent/contact/value", new
        {
            HrComponentId = exam, UserId = user, Values = new[] { new { Key = "", Value = DateTime.Today.AddDays(5).ToString("yyyy-MM-dd") } },
        })).EnsureSuccessStatusCode();
        var subject = AppFactory.Unique("Badania wygasaja ");
        // This rule watches the exam component and fires five days before its date, sending to the
        // user who holds the value.
        var notification = await client.PutAsJsonAsync("/api/HrComponent/configuration/notification", new
        {
            Name = subject, Subject = subject, UserTemplate = "Termin: {za [Days] dni, [Date]}", Type = 0, ElementId = exam, SendToUser = true,
            NotificationOne = new { Value = 5, Type = 0 }, Roles = new[] { await app.AdminRole() }, RolesToSend = Array.Empty<int>(),
        });
        // A failure prints the response body, which shows why the rule was refused.
        Assert.True(notification.IsSuccessStatusCode, await notification.Content.ReadAsStringAsync());
        // A weekly reminder begun five days ago fires two days before its next date.
        var weekly = AppFactory.Unique("Co tydzien ");
        (await client.PutAsJsonAsync("/api/HrComponent/configuration/notification", new
        {
            Name = weekly, Subject = weekly, UserTemplate = "{[Date]}", Type = 1, SendToUser = true, NotificationOne = new { Value = 2, Type = 0 },
            NotificationInterval = new { Value = 1, Type = 1 }, NotificationDate = DateTime.Today.AddDays(-5), NotificationStartDate = DateTime.Today.AddDays(-5),
            NotificationEndDate = DateTime.Today.AddDays(30), Roles = new[] { await app.AdminRole() }, RolesToSend = Array.Empty<int>(),
        })).EnsureSuccessStatusCode();

        // As Hangfire runs the job (JobSource 17) for the company.
        using (var scope = app.Services.CreateScope())
            await ActivatorUtilities.GetServiceOrCreateInstance<Application.Core.Repositories.Job.JobManager>(scope.ServiceProvider).SendHrComponentNotifications(Guid.Parse(app.CompanyId));
        // The subject is unique, so Single finds this rule's one mail.
        var mail = app.Kept("mail").Single(m => m.GetProperty("subject").GetString() == subject);
        Assert.Equal("admin@mail.example", mail.GetProperty("to")[0].GetString());
        // The template fills in days and date: a value five days ahead gives "za 5 dni," then that
        // date.
        Assert.Contains($"za 5 dni, {DateTime.Today.AddDays(5):yyyy-MM-dd}", mail.GetProperty("body").GetString());
        // The weekly rule began five days ago, so its next date is two days ahead (-5 + 7 = 2);
        // two days before that is today, whose date the body carries.
        Assert.Contains(DateTime.Today.ToString("yyyy-MM-dd"), app.Kept("mail").Single(m => m.GetProperty("subject").GetString() == weekly).GetProperty("body").GetString());
    }

    /// <summary>
    /// This class runs in the host without the replaced licence service, so creating a user must
    /// stop at the licence check.
    /// </summary>
    [Fact]
    public async Task Without_a_licence_no_user_is_created()
    {
        var client = await app.AdminClient();
        var name = AppFactory.Unique("bez.licencji");
        var user = new { UserName = name, FirstName = "Ola", LastName = name, Email = name + "@example.com" };
        var r = await client.PostAsJsonAsync("/api/ApplicationUser", new { User = user, Password = "Haslo#2026x", BirthDate = 631152000000L });
        // The refusal is a 400 with message code 0x00023.
        Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
        Assert.Equal("0x00023", (await r.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("messageCode").GetString());
        using var scope = app.Services.CreateScope();
        // No row with that unique last name may exist, so the refusal happened before anything was
        // saved.
        Assert.False(await scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>().Users.AnyAsync(u => u.LastName == name));
    }

    /// <summary>
    /// Checks that a component holding an employee value can't be deleted, while an unused one can.
    /// </summary>
    [Fact]
    public async Task An_hr_component_holding_employee_values_is_not_deleted()
    {
        var client = await app.AdminClient();
        var used = await CreateComponent(client, AppFactory.Unique("Uzyty "), 0);
        // The unused component gets no role, so it has nothing linked to it at all.
        var unused = await CreateComponent(client, AppFactory.Unique("Pusty "), 0, withRole: false);
        (await client.PostAsJsonAsync("/api/ApplicationUser/hrComponent/contact/value", new
        {
            HrComponentId = used, UserId = await CurrentUser(client), Values = new[] { new { Key = "", Value = "x" } },
        })).EnsureSuccessStatusCode();
        // Deleting the component that holds a value answers 400; the empty one answers 204.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.DeleteAsync($"/api/HrComponent/{used}")).StatusCode);
        Assert.Equal(HttpStatusCode.NoContent, (await client.DeleteAsync($"/api/HrComponent/{unused}")).StatusCode);
    }

    /// <summary>
    /// Posts two work schemes, the later one first, then checks how the earlier is closed, which
    /// scheme is in force on a date, and clears both.
    /// </summary>
    [Fact]
    public async Task J13_the_work_scheme_in_force_on_a_date_is_the_latest_begun()
    {
        var client = await app.AdminClient();
        var user = await CurrentUser(client);
        // The July scheme is sent before the January one, so the result can't depend on the order
        // of posting.
        foreach (var (start, norm) in new[] { (Day(2025, 7, 1), "07:00"), (Day(2025, 1, 1), "08:00") })
        {
            var r = await client.PostAsJsonAsync($"/api/ApplicationUser/work-scheme/{user}", new
            {
                BillingPeriod = 0, BillingPeriodStartDate = start, DailyLimit = "12:00", DailyNorm = norm, WeeklyLimit = "48:00", WeeklyNorm = "40:00",
            });
            Assert.True(r.IsSuccessStatusCode, await r.Content.ReadAsStringAsync());
        }
        var list = await client.GetFromJsonAsync<List<JsonElement>>($"/api/ApplicationUser/work-scheme/list/{user}");
        var first = list!.Single(s => s.GetProperty("dateFrom").GetInt64() == Day(2025, 1, 1));
        // The January scheme ends the day before July's begins: 2025-07-01 minus one day is
        // 2025-06-30.
        Assert.Equal(Day(2025, 6, 30), first.GetProperty("dateTo").GetInt64());
        var march = await client.GetFromJsonAsync<JsonElement>($"/api/ApplicationUser/work-scheme/current/{user}?date={Day(2025, 3, 3)}");
        // On 2025-03-03 only the January scheme has begun, so its norm of 8:00 applies; the API
        // gives the hour without a leading zero.
        Assert.Equal("8:00", march.GetProperty("dailyNorm").GetString());
        var august = await client.GetFromJsonAsync<JsonElement>($"/api/ApplicationUser/work-scheme/current/{user}?date={Day(2025, 8, 4)}");
        // On 2025-08-04 the July scheme is the latest begun, so 7:00 applies.
        Assert.Equal("7:00", august.GetProperty("dailyNorm").GetString());
        // Deleted again, so the admin keeps no scheme for other tests.
        var mine = list.Where(s => s.GetProperty("dateFrom").GetInt64() is var from && (from == Day(2025, 1, 1) || from == Day(2025, 7, 1))).Select(s => s.GetProperty("id").GetInt32()).ToList();
        foreach (var id in mine)
            (await client.DeleteAsync($"/api/ApplicationUser/work-scheme/{user}/{id}")).EnsureSuccessStatusCode();
        // None of the deleted ids may remain in the list.
        Assert.DoesNotContain((await client.GetFromJsonAsync<List<JsonElement>>($"/api/ApplicationUser/work-scheme/list/{user}"))!, s => mine.Contains(s.GetProperty("id").GetInt32()));
    }

    /// <summary>
    /// Saves rounding options for the admin, asks the API to round a pair of times, reads the
    /// options back, and clears them again.
    /// </summary>
    [Fact]
    public async Task Rcp_settings_round_the_entrance_forward_and_the_exit_backward()
    {
        var client = await app.AdminClient();
        var user = await CurrentUser(client);
        // Entrance type 8 and exit type 9, each with a 15-minute step.
        var put = await client.PutAsJsonAsync($"/api/ApplicationUser/rcp-settings/{user}", new { EntranceOptions = new[] { new { Type = 8, Step = 15 } }, ExitOptions = new[] { new { Type = 9, Step = 15 } } });
        Assert.True(put.IsSuccessStatusCode, await put.Content.ReadAsStringAsync());
        // 08:03 and 15:58 are sent to be rounded.
        var v = await (await client.PostAsJsonAsync($"/api/ApplicationUser/rcp-settings/{user}/validate", new { EntranceTime = "08:03", ExitTime = "15:58" })).Content.ReadFromJsonAsync<JsonElement>();
        var saved = await client.GetFromJsonAsync<JsonElement>($"/api/ApplicationUser/rcp-settings/{user}");
        // The admin's own settings are put back, so other tests see none.
        (await client.PutAsJsonAsync($"/api/ApplicationUser/rcp-settings/{user}", new { EntranceOptions = Array.Empty<object>(), ExitOptions = Array.Empty<object>() })).EnsureSuccessStatusCode();
        // 08:03 rounds forward to the next quarter hour, 08:15; 15:58 rounds back to the last one,
        // 15:45.
        Assert.Equal(("08:15", "15:45"), (v.GetProperty("roundedEntranceTime").GetString(), v.GetProperty("roundedExitTime").GetString()));
        // Each side keeps exactly one option, with the type that was saved.
        Assert.Equal((8, 9), (saved.GetProperty("entranceOptions").EnumerateArray().Single().GetProperty("type").GetInt32(), saved.GetProperty("exitOptions").EnumerateArray().Single().GetProperty("type").GetInt32()));
    }

    /// <summary>
    /// Sends a licence file to the shared company, which has no licence, then checks that nothing
    /// was stored and the refresh reports no active licence.
    /// </summary>
    [Fact]
    public async Task J46_an_unlicensed_company_is_refused_upload_and_refresh()
    {
        var client = await app.AdminClient();
        // The file is sent as multipart form data under the field name "file".
        var form = new MultipartFormDataContent { { new ByteArrayContent("PExpY2Vuc2U+"u8.ToArray()), "file", "licencja.lic" } };
        Assert.False((await client.PostAsync("/api/Company/license", form)).IsSuccessStatusCode);
        // The company's licence list is still empty after the upload.
        Assert.Empty((await client.GetFromJsonAsync<List<JsonElement>>("/api/Company/licenses"))!);
        var refresh = await client.GetFromJsonAsync<JsonElement>($"/api/Company/license/update/{app.CompanyId}");
        // A refresh for the company reports the licence as not active.
        Assert.False(refresh.GetProperty("isActive").GetBoolean());
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        // The database holds no licence row for the company.
        Assert.False(await context.Licenses.AnyAsync(l => l.CompanyId == Guid.Parse(app.CompanyId)));
    }
}

/// <summary>
/// Jobs that add companies (J44, J48), in a host of their own so that the shared hosts keep one
/// company; its admin client is made once, before any company is added.
/// </summary>
public class PeopleCompanyTests(AppFactory app) : IClassFixture<AppFactory>
{
    /// <summary>
    /// The field is static because xUnit makes a new class instance for each test; keeping the Task
    /// lets every test await the same client made once.
    /// </summary>
    private static Task<HttpClient>? _client;
    /// <summary>
    /// The first caller starts AdminClient and stores the Task; later callers reuse it.
    /// </summary>
    private Task<HttpClient> Client() => _client ??= app.AdminClient();

    /// <summary>
    /// Creates a second company, checks the users it starts with, then fills in and reads back the
    /// current company's details, timezone and places.
    /// </summary>
    [Fact]
    public async Task J44_a_new_company_and_the_cards_of_the_current_one()
    {
        var client = await Client();
        // The API answers with the new company's Guid.
        var created = await client.PostAsJsonAsync("/api/Company", new { Name = "Nowa firma", Shortcut = "NF", Timezone = "Europe/Warsaw", Password = "x" });
        Assert.True(created.IsSuccessStatusCode, await created.Content.ReadAsStringAsync());
        var id = await created.Content.ReadFromJsonAsync<Guid>();
        using (var scope = app.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
            // The new company starts with exactly two logins, admin and importer, compared in
            // sorted order.
            Assert.Equal(["admin", "importer"], await context.Companies.Where(c => c.Id == id).SelectMany(c => c.ApplicationUserCompany).Select(u => u.UserName).OrderBy(n => n).ToListAsync());
        }

        // These card details, the timezone and the places go to the current company, the one the
        // client is signed in to, not the one just created.
        var details = new { Name = "Administracja", Shortcut = "ADM", Nip = "5260250274", City = "Opole", Street = "Polna", HouseNumber = "1", PostalCode = "45-001", AdministrationEmail = "it@example.com" };
        (await client.PutAsJsonAsync("/api/Company/card/details", details)).EnsureSuccessStatusCode();
        (await client.PutAsJsonAsync("/api/Company/timezone", new { timezone = "Europe/Warsaw" })).EnsureSuccessStatusCode();
        foreach (var name in new[] { "Biuro", "Magazyn" })
            (await client.PostAsJsonAsync("/api/Company/localization", new { Name = name, Description = name, Latitude = 50.67, Longitude = 17.92, Accuracy = 100 })).EnsureSuccessStatusCode();

        var card = await client.GetFromJsonAsync<JsonElement>("/api/Company/card/details");
        Assert.Equal("Opole", card.GetProperty("city").GetString());
        Assert.Equal("Europe/Warsaw", (await client.GetFromJsonAsync<JsonElement>("/api/Company/timezone")).GetProperty("timezone").GetString());
        var places = await client.GetFromJsonAsync<List<JsonElement>>("/api/Company/localization");
        // Both places are stored, compared after sorting by name.
        Assert.Equal(["Biuro", "Magazyn"], places!.Select(p => p.GetProperty("name").GetString()).Order());
    }

    /// <summary>
    /// Walks the wizard: creation, SMTP, a licence that isn't one, templates, a staff sync from the
    /// ERP, the structure and HR steps, and completion.
    /// </summary>
    [Fact]
    public async Task J48_the_wizard_sets_up_and_completes_a_company()
    {
        var client = await Client();
        var data = new { Name = "Firma z kreatora", Shortcut = "FK", City = "Opole", Street = "Polna", HouseNumber = "2", PostalCode = "45-001" };
        var created = await client.PostAsJsonAsync("/api/Wizard", data);
        Assert.True(created.IsSuccessStatusCode, await created.Content.ReadAsStringAsync());
        // The wizard answers with its own integer id, which the later steps use in their paths.
        var id = await created.Content.ReadFromJsonAsync<int>();
        // Sending the same data again is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync("/api/Wizard", data)).StatusCode);

        var smtp = new { Host = "127.0.0.1", Port = 2525, Email = "kadry@example.com", UserName = "kadry", Password = "kadry", DisplayName = "Kadry" };
        (await client.PutAsJsonAsync($"/api/Wizard/{id}/smtp", smtp)).EnsureSuccessStatusCode();
        var stored = await client.GetFromJsonAsync<JsonElement>($"/api/Wizard/{id}/smtp");
        // Host and port come back as saved, but the password is returned empty.
        Assert.Equal(("127.0.0.1", 2525, ""), (stored.GetProperty("host").GetString(), stored.GetProperty("port").GetInt32(), stored.GetProperty("password").GetString()));

        // A file that is not a licence is refused with the controller's 400.
        var licence = new MultipartFormDataContent { { new ByteArrayContent("nie licencja"u8.ToArray()), "file", "licencja.lic" } };
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PutAsync($"/api/Wizard/{id}/license", licence)).StatusCode);

        // The new company's integrator (Default) takes the standard templates: a request type gets its
        // template's colour and acceptance queue, the payroll card its two sections.
        var templates = await client.GetFromJsonAsync<List<JsonElement>>($"/api/Wizard/{id}/template/applications");
        // The template list must hold a category with this name.
        Assert.Contains(templates!, g => g.GetProperty("categoryName").GetString() == "Nieobecności");
        (await client.PutAsJsonAsync($"/api/Wizard/{id}/applications", new[] { new { Name = "Nieobecności", ChildrenIds = new[] { 2997 } } })).EnsureSuccessStatusCode();
        (await client.PutAsJsonAsync($"/api/Wizard/{id}/payroll", new { })).EnsureSuccessStatusCode();
        // The wizard's own company is read from its row, for the direct database checks and the
        // sync.
        var companyId = await app.Read(c => c.Wizards.Where(w => w.Id == id).Select(w => w.CompanyId).SingleAsync());

        // With the ERP's staff synchronised, only its manager is listed as one, over his two workers. The workers
        // free to be given a manager are those who have none, the manager himself left out.
        using (var scope = app.Services.CreateScope())
            await ActivatorUtilities.GetServiceOrCreateInstance<Application.Core.Repositories.Job.JobManager>(scope.ServiceProvider).RunFullSynchronization(companyId, await app.AdminId());
        // Single fails unless the structure lists exactly one manager.
        var manager = (await client.GetFromJsonAsync<JsonElement>($"/api/Wizard/{id}/structure")).GetProperty("managers").EnumerateArray().Single();
        // The one manager has the display name shown and two users below him.
        Assert.Equal(("Kowalski Jan", 2), (manager.GetProperty("displayName").GetString(), manager.GetProperty("users").GetArrayLength()));
        // Lists the display names the wizard offers as free workers for the given user id.
        async Task<List<string?>> Free(string managerId) => (await client.GetFromJsonAsync<List<JsonElement>>($"/api/Wizard/{id}/freeManagerWorkers/{managerId}"))!
            .Select(u => u.GetProperty("displayName").GetString()).ToList();
        // For the manager, nothing is free, because both workers already have him and he himself
        // is left out.
        Assert.Empty(await Free(manager.GetProperty("id").GetString()!));
        // For a worker, the list holds only the manager, who has no manager of his own.
        Assert.Equal(["Kowalski Jan"], await Free(manager.GetProperty("users")[0].GetProperty("id").GetString()!));

        // The HR step puts the chosen entries of a group into it, one after another.
        await app.Arrange(c => c.HrComponents.AddRangeAsync(new Domain.HrComponentModel { CompanyId = companyId, Name = "Nazwa firmy", ElementId = 8352 },
            new Domain.HrComponentModel { CompanyId = companyId, Name = "NIP firmy", ElementId = 8355 }));
        (await client.PutAsJsonAsync($"/api/Wizard/{id}/hr", new[] { new { Name = "Dane podstawowe", ChildrenIds = new[] { 8352, 8355 } } })).EnsureSuccessStatusCode();
        // The contacts in the group are sorted by element id, so their Order values can be checked
        // against the order they were given.
        var contacts = await app.Read(c => c.HrComponentContact.Where(h => h.HrComponentContactGroup.CompanyId == companyId && h.HrComponentContactGroup.Name == "Dane podstawowe")
            .OrderBy(h => h.HrComponentModel.ElementId).Select(h => new { h.HrComponentModel.ElementId, h.Order }).ToListAsync());
        // The entries are placed one after another in the order given: 8352 at 0, 8355 at 1.
        Assert.Equal([(8352, 0), (8355, 1)], contacts.Select(h => (h.ElementId ?? 0, (int)h.Order)));
        // SingleAsync fails unless the wizard's company ends up with exactly one request type.
        var leave = await app.Read(c => c.Applications.Where(a => a.Category.CompanyId == companyId).Select(a => new { a.Name, a.Color, Queue = a.AcceptanceQueue.Count }).SingleAsync());
        // The request type takes its template's name and colour and one step in its acceptance
        // queue.
        Assert.Equal(("Urlop wypoczynkowy", "#3fb549", 1), (leave.Name, leave.Color, leave.Queue));
        // The payroll step gave the new company two sections.
        Assert.Equal(2, await app.Read(c => c.SalaryConfigurationSections.CountAsync(s => s.CompanyId == companyId)));
        // The completion request answers with JSON whose guid names the company.
        var done = await (await client.PutAsync($"/api/Wizard/{id}/complete", null)).Content.ReadFromJsonAsync<JsonElement>();
        var wizard = (await client.GetFromJsonAsync<List<JsonElement>>("/api/Wizard"))!.Single(w => w.GetProperty("id").GetInt32() == id);
        // After completion the wizard's step reads 999.
        Assert.Equal(999, wizard.GetProperty("step").GetInt32());
        // The completed wizard's company id matches the guid from the completion answer.
        Assert.Equal(done.GetProperty("guid").GetString(), wizard.GetProperty("companyId").GetString());
    }
}
