/*
 * Adds a nullable Cron text column of type nvarchar(max) to both the JobTemplates and Jobs tables
 * when this AppDbContext migration is applied.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations {
    [DbContext(typeof(AppDbContext))]
    [Migration("20201127112550_JobCrons")]
    public partial class JobCrons : Migration {
        protected override void Up(MigrationBuilder migrationBuilder) {
            // Nullable lets existing rows keep a null Cron, so the column can be added without a
            // default value.
            migrationBuilder.AddColumn<string>(name: "Cron",
                                               table: "JobTemplates",
                                               type: "nvarchar(max)",
                                               nullable: true);

            migrationBuilder.AddColumn<string>(name: "Cron", table: "Jobs", type: "nvarchar(max)", nullable: true);
        }
    }
}
