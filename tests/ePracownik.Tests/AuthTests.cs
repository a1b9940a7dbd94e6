using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Domain;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ePracownik.Tests;

/// <summary>Sign-in, account control, roles and the company's security, mail and SMS settings.</summary>
[Collection(nameof(ProgramCollection))]
public class AuthTests(AppFactory app)
{
    private async Task Arrange(Func<Application.Abstractions.IAppDbContext, Task> change)
    {
        using var scope = app.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
        await change(context);
        await context.SaveChangesAsync();
    }

    private Task SetAdminPhone(string phone) => Arrange(async c =>
        (await c.ApplicationUserCompany.FirstAsync(u => u.CompanyId == Guid.Parse(app.CompanyId) && u.UserName == "admin")).PhoneNumber = phone);

    private static async Task UseStandInSms(HttpClient client) =>
        (await client.PutAsJsonAsync("/api/Company/card/sms", new { SmsSender = SmsSender.SmsEagle, SmsFrom = "127.0.0.1:5101", SmsSid = "sms", SmsToken = "sms" })).EnsureSuccessStatusCode();

    private static async Task<JsonElement> Json(HttpResponseMessage response)
    {
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    [Fact]
    public async Task J55_two_factor_code_reaches_the_sms_gateway_and_opens_the_company()
    {
        var admin = await app.AdminClient();
        await UseStandInSms(admin);
        await SetAdminPhone("600 100 255");
        (await admin.PutAsJsonAsync("/api/Company/card/authentication", new { TwoFactorAuthentication = true, TwoFactorAuthenticationType = TwoFactorAuthenticationType.Sms })).EnsureSuccessStatusCode();
        try
        {
            var client = app.CreateClient();
            var login = await client.PostAsJsonAsync("/api/Auth/login", new { UserName = "admin", Password = "Admin#2026", DisableCookie = true });
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await AppFactory.Token(login));
            var asked = await Json(await client.PostAsJsonAsync("/api/Auth/select-company", new { app.CompanyId, Language = "en", DisableCookie = true }));
            Assert.True(asked.GetProperty("verificationCodeSent").GetBoolean());
            Assert.False(asked.TryGetProperty("auth_token", out _));

            var sms = app.Kept("sms").Last(m => m.GetProperty("to").GetString() == "600100255");
            Assert.StartsWith("[", sms.GetProperty("message").GetString());
            var code = sms.GetProperty("message").GetString()!.Split(' ').Last();
            Assert.False((await Json(await client.PostAsJsonAsync("/api/Auth/select-company", new { app.CompanyId, TwoFactorCode = "wrong", DisableCookie = true }))).TryGetProperty("auth_token", out _));
            var selected = await client.PostAsJsonAsync("/api/Auth/select-company", new { app.CompanyId, TwoFactorCode = code, DisableCookie = true });
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await AppFactory.Token(selected));
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/Company")).StatusCode);
        }
        finally
        {
            await Arrange(async c => (await c.Companies.FirstAsync(x => x.Id == Guid.Parse(app.CompanyId))).TwoFactorAuthentication = false);
        }
    }
}
