#!/usr/bin/env python3
"""Writes a Windows shortcut (.lnk, MS-SHLLINK format) to a local Windows path, for the shortcut check of
EBisSystemCheck on a machine that has no Windows shell to make one.
Usage: make-shortcut.py OUT.lnk 'C:\\Program Files\\EBis 3 Client\\AppLauncher.exe'"""
import struct
import sys

def item(kind, body):
    return struct.pack('<HB', 3 + len(body), kind) + body

def main(out, target):
    drive, _, rest = target.partition('\\')
    parts = rest.split('\\')
    # LinkTargetIDList: My Computer, the drive, then one entry per folder and the file (short names).
    ids = item(0x1F, b'\x50' + bytes.fromhex('E04FD020EA3A6910A2D808002B30309D'))
    ids += item(0x2F, (drive + '\\').encode('ascii').ljust(22, b'\0'))
    for i, p in enumerate(parts):
        name = p.upper().replace(' ', '')[:8].encode('ascii') + b'\0'
        ids += item(0x32 if i == len(parts) - 1 else 0x31, b'\0' + struct.pack('<IIH', 0, 0, 0x20 if i == len(parts) - 1 else 0x10) + name + b'\0' * (len(name) % 2))
    ids += b'\0\0'
    # LinkInfo: VolumeID (fixed drive, empty label), LocalBasePath, empty CommonPathSuffix.
    volume = struct.pack('<IIII', 0x11, 3, 0x1234ABCD, 0x10) + b'\0'
    base = target.encode('cp1252') + b'\0'
    head = 0x1C
    info = struct.pack('<IIIIIII', head + len(volume) + len(base) + 1, head, 1, head, head + len(volume), 0, head + len(volume) + len(base))
    info += volume + base + b'\0'
    workdir = target.rsplit('\\', 1)[0]
    strings = struct.pack('<H', len(workdir)) + workdir.encode('utf-16-le')
    flags = 0x1 | 0x2 | 0x10 | 0x80  # IDList, LinkInfo, working dir, Unicode strings
    header = struct.pack('<I16sII24sIII H H I I', 0x4C, bytes.fromhex('0114020000000000C000000000000046'), flags, 0x20, b'\0' * 24, 0, 0, 1, 0, 0, 0, 0)
    with open(out, 'wb') as f:
        f.write(header + struct.pack('<H', len(ids)) + ids + info + strings + b'\0\0\0\0')

if __name__ == '__main__':
    main(sys.argv[1], sys.argv[2])
