using Application.Core.Service;
using Domain;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ePracownik.Tests;

/// <summary>
/// The program in its own host whose licence service, replaced by the test, answers that the
/// company holds a licence for <see cref="Users"/> employees. Jobs behind the licence check begin here.
/// </summary>
public class LicensedAppFactory : AppFactory
{
    public int Users { get; set; } = 9999;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.ConfigureTestServices(services => services.AddScoped<ILicenseService>(_ => new TestLicence(this)));
    }

    private sealed class TestLicence(LicensedAppFactory app) : ILicenseService
    {
        private LicenseXml Licence => new() { Counter = app.Users, CheckCounter = true };
        public Task<ValidateLicenseResult> ValidateLicense(Guid companyId) => Task.FromResult(new ValidateLicenseResult(Licence));
        public Task<bool> CanCreateUser(Guid companyId) => Task.FromResult(true);
        public Task<LicenseXml> GetDecryptedLicense(Guid companyId) => Task.FromResult(Licence);
    }
}

[CollectionDefinition(nameof(LicensedCollection))]
public class LicensedCollection : ICollectionFixture<LicensedAppFactory>;
