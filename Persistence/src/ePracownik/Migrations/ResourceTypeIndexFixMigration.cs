using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250828114707_ResourceTypeIndexFixMigration")]
    public partial class ResourceTypeIndexFixMigration : Migration
    {
    }
}
