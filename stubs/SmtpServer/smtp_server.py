#!/usr/bin/python3
# Stand-in for the mail server MailHelper sends to: SMTP with STARTTLS (TLS 1.0 and up) and AUTH; writes each message as OUTDIR/N.eml.
import base64, hashlib, os, shutil, socketserver, ssl, subprocess, sys, tempfile, threading, warnings

warnings.simplefilter("ignore", DeprecationWarning)  # TLS 1.0 is wanted: the client speaks nothing newer
out_dir = os.path.abspath(sys.argv[1])
port = int(sys.argv[2]) if len(sys.argv) > 2 else 587
os.makedirs(out_dir, exist_ok=True)
cert_dir = tempfile.mkdtemp(prefix="smtp-stand-in-")
cert, key = os.path.join(cert_dir, "cert.pem"), os.path.join(cert_dir, "key.pem")
subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "2", "-subj", "/CN=smtp.yandex.ru",
                "-keyout", key, "-out", cert], check=True, capture_output=True)
ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
ctx.minimum_version = ssl.TLSVersion.TLSv1
ctx.set_ciphers("DEFAULT:@SECLEVEL=0")
ctx.load_cert_chain(cert, key)
with open(cert) as f:
    fingerprint = hashlib.sha1(ssl.PEM_cert_to_DER_cert(f.read())).hexdigest().upper()
shutil.rmtree(cert_dir)
lock, count = threading.Lock(), [0]


class Session(socketserver.StreamRequestHandler):
    def say(self, text):
        self.wfile.write(text.encode() + b"\r\n")
        self.wfile.flush()

    def line(self):
        data = self.rfile.readline(100000)
        if not data:
            raise EOFError
        return data.rstrip(b"\r\n")

    def handle(self):
        tls, sender, rcpts = False, None, []
        self.say("220 smtp stand-in ready")
        try:
            while True:
                cmd = self.line().decode("latin-1")
                verb, arg = (cmd.split(" ", 1) + [""])[:2]
                verb = verb.upper()
                if verb in ("EHLO", "HELO"):
                    sender, rcpts = None, []
                    ext = [] if verb == "HELO" else (["AUTH LOGIN PLAIN"] if tls else ["STARTTLS"]) + ["8BITMIME"]
                    lines = ["smtp stand-in"] + ext
                    for i, text in enumerate(lines):
                        self.say("250" + ("-" if i < len(lines) - 1 else " ") + text)
                elif verb == "STARTTLS" and not tls:
                    self.say("220 go ahead")
                    self.request = ctx.wrap_socket(self.request, server_side=True)
                    self.setup()
                    tls = True
                elif verb == "AUTH":
                    mech, _, first = arg.partition(" ")
                    if mech.upper() == "LOGIN":
                        for prompt in ("VXNlcm5hbWU6", "UGFzc3dvcmQ6"):
                            if first:
                                first = ""
                                continue
                            self.say("334 " + prompt)
                            self.line()
                    elif mech.upper() == "PLAIN":
                        if not first:
                            self.say("334 ")
                            first = self.line().decode()
                        base64.b64decode(first)
                    else:
                        self.say("504 unknown mechanism")
                        continue
                    self.say("235 authenticated")
                elif verb == "MAIL":
                    sender, rcpts = arg, []
                    self.say("250 ok")
                elif verb == "RCPT":
                    rcpts.append(arg)
                    self.say("250 ok")
                elif verb == "DATA":
                    if not sender or not rcpts:
                        self.say("503 need MAIL and RCPT")
                        continue
                    self.say("354 end with .")
                    data = []
                    while (ln := self.line()) != b".":
                        data.append(ln[1:] if ln.startswith(b".") else ln)
                    with lock:
                        count[0] += 1
                        name = os.path.join(out_dir, "%d.eml" % count[0])
                    with open(name + ".part", "wb") as f:
                        f.write(b"\r\n".join(data) + b"\r\n")
                    os.replace(name + ".part", name)
                    sender, rcpts = None, []
                    self.say("250 queued as %s" % os.path.basename(name))
                elif verb == "RSET":
                    sender, rcpts = None, []
                    self.say("250 ok")
                elif verb == "NOOP":
                    self.say("250 ok")
                elif verb == "QUIT":
                    self.say("221 bye")
                    return
                else:
                    self.say("502 not implemented")
        except (EOFError, OSError, ValueError):
            pass


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


with Server(("127.0.0.1", port), Session) as server:
    print("ready", fingerprint, flush=True)  # SHA-1 of the certificate, for the client's validation callback
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
