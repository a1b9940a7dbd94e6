using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Persistence.Database;

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]

[Migration("20210117134740_OvertimeLastBalance")]

public partial class OvertimeLastBalance : Migration { }
