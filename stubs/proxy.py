#!/usr/bin/env python3
"""Stand-in for the update server and for the CRM that serves as the licence server.

An HTTP proxy on 127.0.0.1: a GET for http://updates.example/<path> is answered with the file
<folder>/<path>, or 404 when there is none. Everything else, a CONNECT to any host included, gets
403, so the licence server always refuses. It holds no user data.

    python3 stubs/proxy.py PORT FOLDER [COMMAND ...]

With a command, it runs the command with http_proxy and https_proxy pointing at itself and exits
with the command's exit code; without one, it serves until it is stopped.
"""
import http.server
import os
import subprocess
import sys
import threading
import urllib.parse

UPDATE_HOST = "updates.example"


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        if url.hostname != UPDATE_HOST:
            return self.refuse()
        path = os.path.join(self.server.folder, urllib.parse.unquote(url.path).lstrip("/"))
        if not os.path.isfile(path):
            return self.send_error(404)
        with open(path, "rb") as served:
            data = served.read()
        self.send_response(200)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def refuse(self):
        self.send_error(403)

    do_CONNECT = do_POST = do_PUT = do_HEAD = do_DELETE = refuse


def main():
    port, folder, command = int(sys.argv[1]), sys.argv[2], sys.argv[3:]
    server = http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler)
    server.folder = folder
    if not command:
        server.serve_forever()
    threading.Thread(target=server.serve_forever, daemon=True).start()
    proxy = "http://127.0.0.1:%d" % port
    env = dict(os.environ, http_proxy=proxy, https_proxy=proxy)
    sys.exit(subprocess.call(command, env=env))


if __name__ == "__main__":
    main()
