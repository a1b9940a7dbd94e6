using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;
namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250923200738_CleanBrokerMigration")]
public partial class CleanBrokerMigration : Migration {}
