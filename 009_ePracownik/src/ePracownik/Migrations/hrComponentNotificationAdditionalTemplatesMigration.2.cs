using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230725065234_hrComponentNotificationAdditionalTemplatesMigration")]
    public partial class hrComponentNotificationAdditionalTemplatesMigration : Migration
    {
    }
}
