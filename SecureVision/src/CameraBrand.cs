namespace SecureVision
{
    /// <summary>
    /// Camera makers whose RTSP path CameraHandler builds itself; OTHER uses the camera's own Rtsp.
    /// Matched by name from Camaras.Marca.
    /// </summary>
    enum CameraBrand
    {
        Dahua,
        Nexxt,
        Hikvision,
        OTHER
    }
}
