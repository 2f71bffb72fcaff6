#!/usr/bin/env python3
"""Replacement for the forecast server behind Jaltatra's urlBase (http://forecast.example/weather/)
and for the access counter (http://toplist.cz/dot.asp), which are not reachable from this machine.

It serves the data it holds in this folder: forecast.csv (each city's values by hours after the
model run) and radar/*.gif (radar images named by their time stamp, yyyyMMddHHmm). Jaltatra reaches
it as its HTTP proxy (http_proxy=http://127.0.0.1:PORT), so requests arrive as
"GET http://host/path?query" and the code's URLs stay as written.

    python3 stubs/forecast/server.py [PORT]      (default 8008)

  weather.php?pos=ID      the latest 00/06/12/18 UTC run ("d.M.yyyy,H:m") and one line a period,
                          "dd.MM,HH:mm,tempF,temp850,WIND,precip,pressure,clouds", times in UTC
  radar.php?req=checknew  the stamp of the newest radar image
  radar.php[?image=N]     the newest radar image, or the N-th newest (0 the newest)
  dot.asp?id=ID           counts the hits of ID, logs them with the Referer, answers with an image
Each request is logged on standard output.
"""
import datetime
import glob
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
PIXEL = bytes.fromhex("47494638396101000100800000ffffff00000021f90401000000002c00000000010001000002024401003b")


def load_forecast():
    forecast = {}
    with open(os.path.join(HERE, "forecast.csv"), encoding="ascii") as f:
        for line in f:
            if line.strip() and not line.startswith("#"):
                city, hours, values = line.strip().split(",", 2)
                forecast.setdefault(city, []).append((int(hours), values))
    return forecast


def radar_images():
    """The radar images, newest first."""
    return sorted(glob.glob(os.path.join(HERE, "radar", "*.gif")), reverse=True)


class Handler(BaseHTTPRequestHandler):
    forecast = load_forecast()
    hits = {}

    def reply(self, status, body, content_type="text/plain"):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlsplit(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        page = url.path.rsplit("/", 1)[-1]
        if page == "weather.php":
            self.weather(query.get("pos"))
        elif page == "radar.php":
            self.radar(query)
        elif page == "dot.asp":
            self.counter(query.get("id", ""))
        else:
            self.reply(404, b"not found")

    def weather(self, city):
        if not city:
            self.reply(403, b"parameter pos required")
            return
        if city not in self.forecast:
            self.reply(404, b"unknown position")
            return
        now = datetime.datetime.now(datetime.timezone.utc).replace(tzinfo=None)
        run = now.replace(hour=now.hour - now.hour % 6, minute=0, second=0, microsecond=0)
        lines = ["%d.%d.%d,%d:%d" % (run.day, run.month, run.year, run.hour, run.minute)]
        for hours, values in self.forecast[city]:
            lines.append((run + datetime.timedelta(hours=hours)).strftime("%d.%m,%H:%M") + "," + values)
        self.reply(200, ("\r\n".join(lines) + "\r\n").encode("ascii"))

    def radar(self, query):
        images = radar_images()
        if query.get("req") == "checknew":
            stamp = os.path.splitext(os.path.basename(images[0]))[0] if images else "0"
            self.reply(200, (stamp + "\r\n").encode("ascii"))
            return
        n = int(query.get("image", "0"))
        if not 0 <= n < len(images):
            self.reply(404, b"no such image")
            return
        with open(images[n], "rb") as f:
            self.reply(200, f.read(), "image/gif")

    def counter(self, counter_id):
        self.hits[counter_id] = self.hits.get(counter_id, 0) + 1
        print("counter %s hits=%d referer=%s" % (counter_id, self.hits[counter_id], self.headers.get("Referer", "")), flush=True)
        self.reply(200, PIXEL, "image/gif")

    def log_message(self, format, *args):
        print(format % args, flush=True)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8008
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
