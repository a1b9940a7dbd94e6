using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20251203110650_BonusUserApplicationHrElementPublishMigration")]
    public partial class BonusUserApplicationHrElementPublishMigration : Migration
    {
    }
}
