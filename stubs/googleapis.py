"""Stand-in for Google's OAuth 2.0 token endpoint and Drive v2 files API, in memory, for runs and tests.
No argument: serves http://127.0.0.1:8085 until stopped. A command after it: serves a free port on
127.0.0.1, runs the command with GOOGLE_API_URL set to it and exits with the command's status."""
import json, os, subprocess, sys, threading, uuid
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qsl, urlsplit

access, refresh, items = set(), set(), []


def issue(tokens):
    token = uuid.uuid4().hex
    tokens.add(token)
    return token


class Handler(BaseHTTPRequestHandler):
    def route(self):
        url = urlsplit(self.path)
        query = dict(parse_qsl(url.query))
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        if url.path == "/oauth2/v4/token":
            form = dict(parse_qsl(body))
            if form.get("grant_type") == "authorization_code" and form.get("code"):
                return 200, {"access_token": issue(access), "refresh_token": issue(refresh)}
            if form.get("grant_type") == "refresh_token" and form.get("refresh_token") in refresh:
                return 200, {"access_token": issue(access)}
            return 400, {"error": "invalid_grant"}
        if url.path != "/drive/v2/files":
            return 404, {"error": "notFound"}
        if query.get("oauth_token") not in access:
            return 401, {"error": "authError"}
        if self.command == "GET":
            mimeType = query["q"].split("'")[1]
            found = [item for item in items if item["mimeType"] == mimeType]
            return 200, {"items": found[:int(query["maxResults"])]}
        folder = json.loads(body)
        parents = [{"id": parent["id"], "isRoot": parent["id"] == "root"} for parent in folder["parents"]]
        if any(not parent["isRoot"] and parent["id"] not in [item["id"] for item in items] for parent in parents):
            return 404, {"error": "notFound"}
        items.append({"id": uuid.uuid4().hex, "title": folder["title"], "mimeType": folder["mimeType"],
                      "editable": True, "userPermission": {"role": "owner"},
                      "parents": parents})
        return 200, items[-1]

    def do_GET(self):
        status, body = self.route()
        self.send_response(status)
        self.end_headers()
        self.wfile.write(json.dumps(body).encode())

    do_POST = do_GET


if __name__ == "__main__":
    server = HTTPServer(("127.0.0.1", 0 if sys.argv[1:] else 8085), Handler)
    if not sys.argv[1:]:
        server.serve_forever()
    threading.Thread(target=server.serve_forever, daemon=True).start()
    url = "http://127.0.0.1:%d" % server.server_port
    sys.exit(subprocess.call(sys.argv[1:], env=dict(os.environ, GOOGLE_API_URL=url)))
