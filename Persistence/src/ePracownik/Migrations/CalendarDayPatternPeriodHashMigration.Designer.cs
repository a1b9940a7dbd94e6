using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20251107105402_CalendarDayPatternPeriodHashMigration")]
    public partial class CalendarDayPatternPeriodHashMigration : Migration
    {
    }
}
