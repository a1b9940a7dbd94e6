/*
 * Adds a required boolean ChartValue column to the ReportItems table, and removes it again when
 * the migration is rolled back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230523130414_ReportChartValueMigration")]
    public partial class ReportChartValueMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of false is what fills every row already
            // in the table; "bit" is the SQL Server store type for a boolean.
            migrationBuilder.AddColumn<bool>(
                name: "ChartValue",
                table: "ReportItems",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every ChartValue stored since Up ran.
            migrationBuilder.DropColumn(
                name: "ChartValue",
                table: "ReportItems");
        }
    }
}
