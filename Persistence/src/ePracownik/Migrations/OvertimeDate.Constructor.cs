/*
 * Ties the OvertimeDate migration to AppDbContext and its migration identifier so Entity Framework
 * Core tooling can find and apply it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20210113174537_OvertimeDate")]
public partial class OvertimeDate : Migration
{
    /// <summary>
    /// Entity Framework Core creates the migration through this public parameterless constructor.
    /// </summary>
    public OvertimeDate() { }
}
