using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using Xunit;

namespace ePracownik.Tests;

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
        Assert.Contains(companies!, c => c["id"].ToString() == app.CompanyId);
        Assert.Equal(HttpStatusCode.Unauthorized, (await app.CreateClient().GetAsync("/api/Company")).StatusCode);

        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/Auth/logout")).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/Company")).StatusCode);
    }

    [Fact]
    public async Task J54_the_hub_takes_a_connection_with_the_token_only()
    {
        var client = await app.AdminClient();
        var token = client.DefaultRequestHeaders.Authorization!.Parameter;
        var anonymous = app.CreateClient();
        Assert.Equal(HttpStatusCode.OK, (await anonymous.PostAsync($"/hub/negotiate?negotiateVersion=1&access_token={token}", null)).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await anonymous.PostAsync("/hub/negotiate?negotiateVersion=1", null)).StatusCode);
    }
}
