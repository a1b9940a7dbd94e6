using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;


namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250115092829_ApplicationHideDeputyHrData")]
public partial class ApplicationHideDeputyHrData : Migration {

}
