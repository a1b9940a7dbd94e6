/*
 * Declares an EF Core migration for AppDbContext, which EF Core orders among the context's
 * migrations by the timestamp prefix of its Migration attribute id.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250108085138_PredefinedApplicationEnum")]
public partial class PredefinedApplicationEnum : Migration
{
    public PredefinedApplicationEnum()
    {
    }
}
