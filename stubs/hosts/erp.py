"""Stand-in for the ERP API (LorvomexApiSettings.Path or Company.ErpApiPath): every call is a POST
of the company's ERP connection with the call's data to {path}/Import/<what> or
{path}/Export/<what>. Imports answer from data/erp.json (employees and structure, HR components
and values, events, schedules, payroll, medical exams, orders) and from what was exported to it;
exports are kept in erp-<what>.jsonl and answered item by item: an item of an employee the ERP
does not hold is refused."""
import itertools
import uuid
from common import held, keep, kept

_ids = itertools.count(1)


def _employees():
    return {u["ForeignId"] for u in held("erp.json")["Synchronization"]["Users"]}


def _answer(item, ok, **extra):
    return {**item, "Status": ok, "Error": None if ok else "Unknown employee", **extra}


def route(req):
    parts = req.path.strip("/").split("/")
    if req.method != "POST" or len(parts) < 2 or parts[-2] not in ("Import", "Export"):
        return 404, {"error": "not found"}
    kind, what = parts[-2], parts[-1]
    body = req.json() or {}
    data = held("erp.json")
    if kind == "Export":
        keep("erp-" + what, body)
        items = body.get("Data") or body.get("WorkTimes") or []
        employees = _employees()
        if what == "RCP":
            return 200, [h.get("Id", 0) for w in items if w.get("EmployeeId") in employees for h in w.get("WorkingHours") or []]
        if what == "Settlements":
            return 200, [_answer(i, i["EmployeeId"] in employees, SettlementIdErp=next(_ids)) for i in items]
        if what == "Applications":
            return 200, [_answer(i, i["EmployeeId"] in employees, Guid=str(uuid.uuid4())) for i in items]
        if what == "CalendarPatterns":
            return 200, [{k: [_answer(l, l.get("EmployeeId") in employees) for l in v] for k, v in i.items()} for i in items]
        if what == "RemoveRedundantSchedules":
            return 200, {}
        return 200, [_answer(i, i.get("EmployeeId") in employees) if isinstance(i, dict) and "EmployeeId" in i else i for i in items]
    if what == "HrComponentValues":
        ids = set(body.get("ComponentIds") or [])
        users = set(body.get("UserIds") or [])
        return 200, [{**m, "Values": [v for v in m["Values"] if (not ids or v["HRComponentId"] in ids)
                                      and (not users or v["EmployeeId"] in users)]} for m in data["HrComponentValues"]]
    if what == "Payroll":
        start, end = str(body.get("StartDate", ""))[:10], str(body.get("EndDate", "9999"))[:10]
        return 200, [p for p in data["Payroll"] if start <= p["BasePeriodDate"][:10] <= end]
    if what == "RCP":
        return 200, held("timeclock.json")["rows"]
    if what == "HrEventInstances":
        # What was exported as applications is held as event instances too.
        exported = [i for e in kept("erp-Applications") for i in e.get("Data", [])]
        return 200, data["HrEventInstances"] + exported
    if what in data:
        return 200, data[what]
    return 404, {"error": f"unknown import {what}"}


def start(port):
    from common import serve
    return serve(port, route)
