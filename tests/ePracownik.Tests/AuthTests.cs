/*
 * Drives the program's HTTP API end to end through test clients to check sign-in, two-factor and
 * guard codes, QR hand-over, account disabling, passwords, roles and permissions, and the
 * company's mail and SMS settings. Each class gets a shared fixture through its xUnit collection:
 * the plain AppFactory, LicensedAppFactory for actions behind the licence check, and
 * OktaAppFactory, which adds card login and answers Okta's userinfo call. The fixture is shared by
 * every test in its collection, so tests that change company settings put them back in finally
 * blocks. Sent mail and SMS are read back through app.Kept and matched by recipient, often after
 * counting them first so that only new messages are searched.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Domain;
using Domain.Enums;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ePracownik.Tests;

/// <summary>Sign-in, account control, roles and the company's security, mail and SMS settings.</summary>
[Collection(nameof(ProgramCollection))]
public class AuthTests(AppFactory app)
{
    /// <summary>
    /// Writes the phone straight into the admin's membership row for the fixture's company, without
    /// going through the API. The SMS tests then find the message the program sent by this number.
    /// </summary>
    private Task SetAdminPhone(string phone) => app.Arrange(async c =>
        (await c.ApplicationUserCompany.FirstAsync(u => u.CompanyId == Guid.Parse(app.CompanyId) && u.UserName == "admin")).PhoneNumber = phone);

    /// <summary>
    /// Points the company's SMS settings at the SmsEagle sender on a local port with sid and token
    /// "sms". The gateway-refusal test changes the token and calls this again to restore it, and
    /// the secrets test checks that "sms" is still stored.
    /// </summary>
    private static async Task UseStandInSms(HttpClient client) =>
        (await client.PutAsJsonAsync("/api/Company/card/sms", new { SmsSender = SmsSender.SmsEagle, SmsFrom = "127.0.0.1:5101", SmsSid = "sms", SmsToken = "sms" })).EnsureSuccessStatusCode();

    /// <summary>
    /// Fails the test on any non-success status before parsing, so the assertions that follow never
    /// read an error body.
    /// </summary>
    private static async Task<JsonElement> Json(HttpResponseMessage response)
    {
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }




    /// <summary>
    /// Does not check the status, so it also serves refused (400) responses. It throws if the body
    /// has no messageCode property.
    /// </summary>
    private static async Task<string> MessageCode(HttpResponseMessage response) =>
        (await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("messageCode").GetString()!;

    [Fact]
    public async Task J55_two_factor_code_reaches_the_sms_gateway_and_opens_the_company()
    {
        var admin = await app.AdminClient();
        await UseStandInSms(admin);
        // The number is set with spaces on purpose. The SMS is later looked up under the same
        // digits without them.
        await SetAdminPhone("600 100 255");
        (await admin.PutAsJsonAsync("/api/Company/card/authentication", new { TwoFactorAuthentication = true, TwoFactorAuthenticationType = TwoFactorAuthenticationType.Sms })).EnsureSuccessStatusCode();
        // The finally turns two-factor off again through app.Arrange even when an assertion fails,
        // because the setting stays in the shared fixture for the tests that follow.
        try
        {
            var client = app.CreateClient();
            var login = await client.PostAsJsonAsync("/api/Auth/login", new { UserName = "admin", Password = "Admin#2026", DisableCookie = true });
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await AppFactory.Token(login));
            // With two-factor on, the first select-company call only reports verificationCodeSent
            // and gives no auth_token. The code has to be sent in a second select-company call.
            var asked = await Json(await client.PostAsJsonAsync("/api/Auth/select-company", new { app.CompanyId, Language = "en", DisableCookie = true }));
            Assert.True(asked.GetProperty("verificationCodeSent").GetBoolean());
            Assert.False(asked.TryGetProperty("auth_token", out _));

            // Takes the last SMS kept for the digits without spaces. This checks that the spaces
            // were removed before sending.
            var sms = app.Kept("sms").Last(m => m.GetProperty("to").GetString() == "600100255");
            Assert.StartsWith("[", sms.GetProperty("message").GetString());
            // The code is taken as the last space-separated word of the message. The test checks
            // only that the text begins with "[".
            var code = sms.GetProperty("message").GetString()!.Split(' ').Last();
            // A wrong code still gets a success status, so Json passes; only the missing
            // auth_token shows the refusal.
            Assert.False((await Json(await client.PostAsJsonAsync("/api/Auth/select-company", new { app.CompanyId, TwoFactorCode = "wrong", DisableCookie = true }))).TryGetProperty("auth_token", out _));
            var selected = await client.PostAsJsonAsync("/api/Auth/select-company", new { app.CompanyId, TwoFactorCode = code, DisableCookie = true });
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await AppFactory.Token(selected));
            // Only the token from the call carrying the right code opens a company endpoint.
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/Company")).StatusCode);

            // A password's # and & reach the gateway in the text.
            using (var scope = app.Services.CreateScope())
                Assert.True(await scope.ServiceProvider.GetRequiredService<Application.Core.Repositories.INotificationService>().SendSms(Guid.Parse(app.CompanyId), await app.AdminId(), "Haslo: QK#RO&y9", "600100255"));
            Assert.Equal("Haslo: QK#RO&y9", app.Kept("sms").Last(m => m.GetProperty("to").GetString() == "600100255").GetProperty("message").GetString());
        }
        finally
        {
            await app.Arrange(async c => (await c.Companies.FirstAsync(x => x.Id == Guid.Parse(app.CompanyId))).TwoFactorAuthentication = false);
        }
    }

    [Fact]
    public async Task J55_a_two_factor_code_the_sms_gateway_refuses_goes_by_mail()
    {
        var admin = await app.AdminClient();
        await AppFactory.UseStandInMail(admin);
        await SetAdminPhone("600100266");
        (await admin.PutAsJsonAsync("/api/Company/card/sms", new { SmsSender = SmsSender.SmsEagle, SmsFrom = "127.0.0.1:5101", SmsSid = "sms", SmsToken = "wrong" })).EnsureSuccessStatusCode();
        (await admin.PutAsJsonAsync("/api/Company/card/authentication", new { TwoFactorAuthentication = true, TwoFactorAuthenticationType = TwoFactorAuthenticationType.SmsEmail })).EnsureSuccessStatusCode();
        try
        {
            var client = app.CreateClient();
            var login = await client.PostAsJsonAsync("/api/Auth/login", new { UserName = "admin", Password = "Admin#2026", DisableCookie = true });
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await AppFactory.Token(login));
            // Counts the mail before sign-in, so only the messages sent after it are searched.
            var before = app.Kept("mail").Count;
            Assert.True((await Json(await client.PostAsJsonAsync("/api/Auth/select-company", new { app.CompanyId, Language = "en", DisableCookie = true }))).GetProperty("verificationCodeSent").GetBoolean());
            // No test in this file uses this number elsewhere, so any kept SMS to it would mean
            // the refused message was recorded as sent.
            Assert.DoesNotContain(app.Kept("sms"), m => m.GetProperty("to").GetString() == "600100266");
            Assert.Contains(app.Kept("mail").Skip(before), m => m.GetProperty("to")[0].GetString() == "admin@mail.example" && m.GetProperty("subject").GetString() == "Verification code");
        }
        finally
        {
            await app.Arrange(async c => (await c.Companies.FirstAsync(x => x.Id == Guid.Parse(app.CompanyId))).TwoFactorAuthentication = false);
            // Restores the "sms" token so that later SMS tests reach the gateway again.
            await UseStandInSms(admin);
        }
    }

    [Fact]
    public async Task J03_a_qr_code_hands_the_session_to_another_device_once()
    {
        var admin = await app.AdminClient();
        var link = (await Json(await admin.PostAsync("/api/Auth/qr-login/create", null))).GetProperty("deepLink").GetString()!;
        // The code sits in the deep link's query string. The link is split after "code=", cut at
        // the next "&", and then unescaped to get the raw value the exchange takes.
        var code = Uri.UnescapeDataString(link.Split("code=")[1].Split('&')[0]);

        var device = app.CreateClient();
        // An empty code gets 400, while a spent code gets 401 below.
        Assert.Equal(HttpStatusCode.BadRequest, (await device.PostAsJsonAsync("/api/Auth/qr-login/exchange", new { Code = "" })).StatusCode);
        var session = await Json(await device.PostAsJsonAsync("/api/Auth/qr-login/exchange", new { Code = code }));
        Assert.Equal("admin", session.GetProperty("userName").GetString());
        // A second exchange of the same code is refused with 401, so a code hands over the session
        // only once.
        Assert.Equal(HttpStatusCode.Unauthorized, (await device.PostAsJsonAsync("/api/Auth/qr-login/exchange", new { Code = code })).StatusCode);

        // The exchange returns its token under "token", not through AppFactory.Token. It then goes
        // through the same select-company step as a normal login.
        device.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", session.GetProperty("token").GetString());
        var selected = await device.PostAsJsonAsync("/api/Auth/select-company", new { app.CompanyId, DisableCookie = true });
        device.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await AppFactory.Token(selected));
        Assert.Equal(HttpStatusCode.OK, (await device.GetAsync("/api/Company")).StatusCode);
    }

    [Fact]
    public async Task J05_disabling_users_is_refused_without_a_licence()
    {
        var admin = await app.AdminClient();
        var id = await app.AdminId();
        // The plain fixture has no licence, so the request is refused. The database is then read
        // to prove that no user was disabled anyway.
        var refused = await admin.PutAsJsonAsync("/api/Auth/disableUsers", new[] { new { ApplicationUserId = id } });
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
        Assert.Equal("The_system_does_not_have_an_active_license", await MessageCode(refused));
        Assert.False(await app.Read(c => c.ApplicationUserCompany.AnyAsync(u => u.ApplicationUserId == id && u.Disabled)));
    }

    [Fact]
    public async Task J06_a_role_is_created_given_permissions_and_deleted()
    {
        var admin = await app.AdminClient();
        // Skips entries marked isHeader and keeps the identityRoleId of the first two others.
        var permissions = (await admin.GetFromJsonAsync<JsonElement>("/api/Auth/permissionPerCompany")).EnumerateArray()
            .Where(p => !p.GetProperty("isHeader").GetBoolean()).Take(2).Select(p => p.GetProperty("identityRoleId").GetString()!).ToList();
        var name = AppFactory.Unique("Kadry ");
        var role = await admin.PostAsJsonAsync("/api/Auth/role", new { Name = name });
        // Reads the created role as a dictionary so the whole returned body can be sent back on
        // update, with permissionsToUpdate added.
        var edited = (await role.Content.ReadFromJsonAsync<Dictionary<string, object>>())!;
        var id = ((JsonElement)edited["id"]).GetInt32();
        // Posting a role under the same name a second time is refused; its message code is checked
        // next.
        var twice = await admin.PostAsJsonAsync("/api/Auth/role", new { Name = name });
        Assert.Equal("0x00018", await MessageCode(twice));

        edited["permissionsToUpdate"] = permissions.Select(p => new { Permission = new { IdentityRoleId = p } });
        var updated = await admin.PutAsJsonAsync($"/api/Auth/role/{id}", edited);
        Assert.True(updated.IsSuccessStatusCode, await updated.Content.ReadAsStringAsync());
        // Both lists are ordered before comparing, because the ids read from the database come in
        // no set order.
        Assert.Equal(permissions.Order(), (await app.Read(c => c.ApplicationRoles.Where(r => r.Id == id).SelectMany(r => r.ApplicationRolePermission.Select(p => p.IdentityRoleId)).ToListAsync())).Order());

        (await admin.DeleteAsync($"/api/Auth/role/{id}")).EnsureSuccessStatusCode();
        Assert.False(await app.Read(c => c.ApplicationRoles.AnyAsync(r => r.Id == id)));
    }

    [Fact]
    public async Task J07_a_guard_code_sent_by_mail_opens_the_payroll_module_until_logout()
    {
        var admin = await app.AdminClient();
        await AppFactory.UseStandInMail(admin);
        var id = await app.AdminId();
        (await admin.PutAsJsonAsync("/api/Company/card/authentication", new { GuardType = GuardType.Email, GuardForPayrollModuleEnabled = true })).EnsureSuccessStatusCode();
        try
        {
            Assert.Equal((int)GuardType.Email, (await admin.GetFromJsonAsync<JsonElement>("/api/Company/card/authentication")).GetProperty("guardType").GetInt32());
            // A code verified for the cloud module does not open the payroll module.
            (await admin.PostAsJsonAsync("/api/Guard/code", new { Module = Module.Cloud })).EnsureSuccessStatusCode();
            // Reads the new cloud token straight from the database, where it is still inactive,
            // instead of from the mail.
            var cloud = await app.Read(c => c.GuardTokens.Where(g => g.UserId == id && g.Module == Module.Cloud && !g.Active).Select(g => g.Token).SingleAsync());
            (await admin.PostAsJsonAsync("/api/Guard/authenticate", new { Code = cloud, Module = Module.Cloud })).EnsureSuccessStatusCode();
            // The guard lets the user named "admin" through; under another name the payroll module needs the code.
            await app.Arrange(async c => (await c.Users.SingleAsync(u => u.Id == id)).UserName = "admin.j07");
            // The payroll request is made while the name differs. The name is put back before the
            // assertions, so a failing assertion does not leave it changed.
            var refused = await admin.GetAsync("/api/Salary/GetPayslipList");
            await app.Arrange(async c => (await c.Users.SingleAsync(u => u.Id == id)).UserName = "admin");
            Assert.Equal(HttpStatusCode.Forbidden, refused.StatusCode);
            Assert.Contains("no_module_access", await refused.Content.ReadAsStringAsync());
            (await admin.GetAsync("/api/Guard/logout")).EnsureSuccessStatusCode();
            Assert.Equal(HttpStatusCode.NoContent, (await admin.PostAsJsonAsync("/api/Guard/code", new { Module = Module.Payroll })).StatusCode);
            // Takes the user's newest inactive token, by highest Id, which is the one just mailed
            // for the payroll module.
            var code = await app.Read(c => c.GuardTokens.Where(g => g.UserId == id && !g.Active).OrderByDescending(g => g.Id).Select(g => g.Token).FirstAsync());
            Assert.Contains(app.Kept("mail"), m => m.GetProperty("to")[0].GetString() == "admin@mail.example" && m.GetProperty("body").GetString()!.Contains(code));

            // A wrong code is refused with 400 and does not spend the right code, which is
            // accepted next.
            Assert.Equal(HttpStatusCode.BadRequest, (await admin.PostAsJsonAsync("/api/Guard/authenticate", new { Code = "000000", Module = Module.Payroll })).StatusCode);
            Assert.Equal(HttpStatusCode.NoContent, (await admin.PostAsJsonAsync("/api/Guard/authenticate", new { Code = code, Module = Module.Payroll })).StatusCode);
            Assert.True(await app.Read(c => c.GuardTokens.AnyAsync(g => g.UserId == id && g.Active)));
            (await admin.GetAsync("/api/Guard/logout")).EnsureSuccessStatusCode();
            // After logout the user has no guard tokens left, active or not, so payroll access
            // ends with the session.
            Assert.False(await app.Read(c => c.GuardTokens.AnyAsync(g => g.UserId == id)));
        }
        finally
        {
            (await admin.PutAsJsonAsync("/api/Company/card/authentication", new { GuardType = GuardType.Password })).EnsureSuccessStatusCode();
        }
    }

    [Fact]
    public async Task J07_a_new_password_breaking_the_company_rules_is_refused_with_the_rule()
    {
        var admin = await app.AdminClient();
        var original = await admin.GetFromJsonAsync<Dictionary<string, JsonElement>>("/api/Security");
        // Copies every property of the current security settings and overrides four of them, so
        // the PUT sends a full object. The finally puts the original back.
        var strict = new Dictionary<string, object>(original!.Select(p => KeyValuePair.Create(p.Key, (object)p.Value)))
        {
            ["lengthOfPassword"] = 12, ["capitalLetter"] = true, ["digit"] = true, ["specialCharacter"] = true,
        };
        (await admin.PutAsJsonAsync("/api/Security/config", strict)).EnsureSuccessStatusCode();
        try
        {
            // Each password breaks one rule. The first lacks a capital letter, the second is
            // shorter than 12, the third has no digit and the fourth has no special character;
            // each is paired with the message code expected for it.
            foreach (var (password, rule) in new[] { ("abcdefghijk1!", "0x00007"), ("Abc1!", "0x00008"), ("Abcdefghijkl!", "0x00009"), ("Abcdefghijkl1", "0x00010") })
            {
                // The old password is correct, so only the new password's rule can cause the
                // refusal.
                var refused = await admin.PutAsJsonAsync("/api/Auth/changePassword", new { OldPassword = "Admin#2026", NewPassword = password });
                Assert.Equal(rule, await MessageCode(refused));
            }
        }
        finally
        {
            (await admin.PutAsJsonAsync("/api/Security/config", original)).EnsureSuccessStatusCode();
        }
    }

    [Fact]
    public async Task J45_the_test_mail_reaches_the_company_smtp_server_and_the_sms_secrets_stay_hidden()
    {
        var admin = await app.AdminClient();
        await AppFactory.UseStandInMail(admin);
        // A local predicate that picks out the test mail by its subject and first recipient.
        bool IsTest(JsonElement m) => m.GetProperty("subject").GetString() == "Test" && m.GetProperty("to")[0].GetString() == "hr@example.com";
        var before = app.Kept("mail").Count;
        (await admin.GetAsync("/api/Values/testMail")).EnsureSuccessStatusCode();
        // Single fails if the test mail was sent twice, or not at all, since the count was taken.
        Assert.StartsWith("Test from ", app.Kept("mail").Skip(before).Single(IsTest).GetProperty("body").GetString());

        await UseStandInSms(admin);
        (await admin.PutAsJsonAsync("/api/Company/card/sms", new { SmsSender = SmsSender.SmsEagle, SmsFrom = "127.0.0.1:5101", SmsSid = "***", SmsToken = "***" })).EnsureSuccessStatusCode();
        var card = await admin.GetFromJsonAsync<JsonElement>("/api/Company/card/sms");
        Assert.Equal(("127.0.0.1:5101", "***"), (card.GetProperty("smsFrom").GetString(), card.GetProperty("smsSid").GetString()));
        Assert.Equal("sms", await app.Read(c => c.Companies.Where(x => x.Id == Guid.Parse(app.CompanyId)).Select(x => x.SmsSid).SingleAsync()));
    }
}

/// <summary>Account control behind the licence check.</summary>
[Collection(nameof(LicensedCollection))]
public class AuthLicensedTests(LicensedAppFactory app)
{

    /// <summary>
    /// Uses the password the tests expect AppFactory.CreateUser to set. Once an account's password
    /// has been replaced, a 400 from this call is the expected result.
    /// </summary>
    private Task<HttpResponseMessage> Login(string name) =>
        app.CreateClient().PostAsJsonAsync("/api/Auth/login", new { UserName = name, Password = "Haslo#2026x", DisableCookie = true });

    [Fact]
    public async Task J05_disabled_users_cannot_log_in_until_enabled_and_only_enabled_ones_are_invited()
    {
        var admin = await app.AdminClient();
        await AppFactory.UseStandInMail(admin);
        // Six hex characters of a new Guid keep the user names apart from those left in the shared
        // database by earlier tests.
        var names = new[] { "olga" + Guid.NewGuid().ToString("N")[..6], "olga" + Guid.NewGuid().ToString("N")[..6] };
        var ids = new[] { await AppFactory.CreateUser(admin, names[0]), await AppFactory.CreateUser(admin, names[1]) };

        (await admin.PutAsJsonAsync("/api/Auth/disableUsers", ids.Select(id => new { ApplicationUserId = id }))).EnsureSuccessStatusCode();
        Assert.Equal(HttpStatusCode.BadRequest, (await Login(names[0])).StatusCode);
        (await admin.PutAsJsonAsync("/api/Auth/disableUsers", new[] { new { ApplicationUserId = ids[0] } })).EnsureSuccessStatusCode();
        Assert.Equal(HttpStatusCode.OK, (await Login(names[0])).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await Login(names[1])).StatusCode);

        (await admin.PostAsJsonAsync("/api/ApplicationUser/send-invitation", ids)).EnsureSuccessStatusCode();
        var invited = app.Kept("mail").Select(m => m.GetProperty("to")[0].GetString()).ToList();
        Assert.Contains(names[0] + "@example.com", invited);
        Assert.DoesNotContain(names[1] + "@example.com", invited);
    }

    /// <summary>
    /// Reads and decrypts the newest password notification stored for the user. This lets a test
    /// learn a generated password without parsing mail.
    /// </summary>
    private async Task<string> NewestPassword(string userId)
    {
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        return (await context.ApplicationUserPasswordNotifications.Where(n => n.ApplicationUserId == userId).OrderByDescending(n => n.CreatedDate).FirstAsync()).DecryptPassword();
    }

    private Task<HttpResponseMessage> Login(string name, string password) =>
        app.CreateClient().PostAsJsonAsync("/api/Auth/login", new { UserName = name, Password = password, DisableCookie = true });

    [Fact]
    public async Task J05_random_and_regenerated_passwords_open_the_accounts_and_the_invitation_carries_them()
    {
        var admin = await app.AdminClient();
        await AppFactory.UseStandInMail(admin);
        var names = Enumerable.Range(0, 4).Select(_ => "olga" + Guid.NewGuid().ToString("N")[..6]).ToArray();
        var ids = new List<string>();
        foreach (var name in names)
            ids.Add(await AppFactory.CreateUser(admin, name));

        (await admin.PutAsJsonAsync("/api/Auth/randomPassword/bulk", ids.Take(2).Select(id => new { ApplicationUserId = id }))).EnsureSuccessStatusCode();
        (await admin.PutAsJsonAsync("/api/Auth/randomPassword", new { ApplicationUserId = ids[2] })).EnsureSuccessStatusCode();
        // For each of the first three users, the starting password now fails and the newest stored
        // password opens the account.
        for (var i = 0; i < 3; i++)
        {
            Assert.Equal(HttpStatusCode.BadRequest, (await Login(names[i])).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await Login(names[i], await NewestPassword(ids[i]))).StatusCode);
        }

        // The invitation carries the newest password: regenerated (0), random in bulk (1), random alone (2), changed (3).
        (await admin.PostAsJsonAsync("/api/ApplicationUser/regenerate-passwords", ids.Take(1))).EnsureSuccessStatusCode();
        (await admin.PutAsJsonAsync("/api/Auth/changePasswordForUser", new { ApplicationUserId = ids[3], NewPassword = "Nowe#haslo2026" })).EnsureSuccessStatusCode();
        var before = app.Kept("mail").Count;
        (await admin.PostAsJsonAsync("/api/ApplicationUser/send-invitation", ids)).EnsureSuccessStatusCode();
        for (var i = 0; i < 4; i++)
        {
            var password = await NewestPassword(ids[i]);
            // The mail body holds the password HTML-encoded, so it is searched in that form. A raw
            // & or < would not match.
            Assert.Contains(app.Kept("mail").Skip(before), m => m.GetProperty("to")[0].GetString() == names[i] + "@example.com" && m.GetProperty("body").GetString()!.Contains(WebUtility.HtmlEncode(password)));
            Assert.Equal(HttpStatusCode.OK, (await Login(names[i], password)).StatusCode);
        }
    }

    [Fact]
    public async Task J05_initial_passwords_open_with_the_pesel_or_with_the_password_set_through_the_mailed_link()
    {
        var admin = await app.AdminClient();
        await AppFactory.UseStandInMail(admin);
        var names = Enumerable.Range(0, 3).Select(_ => "olga" + Guid.NewGuid().ToString("N")[..6]).ToArray();
        var ids = new List<string>();
        foreach (var name in names)
            ids.Add(await AppFactory.CreateUser(admin, name));
        // User 0 gets a PESEL first, because under the company's Pesel generation type the initial
        // password is that number.
        await app.Arrange(async c => (await c.Users.FirstAsync(u => u.Id == ids[0])).Pesel = "90010112345");
        (await admin.PutAsJsonAsync("/api/Auth/initialPassword", new { ApplicationUserId = ids[0] })).EnsureSuccessStatusCode();
        Assert.Equal(HttpStatusCode.OK, (await Login(names[0], "90010112345")).StatusCode);

        var before = app.Kept("mail").Count;
        // The company is switched to Standard only for the bulk call and set back to Pesel in
        // finally. Users 1 and 2 therefore get a mailed link instead.
        await app.Arrange(async c => (await c.Companies.FirstAsync(x => x.Id == Guid.Parse(app.CompanyId))).PasswordGenerationType = PasswordGenerationType.Standard);
        try
        {
            (await admin.PutAsJsonAsync("/api/Auth/initialPasswords", ids.Skip(1).Select(id => new { ApplicationUserId = id }))).EnsureSuccessStatusCode();
        }
        finally
        {
            await app.Arrange(async c => (await c.Companies.FirstAsync(x => x.Id == Guid.Parse(app.CompanyId))).PasswordGenerationType = PasswordGenerationType.Pesel);
        }
        for (var i = 1; i < 3; i++)
        {
            var body = app.Kept("mail").Skip(before).Single(m => m.GetProperty("to")[0].GetString() == names[i] + "@example.com").GetProperty("body").GetString()!;
            // The reset code is the 36-character Guid between "new-password/" and the next slash
            // in the mailed link.
            var code = System.Text.RegularExpressions.Regex.Match(body, "new-password/([0-9a-f-]{36})/").Groups[1].Value;
            var reset = await app.CreateClient().PutAsJsonAsync("/api/Auth/resetPassword", new { Code = code, ApplicationUserId = ids[i], NewPassword = "Nowe#haslo2026" });
            // A successful reset answers with the user's name in body.
            Assert.Equal(names[i], (await reset.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("body").GetString());
            Assert.Equal(HttpStatusCode.BadRequest, (await Login(names[i])).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await Login(names[i], "Nowe#haslo2026")).StatusCode);
        }
    }

    [Fact]
    public async Task J04_a_user_changes_a_given_password_freely_and_their_own_only_with_the_old_one()
    {
        var admin = await app.AdminClient();
        var name = "olga" + Guid.NewGuid().ToString("N")[..6];
        var id = await AppFactory.CreateUser(admin, name);
        (await admin.PostAsJsonAsync($"/api/ApplicationUser/AssignRemoveRoles/{id}", new { Roles = new[] { new { Id = await app.AdminRole() } }, AdditionalUserPermissions = Array.Empty<object>() })).EnsureSuccessStatusCode();
        var user = app.CreateClient();
        user.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await AppFactory.Token(await Login(name)));
        var selected = await user.PostAsJsonAsync("/api/Auth/select-company", new { app.CompanyId, DisableCookie = true });
        user.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await AppFactory.Token(selected));

        // The password the administrator gave is changed without it; the user's own one only with it.
        (await user.PutAsJsonAsync("/api/Auth/changePassword", new { OldPassword = "Zle#haslo2026", NewPassword = "Nowe#haslo2026" })).EnsureSuccessStatusCode();
        // The same wrong old password is now refused, because the password is the user's own.
        var wrong = await user.PutAsJsonAsync("/api/Auth/changePassword", new { OldPassword = "Zle#haslo2026", NewPassword = "Inne#haslo2026" });
        Assert.Equal("0x00025", (await wrong.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("messageCode").GetString());
        (await user.PutAsJsonAsync("/api/Auth/changePassword", new { OldPassword = "Nowe#haslo2026", NewPassword = "Inne#haslo2026" })).EnsureSuccessStatusCode();
        Assert.Equal(HttpStatusCode.BadRequest, (await Login(name, "Nowe#haslo2026")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await Login(name, "Inne#haslo2026")).StatusCode);
    }

    [Fact]
    public async Task J01_wrong_passwords_count_down_the_attempts_then_block_the_account()
    {
        var name = "olga" + Guid.NewGuid().ToString("N")[..6];
        await AppFactory.CreateUser(await app.AdminClient(), name);
        var anonymous = app.CreateClient();
        // Each of four wrong attempts reports the attempts left in bodyPlus, counting 4, 3, 2 and
        // 1. The fifth attempt blocks the account.
        for (var left = 4; left > 0; left--)
        {
            var wrong = await (await anonymous.PostAsJsonAsync("/api/Auth/login", new { UserName = name, Password = "Zle#haslo1" })).Content.ReadFromJsonAsync<JsonElement>();
            Assert.Equal(("0x00015", "0x00016", left), (wrong.GetProperty("messageCode").GetString(), wrong.GetProperty("messageCodePlus").GetString(), wrong.GetProperty("bodyPlus").GetInt32()));
        }
        var blocked = await anonymous.PostAsJsonAsync("/api/Auth/login", new { UserName = name, Password = "Zle#haslo1" });
        Assert.Equal("0x00032", (await blocked.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("messageCode").GetString());
        // Even the right password then gets the blocked code.
        var right = await Login(name);
        Assert.Equal("0x00032", (await right.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("messageCode").GetString());
    }

    [Fact]
    public async Task J06_a_permission_reaches_a_user_only_through_a_role_given_to_them()
    {
        var admin = await app.AdminClient();
        var name = "olga" + Guid.NewGuid().ToString("N")[..6];
        var userId = await AppFactory.CreateUser(admin, name);
        var user = app.CreateClient();
        // Logs in afresh and selects the company. The company token is put on the client only when
        // the selection succeeds, so a refusal leaves the login token in place.
        async Task<HttpResponseMessage> Select()
        {
            user.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await AppFactory.Token(await Login(name)));
            var selected = await user.PostAsJsonAsync("/api/Auth/select-company", new { app.CompanyId, DisableCookie = true });
            if (selected.IsSuccessStatusCode)
                user.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await AppFactory.Token(selected));
            return selected;
        }
        // A user with no role is refused the company.
        Assert.Equal(HttpStatusCode.BadRequest, (await Select()).StatusCode);

        var permissions = (await admin.GetFromJsonAsync<JsonElement>("/api/Auth/permissionPerCompany")).EnumerateArray().ToList();
        // Finds the permission whose name matches, ignoring case, the role name
        // AuthRoles.FindRoleName gives for a code. It wraps the permission's id in the shape
        // permissionsToUpdate expects.
        object Permission(string code) => new { Permission = new { IdentityRoleId = permissions.First(p => string.Equals(p.GetProperty("name").GetString(),
            Application.Core.Authorization.AuthRoles.FindRoleName(code), StringComparison.OrdinalIgnoreCase)).GetProperty("identityRoleId").GetString() } };
        var role = (await (await admin.PostAsJsonAsync("/api/Auth/role", new { Name = "Rola " + name })).Content.ReadFromJsonAsync<Dictionary<string, object>>())!;
        role["permissionsToUpdate"] = new[] { Permission("2") };
        (await admin.PutAsJsonAsync($"/api/Auth/role/{role["id"]}", role)).EnsureSuccessStatusCode();
        var given = await admin.PostAsJsonAsync($"/api/ApplicationUser/AssignRemoveRoles/{userId}", new { Roles = new[] { new { Id = ((JsonElement)role["id"]).GetInt32() } }, AdditionalUserPermissions = Array.Empty<object>() });
        Assert.True(given.IsSuccessStatusCode, await given.Content.ReadAsStringAsync());
        (await Select()).EnsureSuccessStatusCode();
        // With only the first permission, the role list answers 403.
        Assert.Equal(HttpStatusCode.Forbidden, (await user.GetAsync("/api/Auth/role")).StatusCode);

        role["permissionsToUpdate"] = new[] { Permission("2"), Permission("84") };
        (await admin.PutAsJsonAsync($"/api/Auth/role/{role["id"]}", role)).EnsureSuccessStatusCode();
        // A role's change reaches the cached users through a background reload.
        var status = HttpStatusCode.Forbidden;
        // Polls up to 60 times, 500 ms apart (about 30 seconds), signing in again each round,
        // until the role list stops answering 403. The delay runs in the loop's increment, so it
        // follows each failed check.
        for (var i = 0; i < 60 && status == HttpStatusCode.Forbidden; i++, await Task.Delay(500))
        {
            (await Select()).EnsureSuccessStatusCode();
            status = (await user.GetAsync("/api/Auth/role")).StatusCode;
        }
        Assert.Equal(HttpStatusCode.OK, status);
    }
}

/// <summary>
/// The program with login by card allowed and Okta's userinfo answered by a handler behind the
/// HttpClient the program takes from its factory (Okta is reached over https only, which no host here serves).
/// </summary>
public class OktaAppFactory : AppFactory
{
    /// <summary>
    /// Keeps the base setup, turns card login on and makes every HttpClient built by the program's
    /// factory send through OktaUserInfo instead of the network.
    /// </summary>
    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("AuthenticationOptions:EnableAuthenticateByCardId", "true");
        builder.ConfigureTestServices(services => services.ConfigureHttpClientDefaults(c => c.ConfigurePrimaryHttpMessageHandler(() => new OktaUserInfo())));
    }

    private sealed class OktaUserInfo : HttpMessageHandler
    {
        /// <summary>
        /// Answers only the userinfo address, and only for the tokens "verified" or "unverified".
        /// Anything else gets 401, which the expired-token case relies on.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var token = request.Headers.Authorization?.Parameter;
            if (request.RequestUri!.AbsoluteUri != "https://127.0.0.1:5500/oauth2/default/v1/userinfo" || token is not ("verified" or "unverified"))
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.Unauthorized));
            // email_verified is true only for the "verified" token.
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = JsonContent.Create(new { sub = "1", email = "admin@mail.example", email_verified = token == "verified" }) });
        }
    }
}

/// <summary>
/// Gives the Okta tests their own fixture, so its card login setting and handler reach no other
/// collection.
/// </summary>
[CollectionDefinition(nameof(OktaCollection))]
public class OktaCollection : ICollectionFixture<OktaAppFactory>;

[Collection(nameof(OktaCollection))]
public class AuthOktaTests(OktaAppFactory app)
{
    [Fact]
    public async Task J02_an_okta_identity_with_a_verified_mail_signs_the_user_in()
    {
        var client = app.CreateClient();
        Task<HttpResponseMessage> Okta(string domain, string token) => client.PostAsJsonAsync("/api/Auth/login/okta", new { Domain = domain, AccessToken = token });
        // The token is valid here, so the refusal comes from the domain alone, which the handler
        // does not serve.
        var wrongDomain = await Okta("okta.example", "verified");
        Assert.Equal("0x00034", (await wrongDomain.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("messageCode").GetString());
        // A mail that is not verified is refused even though the userinfo call succeeds.
        Assert.Equal(HttpStatusCode.BadRequest, (await Okta("127.0.0.1:5500", "unverified")).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await Okta("127.0.0.1:5500", "expired")).StatusCode);

        var ok = await Okta("127.0.0.1:5500", "verified");
        var signedIn = await ok.Content.ReadFromJsonAsync<JsonElement>();
        Assert.Equal("admin", signedIn.GetProperty("userName").GetString());
        // The Okta login returns the session in a SESSION_TOKEN cookie. Its unescaped value is a
        // whole Authorization header value, scheme included, so it is parsed rather than wrapped
        // in Bearer.
        var cookie = ok.Headers.GetValues("Set-Cookie").First(c => c.StartsWith("SESSION_TOKEN="));
        client.DefaultRequestHeaders.Authorization = AuthenticationHeaderValue.Parse(Uri.UnescapeDataString(cookie.Split(';')[0]["SESSION_TOKEN=".Length..]));
        await app.AdminClient();
        var selected = await client.PostAsJsonAsync("/api/Auth/select-company", new { app.CompanyId, DisableCookie = true });
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await AppFactory.Token(selected));
        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/Company")).StatusCode);
    }

    [Fact]
    public async Task J02_an_encrypted_card_number_signs_its_holder_in()
    {
        var admin = await app.AdminClient();
        // Creates an HR component for the card number; the response body is its id.
        var created = await admin.PostAsJsonAsync("/api/HrComponent", new { Name = "Numer karty RCP", Description = "karta", PrintDescription = "karta", Type = 2, ValueType = 0 });
        var component = await created.Content.ReadFromJsonAsync<int>();
        var adminId = await app.AdminId();
        var role = await app.AdminRole();
        (await admin.PutAsJsonAsync($"/api/HrComponent/{component}", new { Id = component, Name = "Numer karty RCP", Description = "karta", PrintDescription = "karta", ValueType = 0, RoleIds = new[] { new { Id = role, Source = 0 } } })).EnsureSuccessStatusCode();
        var value = await admin.PostAsJsonAsync("/api/ApplicationUser/hrComponent/contact/value", new
        {
            HrComponentId = component, UserId = adminId, StartDate = new DateTimeOffset(2026, 1, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds(), Values = new[] { new { Key = "", Value = "CARD-0042" } },
        });
        Assert.True(value.IsSuccessStatusCode, await value.Content.ReadAsStringAsync());

        // login/cardId takes only cipher text, so the number is encrypted with the key the program
        // is expected to use for card login.
        Task<HttpResponseMessage> Card(string number) => app.CreateClient().PostAsJsonAsync("/api/Auth/login/cardId", new { CipherCardId = ePracownik_crypto.Crypto.StringCipherV2.Encrypt(number, "local-card-cipher-key") });
        // An unknown number gets 404, while the stored number signs in as admin and sets the
        // session cookie.
        Assert.Equal(HttpStatusCode.NotFound, (await Card("CARD-0043")).StatusCode);
        var signedIn = await Card("CARD-0042");
        Assert.Equal("admin", (await signedIn.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("userName").GetString());
        Assert.Contains(signedIn.Headers.GetValues("Set-Cookie"), c => c.StartsWith("SESSION_TOKEN="));
    }
}
