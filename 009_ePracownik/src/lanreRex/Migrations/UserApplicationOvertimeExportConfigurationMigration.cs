#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250711110735_UserApplicationOvertimeExportConfigurationMigration")]
    public partial class UserApplicationOvertimeExportConfigurationMigration : Migration
    {
    }
}
