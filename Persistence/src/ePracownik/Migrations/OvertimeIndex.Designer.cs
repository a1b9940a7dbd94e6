using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20210112124921_OvertimeIndex")]
public partial class OvertimeIndex : Migration
{
}
