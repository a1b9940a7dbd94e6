/*
 * Adds a non-nullable boolean flag column to the RcpConfigurations table, and removes it again on
 * rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20251106081135_AddRcpGenerationConfiguration")]
    public partial class AddRcpGenerationConfiguration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows need a value because the column is non-nullable, so they all get false
            // and automatic generation starts switched off.
            migrationBuilder.AddColumn<bool>(
                name: "IsAutomaticGenerationEnabled",
                table: "RcpConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any stored flag values are lost here, and reapplying Up resets them all to false.
            migrationBuilder.DropColumn(
                name: "IsAutomaticGenerationEnabled",
                table: "RcpConfigurations");
        }
    }
}
