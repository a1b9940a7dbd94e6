/*
 * Carries an RCP generation mode together with role ids, which start as an empty list.
 */
using Domain.Enums;

namespace Application.Core.Models.Dto;

public class RcpGenerationConfigurationDto
{
    public RcpGenerationMode Mode { get; set; }

    public List<int> RoleIds { get; set; } = [];
}
