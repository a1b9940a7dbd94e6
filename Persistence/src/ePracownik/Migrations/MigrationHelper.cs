/*
 * Schema migration for the AppDbContext database that links UserApplications rows to Companies and
 * creates a MigrationHelper table of three non-null permission flags. Up adds the column, table,
 * index and foreign key, and Down undoes them, dropping the foreign key first because the index
 * and column cannot go while the constraint still uses them.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;
using System;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201119173131_MigrationHelper")]
    public partial class MigrationHelper : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows already in UserApplications get null and the column can be added
            // without a default value.
            migrationBuilder.AddColumn<Guid>(
              name: "CompanyId",
              table: "UserApplications",
              nullable: true);

            migrationBuilder.CreateTable(
                name: "MigrationHelper",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                                .Annotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn),
                    AllowVacations = table.Column<bool>(nullable: false),
                    AllowOvertime = table.Column<bool>(nullable: false),
                    AllowTrips = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MigrationHelper", x => x.Id);
                });

            migrationBuilder.CreateIndex(
                name: "IX_UserApplications_CompanyId",
                table: "UserApplications",
                column: "CompanyId");

            // Restrict rejects deleting a Companies row while any application still references it;
            // null CompanyId values are not checked against Companies.
            migrationBuilder.AddForeignKey(
                name: "FK_UserApplications_Companies_CompanyId",
                table: "UserApplications",
                column: "CompanyId",
                principalTable: "Companies",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_UserApplications_Companies_CompanyId",
                table: "UserApplications");

            migrationBuilder.DropTable(
                name: "MigrationHelper");

            // The index goes before the column, since SQL Server will not drop a column that an
            // index still covers.
            migrationBuilder.DropIndex(
                name: "IX_UserApplications_CompanyId",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "UserApplications");
        }
    }
}
