/*
 * Entity Framework Core migration that changes the schema in two ways: it adds a DefaultValue text
 * column and a SettlementModule flag to UserApplicationHrItems, and it creates a
 * UserApplicationHrItemChangeHistories table whose rows each reference one HR item and record a
 * value name, a description and a UTC timestamp. Down undoes both changes in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201210172342_UserApplicationHrItemChangeHistory")]
    public partial class UserApplicationHrItemChangeHistory : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "DefaultValue",
                table: "UserApplicationHrItems",
                maxLength: 4000,
                nullable: true);

            // The column is non-nullable, so defaultValue false is what fills it on rows that
            // already exist when the migration runs.
            migrationBuilder.AddColumn<bool>(
                name: "SettlementModule",
                table: "UserApplicationHrItems",
                nullable: false,
                defaultValue: false);

            // Id is a SQL Server identity column, and every other column is required, so a history
            // row cannot be saved without all four values.
            migrationBuilder.CreateTable(
                name: "UserApplicationHrItemChangeHistories",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn),
                    ValueName = table.Column<string>(maxLength: 4000, nullable: false),
                    ValueDescription = table.Column<string>(maxLength: 4000, nullable: false),
                    ChangeDateTimeUtc = table.Column<DateTime>(nullable: false),
                    HrItemId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserApplicationHrItemChangeHistories", x => x.Id);
                    // With Cascade, deleting an HR item also deletes all of its history rows.
                    table.ForeignKey(
                        name: "FK_UserApplicationHrItemChangeHistories_UserApplicationHrItems_HrItemId",
                        column: x => x.HrItemId,
                        principalTable: "UserApplicationHrItems",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The index on HrItemId serves lookups of one item's history and the cascade delete.
            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationHrItemChangeHistories_HrItemId",
                table: "UserApplicationHrItemChangeHistories",
                column: "HrItemId");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The history table is dropped first because its foreign key references
            // UserApplicationHrItems.
            migrationBuilder.DropTable(
                name: "UserApplicationHrItemChangeHistories");

            // Dropping these columns discards any values stored in them.
            migrationBuilder.DropColumn(
                name: "DefaultValue",
                table: "UserApplicationHrItems");

            migrationBuilder.DropColumn(
                name: "SettlementModule",
                table: "UserApplicationHrItems");
        }
    }
}
