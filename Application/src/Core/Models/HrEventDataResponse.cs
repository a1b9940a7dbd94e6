/*
 * Extends HR event data with the event Guid, a status flag and error text.
 */
using Domain;
using Domain.Common;
using Domain.Enums;

namespace Application.Core.Models;

public class HrEventDataResponse : HrEventData
{
    public Guid Guid { get; set; }
    public bool Status { get; set; }
    public string Error { get; set; }
}
