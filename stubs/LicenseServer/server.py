#!/usr/bin/env python3
"""Stand-in for EggLottery's activation and update web server, written from the program's requests.

It listens on loopback only. Activation, hire-licence and activation-check requests are always
refused, in the error forms the program reads; the version query answers with the version and
download address given at start. The program reaches it through the ServerAddress setting.

    python3 stubs/LicenseServer/server.py [--port 8080] [--version 2.3.12] [--url http://localhost:8080/download]
"""
import argparse
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlparse


def answer(path, version, url):
    name = urlparse(path).path.rsplit("/", 1)[-1].lower()
    if name == "version.php":
        return f"<version>{version}</version><url>{url}</url>"
    if name == "activate.php":
        # FrmActivate shows what follows "MMA1@" when the identity starts with MMA and holds "@".
        return "identity=MMA1@Activation refused: this activation code is not valid.#"
    if name == "license.aspx":
        # frmActivateHR saves a licence only when the reply holds "identity=...&ticks": refused.
        return "<message>refused</message>"
    if name == "check.php":
        # The activation check: error E001 makes the program delete its online licence.
        return "<message>E001@This activation code is not valid.</message>"
    return None


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        body = answer(self.path, self.server.version, self.server.url)
        data = (body or "not found").encode("utf-8")
        self.send_response(200 if body is not None else 404)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8080)
    parser.add_argument("--version", default="2.3.12")
    parser.add_argument("--url", default="http://localhost:8080/download")
    args = parser.parse_args()
    server = HTTPServer(("127.0.0.1", args.port), Handler)
    server.version, server.url = args.version, args.url
    server.serve_forever()


if __name__ == "__main__":
    main()
