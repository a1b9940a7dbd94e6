/*
 * Entity Framework Core schema step for AppDbContext: Up creates a CrossAllowedApplicationGroups
 * table pairing application ids with group ids and indexes it by group id, and Down drops the
 * table to undo the step.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;
namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240827083743_CrossAllowedApplicationGroupsMigration")]
    public partial class CrossAllowedApplicationGroupsMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both columns are required ints, and no key or constraint is declared, so the
            // database accepts duplicate pairs.
            migrationBuilder.CreateTable(name: "CrossAllowedApplicationGroups",
                columns: table => new
                {
                    ApplicationId = table.Column<int>(type: "int",
                        nullable: false),
                    GroupId = table.Column<int>(type: "int", nullable: false)
                });
            // The index is not unique, so one group id can appear with many applications.
            migrationBuilder.CreateIndex(name: "IX_CrossAllowedApplicationGroups_GroupId",
                table: "CrossAllowedApplicationGroups", column: "GroupId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its GroupId index, so no separate DropIndex is
            // needed.
            migrationBuilder.DropTable(name: "CrossAllowedApplicationGroups");
        }
    }
}
