namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20220303091008_ScheduleLastUpdateDate")]
    public partial class ScheduleLastUpdateDate : Migration
    {
    }
}
