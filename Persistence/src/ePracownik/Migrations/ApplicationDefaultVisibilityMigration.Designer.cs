using Persistence.Database;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250613083811_ApplicationDefaultVisibilityMigration")]
    public partial class ApplicationDefaultVisibilityMigration : Migration
    {
    }
}
