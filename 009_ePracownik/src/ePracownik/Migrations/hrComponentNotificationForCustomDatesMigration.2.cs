using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230728072157_hrComponentNotificationForCustomDatesMigration")]
    public partial class hrComponentNotificationForCustomDatesMigration : Migration
    {
    }
}
