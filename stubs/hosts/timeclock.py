"""Stand-in for the HTTP time-clock (RCP) sources: Graffiti (GET /graffiti), R2P (POST /r2p) and
the Impero REST API (POST /impero/auth, POST /impero/auth/refresh, GET
/impero/events/for-integration with its bearer token). Each answers from data/timeclock.json."""
import datetime
import secrets
from common import held, keep

_tokens = set()


def _token():
    token, refresh = secrets.token_hex(16), secrets.token_hex(16)
    _tokens.add(token)
    valid_to = (datetime.datetime.utcnow() + datetime.timedelta(hours=1)).isoformat() + "Z"
    return {"token": token, "refreshToken": refresh, "tokenValidTo": valid_to, "refreshTokenValidTo": valid_to}


def route(req):
    data = held("timeclock.json")
    if req.path == "/graffiti" and req.method == "GET":
        return 200, data["rows"]
    if req.path == "/r2p" and req.method == "POST":
        keep("r2p", req.json())
        return 200, data["rows"]
    if req.path == "/impero/auth":
        body = req.json() or {}
        if (body.get("userName"), body.get("password")) != (data["impero"]["userName"], data["impero"]["password"]):
            return 401, {"error": "invalid credentials"}
        return 200, _token()
    if req.path == "/impero/auth/refresh":
        return 200, _token()
    if req.path == "/impero/events/for-integration":
        if req.headers.get("Authorization", "").removeprefix("Bearer ") not in _tokens:
            return 401, {"error": "invalid token"}
        return 200, {"items": data["impero"]["events"]}
    return 404, {"error": "not found"}


def start(port):
    from common import serve
    return serve(port, route)
