#!/usr/bin/env python3
"""Stand-in for the web shop, for local runs and tests; it is not the shop itself.

It answers on 127.0.0.1:PORT
- the shop's synchronisation service ISyncIn, as SOAP 1.1 over HTTP (what WCF's
  basicHttpBinding sends): every item received becomes a row of the shop's table of that item
  kind, per webshop id, kept in DIR/webshop-<id>/<Table>.xml, one element per row with the
  item's members as attributes (a nil member is left out); a row is keyed by the item's ...Code
  members and EntityType, and a later item with the same key replaces the earlier one;
- the shop's clear-cache URL (GET /clearcache): each call adds a line to DIR/clearcache.log.

usage: shop.py PORT DIR
"""
import os
import sys
import threading
import time
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
NIL = "{http://www.w3.org/2001/XMLSchema-instance}nil"
TABLES = {
    "SyncProducts": "Product",
    "SyncProductDescriptions": "ProductDescription",
    "SyncProductgroup": "Productgroup",
    "SyncProductgroupDescription": "ProductgroupDescription",
    "SyncProductgroupProduct": "ProductgroupProduct",
    "SyncPropertyvalue": "Propertyvalue",
    "SyncPropertyvalueDescription": "PropertyvalueDescription",
}
LOCK = threading.Lock()


def local(tag):
    return tag.rsplit("}", 1)[-1]


def row_key(row):
    return tuple(row.get(name) for name in sorted(row) if name.endswith("Code") or name == "EntityType")


def store(folder, table, items):
    """Adds the items to the table file, replacing rows with the same key."""
    os.makedirs(folder, exist_ok=True)
    path = os.path.join(folder, table + ".xml")
    with LOCK:
        rows = {}
        if os.path.exists(path):
            rows = {row_key(e.attrib): e.attrib for e in ET.parse(path).getroot()}
        for item in items:
            rows[row_key(item)] = item
        root = ET.Element(table)
        for row in rows.values():
            ET.SubElement(root, "row", row)
        ET.ElementTree(root).write(path, encoding="utf-8", xml_declaration=True)


class Shop(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    folder = "."

    def reply(self, status, body, content_type="text/xml; charset=utf-8"):
        data = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        if self.path.split("?")[0] != "/clearcache":
            return self.reply(404, "not found", "text/plain")
        with LOCK, open(os.path.join(self.folder, "clearcache.log"), "a") as log:
            log.write("cache cleared at %s\n" % time.strftime("%Y-%m-%d %H:%M:%S"))
        print("shop: cache cleared", flush=True)
        self.reply(200, "cache cleared", "text/plain")

    def do_POST(self):
        try:
            operation = self.headers.get("SOAPAction", "").strip('"').rsplit("/", 1)[-1]
            envelope = ET.fromstring(self.rfile.read(int(self.headers["Content-Length"])))
            arguments = {local(e.tag): e for e in envelope.find("{%s}Body" % SOAP)[0]}
            webshop = int(arguments["webshopId"].text)
            items = [{local(m.tag): m.text or "" for m in item if m.get(NIL) != "true"}
                     for item in arguments["items"]]
            store(os.path.join(self.folder, "webshop-%d" % webshop), TABLES[operation], items)
            print("shop: %s, webshop %d: %d items" % (operation, webshop, len(items)), flush=True)
            body = '<%sResponse xmlns="http://tempuri.org/"/>' % operation
            status = 200
        except Exception as error:
            print("shop: fault: %r" % error, flush=True)
            body = ('<s:Fault><faultcode>s:Client</faultcode><faultstring xml:lang="en">%s'
                    '</faultstring></s:Fault>' % escape(repr(error)))
            status = 500
        self.reply(status, '<s:Envelope xmlns:s="%s"><s:Body>%s</s:Body></s:Envelope>' % (SOAP, body))

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    Shop.folder = sys.argv[2]
    os.makedirs(Shop.folder, exist_ok=True)
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Shop).serve_forever()
