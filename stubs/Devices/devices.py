#!/usr/bin/env python3
"""Device stand-in: answers as the devices configured in a line-and-devices XML (001's format,
devices as children of their COM line), on the device end of a socat pty pair (PortName + ".dev").
It speaks the frames 002 builds and parses: PacketAsimp / PacketAnet (APS 400 controller, APS mini
reader, APS mini Plus reader), PacketTextJA121 (JA-121T) and PacketCRT571 (CRT-571 dispenser).
It prints each request it answers. Usage: devices.py <config.xml>"""
import os, select, sys, termios, time, tty
import xml.etree.ElementTree as ET

def log(*a):
    print(time.strftime('%H:%M:%S'), 'stand-in:', *a, flush=True)

def seconds_since_1970(): return int(time.time())

# ---- binary frames: PacketAsimp (ProtocolType 2) and PacketAnet (0, 1) ----
def asimp_frame(addr, typ, data):
    body = [addr, typ, len(data), len(data)] + list(data)
    cs = (-sum(body)) & 0xffff
    out = [0xAA]
    for b in body + [cs & 0xff, cs >> 8]:
        out += [0x99, b - 0x80] if b in (0xAA, 0x99) else [b]
    return bytes(out)

def asimp_parse(buf):
    """Returns (addr, type, data, rest) when buf holds a whole request, else None."""
    if 0xAA not in buf: return None
    start = buf.index(0xAA); p = []; esc = False
    for i in range(start + 1, len(buf)):
        b = buf[i]
        if b == 0x99: esc = True; continue
        p.append((b + 0x80) & 0xff if esc else b); esc = False
        if len(p) >= 4 and len(p) == p[3] + 6:
            return p[0], p[1], bytes(p[4:4 + p[3]]), buf[i + 1:]
    return None

def anet_frame(addr, typ, data):
    # The length byte of a reply counts the type byte too (PacketAnet.CheckRxBuf).
    f = [addr, len(data) + 1, typ] + list(data)
    cs = (-sum(f)) & 0xffff
    return bytes(f + [cs & 0xff, cs >> 8])

def anet_parse(buf):
    if len(buf) >= 5 and len(buf) >= buf[1] + 5:
        n = buf[1] + 5
        return buf[0], buf[2], bytes(buf[3:3 + buf[1]]), buf[n:]
    return None

# ---- devices on a binary line ----
class Controller:
    """APS 400 controller: poll 0x01 answers a record, then an online-authorization alarm, then a
    reader print request, later "no record" (0x00); 0x73 the network status, 0x6c its clock, 0xF9 a
    direct reader request (the print data for that reader) the reader's answer."""
    quiet = (0x01, 0x71, 0x72, 0x73, 0x79, 0x82, 0x83, 0x84, 0x85)   # its status polls (each device its own)
    def __init__(self, e): self.addr = int(e.get('HWAddress')); self.polls = 0
    def answer(self, typ, data):
        if typ == 0x01:
            self.polls += 1
            card = bytes([0x88, 0x77, 0x66, 0x55, 0x44, 0x33, 0x22, 0x11])
            t = (seconds_since_1970() + 8 * 3600).to_bytes(4, 'big')  # DateTimeFromMCAEventBytes counts from 1969-12-31 16:00
            if self.polls == 1:   # event record: time, reader 2, event 0x01 (valid card), card, format
                return 0x01, t + bytes([2, 0, 0x01, 0]) + card + bytes([0, 0])
            if self.polls == 3:   # alarm: online authorization request of reader 2
                return 0x02, t + bytes([2, 0, 0, 0]) + card + bytes([0, 0])
            if self.polls == 5:   # reader 2 asks what to print for the card
                return 0x8b, bytes([2]) + card + bytes([0])
            return 0x00, bytes([0])
        if typ == 0x73: return 0x73, bytes([0x40] * 144)
        if typ == 0x6c:
            n = time.localtime()
            return 0x6c, bytes([n.tm_mday, n.tm_mon, n.tm_year - 2000, n.tm_wday, n.tm_hour, n.tm_min, n.tm_sec])
        if typ == 0xF9:   # module, length, kind, command bytes (DeviceAPS400Controller.PrintResult)
            # The reader answers in the layout of the driver's own answer to a request that timed
            # out (GetPacket): module, 3, kind, first command byte, 0, 0; there 0xF9 as the kind.
            return 0xF9, bytes([data[0], 3, data[2], data[3] if len(data) > 3 else 0, 0, 0])
        return 0x00, bytes([0])

class MiniReader:
    """APS mini reader: every request gets the 0xB5 status; every 40th shows a valid card (bit 0x80)."""
    quiet = (0x51,)
    def __init__(self, e): self.addr = int(e.get('HWAddress')); self.n = 0
    def answer(self, typ, data):
        self.n += 1
        card = self.n % 40 == 5
        uid = bytes([0, 0, 0, 0, 0x12, 0x34, 0x56, 0x78]) if card else bytes(8)
        return 0xB5, bytes([0x01 if card else 0]) + uid + bytes([0x84 if card else 0x04, 4 if card else 0])

class MiniPlusReader:
    """APS mini Plus reader: GetEvent answers two events, then the status; GetStatus once reports
    an online-authorization request, and the card a CRT-571 has moved into its RF position as a
    valid card (CardFromStatus, print request). It is the dispenser's reader (the host hands its
    reads to the dispenser), so it reads no other card: the one it asks about is a card a visitor
    has put into the dispenser (which takes it in to the bin)."""
    quiet = (81, 1)
    def __init__(self, e): self.addr = int(e.get('HWAddress')); self.events = [0x01, 0x03]; self.status_polls = 0
    def status(self, card):
        uid = bytes([0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88]) if card else bytes(8)
        return 181, bytes([0x02 if card else 0]) + uid + bytes([0x80 if card else 0, 1])
    def answer(self, typ, data):
        if typ == 1 and self.events:     # GetEvent
            ev = self.events.pop(0)
            return 1, bytes([ev]) + seconds_since_1970().to_bytes(4, 'big') + bytes([8, 7, 6, 5, 4, 3, 2, 1, 0])
        if typ == 255: return 255, bytes([4, 2])            # firmware version
        if typ == 83: return 183, bytes([data[0], 0x10 if data[0] == 11 else 1])   # configuration byte
        if typ == 81:                    # GetStatus
            self.status_polls += 1
            if self.status_polls == 4:
                CRT571.inserted = True
                return 3, bytes([1, 2, 3, 4, 5, 6, 7, 8, 0, 0, 1, 0])   # online authorization
            card = CRT571.card_in_rf
            CRT571.card_in_rf = False
            return self.status(card)
        return self.status(False)

# ---- JA-121T (text) ----
class JA121T:
    def __init__(self, e): self.sections = [0, 0]
    def answer(self, line):
        words = line.split()
        if words and words[0].isdigit(): words = words[1:]   # user code
        cmd = words[0] if words else ''
        if cmd == 'VER': return 'JA-121T, simulated panel\r\nOK\r\n'
        if cmd == 'HFLAGS':
            return ''.join('S%d:%d 000000000\r\n' % (i + 1, s) for i, s in enumerate(self.sections)) + 'OK\r\n'
        if cmd == 'PRFSTATE': return 'PRFSTATE 0100\r\nOK\r\n'
        if cmd == 'HPGSTATE': return 'PG: 000000010\r\nOK\r\n'
        if cmd in ('SET', 'UNSET') and len(words) > 1:
            out = ''
            for w in words[1:]:
                if w.isdigit() and 0 < int(w) <= len(self.sections):
                    self.sections[int(w) - 1] = 2 if cmd == 'SET' else 0
                    out += 'STATE %s %s\r\n' % (w, 'ARMED' if cmd == 'SET' else 'READY')
            return out + 'OK\r\n'
        if cmd in ('STATE', 'PGON', 'PGOFF', 'SETP', 'FLAGS', 'HCONFIRM', 'PGSTATE', 'HELP'): return 'OK\r\n'
        return 'ERROR\r\n'

# ---- CRT-571 ----
class CRT571:
    """Card dispenser: answers ACK and a PMT frame carrying card position, stacker and bin status.
    A card moved into the RF position is read there (card_in_rf) once the driver has taken the
    move's answer, at its next request (DeviceCRT571 waits for a read only after it); a card moved
    out to the holding position is taken a second later ("no card" ends an issue there); a card a
    visitor puts in (inserted) shows in the RF position."""
    card_in_rf = False; inserted = False
    def __init__(self, e):
        self.addr = int(e.get('HWAddress')); self.pos = 0x30; self.stacker = 0x32; self.moved = False; self.taken = 0
    def answer(self, cm, pm):
        if self.pos == 0x32 and self.moved: CRT571.card_in_rf = True
        self.moved = False
        if CRT571.inserted: self.pos = 0x32; CRT571.inserted = False
        if cm == 0x30 and pm == 0x31: self.pos = 0x30            # initialize: capture a card to the bin
        if cm == 0x32:
            self.pos = {0x30: 0x31, 0x32: 0x32, 0x33: 0x30, 0x39: 0x30}.get(pm, self.pos)
            self.moved = True; self.taken = time.time() + 1
        elif self.pos == 0x31 and time.time() > self.taken: self.pos = 0x30    # the card is taken
        data = [self.pos, self.stacker, 0x30] + ([0x30] * 12 if (cm, pm) == (0x31, 0x31) else [])
        body = [0xF2, self.addr, 0, len(data) + 3, 0x50, cm, pm] + data + [0x03]
        bcc = 0
        for b in body: bcc ^= b
        return bytes([0x06] + body + [bcc])

def crt_parse(buf):
    if 0xF2 in buf:
        s = buf.index(0xF2)
        if len(buf) >= s + 4:
            n = s + 6 + buf[s + 2] * 256 + buf[s + 3]
            if len(buf) >= n:
                return buf[s + 1], buf[s + 5], buf[s + 6], buf[n:]
    return None

class Line:
    def __init__(self, e):
        self.kind = int(e.get('ProtocolType', '2'))
        kinds = {'APS400Controller': Controller, 'APSminiReader': MiniReader, 'APSminiPlusReader': MiniPlusReader,
                 'JA121T': JA121T, 'CRT571': CRT571}
        self.devices = {int(d.get('HWAddress')): kinds[d.tag](d) for d in e if d.tag in kinds}
        self.name = e.get('PortName') + '.dev'
        self.fd = os.open(self.name, os.O_RDWR | os.O_NOCTTY)
        tty.setraw(self.fd)
        self.buf = b''
        log('line %s (protocol %d) answers as %s' % (self.name, self.kind, ', '.join(
            '%s@%d' % (type(d).__name__, a) for a, d in self.devices.items())))

    def feed(self, data):
        self.buf += data
        while True:
            reply = self.step()
            if reply is None: return
            if reply: os.write(self.fd, reply)

    def step(self):
        if self.kind == 3:                                   # Text_JA121T
            if b'\r\n' not in self.buf: return None
            line, self.buf = self.buf.split(b'\r\n', 1)
            text = line.decode('ascii', 'replace')
            answer = list(self.devices.values())[0].answer(text)
            if text not in ('HFLAGS', 'PRFSTATE', 'HPGSTATE'):      # status polls are not printed
                log('JA-121T <- %r -> %r' % (text, answer))
            return answer.encode('ascii')
        if self.kind == 4:                                   # CRT571
            r = crt_parse(self.buf)
            if r is None: return None
            addr, cm, pm, self.buf = r
            dev = self.devices.get(addr)
            if dev is None: return b''
            if cm != 0x31:                                       # status polls are not printed
                log('CRT-571@%d <- CM %02X PM %02X' % (addr, cm, pm))
            return dev.answer(cm, pm)
        r = (anet_parse if self.kind in (0, 1) else asimp_parse)(self.buf)
        if r is None: return None
        addr, typ, data, self.buf = r
        dev = self.devices.get(addr)
        if dev is None: return b''
        rtyp, rdata = dev.answer(typ, data)
        if typ not in dev.quiet or rtyp not in (0x00, 0x73, 0xB5, 181):   # plain status polls are not printed
            log('%s@%d <- %02X %s -> %02X %s' % (type(dev).__name__, addr, typ, data.hex(), rtyp, rdata.hex()))
        return (anet_frame if self.kind in (0, 1) else asimp_frame)(addr, rtyp, rdata)

def main():
    lines = [Line(e) for e in ET.parse(sys.argv[1]).getroot() if e.tag == 'COM']
    by_fd = {l.fd: l for l in lines}
    while True:
        for fd in select.select(list(by_fd), [], [])[0]:
            try:
                by_fd[fd].feed(os.read(fd, 4096))
            except OSError:
                time.sleep(0.1)

if __name__ == '__main__':
    main()
