/*
 * Two data shapes: a query naming a date range, user ids, an optional pattern id and name fields,
 * and a response row describing one user's definition period with its priority and audit fields.
 */
using System.Collections.Generic;
using Domain.Common;

namespace Application.Controllers.Resources;

public class PatternPeriodConflictResource
{
    public UnixTimestamp   StartDate { get; set; }
    public UnixTimestamp   EndDate   { get; set; }
    public List<string>    UserIds   { get; set; } = [];
    /// <summary>
    /// Nullable, so the query can leave the pattern out.
    /// </summary>
    public int?            PatternId { get; set; }
    public string          Name      { get; set; }
    public string          LastName  { get; set; }
}

public class PatternPeriodConflictResponse
{
    public System.Guid      Guid          { get; set; }
    public int                DefinitionId  { get; set; }
    public string             UserId        { get; set; }
    public UnixTimestamp      StartDate     { get; set; }
    public UnixTimestamp?     CreatedDate   { get; set; }
    /// <summary>
    /// Nullable, unlike StartDate, so a row may have no end date.
    /// </summary>
    public UnixTimestamp?     EndDate       { get; set; }
    public int                Priority      { get; set; }
    public string             DisplayName   { get; set; }
    public string             Name          { get; set; }
    public string             CreatedBy     { get; set; }
    public UnixTimestamp      LastUpdateDate { get; set; }
}
