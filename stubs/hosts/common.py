"""Shared plumbing of the outside-host stand-ins in this folder: a small JSON-over-HTTP server and
a store that keeps what each stand-in received as JSON lines under STUB_DATA (default
/tmp/epracownik-stubs), where the tests and a person can read it."""
import json
import os
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

DATA = os.environ.get("STUB_DATA", "/tmp/epracownik-stubs")
HERE = os.path.dirname(os.path.abspath(__file__))
_lock = threading.Lock()


def keep(name, record):
    """Appends one received item to DATA/<name>.jsonl."""
    os.makedirs(DATA, exist_ok=True)
    with _lock, open(os.path.join(DATA, name + ".jsonl"), "a", encoding="utf-8") as f:
        f.write(json.dumps(record, ensure_ascii=False) + "\n")


def kept(name):
    path = os.path.join(DATA, name + ".jsonl")
    if not os.path.exists(path):
        return []
    with open(path, encoding="utf-8") as f:
        return [json.loads(line) for line in f if line.strip()]


def held(name):
    """Reads a data file of this folder (what a host holds and answers from)."""
    with open(os.path.join(HERE, "data", name), encoding="utf-8") as f:
        return json.load(f)


def _chunked(stream):
    """Reads a body sent in chunks, as HttpClient sends streamed JSON content."""
    body = b""
    while size := int(stream.readline().split(b";")[0], 16):
        body += stream.read(size)
        stream.readline()
    stream.readline()
    return body


class Request:
    def __init__(self, handler):
        url = urlparse(handler.path)
        self.method = handler.command
        self.path = url.path
        self.query = {k: v[-1] for k, v in parse_qs(url.query).items()}
        self.headers = handler.headers
        length = int(handler.headers.get("Content-Length") or 0)
        self.raw = handler.rfile.read(length) if length else b""
        if (handler.headers.get("Transfer-Encoding") or "").lower() == "chunked":
            self.raw = _chunked(handler.rfile)

    def json(self):
        return json.loads(self.raw or b"null")


def serve(port, route):
    """route(request) returns (status, body); a dict/list body is sent as JSON."""

    class Handler(BaseHTTPRequestHandler):
        def _handle(self):
            status, body = route(Request(self))
            data = body if isinstance(body, bytes) else json.dumps(body).encode() if not isinstance(body, str) else body.encode()
            self.send_response(status)
            self.send_header("Content-Type", "application/json" if not isinstance(body, (str, bytes)) else "text/plain")
            self.send_header("Content-Length", str(len(data)))
            self.end_headers()
            self.wfile.write(data)

        do_GET = do_POST = do_PUT = do_DELETE = _handle

        def log_message(self, *args):
            pass

    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    threading.Thread(target=server.serve_forever, daemon=True).start()
    return server
