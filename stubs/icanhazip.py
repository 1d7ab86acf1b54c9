# A stand-in for the public IP echo service that ipadd.cs asks: a small HTTP server on 127.0.0.1
# that answers every GET with the caller's address and a newline. Point a request at it with
# http_proxy=http://127.0.0.1:PORT (or WebRequest.DefaultWebProxy).
# Usage: python3 stubs/icanhazip.py PORT (0: any free port); it prints the port it listens on.
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Echo(BaseHTTPRequestHandler):
    def do_GET(self):
        body = (self.client_address[0] + "\n").encode()
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


server = HTTPServer(("127.0.0.1", int(sys.argv[1])), Echo)
print(server.server_port, flush=True)
server.serve_forever()
