using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20241118162644_ScheduleForwardEditOptionOrderMigration")]
    public partial class ScheduleForwardEditOptionOrderMigration : Migration
    {
    }
}
