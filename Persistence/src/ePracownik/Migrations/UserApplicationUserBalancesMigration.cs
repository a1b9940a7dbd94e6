using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230626191310_UserApplicationUserBalancesMigration")]
    public partial class UserApplicationUserBalancesMigration : Migration
    {
    }
}
