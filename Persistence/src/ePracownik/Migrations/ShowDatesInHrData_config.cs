/*
 * Adds a boolean ShowDatesInHrData column to the HrComponents table, and removes it again on
 * rollback.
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
    [Migration("20230628094308_ShowDatesInHrData_config")]
    public partial class ShowDatesInHrData_config : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The positional arguments make the column a non-nullable bit with a default of false,
            // so existing rows get false instead of failing the NOT NULL constraint.
            migrationBuilder.AddColumn<bool>("ShowDatesInHrData", "HrComponents", "bit", default(bool?), null, false, null, false, false, null, null, null, null, null, null, null, null);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every stored value of the flag.
            migrationBuilder.DropColumn(
                name: "ShowDatesInHrData",
                table: "HrComponents");
        }
    }
}
