using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20251215091926_CalendarDayScheduleShortcutMigration")]
    public partial class CalendarDayScheduleShortcutMigration : Migration { }
}
