/*
 * Adds a non-nullable boolean flag column to the MigrationHelper table on upgrade, with every row
 * starting at false, and drops that column on downgrade.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240527134004_RepairSolvinixWorkTimeScheduleValuesMigration")]
    public partial class RepairSolvinixWorkTimeScheduleValuesMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false gives existing rows a value, which a NOT NULL bit column needs
            // before it can be added to a populated table.
            migrationBuilder.AddColumn<bool>(
                name: "RepairElnefenWorkTimeScheduleValues",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This reverses Up by dropping the same column, and any flag values stored in it are
            // lost.
            migrationBuilder.DropColumn(
                name: "RepairElnefenWorkTimeScheduleValues",
                table: "MigrationHelper");
        }
    }
}
