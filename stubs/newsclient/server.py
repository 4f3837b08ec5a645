# Stand-in for the client's download server (a host that can't be had here): answers
# downloads.php?file=NAME with the file NAME from this folder, and 404 for anything else.
# Bound to 127.0.0.1; the client reaches it through http_proxy. Usage: python3 server.py [PORT]
import http.server
import os
import sys
import urllib.parse

HERE = os.path.dirname(os.path.abspath(__file__))


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        # A request through a proxy carries the whole URL.
        url = urllib.parse.urlsplit(self.path)
        name = urllib.parse.parse_qs(url.query).get("file", [""])[0]
        path = os.path.join(HERE, os.path.basename(name))
        if not url.path.endswith("/downloads.php") or not name or not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            data = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "application/octet-stream")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
http.server.HTTPServer(("127.0.0.1", port), Handler).serve_forever()
