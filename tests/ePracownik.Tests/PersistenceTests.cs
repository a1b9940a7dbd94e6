/*
 * Checks that the persistence layer builds the whole model on PostgreSQL and that a company saved
 * with a linked user reads back intact. Defaults answers the interfaces that AddPersistence needs
 * but the test never uses. The test writes in one DI scope and reads in a second scope. That way
 * the read comes from the database and not from entities the first context is still tracking.
 */
using System.Reflection;
using Application.Abstractions;
using Domain;
using Domain.Abstractions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.Internal;
using Persistence;
using Persistence.Database;
using Xunit;

namespace ePracownik.Tests;

public class PersistenceTests
{
    // Answers every member of an interface with its default value, for services the test doesn't exercise.
    public class Defaults : DispatchProxy
    {
        /// <summary>
        /// Value-type returns get a fresh default instance, such as 0, false or an empty struct.
        /// Reference types and void get null.
        /// </summary>
        protected override object? Invoke(MethodInfo? method, object?[]? args) =>
            method!.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;

        /// <summary>
        /// DispatchProxy.Create builds the proxy at run time and throws unless T is an interface.
        /// The class constraint alone does not enforce that.
        /// </summary>
        public static T Of<T>() where T : class => Create<T, Defaults>();
    }

    [Fact]
    public async Task On_PostgreSql_the_whole_model_is_created_and_a_company_with_its_user_reads_back()
    {
        // Eight hex characters of a new GUID give each run its own database, so runs do not
        // collide with each other or with leftovers.
        var database = "ep_persistence_" + Guid.NewGuid().ToString("N")[..8];
        var config = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["DatabaseProvider"] = "PostgreSQL",
            ["ConnectionStrings:Default"] = $"Host=127.0.0.1;Database={database};Username=postgres;Password=postgres",
        }).Build();
        var services = new ServiceCollection().AddLogging();
        services.AddMediatR(c => c.RegisterServicesFromAssemblyContaining<PersistenceTests>());
        services.AddSingleton(Defaults.Of<ICurrentUserService>());
        services.AddSingleton(Defaults.Of<IDateTime>());
        services.AddPersistence(new HostingEnvironment { EnvironmentName = Environments.Development }, config);
        await using var provider = services.BuildServiceProvider();

        var companyId = Guid.NewGuid();
        using (var scope = provider.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<AppDbContext>();
            // EnsureCreatedAsync returns true only when it had to create the database. Asserting
            // true proves the schema came from the model on a fresh database.
            Assert.True(await context.Database.EnsureCreatedAsync());
            var company = new Company { Id = companyId, Name = "Firma testowa", Shortcut = "FT" };
            var user = new ApplicationUser { UserName = "jan.kowalski", Email = "jan.kowalski@example.com" };
            company.ApplicationUserCompany.Add(new ApplicationUserCompany { ApplicationUser = user, Company = company });
            context.Companies.Add(company);
            await context.SaveChangesAsync();
        }
        using (var scope = provider.CreateScope())
        {
            // The read goes through the IAppDbContext abstraction. It is cast back to DbContext at
            // the end only to reach Database and drop it.
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            var company = await context.Companies.Include(c => c.ApplicationUserCompany).ThenInclude(u => u.ApplicationUser)
                .SingleAsync(c => c.Id == companyId);
            Assert.Equal("Firma testowa", company.Name);
            // Assert.Single fails unless exactly one join row was stored, and it returns that row
            // so its user name can be checked.
            Assert.Equal("jan.kowalski", Assert.Single(company.ApplicationUserCompany).ApplicationUser.UserName);
            await ((DbContext)context).Database.EnsureDeletedAsync();
        }
    }
}
