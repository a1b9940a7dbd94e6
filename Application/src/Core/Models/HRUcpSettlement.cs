/*
 * A settlement amount for an employee's order on a date; the response subclass adds the ERP
 * settlement id.
 */
namespace Application.Core.Models;

public class HRUcpSettlement
{
    public int EmployeeId { get; set; }
    public string OrderNumber { get; set; }
    public DateTime SettlementDate { get; set; }
    public decimal TotalPayment { get; set; }
    /// <summary>
    /// Component name and number get defaults from their initialisers, which apply with either
    /// constructor.
    /// </summary>
    public string UcpComponentName { get; set; } = "Umowa zlecenia";
    public string UcpNumber { get; set; } = string.Empty;

    public HRUcpSettlement()
    {
    }

    /// <summary>
    /// Chains to the parameterless constructor, then fills employee, order, date and total; the two
    /// defaulted properties keep their initial values.
    /// </summary>
    public HRUcpSettlement(int employeeId, string orderNumber, DateTime date, decimal totalPayment) : this()
    {
        EmployeeId = employeeId;
        OrderNumber = orderNumber;
        SettlementDate = date;
        TotalPayment = totalPayment;
    }
}

public class HRUcpSettlementResponse : HRUcpSettlement
{
    public int SettlementIdErp { get; set; }
}
