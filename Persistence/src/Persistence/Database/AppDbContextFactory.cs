/*
 * Each CreateDbContext call configures a fresh options builder through the supplied callback,
 * using the stored and possibly null connection string. It returns a new AppDbContext that shares
 * the mediator.
 */
using Application.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Persistence.Database;

public class AppDbContextFactory(
    string? connectionString,
    Action<DbContextOptionsBuilder, string?> configureOptions,
    IMediator mediator)
    : IAppDbContextFactory {
    public IAppDbContext CreateDbContext() {
        var optionsBuilder = new DbContextOptionsBuilder<AppDbContext>();
        configureOptions(optionsBuilder, connectionString);
        return new AppDbContext(optionsBuilder.Options, mediator);
    }
}
