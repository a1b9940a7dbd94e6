/*
 * Entity Framework Core migration that adds two nullable integer columns to the Companies table in
 * Up and removes them again in Down, so the schema can be rolled forward or back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20210830114639_NightHoursConfigurationExportElement")]
    public partial class NightHoursConfigurationExportElement : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing company rows receive NULL and need no default value.
            migrationBuilder.AddColumn<int>(
                name: "NightHourExportElementId",
                table: "Companies",
                type: "int",
                nullable: true);

            // Up creates no foreign key or index for either column.
            migrationBuilder.AddColumn<int>(
                name: "NightHourExportParentId",
                table: "Companies",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards any values stored since Up ran.
            migrationBuilder.DropColumn(
                name: "NightHourExportElementId",
                table: "Companies");

            // Reverses the second column added in Up.
            migrationBuilder.DropColumn(
                name: "NightHourExportParentId",
                table: "Companies");
        }
    }
}
