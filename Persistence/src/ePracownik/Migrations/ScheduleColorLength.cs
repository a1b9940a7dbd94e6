namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;

    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20220530075730_ScheduleColorLength")]
    public partial class ScheduleColorLength : Migration
    {
    }
}
