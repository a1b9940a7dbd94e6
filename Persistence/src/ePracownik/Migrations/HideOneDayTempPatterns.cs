/*
 * Entity Framework Core migration that adds a required boolean ErpTemp column to PatternPeriods
 * and PatternDays in Up, and drops both in Down.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

[Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(AppDbContext))]
[Microsoft.EntityFrameworkCore.Migrations.Migration("20210223180813_HideOneDayTempPatterns")]
public partial class HideOneDayTempPatterns : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The false default fills rows that already exist, so adding a non-nullable column does
        // not fail on them.
        migrationBuilder.AddColumn<bool>(
            name: "ErpTemp",
            table: "PatternPeriods",
            nullable: false,
            defaultValue: false);
        migrationBuilder.AddColumn<bool>(
            name: "ErpTemp",
            table: "PatternDays",
            nullable: false,
            defaultValue: false);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Any stored ErpTemp values are lost here; running Up again resets every row to false.
        migrationBuilder.DropColumn("ErpTemp", "PatternPeriods");
        migrationBuilder.DropColumn("ErpTemp", "PatternDays");
    }
}
