/* Stand-in for OpenCV's GStreamer video I/O plugin, which no served package holds. The OpenCvSharp
 * runtime's own FFmpeg opens files but no network protocol, so a VideoCapture on a camera's
 * rtsp:// URL falls through to this plugin, which OpenCV loads as libopencv_videoio_gstreamer.so
 * from the folder of libOpenCvSharpExtern.so. Capture only: GStreamer decodes the stream into BGR
 * frames that are handed to OpenCV one per grab/retrieve. */
#include <gst/gst.h>
#include <gst/app/gstappsink.h>

typedef int CvResult;
#define CV_OK 0
#define CV_FAIL -1
#define CV_8UC3 16
#define CAP_GSTREAMER 1800

typedef CvResult (*RetrieveCb)(int stream_idx, const unsigned char *data, int step, int width, int height, int type, void *userdata);

typedef struct {
    size_t valid_size;
    unsigned min_api_version, api_version;
    unsigned opencv_version_major, opencv_version_minor, opencv_version_patch;
    const char *opencv_version_status;
    const char *api_description;
} Cabecera;

typedef struct {
    GstElement *tuberia;
    GstElement *salida;
    GstSample *muestra;
} Captura;

static CvResult cerrar(void *handle)
{
    Captura *c = handle;
    if (!c) return CV_FAIL;
    if (c->muestra) gst_sample_unref(c->muestra);
    gst_element_set_state(c->tuberia, GST_STATE_NULL);
    gst_object_unref(c->salida);
    gst_object_unref(c->tuberia);
    g_free(c);
    return CV_OK;
}

/* Blocks until the first frame arrives, as opening a camera does, or fails after 10 s. */
static CvResult abrir(const char *url, int camera_index, void **handle)
{
    (void)camera_index;
    *handle = NULL;
    if (!url || !gst_uri_is_valid(url)) return CV_FAIL;
    gst_segtrap_set_enabled(FALSE); /* Mono handles SIGSEGV itself */
    gst_init(NULL, NULL);
    /* libav's decoders call FFmpeg symbols that libOpenCvSharpExtern.so holds in another version,
     * and crash: without them decodebin takes openh264dec or jpegdec. */
    GstPlugin *libav = gst_registry_find_plugin(gst_registry_get(), "libav");
    if (libav) {
        gst_registry_remove_plugin(gst_registry_get(), libav);
        gst_object_unref(libav);
    }

    gchar *descripcion = g_strdup_printf("uridecodebin uri=\"%s\" ! videoconvert ! video/x-raw,format=BGR "
                                         "! appsink name=salida sync=false max-buffers=1 drop=true", url);
    GstElement *tuberia = gst_parse_launch(descripcion, NULL);
    g_free(descripcion);
    if (!tuberia) return CV_FAIL;

    Captura *c = g_new0(Captura, 1);
    c->tuberia = tuberia;
    c->salida = gst_bin_get_by_name(GST_BIN(tuberia), "salida");
    gst_element_set_state(tuberia, GST_STATE_PLAYING);
    c->muestra = gst_app_sink_try_pull_sample(GST_APP_SINK(c->salida), 10 * GST_SECOND);
    if (!c->muestra) {
        cerrar(c);
        return CV_FAIL;
    }
    *handle = c;
    return CV_OK;
}

static CvResult leer_propiedad(void *handle, int prop, double *val)
{
    (void)handle; (void)prop; (void)val;
    return CV_FAIL;
}

static CvResult fijar_propiedad(void *handle, int prop, double val)
{
    (void)handle; (void)prop; (void)val;
    return CV_FAIL;
}

/* The frame read by open is the first one grabbed; then each grab waits up to 5 s for the next. */
static CvResult tomar(void *handle)
{
    Captura *c = handle;
    if (!c) return CV_FAIL;
    if (!c->muestra) c->muestra = gst_app_sink_try_pull_sample(GST_APP_SINK(c->salida), 5 * GST_SECOND);
    return c->muestra ? CV_OK : CV_FAIL;
}

static CvResult entregar(void *handle, int stream_idx, RetrieveCb callback, void *userdata)
{
    Captura *c = handle;
    if (!c || !c->muestra) return CV_FAIL;

    GstStructure *s = gst_caps_get_structure(gst_sample_get_caps(c->muestra), 0);
    int ancho = 0, alto = 0;
    gst_structure_get_int(s, "width", &ancho);
    gst_structure_get_int(s, "height", &alto);

    GstMapInfo mapa;
    CvResult r = CV_FAIL;
    if (gst_buffer_map(gst_sample_get_buffer(c->muestra), &mapa, GST_MAP_READ)) {
        /* GStreamer pads each BGR row to a multiple of 4 bytes. */
        r = callback(stream_idx, mapa.data, GST_ROUND_UP_4(ancho * 3), ancho, alto, CV_8UC3, userdata);
        gst_buffer_unmap(gst_sample_get_buffer(c->muestra), &mapa);
    }
    gst_sample_unref(c->muestra);
    c->muestra = NULL;
    return r;
}

static const struct {
    Cabecera cabecera;
    int id;
    CvResult (*abrir)(const char *, int, void **);
    CvResult (*cerrar)(void *);
    CvResult (*leer_propiedad)(void *, int, double *);
    CvResult (*fijar_propiedad)(void *, int, double);
    CvResult (*tomar)(void *);
    CvResult (*entregar)(void *, int, RetrieveCb, void *);
} api = {
    { sizeof(api), 1, 0, 4, 13, 0, "", "GStreamer capture (stand-in)" },
    CAP_GSTREAMER, abrir, cerrar, leer_propiedad, fijar_propiedad, tomar, entregar
};

const void *opencv_videoio_capture_plugin_init_v1(int requested_abi_version, int requested_api_version, void *reserved)
{
    (void)requested_api_version; (void)reserved;
    return requested_abi_version == 1 ? &api : NULL;
}
