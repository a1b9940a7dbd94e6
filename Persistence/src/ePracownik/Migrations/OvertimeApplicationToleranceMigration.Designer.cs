using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class OvertimeApplicationToleranceMigration : Migration
    {
        public OvertimeApplicationToleranceMigration()
        {
        }
    }
}
