using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240507072816_HrComponentNotificationUseApplicationCreateDateMigration")]
    public partial class HrComponentNotificationUseApplicationCreateDateMigration : Migration
    {
    }
}
