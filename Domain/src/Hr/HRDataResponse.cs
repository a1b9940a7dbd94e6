/*
 * Extends an HR data record with a success flag and two optional error texts. ToString renders the
 * status and the record's fields but leaves out the error texts, DataIndex and R2Id.
 */
namespace Domain.Hr;

public class HRDataResponse : HRData {

    public bool Status { get; set; }

    public string? Error { get; set; }

    public string? ErrorStackMessage { get; set; }

    public override string ToString() {
        return $"[HRDataResponse] Status:{Status}," +
            $"EmployeeId:{EmployeeId},Value:{Value}," +
            $"Start:{Start},Finish:{Finish}," +
            $"ComponentName:{ComponentName},ParentComponentName:{ParentComponentName}," +
            $"LanreRexId:{LanreRexId},OperationType:{OperationType}";
    }
}
