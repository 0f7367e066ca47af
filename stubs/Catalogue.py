#!/usr/bin/env python3
# Stand-in for the online plug-in catalogue server (http://addons.example/list/), which can't be reached here.
# The site reaches it as its http_proxy; it answers that address with Catalogue.xml. Usage: Catalogue.py PORT
import http.server, os, sys

catalogue = open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "Catalogue.xml"), "rb").read()


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        found = self.path == "http://addons.example/list/"
        self.send_response(200 if found else 404)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(catalogue) if found else 0))
        self.end_headers()
        if found:
            self.wfile.write(catalogue)


http.server.HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
