"""Stand-in for the V-Desk delegation API (GET <Company.VDeskApiUrl>?from=&to=): answers with the
delegations it holds in data/vdesk.json that overlap the asked range."""
from common import held


def route(req):
    start, end = req.query.get("from", "0000-00-00"), req.query.get("to", "9999-12-31")
    return 200, [d for d in held("vdesk.json") if d["StartDate"][:10] <= end and d["EndDate"][:10] >= start]


def start(port):
    from common import serve
    return serve(port, route)
