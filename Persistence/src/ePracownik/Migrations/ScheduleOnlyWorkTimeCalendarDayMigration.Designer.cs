using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240221090015_ScheduleOnlyWorkTimeCalendarDayMigration")]
    public partial class ScheduleOnlyWorkTimeCalendarDayMigration : Migration
    {
    }
}
