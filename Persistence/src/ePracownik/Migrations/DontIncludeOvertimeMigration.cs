using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

#pragma warning disable CA1861 // Avoid constant arrays as arguments

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240418080720_DontIncludeOvertimeMigration")]
    public partial class DontIncludeOvertimeMigration : Migration
    {
    }
}
