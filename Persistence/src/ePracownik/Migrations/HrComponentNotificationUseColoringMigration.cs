using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230913124534_HrComponentNotificationUseColoringMigration")]
    public partial class HrComponentNotificationUseColoringMigration : Migration
    {
    }
}
