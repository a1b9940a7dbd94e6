using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20230222124017_ApplicationDelegationDietCurrencySource")]
public partial class ApplicationDelegationDietCurrencySource : Migration
{
}
