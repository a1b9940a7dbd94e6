namespace ePracownik.Migrations;

using Persistence.Database;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20221125141402_HrComponentModeProp")]
public partial class HrComponentModeProp : Migration {}
