/*
 * Declares an Entity Framework Core migration bound to AppDbContext by its DbContext attribute and
 * identified by its Migration attribute.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20260624070541_ApplicationIncludeInCompanyCalendar")]
    public partial class ApplicationIncludeInCompanyCalendar : Migration
    {
        /// <summary>
        /// Empty public parameterless constructor; EF Core creates migration instances through it.
        /// </summary>
        public ApplicationIncludeInCompanyCalendar()
        {
        }
    }
}
