#!/usr/bin/python3
# Stand-in for the IP cameras, which are devices: one test picture served over RTSP on port 554
# of this machine (or the port given as argument) at the paths CameraHandler builds for Dahua,
# Nexxt and Hikvision, and at /otra for the Rtsp of an "OTHER" camera. The picture scrolls for
# MOVER seconds and then holds still for QUIETO seconds, longer than RetrasoGrabacion, in turn.
import sys
import gi
gi.require_version('Gst', '1.0')
gi.require_version('GstRtspServer', '1.0')
from gi.repository import Gst, GstRtspServer, GLib

MOVER, QUIETO = 5, 12
RUTAS = ['/cam/realmonitor', '/live/ch0', '/Streaming/Channels/101', '/otra']
fuentes = []


def alternar(mover):
    for src in fuentes:
        src.set_property('horizontal-speed', 8 if mover else 0)
    GLib.timeout_add_seconds(MOVER if mover else QUIETO, alternar, not mover)
    return False


Gst.init(None)
servidor = GstRtspServer.RTSPServer()
servidor.set_service(sys.argv[1] if len(sys.argv) > 1 else '554')
for ruta in RUTAS:
    f = GstRtspServer.RTSPMediaFactory()
    f.set_launch('( videotestsrc name=src is-live=true pattern=smpte75 ! video/x-raw,width=640,height=360,framerate=15/1 '
                 '! x264enc tune=zerolatency key-int-max=15 ! rtph264pay name=pay0 pt=96 )')
    f.set_shared(True)
    f.connect('media-configure', lambda f, media: fuentes.append(media.get_element().get_by_name('src')))
    servidor.get_mount_points().add_factory(ruta, f)
servidor.attach(None)
alternar(True)
for ruta in RUTAS:
    print(f'rtsp://127.0.0.1:{servidor.get_service()}{ruta}', flush=True)
GLib.MainLoop().run()
