"""Stand-in for the eBOK licence service: it always refuses, so no licence is ever issued or
refreshed here."""


def route(req):
    return 403, {"error": "Licence refused"}


def start(port):
    from common import serve
    return serve(port, route)
