"""Starts every outside-host stand-in of this folder on 127.0.0.1 and waits. Ports: SMTP 2525,
SMS gateway 5101, broker 5100, ERP API 5200, V-Desk 5300, time clocks 5400, eBOK licence 5600."""
import importlib
import signal
import sys

PORTS = {"smtp": 2525, "sms_gateway": 5101, "broker": 5100, "erp": 5200, "vdesk": 5300, "timeclock": 5400, "licence": 5600}

if __name__ == "__main__":
    for name, port in PORTS.items():
        try:
            importlib.import_module(name).start(port)
        except ModuleNotFoundError as e:
            print(f"{name}: not started ({e})", file=sys.stderr)
    print("stand-ins up", flush=True)
    signal.sigwait({signal.SIGINT, signal.SIGTERM})
