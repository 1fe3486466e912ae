#!/usr/bin/env python3
"""Stand-in for the ERP's SQL Server, for local runs and tests; it is not SQL Server.

It speaks the part of TDS (the protocol of SQL Server) that System.Data.SqlClient uses for the
processor: pre-login (encryption not supported, so no TLS), a SQL login checked against USER and
PASSWORD, and RPC calls of stored procedures by name. The ERP database is SQLite in memory: the
tables below, filled at start from the SQL files given; each stored procedure is a list of
SELECTs over them, one per result set. A procedure it does not have, or a failing SELECT, is
answered with an error, which the client raises as SqlException.

usage: sqlserver.py PORT USER PASSWORD [FILE.sql ...]
"""
import socketserver
import sqlite3
import struct
import sys
import threading

SCHEMA = """
CREATE TABLE ArticleGroup (B2bgroupID INTEGER);
CREATE TABLE ArticleGroupDescription (B2bgroupID INTEGER, LanguageCode TEXT, Description TEXT);
CREATE TABLE Article (ArticleID INTEGER, ArticleCD TEXT);
CREATE TABLE ArticleGroupArticle (B2bgroupID INTEGER, ArticleID INTEGER);
CREATE TABLE ArticleDescription (ArticleID INTEGER, LanguageCode TEXT, Description TEXT, Title TEXT, SubTitle TEXT);
CREATE TABLE ArticleComposition (ArticleID INTEGER, Description TEXT);
CREATE TABLE ArticleSize (ArticleID INTEGER, Description TEXT);
CREATE TABLE ArticleNorm (ArticleID INTEGER, LanguageCode TEXT, Description TEXT);
CREATE TABLE ArticleScope (ArticleID INTEGER, LanguageCode TEXT, Description TEXT);
"""

PROCEDURES = {
    "df.usparticlegroup_get": [
        "SELECT B2bgroupID FROM ArticleGroup ORDER BY rowid",
        "SELECT B2bgroupID AS Id, LanguageCode, Description FROM ArticleGroupDescription ORDER BY rowid",
    ],
    "df.usparticle_get": [
        "SELECT ArticleID, ArticleCD FROM Article ORDER BY rowid",
        "SELECT B2bgroupID, ArticleID FROM ArticleGroupArticle ORDER BY rowid",
        "SELECT ArticleID AS Id, Description FROM ArticleComposition ORDER BY rowid",
        "SELECT ArticleID AS Id, LanguageCode, Description, Title, SubTitle FROM ArticleDescription ORDER BY rowid",
        "SELECT ArticleID AS Id, Description FROM ArticleSize ORDER BY rowid",
        "SELECT ArticleID AS Id, LanguageCode, Description FROM ArticleNorm ORDER BY rowid",
        "SELECT ArticleID AS Id, LanguageCode, Description FROM ArticleScope ORDER BY rowid",
    ],
}

# Packet types, tokens and done statuses of TDS.
PRELOGIN, LOGIN7, RPC, REPLY = 0x12, 0x10, 0x03, 0x04
COLMETADATA, ROW, RETURNSTATUS, ERROR = 0x81, 0xD1, 0x79, 0xAA
LOGINACK, ENVCHANGE, DONE, DONEPROC, DONEINPROC = 0xAD, 0xE3, 0xFD, 0xFE, 0xFF
DONE_MORE, DONE_ERROR, DONE_COUNT = 0x01, 0x02, 0x10
INTN, NVARCHAR = 0x26, 0xE7
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # Latin1_General_CI_AS
PACKET = 4096

database = sqlite3.connect(":memory:", check_same_thread=False)
lock = threading.Lock()
login = ("", "")


def b_varchar(text):
    return bytes([len(text)]) + text.encode("utf-16-le")


def us_varchar(text):
    return struct.pack("<H", len(text)) + text.encode("utf-16-le")


def done(token, status, count=0):
    return struct.pack("<BHHQ", token, status, 0xC1, count)


def error(number, message):
    body = struct.pack("<iBB", number, 1, 16) + us_varchar(message) + b_varchar("stand-in") + b_varchar("")
    body += struct.pack("<i", 0)
    return struct.pack("<BH", ERROR, len(body)) + body


def result_set(cursor):
    """COLMETADATA and ROW tokens of one result set; a column holding text is NVARCHAR, else INT."""
    rows = cursor.fetchall()
    names = [column[0] for column in cursor.description]
    text = [any(isinstance(row[i], str) for row in rows) for i in range(len(names))]
    data = struct.pack("<BH", COLMETADATA, len(names))
    for name, is_text in zip(names, text):
        data += struct.pack("<IH", 0, 0x0001)  # user type, nullable
        data += (struct.pack("<BH", NVARCHAR, 8000) + COLLATION) if is_text else bytes([INTN, 4])
        data += b_varchar(name)
    for row in rows:
        data += bytes([ROW])
        for value, is_text in zip(row, text):
            if value is None:
                data += b"\xff\xff" if is_text else b"\x00"
            elif is_text:
                value = str(value).encode("utf-16-le")
                data += struct.pack("<H", len(value)) + value
            else:
                data += struct.pack("<Bi", 4, value)
    return data + done(DONEINPROC, DONE_MORE | DONE_COUNT, len(rows))


def prelogin_reply():
    options = struct.pack(">BHH", 0x00, 11, 6) + struct.pack(">BHH", 0x01, 17, 1) + b"\xff"
    return options + bytes([14, 0, 0, 0, 0, 0]) + b"\x02"  # version 14.0; encryption not supported


def field(data, offset):
    """A string of the LOGIN7 record, found by its offset and character count at the given place."""
    start, count = struct.unpack_from("<HH", data, offset)
    return data[start:start + 2 * count]


def login_reply(data):
    user = field(data, 40).decode("utf-16-le")
    # The password is sent with the nibbles of each byte swapped and then XORed with 0xA5.
    password = bytes((((b ^ 0xA5) & 0x0F) << 4) | ((b ^ 0xA5) >> 4) for b in field(data, 44))
    if (user, password.decode("utf-16-le")) != login:
        return error(18456, "Login failed for user '%s'." % user) + done(DONE, DONE_ERROR)
    ack = struct.pack("<B", 1) + bytes([0x74, 0x00, 0x00, 0x04]) + b_varchar("stand-in") + bytes([14, 0, 0, 0])
    collation = bytes([7, len(COLLATION)]) + COLLATION + b"\x00"
    return (struct.pack("<BH", LOGINACK, len(ack)) + ack
            + struct.pack("<BH", ENVCHANGE, len(collation)) + collation + done(DONE, 0))


def rpc_reply(data):
    offset = struct.unpack_from("<I", data)[0]  # skip ALL_HEADERS
    length = struct.unpack_from("<H", data, offset)[0]
    name = data[offset + 2:offset + 2 + 2 * length].decode("utf-16-le")
    selects = PROCEDURES.get(name.lower())
    if selects is None:
        return error(2812, "Could not find stored procedure '%s'." % name) + done(DONEPROC, DONE_ERROR)
    try:
        with lock:
            reply = b"".join(result_set(database.execute(select)) for select in selects)
    except sqlite3.Error as failure:
        return error(50000, str(failure)) + done(DONEPROC, DONE_ERROR)
    return reply + struct.pack("<Bi", RETURNSTATUS, 0) + done(DONEPROC, 0)


class Session(socketserver.BaseRequestHandler):
    def receive(self, size):
        data = b""
        while len(data) < size:
            chunk = self.request.recv(size - len(data))
            if not chunk:
                raise EOFError
            data += chunk
        return data

    def message(self):
        """One client message, gathered from its packets up to the end-of-message status bit."""
        data = b""
        while True:
            kind, status, length = struct.unpack(">BBH4x", self.receive(8))
            data += self.receive(length - 8)
            if status & 0x01:
                return kind, data

    def send(self, data):
        size = PACKET - 8
        chunks = [data[i:i + size] for i in range(0, len(data), size)]
        for number, chunk in enumerate(chunks, 1):
            last = number == len(chunks)
            self.request.sendall(struct.pack(">BBHHBB", REPLY, int(last), len(chunk) + 8, 0, number % 256, 0) + chunk)

    def handle(self):
        answers = {PRELOGIN: lambda data: prelogin_reply(), LOGIN7: login_reply, RPC: rpc_reply}
        try:
            while True:
                kind, data = self.message()
                self.send(answers[kind](data))
        except (EOFError, ConnectionError, KeyError):
            pass


if __name__ == "__main__":
    login = (sys.argv[2], sys.argv[3])
    database.executescript(SCHEMA)
    for path in sys.argv[4:]:
        with open(path, encoding="utf-8") as script:
            database.executescript(script.read())
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer(("127.0.0.1", int(sys.argv[1])), Session).serve_forever()
