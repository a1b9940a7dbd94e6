using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230905061638_HrComponentNotificationDictValuesAndRolesToSendMigration")]
    public partial class HrComponentNotificationDictValuesAndRolesToSendMigration : Migration
    {
    }
}
