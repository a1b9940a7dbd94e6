/*
 * Entity Framework Core migration that adds a required boolean AllowChangeDates column to
 * Applications and removes it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20201113132205_ApplicationAllowChangeDates")]
    public partial class ApplicationAllowChangeDates : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows are filled with false.
            migrationBuilder.AddColumn<bool>("AllowChangeDates", "Applications", nullable: false, defaultValue: false);
        }
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values.
            migrationBuilder.DropColumn("AllowChangeDates", "Applications");
        }
    }
}
