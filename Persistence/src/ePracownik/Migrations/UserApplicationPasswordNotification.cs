/*
 * Entity Framework Core migration that adds, in Up, a table holding per-user, per-company rows of
 * encrypted password, key and IV bytes plus a creation time, and removes it again in Down. The
 * table links to AspNetUsers and Companies through cascading foreign keys, with an index on each
 * of those two key columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200727141846_UserApplicationPasswordNotification")]
    public partial class UserApplicationPasswordNotification : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Column<T>() without a nullable argument makes the column NOT NULL, so
            // ApplicationUserId, CompanyId and CreatedAt are required, while the three encrypted
            // byte columns accept null. Id is an identity column whose values SQL Server assigns
            // on insert.
            migrationBuilder.CreateTable(
                "ApplicationUserPasswordNotifications",
                table => new
                {
                    Id = table.Column<int>()
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn),
                    ApplicationUserId = table.Column<string>(),
                    CompanyId = table.Column<Guid>(),
                    EncryptedPassword = table.Column<byte[]>(nullable: true),
                    EncryptedKey = table.Column<byte[]>(nullable: true),
                    EncryptedIv = table.Column<byte[]>(nullable: true),
                    CreatedAt = table.Column<DateTime>()
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ApplicationUserPasswordNotifications", x => x.Id);
                    // Cascade means deleting a user in AspNetUsers also deletes that user's rows
                    // here.
                    table.ForeignKey(
                        "FK_ApplicationUserPasswordNotifications_AspNetUsers_ApplicationUserId",
                        x => x.ApplicationUserId,
                        "AspNetUsers",
                        "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Likewise, deleting a company removes every row here that references it.
                    table.ForeignKey(
                        "FK_ApplicationUserPasswordNotifications_Companies_CompanyId",
                        x => x.CompanyId,
                        "Companies",
                        "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                "IX_ApplicationUserPasswordNotifications_ApplicationUserId",
                "ApplicationUserPasswordNotifications",
                "ApplicationUserId");

            migrationBuilder.CreateIndex(
                "IX_ApplicationUserPasswordNotifications_CompanyId",
                "ApplicationUserPasswordNotifications",
                "CompanyId");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also drops its keys and indexes, so no separate DropIndex or
            // DropForeignKey calls are needed.
            migrationBuilder.DropTable("ApplicationUserPasswordNotifications");
        }
    }
}
