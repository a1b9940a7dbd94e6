/*
 * An Entity Framework Core migration that adds a required integer NightExportStatus column to the
 * WorkTimes table on upgrade and drops it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1861:Avoid constant arrays as arguments", Justification = "<Pending>")]
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20210827120305_WorkTimeNightHoursExportStatus")]
    public partial class WorkTimeNightHoursExportStatus : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            
            // Existing rows receive 0 because the column is non-nullable and the database needs a
            // value for them.
            migrationBuilder.AddColumn<int>(
                name: "NightExportStatus",
                table: "WorkTimes",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            
            // Dropping the column discards every stored status, so rolling back loses that data.
            migrationBuilder.DropColumn(
                name: "NightExportStatus",
                table: "WorkTimes");
        }
    }
}
