using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20210401132619_MigrateCalendarExportPermission")]
public partial class MigrateCalendarExportPermission : Migration;
