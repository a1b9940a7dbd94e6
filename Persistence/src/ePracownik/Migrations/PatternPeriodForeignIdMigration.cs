/*
 * Entity Framework Core migration that adds a nullable integer ForeignId column to PatternPeriods,
 * and drops it again on rollback.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240103162443_PatternPeriodForeignIdMigration")]
    public partial class PatternPeriodForeignIdMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing PatternPeriods rows need no default and get NULL.
            migrationBuilder.AddColumn<int>(
                name: "ForeignId",
                table: "PatternPeriods",
                type: "int",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every ForeignId value stored since Up ran.
            migrationBuilder.DropColumn(
                name: "ForeignId",
                table: "PatternPeriods");
        }
    }
}
