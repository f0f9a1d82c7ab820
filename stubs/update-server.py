#!/usr/bin/env python3
"""Stand-in for the update server (not the server itself): serves a folder over HTTP on 127.0.0.1.

Usage: update-server.py FOLDER [PORT]   (PORT 0 or none: any free port; the first line printed names it)

A proxy-form request (GET http://primary.example/update/last, as sent through http_proxy) is
answered from FOLDER/primary.example/update/last, a direct one (GET /files/Go.exe) from
FOLDER/files/Go.exe. The body is gzip-encoded when the client accepts gzip. Each request is
logged on standard error.
"""
import gzip
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_GET(self):
        url = urlsplit(self.path)
        path = os.path.join(sys.argv[1], url.netloc, url.path.lstrip("/"))
        if not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            body = f.read()
        self.send_response(200)
        if "gzip" in self.headers.get("Accept-Encoding", ""):
            body = gzip.compress(body)
            self.send_header("Content-Encoding", "gzip")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 0), Handler)
print("serving on 127.0.0.1:%d" % server.server_port, flush=True)
server.serve_forever()
