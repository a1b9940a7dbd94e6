namespace ePracownik.Migrations;

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

[DbContext(typeof(AppDbContext))]
[Migration("20230627110549_RcpExitCalculationType")]
public partial class RcpExitCalculationType : Migration
{
}
