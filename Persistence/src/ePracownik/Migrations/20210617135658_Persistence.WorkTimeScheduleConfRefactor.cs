/*
 * Registers an Entity Framework Core migration tied to AppDbContext, whose timestamped id fixes
 * its order among migrations.
 */
using Microsoft.EntityFrameworkCore.Migrations;


namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20210617135658_WorkTimeScheduleConfRefactor")]
    public partial class WorkTimeScheduleConfRefactor : Migration
    {
        /// <summary>
        /// Only forwards to the base constructor; EF Core creates migrations through a
        /// parameterless constructor.
        /// </summary>
        public WorkTimeScheduleConfRefactor() : base()
        {
        }
    }
}
