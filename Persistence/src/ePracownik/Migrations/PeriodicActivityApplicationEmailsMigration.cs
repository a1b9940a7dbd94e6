/*
 * Schema migration for AppDbContext that adds a required boolean Periodic column to the
 * ApplicationEmailActivity table and drops it again on rollback.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
#pragma warning disable CS8604 // Null reference argument

namespace ePracownik.Migrations
{
    /// <summary>
    /// EF Core applies migrations in the order of their ids, and this id starts with a timestamp.
    /// </summary>
    [DbContext(typeof(AppDbContext))]
    [Migration("20240708130621_PeriodicActivityApplicationEmailsMigration")]
    public class PeriodicActivityApplicationEmailsMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows that already exist get false, because a non-null column needs a value for them.
            migrationBuilder.AddColumn<bool>("Periodic", "ApplicationEmailActivity", "bit", nullable: false, defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any stored Periodic values.
            migrationBuilder.DropColumn("Periodic", "ApplicationEmailActivity");
        }
    }
}
