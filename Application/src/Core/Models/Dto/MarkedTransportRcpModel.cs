/*
 * Extends TransportRcpModel so that its working hours are a list of marked entries.
 */
using Application.Extensions;
using System.Collections.Generic;

namespace Application.Core.Models.Dto;

public class MarkedTransportRcpModel : TransportRcpModel
{
    /// <summary>
    /// Hides the base WorkingHours, so code typed as the base class still sees the base list.
    /// </summary>
    public new List<MarkedTransportWorkingHoursModel> WorkingHours { get; set; }
}
