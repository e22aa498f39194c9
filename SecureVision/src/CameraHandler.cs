/*
 * Watches one camera's RTSP stream for motion and records it with an external ffmpeg process while
 * the motion lasts. Each call to Process reads one frame and compares its blurred grayscale copy
 * with the previous one. It starts ffmpeg when enough pixels changed, and stops it once no motion
 * has been seen for StopRecordingDelayMs. Each frame is also shown in a PictureBox through the UI
 * thread. The threshold and delay are read from clsGlobal.Config in field initializers, so Config
 * must be set before a handler is constructed.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using OpenCvSharp;
using OpenCvSharp.Extensions;

namespace SecureVision
{
    class CameraHandler
    {
        /// <summary>
        /// ReiniciarCaptura replaces this instance, so an instance read from this field earlier may
        /// already be released.
        /// </summary>
        public VideoCapture Capture;
        /// <summary>
        /// True only between a successful ffmpeg start and the next StopFFmpegRecording.
        /// </summary>
        public bool IsRecording { get; private set; } = false;
        private Process _ffmpegProcess;
        /// <summary>
        /// Set on every frame whose motion count passes the threshold, and also on a capture
        /// restart, which holds an active recording open for one more full delay.
        /// </summary>
        private DateTime lastMotionTime;
        private Mat frame = new Mat();
        private Mat gray = new Mat();
        /// <summary>
        /// Empty until the first frame is processed, so the first frame after construction never
        /// counts as motion.
        /// </summary>
        private Mat prevGray = new Mat();
        private Mat diff = new Mat();
        /// <summary>
        /// Counts changed pixels after dilation, not a percentage of the frame; it must be strictly
        /// exceeded.
        /// </summary>
        public int MotionThreshold = clsGlobal.Config.UmbralMovimiento;
        /// <summary>
        /// Milliseconds without motion before an active recording is stopped.
        /// </summary>
        public int StopRecordingDelayMs = clsGlobal.Config.RetrasoGrabacion;

        public PictureBox DisplayBox;

        public CameraBrand Brand { get; set; }

        public string RtspUrl;

        public string CameraName;

        public Label lblMensaje;
        /// <summary>
        /// The URL is built from the brand: ip, user and pass are used only for the three known
        /// brands, and rtsp only for any other brand. Port 554 is fixed for the known brands. If
        /// opening fails here, Process sees the capture as not opened.
        /// </summary>
        public CameraHandler(string ip, string user, string pass, CameraBrand brand, PictureBox displayBox, string cameraName, Label label,string rtsp)
        {
            Brand = brand;
            DisplayBox = displayBox;
            CameraName = cameraName;
            lblMensaje = label;
            switch (brand)
            {
                case CameraBrand.Dahua:
                    RtspUrl = $"rtsp://{user}:{pass}@{ip}:554/cam/realmonitor?channel=1&subtype=0";
                    break;
                case CameraBrand.Nexxt:
                    RtspUrl = $"rtsp://{user}:{pass}@{ip}:554/live/ch0";
                    break;
                case CameraBrand.Hikvision:
                    RtspUrl = $"rtsp://{user}:{pass}@{ip}:554/Streaming/Channels/101";
                    break;
                default:
                    RtspUrl = rtsp; // Para "OTHER"
                    break;
            }
            Capture = new VideoCapture(RtspUrl);
        }

        /// <summary>
        /// Handles one frame per call. Any exception is logged and triggers a capture reopen, so a
        /// display error also restarts the stream.
        /// </summary>
        public void Process()
        {
            try
            {
                
                // A capture that failed to open is skipped each frame; nothing here retries until
                // an error or an empty read triggers ReiniciarCaptura. No motion is seen meanwhile,
                // so an active recording still stops after its delay.
                if (Capture == null || !Capture.IsOpened())
                {
                    if (IsRecording && (System.DateTime.Now - lastMotionTime).TotalMilliseconds > StopRecordingDelayMs)
                        StopFFmpegRecording();
                    return;
                }

                Capture.Read(frame);
                // A dropped stream reads empty frames: the capture is reopened as after an error.
                if (frame.Empty()) { ReiniciarCaptura(); return; }

                Cv2.CvtColor(frame, gray, ColorConversionCodes.BGR2GRAY);
                // The 11x11 blur smooths pixel noise so that flicker does not count as change.
                Cv2.GaussianBlur(gray, gray, new OpenCvSharp.Size(11, 11), 0);

                if (!prevGray.Empty())
                {
                    Cv2.Absdiff(prevGray, gray, diff);
                    // Pixels whose grey level differs by more than 25 become 255, and all others
                    // become 0.
                    Cv2.Threshold(diff, diff, 25, 255, ThresholdTypes.Binary);

                    // Two 5x5 dilations grow each changed spot, so a single changed pixel becomes
                    // a 9x9 block of 81 pixels before counting.
                    using (var kernel = Cv2.GetStructuringElement(MorphShapes.Rect, new OpenCvSharp.Size(5, 5)))
                        Cv2.Dilate(diff, diff, kernel, iterations: 2);

                    int motionPixels = Cv2.CountNonZero(diff);
                    // For example, with MotionThreshold 500, a dilated change area of 600 pixels
                    // refreshes lastMotionTime and starts recording if none is running.
                    if (motionPixels > MotionThreshold)
                    {
                        lastMotionTime = System.DateTime.Now;

                        if (!IsRecording)
                        {
                            StartFFmpegRecording();
                        }
                    }
                }

                // The frame is copied rather than referenced because gray is overwritten on the
                // next call, and that call must compare against this frame.
                gray.CopyTo(prevGray);

                if (IsRecording)
                {
                    // With a delay of 5000 ms and motion last seen at t = 0 s, the first call
                    // after t = 5 s stops recording; further motion at t = 3 s moves that to t = 8
                    // s.
                    double msSinceMotion = (System.DateTime.Now - lastMotionTime).TotalMilliseconds;
                    if (msSinceMotion > StopRecordingDelayMs)
                    {
                        StopFFmpegRecording();
                    }
                }

                if (DisplayBox != null && !DisplayBox.IsDisposed)
                {
                    // The bitmap goes to the PictureBox, which keeps it until the next frame
                    // replaces it and disposes it.
                    var bitmap = BitmapConverter.ToBitmap(frame);
                    UpdateUIElement(DisplayBox, () =>
                    {
                        try
                        {
                            var oldImg = DisplayBox.Image;
                            DisplayBox.Image = bitmap;
                            oldImg?.Dispose(); // Evitar memory leaks
                        }
                        catch { }
                    });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[{CameraName}] Error en Process: {ex.Message}");
                ReiniciarCaptura();
            }
        }

        /// <summary>
        /// ffmpeg opens its own RTSP connection, separate from Capture, and copies all streams
        /// without re-encoding into an mkv file named after the camera and the start time to the
        /// second. If the start fails, IsRecording stays false, so the next motion tries again.
        /// </summary>
        private void StartFFmpegRecording()
        {
            try
            {
                if (IsRecording) return;

                string carpeta = clsGlobal.Config.RutaDisco;
                if (!Directory.Exists(carpeta)) Directory.CreateDirectory(carpeta);

                string fileName = Path.Combine(carpeta,
                    $"{CameraName}_{System.DateTime.Now:yyyyMMdd_HHmmss}.mkv");

                // Embedded double quotes are escaped so the URL stays one quoted argument.
                string urlSegura = RtspUrl?.Replace("\"", "\\\"");

                string ffmpegArgs =
                    $"-loglevel warning -rtsp_transport tcp -i \"{urlSegura}\" -c copy -map 0 -y \"{fileName}\"";

                // Standard input is redirected because StopFFmpegRecording sends ffmpeg its quit
                // key through it. With UseShellExecute off, "ffmpeg" is looked up on the PATH.
                var psi = new ProcessStartInfo
                {
                    FileName = "ffmpeg",
                    Arguments = ffmpegArgs,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = false,
                    RedirectStandardError = false
                };

                _ffmpegProcess = System.Diagnostics.Process.Start(psi);
                IsRecording = true;

                Console.WriteLine($"[{CameraName}] 🔴 Grabación INICIADA: {fileName}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[{CameraName}] Error al iniciar FFmpeg: {ex.Message}");
            }
        }

        /// <summary>
        /// Sends "q" so ffmpeg can finish the file, waits up to 3 s and then kills it. The finally
        /// block clears the process and the flag even when that fails, so a call with nothing
        /// recording only resets state and logs.
        /// </summary>
        public void StopFFmpegRecording()
        {
            try
            {
                try
                {
                    if (_ffmpegProcess != null && !_ffmpegProcess.HasExited)
                    {
                        _ffmpegProcess.StandardInput.WriteLine("q");
                        if (!_ffmpegProcess.WaitForExit(3000))
                        {
                            _ffmpegProcess.Kill();
                        }
                    }
                }
                catch
                {
                }
            }
            finally
            {
                _ffmpegProcess?.Dispose();
                _ffmpegProcess = null;
                IsRecording = false;
                Console.WriteLine($"[{CameraName}] ⏹️ Grabación DETENIDA.");
            }
        }
        /// <summary>
        /// Reopens the same URL synchronously. Resetting lastMotionTime makes an active recording
        /// run at least one more StopRecordingDelayMs. Exceptions are ignored.
        /// </summary>
        private void ReiniciarCaptura()
        {
            try
            {
                Capture?.Release();
                Capture = new VideoCapture(RtspUrl);
                lastMotionTime = System.DateTime.Now;
            }
            catch { }
        }

        //Para que no de problemas con la UI
        private void UpdateUIElement(Control control, Action action)
        {
            // On the UI thread the action runs at once. From another thread it is queued, and the
            // swap happens later.
            if (control.InvokeRequired)
            {
                control.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Stops ffmpeg first so the file is finished, then frees the capture and the four frame
        /// buffers; the PictureBox image is left as it is.
        /// </summary>
        public void Release()
        {
            StopFFmpegRecording();
            Capture?.Release();
            frame?.Dispose();
            gray?.Dispose();
            prevGray?.Dispose();
            diff?.Dispose();
        }
    }
}
