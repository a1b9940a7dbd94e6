/*
 * Entity Framework Core migration that adds a required boolean LoginDomainAlignRight flag to the
 * Companies table, with Down removing it again.
 */
#pragma warning disable CS0618
namespace ePracownik.Migrations {
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20230504133329_LoginAdAlignRightMigration")]
    public partial class LoginAdAlignRightMigration : Migration {

        protected override void Up(MigrationBuilder migrationBuilder) {

            // The column is non-nullable, so the default of false is what fills every existing
            // Companies row when the column is added.
            migrationBuilder.AddColumn<bool>(
                name: "LoginDomainAlignRight",
                table: "Companies",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <summary>
        /// Dropping the column discards any values stored in it, so rolling back and reapplying
        /// resets every company to false.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder) => migrationBuilder.DropColumn(name: "LoginDomainAlignRight", table: "Companies");
    }
}
