using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20241115143015_ScheduleForwardEditOptionsMigration")]
public partial class ScheduleForwardEditOptionsMigration : Migration
{
}
