/*
 * Entity Framework Core migration that adds a non-nullable integer column
 * DeputiesGetUserListAccess to the Applications table in Up and drops it in Down.
 */
using Persistence.Database;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200825130931_ApplicationDeputyGetAccessType")]
    public partial class ApplicationDeputyGetAccessType : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of 0 fills the new column for rows already in the table.
            migrationBuilder.AddColumn<int>("DeputiesGetUserListAccess", "Applications", nullable: false, defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards all values stored in it.
            migrationBuilder.DropColumn("DeputiesGetUserListAccess", "Applications");
        }
    }
}
