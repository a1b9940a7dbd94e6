using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class OvertimeSummaryExport : Migration
    {
        public OvertimeSummaryExport()
        {
        }
    }
}
