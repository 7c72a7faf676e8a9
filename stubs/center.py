#!/usr/bin/env python3
"""Stand-in for the center server and the additional-service (billing) server, for DMTool runs
and tests on this machine. Not the real services: it answers from stubs/store.json.

Port 8081 (center): /api/Center/Auth, /api/InstantKiosk/Auth (ID + serial number), /api/Center/UserLogin
(ID + PW), /api/Log, /api/Telegram/SendMSGTestNotHMAC, /api/Telegram/SendAlert (each request body is
appended as one JSON line to stubs/received.jsonl), GET /ip (the caller's address).
Port 9093 (billing): /AdditionalService/v1/CloudBakFileDownloadAuth answers unpaid (validity date in
the past), /AdditionalService/v1/CloudBakFileDownloadCharge always refuses. Only a test's own call,
POST /stub/SetPaid {"acctID": ..., "paid": true}, sets an account paid (validity 24 hours ahead), and
only a test's POST /stub/SetDown {"down": true} makes the center's auth paths answer 404 with no body,
as a center that can't be reached or is down for maintenance.
"""
import json
import os
import threading
from datetime import datetime, timedelta
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HERE = os.path.dirname(os.path.abspath(__file__))
STORES = json.load(open(os.path.join(HERE, "store.json"), encoding="utf-8"))["stores"]
RECEIVED = os.path.join(HERE, "received.jsonl")
PAID = set()
DOWN = [False]
LOCK = threading.Lock()


def header(ok, code, msg):
    return {"IsSuccessful": ok, "ResultCode": code, "ResultMsg": msg}


def find(**match):
    return next((s for s in STORES if all(s[k] == v for k, v in match.items())), None)


def auth_body(store, kiosk):
    auth = dict(store["AuthInfo"], SerialNo=store["SerialNo"], SubSerialNo=store["SubSerialNo"])
    for key in ("ExternalIp", "InternalIp", "MacAddress"):
        auth[key] = auth[key + "_origin"] = (kiosk or {}).get(key, "")
    return {"StoreInfo": store["StoreInfo"], "AuthInfo": auth,
            "StoreEtcOption": store["StoreEtcOption"], "DatabaseInfo": store["DatabaseInfo"]}


def center(path, req, client_ip):
    if path == "/stub/SetDown":
        DOWN[0] = bool(req.get("down", True))
        return {"header": header(True, 0, "OK")}
    if DOWN[0] and path in ("/api/Center/Auth", "/api/InstantKiosk/Auth"):
        return None
    if path in ("/api/Center/Auth", "/api/InstantKiosk/Auth"):
        kiosk = req.get("KioskInfo") or {}
        store = find(UserId=req.get("ID"), SerialNo=kiosk.get("SerialNo"))
        if store is None:
            return {"header": header(False, -1, "등록되지 않은 매장입니다."), "body": None}
        return {"header": header(True, 0, "인증 성공"), "body": auth_body(store, kiosk)}
    if path == "/api/Center/UserLogin":
        store = find(UserId=req.get("ID"), UserPw=req.get("PW"))
        if store is None:
            return {"header": header(False, -2, "아이디 또는 비밀번호가 틀렸습니다."), "body": None}
        return {"header": header(True, 0, "로그인 성공"), "body": auth_body(store, {"ExternalIp": client_ip})}
    if path in ("/api/Log", "/api/Telegram/SendMSGTestNotHMAC", "/api/Telegram/SendAlert"):
        with LOCK, open(RECEIVED, "a", encoding="utf-8") as f:
            f.write(json.dumps({"path": path, "body": req}, ensure_ascii=False) + "\n")
        return {"header": header(True, 0, "OK")}
    return None


def billing(path, req):
    store = find(UserId=req.get("acctID"))
    if path == "/stub/SetPaid" and store:
        (PAID.add if req.get("paid", True) else PAID.discard)(store["UserId"])
        return {"header": header(True, 0, "OK")}
    if path == "/AdditionalService/v1/CloudBakFileDownloadAuth":
        if store is None:
            return {"header": header(False, -1, "등록되지 않은 계정입니다."), "body": None}
        bill = store["Billing"]
        validity = datetime.now() + (timedelta(hours=24) if store["UserId"] in PAID else timedelta(days=-1))
        return {"header": header(True, 0, "OK"), "body": {
            "VacsInfo": bill,
            "VacsValidityInfo": {"ACCT_NO": str(bill["VCASH_ACCT_NO"]), "STORE_KIND": bill["STORE_KIND"],
                                 "STORE_TYPE": bill["STORE_TYPE"], "STORE_ID": bill["STORE_ID"], "TRAN_SEQ": 0,
                                 "VALIDITY_DATE": validity.strftime("%Y-%m-%dT%H:%M:%S")}}}
    if path == "/AdditionalService/v1/CloudBakFileDownloadCharge":
        return {"header": header(False, -100, "결제 대체 서버는 충전금을 차감하지 않습니다."), "body": None}
    return None


def handler(route):
    class Handler(BaseHTTPRequestHandler):
        def answer(self, result):
            data = json.dumps(result, ensure_ascii=False).encode("utf-8") if result is not None else b""
            self.send_response(200 if result is not None else 404)
            self.send_header("Content-Type", "application/json; charset=utf-8")
            self.send_header("Content-Length", str(len(data)))
            self.end_headers()
            self.wfile.write(data)

        def do_GET(self):
            if self.path == "/ip":
                data = self.client_address[0].encode()
                self.send_response(200)
                self.send_header("Content-Length", str(len(data)))
                self.end_headers()
                self.wfile.write(data)
            else:
                self.answer(None)

        def do_POST(self):
            raw = self.rfile.read(int(self.headers.get("Content-Length") or 0))
            try:
                req = json.loads(raw.decode("utf-8-sig") or "{}") or {}
            except ValueError:
                req = {}
            self.answer(route(self.path, req, self.client_address[0]))

        def log_message(self, *args):
            pass
    return Handler


if __name__ == "__main__":
    servers = [ThreadingHTTPServer(("127.0.0.1", 8081), handler(center)),
               ThreadingHTTPServer(("127.0.0.1", 9093), handler(lambda p, r, ip: billing(p, r)))]
    for server in servers[1:]:
        threading.Thread(target=server.serve_forever, daemon=True).start()
    print("center stand-in on 127.0.0.1:8081, billing stand-in on 127.0.0.1:9093", flush=True)
    servers[0].serve_forever()
