using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

// ReSharper disable once CheckNamespace
namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200828105416_WorkTimeTimeSpanToDateTime")]
    public partial class WorkTimeTimeSpanToDateTime : Migration
    {
        public WorkTimeTimeSpanToDateTime() { }
    }
}
