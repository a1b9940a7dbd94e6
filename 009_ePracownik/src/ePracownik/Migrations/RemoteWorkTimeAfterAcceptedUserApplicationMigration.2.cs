using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20241108100827_RemoteWorkTimeAfterAcceptedUserApplicationMigration")]
    public partial class RemoteWorkTimeAfterAcceptedUserApplicationMigration : Migration
    {
        #region snippet_Up
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {

        }
        #endregion snippet_Up

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
