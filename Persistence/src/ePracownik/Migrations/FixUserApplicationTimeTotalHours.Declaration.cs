#region

using Microsoft.EntityFrameworkCore.Migrations;

#endregion

namespace ePracownik.Migrations
{
    public partial class FixUserApplicationTimeTotalHours : Migration
    {
    }
}
