"""Stand-in for the message broker (BackgroundTaskOptions.BrokerHost): the outbox/inbox
exchange, push relay, geocoding, documentation answers and translation. Registration carries
the licence and is always refused. Geocoding, answers and translation are plain stand-ins that
compute their answer from the request."""
import hashlib
import threading
import uuid
from common import keep

_queues = {}
_lock = threading.Lock()


def _coordinates(address):
    digest = hashlib.sha256(address.lower().encode()).digest()
    return {"lat": 49.0 + digest[0] / 255 * 5.8, "lng": 14.1 + digest[1] / 255 * 10.0}


def route(req):
    node = req.headers.get("X-Node-Id", "")
    if req.path == "/api/broker/register":
        keep("broker-register", {"bytes": len(req.raw), "host": req.headers.get("X-Forwarded-Host")})
        return 403, {"Registered": False, "ClientId": None, "NodeId": None, "Error": "Licence refused"}
    if req.path == "/api/broker/exchange":
        body = req.json() or {}
        messages = body.get("Messages") or body.get("messages") or []
        iacks = set(body.get("IAcks") or body.get("iAcks") or [])
        for m in messages:
            keep("broker-outbox", {"node": node, **m})
        with _lock:
            queue = [m for m in _queues.get(node, []) if m["Id"] not in iacks]
            _queues[node] = queue
        return 200, {"Messages": queue, "Acks": [m.get("Id") or m.get("id") for m in messages]}
    if req.path.startswith("/api/broker/queue/"):
        # Puts a message in a node's queue, as the central side does; the next exchange hands it on.
        target = req.path.rsplit("/", 1)[1]
        body = req.json()
        message = {"Id": str(uuid.uuid4()), "CompanyId": body["CompanyId"], "Payload": body["Payload"]}
        with _lock:
            _queues.setdefault(target, []).append(message)
        return 200, message
    if req.path == "/api/broker/push/notification":
        envelope = req.json()
        keep("push", {"node": node, **envelope})
        ids = envelope.get("PushMessageIds") or envelope.get("pushMessageIds") or [envelope.get("PushMessageId") or envelope.get("pushMessageId")]
        return 200, [{"PushMessageIds": ids, "Outcome": {"Kind": 0}}]
    if req.path == "/api/geo/autocomplete":
        text = req.query.get("input", "")
        return 200, [f"{text} {n}" for n in (1, 2, 3)] if text else []
    if req.path.startswith("/api/geo/"):
        from urllib.parse import unquote
        return 200, _coordinates(unquote(req.path[len("/api/geo/"):]))
    if req.path == "/api/ask":
        body = req.json() or {}
        question = body.get("question") or body.get("Question") or ""
        keep("ask", body)
        answer = f"No documentation block answers: {question}"
        return 200, {"Answer": answer, "PickedBlocks": [], "IsKnowledgeGap": True,
                     "RollingSummary": question, "LastTurns": [{"Question": question, "Answer": answer}]}
    if req.path == "/api/translate":
        return 200, {"translatedText": _translate(req.query.get("text", ""), req.query.get("targetLanguage", ""))}
    if req.path == "/api/translate/batch":
        target = req.query.get("targetLanguage", "")
        return 200, {"translatedValues": [_translate(t, target) for t in req.json() or []]}
    return 404, {"error": "not found"}


def _translate(text, target):
    return f"{text} [{target}]"


def start(port):
    from common import serve
    return serve(port, route)
