#!/usr/bin/env python3
# 替身（stand-in）：星辰课堂的升级服务器。真服务器无法获得，这个小服务只在本机监听：
#   GET /upgrade?version=X  按 RemoteReader 解析的 XML 回答（flag、url）：X 低于 --latest 时 flag 为 true
#   GET /download/<文件名>   送出 --file 给出的安装文件
# 用法：python3 upgrade_server.py --latest 6.2.0 --file 安装文件 [--port 8765]
import argparse
import os
import shutil
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs


def version(text):
    return tuple(int(part) for part in text.strip().split('.'))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        name = os.path.basename(args.file)
        if url.path == '/upgrade':
            asked = parse_qs(url.query).get('version', ['0'])[0]
            flag = version(asked) < version(args.latest)
            link = 'http://localhost:%d/download/%s' % (args.port, name)
            self.send(200, 'text/xml; charset=utf-8',
                      ('<?xml version="1.0" encoding="utf-8"?>\n<update><flag>%s</flag><url>%s</url></update>\n'
                       % (str(flag).lower(), link)).encode('utf-8'))
        elif url.path == '/download/' + name and os.path.isfile(args.file):
            self.send_response(200)
            self.send_header('Content-Type', 'application/octet-stream')
            self.send_header('Content-Length', str(os.path.getsize(args.file)))
            self.end_headers()
            with open(args.file, 'rb') as f:
                shutil.copyfileobj(f, self.wfile)
        else:
            self.send(404, 'text/plain', b'not found')

    def send(self, code, content_type, body):
        self.send_response(code)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


parser = argparse.ArgumentParser(description='升级服务器替身')
parser.add_argument('--latest', required=True, help='服务器上的最新版本，如 6.2.0')
parser.add_argument('--file', required=True, help='提供下载的安装文件')
parser.add_argument('--port', type=int, default=8765)
args = parser.parse_args()
ThreadingHTTPServer(('localhost', args.port), Handler).serve_forever()
