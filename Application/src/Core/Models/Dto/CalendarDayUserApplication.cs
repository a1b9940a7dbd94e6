/*
 * Carries a user application's id with its start and end dates as ToIso8601 strings. The empty
 * constructor leaves both dates null.
 */
using System;
using Domain;
using Domain.Helpers;

namespace Application.Core.Models.Dto;

public class CalendarDayUserApplication
{
    public CalendarDayUserApplication()
    { }

    public CalendarDayUserApplication(int userApplicationId, DateTime startDate, DateTime endDate)
    {
        this.Id = userApplicationId;
        this.StartDate = startDate.ToIso8601();
        this.EndDate = endDate.ToIso8601();
    }

    public int Id { get; set; }
    public string StartDate { get; set; }
    public string EndDate { get; set; }
}
