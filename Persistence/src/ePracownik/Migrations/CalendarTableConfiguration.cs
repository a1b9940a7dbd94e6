/*
 * Adds calendar table configuration storage to the schema, as an EF Core migration for SQL Server.
 * Up creates three tables: configurations owned by a company, a join table that links
 * configurations to applications, and a reference table that links one configuration to another as
 * its sub-configuration. The two linking tables point at the configurations table, so it is
 * created first, and Down drops it last.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200506221909_CalendarTableConfiguration")]
    public partial class CalendarTableConfiguration : Migration
    {
        /// <summary>
        /// The three tables are created in dependency order, and the indexes are added only once
        /// every table exists.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Shortcut is required and holds at most 3 characters, and Description is required and
            // holds at most 255. The colour columns are optional strings. Id is an identity
            // column, so SQL Server assigns its value on insert.
            migrationBuilder.CreateTable(
                name: "CalendarTableConfigurations",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn),
                    Shortcut = table.Column<string>(maxLength: 3, nullable: false),
                    Description = table.Column<string>(maxLength: 255, nullable: false),
                    CompanyId = table.Column<Guid>(nullable: false),
                    BackgroundColor = table.Column<string>(nullable: true),
                    FontColor = table.Column<string>(nullable: true),
                    TopValue = table.Column<int>(nullable: false),
                    BottomValue = table.Column<int>(nullable: false),
                    Lp = table.Column<short>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CalendarTableConfigurations", x => x.Id);
                    // Deleting a company deletes its configurations. That delete then cascades on
                    // to their application links and to any reference rows in which they are the
                    // sub-configuration.
                    table.ForeignKey(
                        name: "FK_CalendarTableConfigurations_Companies_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Companies",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CalendarTableConfigurationApplication",
                columns: table => new
                {
                    ApplicationId = table.Column<int>(nullable: false),
                    CalendarTableConfigurationId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each configuration and application pair appear only
                    // once. It leads with CalendarTableConfigurationId, so lookups by
                    // configuration use the key itself.
                    table.PrimaryKey("PK_CalendarTableConfigurationApplication", x => new { x.CalendarTableConfigurationId, x.ApplicationId });
                    table.ForeignKey(
                        name: "FK_CalendarTableConfigurationApplication_Applications_ApplicationId",
                        column: x => x.ApplicationId,
                        principalTable: "Applications",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CalendarTableConfigurationApplication_CalendarTableConfigurations_CalendarTableConfigurationId",
                        column: x => x.CalendarTableConfigurationId,
                        principalTable: "CalendarTableConfigurations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CalendarTableConfigurationRef",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn),
                    ConfigurationId = table.Column<int>(nullable: false),
                    SubConfigurationId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CalendarTableConfigurationRef", x => x.Id);
                    // Both foreign keys point into the same table, and SQL Server rejects multiple
                    // cascade paths, so this side uses Restrict. As a result, deleting a
                    // configuration fails while it is still the parent in any reference row, and
                    // those rows must be removed first.
                    table.ForeignKey(
                        name: "FK_CalendarTableConfigurationRef_CalendarTableConfigurations_ConfigurationId",
                        column: x => x.ConfigurationId,
                        principalTable: "CalendarTableConfigurations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // This side cascades, so deleting a configuration removes every reference row
                    // that lists it as a sub-configuration.
                    table.ForeignKey(
                        name: "FK_CalendarTableConfigurationRef_CalendarTableConfigurations_SubConfigurationId",
                        column: x => x.SubConfigurationId,
                        principalTable: "CalendarTableConfigurations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ApplicationId is the second column of the composite key, so it gets its own index
            // for lookups and cascade deletes that start from an application.
            migrationBuilder.CreateIndex(
                name: "IX_CalendarTableConfigurationApplication_ApplicationId",
                table: "CalendarTableConfigurationApplication",
                column: "ApplicationId");

            // Separate indexes on both reference columns support lookups in either direction, and
            // let deletes on either side check for rows quickly.
            migrationBuilder.CreateIndex(
                name: "IX_CalendarTableConfigurationRef_ConfigurationId",
                table: "CalendarTableConfigurationRef",
                column: "ConfigurationId");

            migrationBuilder.CreateIndex(
                name: "IX_CalendarTableConfigurationRef_SubConfigurationId",
                table: "CalendarTableConfigurationRef",
                column: "SubConfigurationId");

            migrationBuilder.CreateIndex(
                name: "IX_CalendarTableConfigurations_CompanyId",
                table: "CalendarTableConfigurations",
                column: "CompanyId");
        }

        /// <summary>
        /// Down drops the tables in reverse dependency order, with the two linking tables before
        /// the configurations table they reference. Dropping each table also removes its keys and
        /// indexes.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "CalendarTableConfigurationApplication");

            migrationBuilder.DropTable(
                name: "CalendarTableConfigurationRef");

            migrationBuilder.DropTable(
                name: "CalendarTableConfigurations");
        }
    }
}
