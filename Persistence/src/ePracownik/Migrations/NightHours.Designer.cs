using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace ePracownik.Migrations
{
    public partial class NightHours : Migration
    {
        public NightHours()
        {
        }
    }
}
