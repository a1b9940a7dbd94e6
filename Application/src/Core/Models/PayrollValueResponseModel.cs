using System;

namespace Application.Core.Models;

/// <summary>
/// Holds payroll value for <see cref="PayrollComponent"/>
/// </summary>
public class PayrollValueResponseModel
{
    /// <summary>
    /// Employee ID from ERP
    /// </summary>
    public int EmployeeId { get; set; }

    /// <summary>
    /// Component ID from ERP
    /// </summary>
    public int PayrollComponentId { get; set; }

    /// <summary>
    /// Payroll value in which it is used when PIT-11 or other <see cref="Period"/> gets generated
    /// </summary>
    public double PayrollComponentValue { get; set; }

    /// <summary>
    /// ID of period <see cref="PeriodModel.Id"/> in which it belongs
    /// </summary>
    public int PeriodId { get; set; }

    /// <summary>
    /// Name of the period identified by PeriodId, which holds the period key.
    /// </summary>
    public string PeriodName { get; set; }

    /// <summary>
    /// Date of Base period
    /// </summary>
    public DateTime BasePeriodDate { get; set; }

    /// <summary>
    /// Date of tax period
    /// </summary>
    public DateTime TaxPeriodDate { get; set; }

    /// <summary>
    /// Date of ZUS period
    /// </summary>
    public DateTime ZusPeriodDate { get; set; }
}
