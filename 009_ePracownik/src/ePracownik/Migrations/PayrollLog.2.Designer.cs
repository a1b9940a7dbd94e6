using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;
using Persistence.Entity.Enum;

namespace ePracownik.Migrations {
  public partial class PayrollLog : Migration {
  }
}
