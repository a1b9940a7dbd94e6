/*
 * Domain event carrying an only-settled flag and an optional company id. Both are fixed at
 * construction in readonly fields and exposed through getter-only properties, so handlers cannot
 * change them.
 */
using Domain.Abstractions;

namespace Domain.HrComponents;

public class UpdateUserApplicationOvertimeExportHrValuesEvent : BaseEvent {

    private readonly bool _OnlySettled;
    private readonly Guid? _CompanyId;

    public UpdateUserApplicationOvertimeExportHrValuesEvent(bool onlySettled, Guid? companyId) {
        _OnlySettled = onlySettled;
        _CompanyId = companyId;

    }
    public Guid? CompanyId {
        get { return _CompanyId; }
    }

    public bool OnlySettled {
        get { return _OnlySettled; }
    }
}
