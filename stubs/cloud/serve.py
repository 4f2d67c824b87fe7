# Stand-in for the cloud: serves this folder on 127.0.0.1 as python3 -m http.server does (python3 serve.py PORT [FOLDER]),
# but answers a missing file with the standard reason "Not Found", from which Mono's WebRequest makes the message that
# Form1 looks for: "The remote server returned an error: (404) Not Found."
import functools, http.server, os, sys


class Handler(http.server.SimpleHTTPRequestHandler):
    def send_error(self, code, message=None, explain=None):
        super().send_error(code, None, explain)


folder = sys.argv[2] if len(sys.argv) > 2 else os.path.dirname(os.path.abspath(__file__))
http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), functools.partial(Handler, directory=folder)).serve_forever()
