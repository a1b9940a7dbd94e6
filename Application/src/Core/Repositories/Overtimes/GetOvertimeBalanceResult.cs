/*
 * Holds one overtime cell's display text, colors and received/left strings, matching
 * GetDescription's tuple, alongside an OvertimeCacheModel.
 */
namespace Application.Core.Repositories.Overtimes
{
    public class GetOvertimeBalanceResult
    {
        public string CellValue { get; set; }
        public string CellColor { get; set; }
        public string CellGradient { get; set; }
        public string OvertimeReceived { get; set; }
        public string OvertimeLeft { get; set; }
        public OvertimeCacheModel Overtime { get; set; }
    }
}
