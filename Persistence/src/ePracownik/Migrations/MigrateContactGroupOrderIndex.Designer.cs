using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20211008103626_MigrateContactGroupOrderIndex")]
    public partial class MigrateContactGroupOrderIndex : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder) =>
            migrationBuilder.AddColumn<bool>(
                defaultValue: true,
                table: "MigrationHelper",
                name: "MigrateContactGroupOrderIndex",
                type: "bit");

        protected override void Down(MigrationBuilder migrationBuilder) =>
            migrationBuilder.DropColumn(
                table: "MigrationHelper",
                name: "MigrateContactGroupOrderIndex");
    }
}
