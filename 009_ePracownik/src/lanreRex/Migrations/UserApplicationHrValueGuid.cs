using Microsoft.EntityFrameworkCore.Migrations;

namespace lanreRex.Migrations;

public partial class UserApplicationHrValueGuid : Migration
{
}
