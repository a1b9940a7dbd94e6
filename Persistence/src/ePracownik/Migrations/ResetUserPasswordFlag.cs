/*
 * An Entity Framework Core migration for the application's database context that sets the
 * password-reset flag on users who have no recorded first login.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200910213648_ResetUserPasswordFlag")]
    public partial class ResetUserPasswordFlag: Migration
    {
        /// <summary>
        /// Passing false keeps the raw update inside the migration's transaction.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            //Flag existing users without a first login as "resetting password"
            migrationBuilder.Sql(@"
update AspNetUsers 
set [PasswordWasReset] = 1
where FirstLogin is null
", false);
        }

        /// <summary>
        /// Reverting leaves the flags that Up set unchanged.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
