using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable
namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20230731133624_hrComponentNotificationApplicationIdMigration")]
public partial class hrComponentNotificationApplicationIdMigration : Migration;
