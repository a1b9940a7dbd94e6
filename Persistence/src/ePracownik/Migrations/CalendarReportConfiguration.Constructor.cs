/*
 * Declares an EF Core migration tied to AppDbContext, whose attribute identifier EF Core uses to
 * order it and record it as applied.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200526124510_CalendarReportConfiguration")]
    public partial class CalendarReportConfiguration : Migration
    {
        /// <summary>
        /// The constructor is public, takes no parameters and does no setup, so creating an
        /// instance leaves all behavior to the Migration base class.
        /// </summary>
        public CalendarReportConfiguration()
        {
        }
    }
}
