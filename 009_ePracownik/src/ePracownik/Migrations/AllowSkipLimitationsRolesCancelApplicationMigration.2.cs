#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20231117084211_AllowSkipLimitationsRolesCancelApplicationMigration")]
    public partial class AllowSkipLimitationsRolesCancelApplicationMigration : Migration
    {
    }
}
