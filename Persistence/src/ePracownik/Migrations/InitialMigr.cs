/*
 * Creates three link tables for many-to-many relationships: users to companies, roles to users,
 * and application roles to identity roles. Each table holds only the two key columns. Its primary
 * key is the pair of those columns, and it has two cascading foreign keys. The principal tables
 * AspNetUsers, Companies, ApplicationRoles and AspNetRoles are not created here, so they must
 * already exist when this migration is applied.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20190322131800_InitialMigr")]
    public partial class InitialMigr : Migration
    {
        /// <summary>
        /// Each table is built with its constraints in the same call. The three tables do not
        /// reference one another, so their order here does not matter, but every foreign key fails
        /// if its principal table is absent.
        /// </summary>
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The user id column is a string because it references the Id column of AspNetUsers,
            // while the company id is an int.
            migrationBuilder.CreateTable(
                name: "ApplicationUserCompany",
                columns: table => new
                {
                    ApplicationUserId = table.Column<string>(nullable: false),
                    CompanyId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // With the key on both columns, a user can be linked to many companies and a
                    // company to many users. Inserting the same pair twice, such as user "a" with
                    // company 5, is rejected.
                    table.PrimaryKey("PK_ApplicationUserCompany", x => new { x.ApplicationUserId, x.CompanyId });
                    // Cascade means that deleting a user also deletes all of that user's company
                    // links, so no link row can point at a missing user.
                    table.ForeignKey(
                        name: "FK_ApplicationUserCompany_AspNetUsers_ApplicationUserId",
                        column: x => x.ApplicationUserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                    // Deleting a company likewise removes every link to it, but the linked users
                    // themselves stay.
                    table.ForeignKey(
                        name: "FK_ApplicationUserCompany_Companies_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Companies",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ApplicationRoleApplicationUser",
                columns: table => new
                {
                    ApplicationRoleId = table.Column<string>(nullable: false),
                    ApplicationUserId = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // Both key columns are strings, matching the string Id columns of
                    // ApplicationRoles and AspNetUsers.
                    table.PrimaryKey("PK_ApplicationRoleApplicationUser", x => new { x.ApplicationRoleId, x.ApplicationUserId });
                    table.ForeignKey(
                        name: "FK_ApplicationRoleApplicationUser_ApplicationRoles_ApplicationRoleId",
                        column: x => x.ApplicationRoleId,
                        principalTable: "ApplicationRoles",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ApplicationRoleApplicationUser_AspNetUsers_ApplicationUserId",
                        column: x => x.ApplicationUserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ApplicationRolePermission",
                columns: table => new
                {
                    ApplicationRoleId = table.Column<string>(nullable: false),
                    IdentityRoleId = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // Each row pairs an application role with one identity role, and a given pair
                    // can appear only once.
                    table.PrimaryKey("PK_ApplicationRolePermission", x => new { x.ApplicationRoleId, x.IdentityRoleId });
                    table.ForeignKey(
                        name: "FK_ApplicationRolePermission_ApplicationRoles_ApplicationRoleId",
                        column: x => x.ApplicationRoleId,
                        principalTable: "ApplicationRoles",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                    // Deleting an identity role removes it from every application role that held
                    // it.
                    table.ForeignKey(
                        name: "FK_ApplicationRolePermission_AspNetRoles_IdentityRoleId",
                        column: x => x.IdentityRoleId,
                        principalTable: "AspNetRoles",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });
        }
    }
}
