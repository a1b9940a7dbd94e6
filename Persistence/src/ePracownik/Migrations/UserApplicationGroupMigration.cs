/*
 * EF Core migration whose Up runs one raw SQL update on the MigrationHelper table and changes no
 * schema.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20201203200944_UserApplicationGroupMigration")]
    public partial class UserApplicationGroupMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // With no WHERE clause, every row gets FixUserApplicationGroups = 1, and an empty
            // table stays empty.
            migrationBuilder.Sql("\nupdate MigrationHelper \nset [FixUserApplicationGroups] = 1\n");
        }

        /// <summary>
        /// Left empty, so rolling back keeps the flag at 1.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
