#!/usr/bin/env python3
"""Stand-in for SQL Server used by OBDANEX's start command and tests.

A small TDS 7.4 server (PRELOGIN without encryption, LOGIN7, SQL batches, RPC sp_executesql,
ATTENTION) on 127.0.0.1 over SQLite: one file per database in --data DIR (DIR/RPOS7.db is made
from rpos7.sql beside this file, DIR/MASTER.db is empty). The T-SQL shapes that OBDANEX sends are
rewritten into SQLite by regular expressions; everything else goes to SQLite unchanged.
RESTORE DATABASE X is refused (3101) while another connected session uses X, as SQL Server does.
Usage: python3 stubs/sqlserver/server.py --port PORT --data DIR --password PASSWORD
"""
import argparse, datetime, os, re, socket, socketserver, sqlite3, struct

HERE = os.path.dirname(os.path.abspath(__file__))
FLAGS = re.I | re.S
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # Latin1_General CI_AS, code page 1252
UNITS = {'second': 1, 'minute': 60, 'hour': 3600, 'day': 86400}
ERRORS = ((r'no such table: (?:\w+\.)?(\S+)', 208, "Invalid object name '%s'."),
          (r'(?:near|unrecognized token:) "(.*?)"', 102, "Incorrect syntax near '%s'."),
          (r'incomplete input', 102, "Incorrect syntax near the end of the input."),
          (r'no such column: (\S+)', 207, "Invalid column name '%s'."))
ARGS = None
SESSIONS = set()  # the connected sessions, each with the database it uses in .dbname


class SqlError(Exception):
    def __init__(self, number, message, cls=16):
        super().__init__(message)
        self.number, self.cls = number, cls


def dbfile(name):
    return os.path.join(ARGS.data, name.upper() + '.db')


def open_sqlite(path):
    db = sqlite3.connect(path, isolation_level=None, timeout=30, check_same_thread=False)
    # text compares case-insensitively, as under SQL Server's default collation
    db.create_collation('BINARY', lambda a, b: (a.lower() > b.lower()) - (a.lower() < b.lower()))
    db.create_function('getdate', 0, lambda: datetime.datetime.now().isoformat(' ', 'milliseconds'))
    db.create_function('datediff', 3, datediff)
    return db


def connect(name):
    if not os.path.exists(dbfile(name)):
        raise SqlError(4060, 'Cannot open database "%s" requested by the login. The login failed.' % name, 11)
    return open_sqlite(dbfile(name))


def datediff(unit, a, b):  # boundaries of `unit` seconds crossed from a to b, like SQL Server
    if a is None or b is None:
        return None
    t = lambda s: (datetime.datetime.fromisoformat(str(s)) - datetime.datetime(1900, 1, 1)).total_seconds() // unit
    return int(t(b) - t(a))


def copy(src_path, dst_path):  # SQLite's backup API: whole database, other connections stay usable
    if not os.path.isfile(src_path):
        raise SqlError(3201, "Cannot open backup device '%s'. Operating system error 2." % src_path)
    src, dst = sqlite3.connect(src_path), sqlite3.connect(dst_path)
    try:
        src.backup(dst)
    finally:
        src.close(), dst.close()


# ---- TDS encoding ----
def b_varchar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def us_varchar(s):
    return struct.pack('<H', len(s)) + s.encode('utf-16-le')


def token(tok, body):
    return struct.pack('<BH', tok, len(body)) + body


def done(status=0, cmd=0, count=0, tok=0xFD):  # DONE, DONEPROC (0xFE), DONEINPROC (0xFF)
    return struct.pack('<BHHQ', tok, status, cmd, count)


def translate(e):  # exception -> (SQL Server error number, message, class)
    if isinstance(e, SqlError):
        return e.number, str(e), e.cls
    for pattern, number, message in ERRORS:
        m = re.search(pattern, str(e))
        if m:
            return number, message % m.groups(), 16
    return 50000, str(e), 16


def error(number, message, cls=16):
    return token(0xAA, struct.pack('<iBB', number, 1, cls) + us_varchar(message)
                 + b_varchar('localhost') + b_varchar('') + struct.pack('<i', 1))


def rowset(names, rows):
    """COLMETADATA + ROWs; a column is int/bigint, float or nvarchar after the values it holds."""
    kinds, out = [], struct.pack('<BH', 0x81, len(names))
    for i, name in enumerate(names):
        vals = [r[i] for r in rows if r[i] is not None]
        if vals and all(type(v) is int for v in vals):
            k = 4 if all(-2 ** 31 <= v < 2 ** 31 for v in vals) else 8
            info = bytes([0x26, k])
        elif vals and all(type(v) in (int, float) for v in vals):
            k, info = 'f', bytes([0x6D, 8])
        else:
            k, info = 's', b'\xe7' + struct.pack('<H', 8000) + COLLATION
        kinds.append(k)
        out += struct.pack('<IH', 0, 1) + info + b_varchar(name[:128])
    for r in rows:
        out += b'\xd1'
        for k, v in zip(kinds, r):
            if v is None:
                out += b'\xff\xff' if k == 's' else b'\x00'
            elif k == 's':
                b = str(v).encode('utf-16-le')
                out += struct.pack('<H', len(b)) + b
            elif k == 'f':
                out += b'\x08' + struct.pack('<d', v)
            else:
                out += bytes([k]) + v.to_bytes(k, 'little', signed=True)
    return out


def param(d, i):
    """One RPC parameter value (after its name and status) at d[i:] -> (value, next index)."""
    t = d[i]
    if t in (0x26, 0x68, 0x6D, 0x6F, 0x6A, 0x6C):  # INTN BITN FLTN DATETIMN DECIMALN NUMERICN
        i += 2
        if t in (0x6A, 0x6C):
            scale, i = d[i + 1], i + 2
        n, b, i = d[i], d[i + 1:i + 1 + d[i]], i + 1 + d[i]
        if not n:
            return None, i
        if t == 0x6D:
            return struct.unpack('<d' if n == 8 else '<f', b)[0], i
        if t == 0x6F:
            days, ticks = struct.unpack('<iI' if n == 8 else '<HH', b)
            secs = ticks / 300 if n == 8 else ticks * 60
            dt = datetime.datetime(1900, 1, 1) + datetime.timedelta(days=days, seconds=secs)
            return dt.isoformat(' ', 'milliseconds'), i
        if t in (0x6A, 0x6C):
            m = int.from_bytes(b[1:], 'little') * (1 if b[0] else -1)
            return (m / 10 ** scale if scale else m), i
        return int.from_bytes(b, 'little', signed=n > 1), i
    enc = 'utf-16-le' if t in (0xE7, 0xEF, 0x63) else 'cp1252'
    if t in (0x63, 0x23):  # NTEXT, TEXT: LONGLEN size, collation, LONGLEN length
        n, i = struct.unpack_from('<I', d, i + 10)[0], i + 14
        return (None, i) if n == 0xFFFFFFFF else (d[i:i + n].decode(enc), i + n)
    if t not in (0xE7, 0xA7, 0xEF, 0xAF):  # NVARCHAR VARCHAR NCHAR CHAR
        raise SqlError(50000, 'Parameter type 0x%02X is not supported by the stand-in.' % t)
    size, i = struct.unpack_from('<H', d, i + 1)[0], i + 8
    if size == 0xFFFF:  # (max): PLP chunks
        total, i, b = struct.unpack_from('<Q', d, i)[0], i + 8, b''
        if total == 2 ** 64 - 1:
            return None, i
        while True:
            n, i = struct.unpack_from('<I', d, i)[0], i + 4
            if not n:
                return b.decode(enc), i
            b, i = b + d[i:i + n], i + n
    n, i = struct.unpack_from('<H', d, i)[0], i + 2
    return (None, i) if n == 0xFFFF else (d[i:i + n].decode(enc), i + n)


def mask(s):  # blanks what stands inside parentheses, keeping positions
    out, depth = [], 0
    for c in s:
        depth -= c == ')'
        out.append(c if depth == 0 else ' ')
        depth += c == '('
    return ''.join(out)


UPDATE_FROM = re.compile(r'\s*update\s+(\w+)\s+set\s+(.*?)\s+from\s+(\w+)\s+(?:as\s+)?(\w+)'
                         r'(?:\s+(?:inner\s+)?join\s+(\w+)\s+(?:as\s+)?(\w+)\s+on\s+(.*?))?(?:\s+where\s+(.*))?$', FLAGS)


def in_use(name, by):  # another session still connected to the database name: a closed socket no longer counts
    for other in list(SESSIONS):
        if other is not by and other.dbname == name.upper():
            try:
                if other.request.recv(1, socket.MSG_PEEK | socket.MSG_DONTWAIT) == b'':
                    continue
            except BlockingIOError:
                pass
            except OSError:
                continue
            return True
    return False


class Session(socketserver.BaseRequestHandler):
    db = dbname = None

    def handle(self):
        try:
            while True:
                msg = self.read()
                if msg is None:
                    break
                typ, data = msg
                if typ == 18:  # PRELOGIN: VERSION 11.0, ENCRYPTION = not supported
                    self.send(b'\x00\x00\x0b\x00\x06\x01\x00\x11\x00\x01\xff' + bytes([11, 0, 0, 0, 0, 0, 2]))
                elif typ == 16:
                    self.send(self.login(data))
                elif typ in (1, 3):
                    self.send(self.answer(typ, data))
                elif typ == 6:  # ATTENTION: acknowledge
                    self.send(done(0x20))
        except (ConnectionError, OSError):
            pass
        finally:
            SESSIONS.discard(self)
            if self.db:
                self.db.close()

    def read(self):
        data = b''
        while True:
            head = self.recv(8)
            if len(head) < 8:
                return None
            typ, status, length = struct.unpack('>BBH', head[:4])
            data += self.recv(length - 8)
            if status & 1:
                return typ, data

    def recv(self, n):
        b = b''
        while len(b) < n:
            chunk = self.request.recv(n - len(b))
            if not chunk:
                break
            b += chunk
        return b

    def send(self, payload, typ=4, size=4096):
        chunks = [payload[i:i + size - 8] for i in range(0, len(payload), size - 8)] or [b'']
        for n, c in enumerate(chunks):
            last = n == len(chunks) - 1
            self.request.sendall(struct.pack('>BBHHBB', typ, last, len(c) + 8, 51, (n + 1) % 256, 0) + c)

    def login(self, d):
        field = lambda at: d[struct.unpack_from('<H', d, at)[0]:][:2 * struct.unpack_from('<H', d, at + 2)[0]]
        user = field(40).decode('utf-16-le')
        password = bytes((((b ^ 0xA5) << 4) & 0xF0) | ((b ^ 0xA5) >> 4) for b in field(44)).decode('utf-16-le')
        name = field(68).decode('utf-16-le') or 'MASTER'
        if password != ARGS.password:
            return error(18456, "Login failed for user '%s'." % user, 14) + done(2)
        try:
            self.db, self.dbname = connect(name), name.upper()
            SESSIONS.add(self)
        except SqlError as e:
            return error(e.number, str(e), e.cls) + done(2)
        ack = b'\x01\x74\x00\x00\x04' + b_varchar('SQL Server stand-in') + bytes([11, 0, 0, 1])
        return (token(0xE3, b'\x01' + b_varchar(name) + b_varchar('master'))
                + token(0xE3, b'\x07\x05' + COLLATION + b'\x00')
                + token(0xE3, b'\x04' + b_varchar('4096') + b_varchar('4096'))
                + token(0xAD, ack) + done())

    def answer(self, typ, d):
        i = struct.unpack_from('<I', d)[0]  # skip ALL_HEADERS
        try:
            if typ == 1:
                result = self.run(d[i:].decode('utf-16-le'), {})
            else:
                n, i = struct.unpack_from('<H', d, i)[0], i + 2
                if n == 0xFFFF:
                    name, i = {10: 'sp_executesql'}.get(struct.unpack_from('<H', d, i)[0], '?'), i + 2
                else:
                    name, i = d[i:i + 2 * n].decode('utf-16-le'), i + 2 * n
                i, values, named = i + 2, [], {}
                while i < len(d):
                    pname = d[i + 1:i + 1 + 2 * d[i]].decode('utf-16-le')
                    value, i = param(d, i + 2 + 2 * d[i])
                    values.append(value)
                    if pname:
                        named[pname.lstrip('@')] = value
                if name.lower() == 'sp_executesql':
                    result = self.run(values[0], {k: v for k, v in named.items() if k not in ('stmt', 'params')})
                else:
                    result = self.call(name, values)
        except Exception as e:  # SqlError, SQLite's errors, any other failure of the statement
            return error(*translate(e)) + done(2, tok=0xFD if typ == 1 else 0xFE)
        if isinstance(result, tuple):
            out, status, cmd, count = rowset(*result), 0x10, 0xC1, len(result[1])
        else:
            out, status, cmd, count = b'', 0 if result is None else 0x10, 0xC3, result or 0
        if typ == 1:
            return out + done(status, cmd, count)
        return out + done(status | 1, cmd, count, 0xFF) + b'\x79\x00\x00\x00\x00' + done(0, 0, 0, 0xFE)

    # ---- T-SQL -> SQLite ----
    def run(self, sql, params):
        """One statement -> (column names, rows), a row count, or None."""
        self.lits, self.params = [], params

        def keep(m):  # string literals become '0', '1', ... while the statement is rewritten
            self.lits.append(m.group(0)[1:] if m.group(1) else m.group(0))
            return "'%d'" % (len(self.lits) - 1)
        return self.statement(re.sub(r"(\bN)?'(?:[^']|'')*'", keep, sql.strip().rstrip(';')))

    def value(self, t):  # '3' (a kept literal) or @name -> its text
        if t.startswith("'"):
            return self.lits[int(t[1:-1])][1:-1].replace("''", "'")
        return self.params.get(t.lstrip('@'))

    def procedures(self):
        try:
            return {n.lower(): (id, body) for id, n, body in self.db.execute('select rowid, name, body from stub_procedures')}
        except sqlite3.Error:
            return {}

    def object_id(self, name, procedures=True):
        name = re.sub(r'^dbo\.', '', re.sub(r'[\[\]]', '', name.strip()), flags=re.I)
        row = self.db.execute("select rowid from sqlite_master where type = 'table' and name = ? collate nocase",
                              (name,)).fetchone()
        if row:
            return row[0]
        proc = self.procedures().get(name.lower()) if procedures else None
        return proc and 1000000 + proc[0]

    def call(self, name, args):
        proc = self.procedures().get(name.lower())
        if not proc:
            raise SqlError(2812, "Could not find stored procedure '%s'." % name)
        return max(self.db.execute(proc[1], {'p%d' % (n + 1): a for n, a in enumerate(args)}).rowcount, 0)

    def statement(self, s):
        s = re.sub(r'\bdbo\.', '', re.sub(r'\[(\w+)\]', r'\1', s), flags=re.I)
        m = re.match(r"\s*if\s+exists\s*\(\s*select\s+\*\s+from\s+sys\.objects\s+where\s+object_id\s*=\s*"
                     r"object_id\s*\(\s*('\d+')\s*\)\s*and\s+type\s+in\s*\(\s*'\d+'\s*\)\s*\)\s*(.*)", s, FLAGS)
        if m:
            return self.statement(m.group(2)) if self.object_id(self.value(m.group(1)), False) else None
        if re.match(r'\s*set\s', s, FLAGS):  # SET IDENTITY_INSERT T ON|OFF and other options
            return None
        m = re.match(r"\s*(backup|restore)\s+database\s+(\w+)\s+(?:to|from)\s+disk\s*=\s*('\d+'|@\w+)"
                     r"(?:\s+with\s+replace)?\s*$", s, FLAGS)
        if m:
            path = str(self.value(m.group(3))).replace('\\', '/')
            backup = m.group(1).lower() == 'backup'
            if not backup and in_use(m.group(2), self):
                raise SqlError(3101, 'Exclusive access could not be obtained because the database is in use.')
            copy(dbfile(m.group(2)) if backup else path, path if backup else dbfile(m.group(2)))
            return None
        m = re.match(r'\s*(exec(?:ute)?\s+)?(\w+)\s*(.*)$', s, FLAGS)
        if m and (m.group(1) or m.group(2).lower() in self.procedures()):
            args = [a for a in re.split(r'\s*,\s*', m.group(3).strip()) if a]
            return self.call(m.group(2), [self.value(a) if a[0] in "'@" else None if a.lower() == 'null'
                                          else float(a) if re.search(r'[.eE]', a) else int(a) for a in args])
        m = UPDATE_FROM.match(mask(s))
        if m and m.group(1).lower() == m.group(4).lower():
            g = lambda n: s[m.start(n):m.end(n)] if m.group(n) else None
            sets = re.sub(r'(^|,)\s*%s\.' % g(1), r'\1 ', g(2), flags=re.I)
            where = ' AND '.join('(%s)' % c for c in (g(7), g(8)) if c)
            s = 'UPDATE %s AS %s SET %s%s%s' % (g(3), g(1), sets, ' FROM %s AS %s' % (g(5), g(6)) if g(5) else '',
                                                 ' WHERE ' + where if where else '')
        for pattern, new in ((r'^\s*select\s+\*\s+into\s+(\w+)\s+from\b', r'CREATE TABLE \1 AS SELECT * FROM'),
                             (r'^\s*truncate\s+table\b', 'DELETE FROM'),
                             (r'^\s*select\s+top\s*\(?\s*(\d+)\s*\)?\s+(.*)$', r'SELECT \2 LIMIT \1'),
                             (r'\s+with\s*\(\s*nolock\s*\)', ''), (r'\s+on\s+primary\s*$', ''),
                             (r'\bisnull\s*\(', 'ifnull('),
                             (r'\bconvert\s*\(\s*float\s*,\s*([^()]*?)\s*\)', r'CAST(\1 AS REAL)'),
                             (r'\bdatediff\s*\(\s*(second|minute|hour|day)\s*,',
                              lambda m: 'datediff(%d,' % UNITS[m.group(1).lower()]),
                             (r"\bobject_id\s*\(\s*('\d+')\s*\)",
                              lambda m: str(self.object_id(self.value(m.group(1))) or 'NULL'))):
            s = re.sub(pattern, new, s, flags=FLAGS)
        s = re.sub(r"'(\d+)'", lambda m: self.lits[int(m.group(1))], s)
        cur = self.db.execute(s, self.params)
        if cur.description:
            return [d[0] for d in cur.description], cur.fetchall()
        return cur.rowcount if cur.rowcount >= 0 else None


def main():
    global ARGS
    p = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    p.add_argument('--port', type=int, required=True)
    p.add_argument('--data', required=True)
    p.add_argument('--password', required=True)
    ARGS = p.parse_args()
    os.makedirs(ARGS.data, exist_ok=True)
    for name, script in (('RPOS7', os.path.join(HERE, 'rpos7.sql')), ('MASTER', None)):
        if not os.path.exists(dbfile(name)):
            db = open_sqlite(dbfile(name) + '.new')
            db.executescript(open(script).read() if script else 'PRAGMA user_version = 1;')
            db.close()
            os.replace(dbfile(name) + '.new', dbfile(name))
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(('127.0.0.1', ARGS.port), Session)
    server.daemon_threads = True
    print('SQL Server stand-in listening on 127.0.0.1:%d, data in %s' % (ARGS.port, ARGS.data), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
