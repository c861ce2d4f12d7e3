# Stand-in for the game server: a TCP listener on 127.0.0.1 that sends each framed packet (magic 0xC0074346) back.
# Usage: python3 server.py [port]   (0 or none: any free port; the port is printed on the first line)
import socket, struct, sys, threading

def serve(conn):
    buf = b''
    with conn:
        while True:
            data = conn.recv(65536)
            if not data:
                return
            buf += data
            # header: magic 4, version 1, serial 4, servant 4, checksum 4, flag 2, size 1 (0xFF: a uint16 follows)
            while len(buf) >= 20:
                if struct.unpack_from('<I', buf)[0] != 0xC0074346:
                    return
                size, head = buf[19], 20
                if size == 0xFF:
                    if len(buf) < 22:
                        break
                    size, head = struct.unpack_from('<H', buf, 20)[0], 22
                if len(buf) < head + size:
                    break
                conn.sendall(buf[:head + size])
                buf = buf[head + size:]

server = socket.create_server(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 0))
print(server.getsockname()[1], flush=True)
while True:
    conn, _ = server.accept()
    threading.Thread(target=serve, args=(conn,), daemon=True).start()
