#!/usr/bin/env python3
"""Stand-in for the bank's SVK HTTP server: message queues that the SVK HTTP transport
(022 obveza.Transport.Http: SvkHttpReader, SvkHttpWriter, HttpConnectionChecker) talks to.

Each URL path is a queue, kept in memory:
  GET    /path          200, the ids of its messages, one a line (empty when there is none)
  GET    /path?id=ID    200, the message; its format in the Format header; 404 when absent
  DELETE /path?id=ID    204; 404 when absent
  POST   /path          201, stores the body with the request's Format header; Location names it
With --user and --password every request needs that HTTP Basic login (401 otherwise).
Listens on 127.0.0.1; --port 0 takes a free port. Prints "listening PORT" once it accepts.
"""
import argparse
import base64
import collections
import http.server
import itertools
import sys
import threading
import urllib.parse


class Queues:
    def __init__(self):
        self.lock = threading.Lock()
        self.queues = collections.defaultdict(collections.OrderedDict)
        self.ids = itertools.count(1)


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def log_message(self, fmt, *args):
        pass

    def answer(self, status, body=b"", headers=()):
        self.send_response(status)
        for name, value in headers:
            self.send_header(name, value)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def target(self):
        """(queue, id or None), or None after answering 401."""
        login = self.server.login
        if login and self.headers.get("Authorization", "") != "Basic " + base64.b64encode(login.encode()).decode():
            self.answer(401, headers=[("WWW-Authenticate", 'Basic realm="svk"')])
            return None
        url = urllib.parse.urlsplit(self.path)
        ids = urllib.parse.parse_qs(url.query).get("id")
        return url.path.rstrip("/") or "/", ids[0] if ids else None

    def do_GET(self):
        t = self.target()
        if not t:
            return
        path, mid = t
        with self.server.store.lock:
            queue = self.server.store.queues[path]
            if mid is None:
                return self.answer(200, "".join(i + "\n" for i in queue).encode(), [("Content-Type", "text/plain")])
            message = queue.get(mid)
        if message is None:
            return self.answer(404)
        fmt, data = message
        self.answer(200, data, [("Format", fmt), ("Content-Type", "application/octet-stream")])

    def do_DELETE(self):
        t = self.target()
        if not t:
            return
        path, mid = t
        with self.server.store.lock:
            found = self.server.store.queues[path].pop(mid, None) is not None
        self.answer(204 if found else 404)

    def do_POST(self):
        data = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        t = self.target()
        if not t:
            return
        path, _ = t
        with self.server.store.lock:
            mid = "%08d" % next(self.server.store.ids)
            self.server.store.queues[path][mid] = (self.headers.get("Format", ""), data)
        self.answer(201, headers=[("Location", path + "?id=" + mid)])


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8080)
    parser.add_argument("--user")
    parser.add_argument("--password", default="")
    args = parser.parse_args()
    server = http.server.ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.daemon_threads = True
    server.store = Queues()
    server.login = args.user + ":" + args.password if args.user else None
    print("listening", server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    sys.exit(main())
