using System.Diagnostics;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Application.Core.StartupTasks;
using Xunit;

// Each host starts its own start-up tasks on its own database: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ePracownik.Tests;

/// <summary>
/// The program as Startup joins it, on a fresh PostgreSQL database, with the stand-ins of
/// stubs/hosts running (one stand-in process for the whole run); one per collection.
/// </summary>
public class AppFactory : WebApplicationFactory<Program>, IAsyncLifetime
{
    public static readonly string Root = FindRoot();
    public static readonly string StubData = Path.Combine(Path.GetTempPath(), "ep-stubs-" + Guid.NewGuid().ToString("N")[..8]);
    private readonly string _database = "ep_test_" + Guid.NewGuid().ToString("N")[..8];
    private static readonly Lazy<Process> Stubs = new(StartStubs);

    private static Process StartStubs()
    {
        var stubs = Process.Start(new ProcessStartInfo("/usr/bin/python3", Path.Combine(Root, "stubs/hosts/run.py"))
        {
            Environment = { ["STUB_DATA"] = StubData },
            RedirectStandardOutput = true,
        })!;
        stubs.StandardOutput.ReadLine();
        AppDomain.CurrentDomain.ProcessExit += (_, _) => stubs.Kill();
        return stubs;
    }

    private static string FindRoot()
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "ePracownik.sln")))
            dir = Path.GetDirectoryName(dir)!;
        return dir;
    }

    public AppFactory()
    {
        // The program reads and writes its settings (the JWT keys) in its own folder.
        Environment.SetEnvironmentVariable("ASPNETCORE_TEST_CONTENTROOT_EPRACOWNIK", Path.Combine(Root, "ePracownik"));
        Directory.SetCurrentDirectory(Path.Combine(Root, "ePracownik"));
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseContentRoot(Path.Combine(Root, "ePracownik"));
        builder.UseEnvironment("Development");
        builder.UseSetting("ConnectionStrings:Default", $"Host=127.0.0.1;Database={_database};Username=postgres;Password=postgres");
    }

    public async Task InitializeAsync()
    {
        _ = Stubs.Value;
        using var client = CreateClient();
        // The start-up tasks' context is shared by every host of the process (StartupTaskExtensions),
        // so a later host's /health may be healthy before its own start-up task is done: wait for the task itself.
        var running = typeof(Application.Core.BackgroundTasks.BackgroundService).GetField("_executingTask", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!;
        var startup = Services.GetServices<IHostedService>().OfType<IStartupTask>().Select(t => (Task)running.GetValue(t)!).ToList();
        Assert.NotEmpty(startup);
        await Task.WhenAll(startup).WaitAsync(TimeSpan.FromMinutes(4));
        Assert.True((await client.GetAsync("/health")).IsSuccessStatusCode, "The start-up tasks did not complete.");
    }

    public new async Task DisposeAsync()
    {
        await base.DisposeAsync();
        // Each host has its own database, so its pooled connections are not used again.
        Npgsql.NpgsqlConnection.ClearAllPools();
        await using var connection = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Database=postgres;Username=postgres;Password=postgres");
        await connection.OpenAsync();
        await new Npgsql.NpgsqlCommand($"DROP DATABASE IF EXISTS {_database} WITH (FORCE)", connection).ExecuteNonQueryAsync();
    }

    /// <summary>A client with a company token: login as the seeded admin, then select-company.</summary>
    public async Task<HttpClient> AdminClient()
    {
        var client = CreateClient();
        var login = await client.PostAsJsonAsync("/api/Auth/login", new { UserName = "admin", Password = "Admin#2026", DisableCookie = true });
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await Token(login));
        CompanyId = await FirstCompany();
        var selected = await client.PostAsJsonAsync("/api/Auth/select-company", new { CompanyId, DisableCookie = true });
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await Token(selected));
        return client;
    }

    public string CompanyId { get; private set; } = "";

    /// <summary>A client of an ERP employee, imported by the admin's client, with the company's "pracownik" role alone.</summary>
    public async Task<HttpClient> EmployeeClient(HttpClient admin, string userName)
    {
        (await admin.GetAsync("/api/Import/manually/wait")).EnsureSuccessStatusCode();
        using (var scope = Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>();
            var id = await context.ApplicationUserCompany.Where(c => c.UserName == userName).Select(c => c.ApplicationUserId).FirstAsync();
            var role = await context.ApplicationRoles.Where(r => r.CompanyId == Guid.Parse(CompanyId) && r.Shortcut == "pracownik").Select(r => r.Id).FirstAsync();
            if (!await context.ApplicationRoleApplicationUser.AnyAsync(r => r.ApplicationUserId == id && r.ApplicationRoleId == role))
                context.ApplicationRoleApplicationUser.Add(new Domain.ApplicationRoleApplicationUser { ApplicationUserId = id, ApplicationRoleId = role });
            await context.SaveChangesAsync();
            scope.ServiceProvider.GetRequiredService<Application.Core.Container.ICache>().UpdateUsers(await scope.ServiceProvider.GetRequiredService<Application.Core.IApplicationUserRepository>().GetAllAsync(asNoTracking: true));
        }
        return await SignIn(userName);
    }

    /// <summary>A client of the user with the given login name, with a password set for the purpose, signed in to the company.</summary>
    public async Task<HttpClient> SignIn(string userName)
    {
        using (var scope = Services.CreateScope())
        {
            var users = scope.ServiceProvider.GetRequiredService<UserManager<Domain.ApplicationUser>>();
            var user = await users.FindByNameAsync(userName) ?? await users.FindByIdAsync(await scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>()
                .ApplicationUserCompany.Where(c => c.UserName == userName).Select(c => c.ApplicationUserId).FirstAsync());
            await users.RemovePasswordAsync(user!);
            await users.AddPasswordAsync(user!, "Secret#2026");
        }
        var client = CreateClient();
        var login = await client.PostAsJsonAsync("/api/Auth/login", new { UserName = userName, Password = "Secret#2026", DisableCookie = true });
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await Token(login));
        var selected = await client.PostAsJsonAsync("/api/Auth/select-company", new { CompanyId, DisableCookie = true });
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await Token(selected));
        return client;
    }

    /// <summary>Points the company's mail card at the SMTP stand-in.</summary>
    public static async Task UseStandInMail(HttpClient client)
    {
        var mail = new { ServiceHost = "127.0.0.1", ServicePort = 2525, ServiceEmail = "hr@example.com", ServiceUserName = "hr", ServicePassword = "hr", ServiceDisplayName = "HR" };
        (await client.PutAsJsonAsync("/api/Company/card/email", mail)).EnsureSuccessStatusCode();
    }

    public static async Task<string> Token(HttpResponseMessage response)
    {
        if (!response.IsSuccessStatusCode)
            throw new HttpRequestException($"{(int)response.StatusCode} {response.RequestMessage?.RequestUri}: {await response.Content.ReadAsStringAsync()}");
        return (await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("auth_token").GetString()!;
    }

    private Task<string> FirstCompany() =>
        Read(async context => (await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstAsync(context.Companies)).Id.ToString());

    /// <summary>Reads the host's database in a scope of its own.</summary>
    public async Task<T> Read<T>(Func<Application.Abstractions.IAppDbContext, Task<T>> query)
    {
        using var scope = Services.CreateScope();
        return await query(scope.ServiceProvider.GetRequiredService<Application.Abstractions.IAppDbContext>());
    }

    /// <summary>Changes the host's database in a scope of its own and saves.</summary>
    public Task Arrange(Func<Application.Abstractions.IAppDbContext, Task> change) => Read(async context =>
    {
        await change(context);
        return await context.SaveChangesAsync();
    });

    /// <summary>Runs a check beside another company, which goes again after it, as the tests log in to the first company found.</summary>
    public async Task WithOtherCompany(Func<Guid, Task> check)
    {
        var other = Guid.NewGuid();
        await Arrange(c => Task.FromResult(c.Companies.Add(new Domain.Company { Id = other, Name = "Inna firma", Shortcut = Unique("IF") })));
        try { await check(other); }
        finally
        {
            await Read(async c => await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.ExecuteDeleteAsync(c.WorkTimeScheduleConfigurationCardReaders.Where(r => r.Configuration!.CompanyId == other))
                + await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.ExecuteDeleteAsync(c.Companies.Where(x => x.Id == other)));
        }
    }

    public Task<string> AdminId() => Read(c => Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.SingleAsync(c.Users.Where(u => u.UserName == "admin").Select(u => u.Id)));

    /// <summary>The id of the company's admin role.</summary>
    public Task<int> AdminRole() => Read(c => Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstAsync(
        c.ApplicationRoles.Where(r => r.CompanyId == Guid.Parse(CompanyId) && r.Shortcut == "admin").Select(r => r.Id)));

    /// <summary>An employee created through the API by the client's user (behind the licence check).</summary>
    public static async Task<string> CreateUser(HttpClient client, string name)
    {
        var user = new { UserName = name, FirstName = "Ewa", LastName = name, Email = name + "@example.com", PhoneNumber = "600100200" };
        var r = await client.PostAsJsonAsync("/api/ApplicationUser", new { User = user, Password = "Haslo#2026x", BirthDate = 631152000000L });
        Assert.True(r.IsSuccessStatusCode, await r.Content.ReadAsStringAsync());
        return (await r.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("body").GetProperty("id").GetString()!;
    }

    public static string Unique(string name) => name + Guid.NewGuid().ToString("N")[..6];

    /// <summary>What a stand-in kept (smtp: "mail", SMS gateway: "sms", ...).</summary>
    public List<JsonElement> Kept(string name)
    {
        var path = Path.Combine(StubData, name + ".jsonl");
        return File.Exists(path) ? File.ReadLines(path).Select(l => JsonSerializer.Deserialize<JsonElement>(l)).ToList() : [];
    }
}
