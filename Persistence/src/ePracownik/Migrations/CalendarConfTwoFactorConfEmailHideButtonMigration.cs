using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250706173248_CalendarConfTwoFactorConfEmailHideButtonMigration")]
    public partial class CalendarConfTwoFactorConfEmailHideButtonMigration : Migration
    {
    }
}
