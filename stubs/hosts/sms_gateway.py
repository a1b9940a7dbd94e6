"""Stand-in for the SmsEagle SMS gateway (GET /index.php/http_api/send_sms): checks the login
and password it is given on the command line (or SMS_LOGIN/SMS_PASS) and keeps every message in
sms.jsonl; a wrong login is refused."""
import os
from common import keep


def route(login, password):
    def handle(req):
        if req.path != "/index.php/http_api/send_sms":
            return 404, {"error": "not found"}
        if req.query.get("login") != login or req.query.get("pass") != password:
            return 401, "Invalid login or password"
        keep("sms", {"to": req.query.get("to"), "folder": req.query.get("folder"), "message": req.query.get("message")})
        return 200, "OK"
    return handle


def start(port):
    from common import serve
    return serve(port, route(os.environ.get("SMS_LOGIN", "sms"), os.environ.get("SMS_PASS", "sms")))
