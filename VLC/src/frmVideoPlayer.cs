/*
 * Plays one video file in a maximized window with LibVLC, with a seek bar and Play/Pause and Close
 * buttons docked under the picture. The path constructor stores the file path, builds the controls
 * in code, creates the LibVLC engine and player, and binds the player to the video view. Loading
 * the file waits for the form's Load event. The player's LengthChanged event sets the seek bar's
 * range in milliseconds, and a 500 ms timer moves the thumb during playback. Pressing the mouse on
 * the bar pauses those updates, and releasing it seeks. Closing the form stops and disposes the
 * timer, player and engine.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LibVLCSharp.Shared;
using LibVLCSharp.WinForms;

namespace VLC
{
    public partial class frmVideoPlayer : Form
    {
        /// <summary>
        /// Engine, player and view are created in the path constructor and released on form
        /// closing; the view shows whatever the player renders.
        /// </summary>
        private LibVLC _libVLC;
        private MediaPlayer _mediaPlayer;
        private VideoView _videoView;
        private TrackBar _timeTrackBar;
        private Timer _updateTimer;
        /// <summary>
        /// Read by the window title, the existence check and the Media URI; it is set before the
        /// controls are built because the title needs it.
        /// </summary>
        private string _currentFilePath;
        /// <summary>
        /// Set while the mouse button is down on the seek bar, so the timer tick does not pull the
        /// thumb back under the user's cursor.
        /// </summary>
        private bool _isUserDragging = false;

        /// <summary>
        /// Runs only the designer setup, so no player, view or timer exists and every player field
        /// stays null.
        /// </summary>
        public frmVideoPlayer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hooked by the designer setup, which only the parameterless constructor runs; the path
        /// constructor attaches its own Load handler instead.
        /// </summary>
        private void frmVideoPlayer_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Order matters here: the controls must exist before the player is assigned to the view,
        /// and Core.Initialize must load the native library before a LibVLC instance is created.
        /// </summary>
        public frmVideoPlayer(string filePath)
        {
            try
            {
                // Guardamos la ruta
                _currentFilePath = filePath;

                // Inicializamos la interfaz (esto crea el form y los controles)
                InitializeComponentCustom();

                // Inicializamos LibVLC
                LibVLCSharp.Shared.Core.Initialize();
                
                _libVLC = new LibVLC();
                _mediaPlayer = new MediaPlayer(_libVLC);
                _videoView.MediaPlayer = _mediaPlayer;

                // Eventos del reproductor
                _mediaPlayer.LengthChanged += (s, e) =>
                {
                    // The handler uses Invoke to marshal the range change onto the UI thread that
                    // owns the bar; the length is in milliseconds, so a 120000 ms video gives a
                    // bar from 0 to 120000.
                    _timeTrackBar.Invoke(new Action(() =>
                    {
                        // A length of zero or less is ignored, leaving the previous Maximum (100
                        // at start).
                        if (e.Length > 0)
                            _timeTrackBar.Maximum = (int)e.Length;
                    }));
                };

                // Iniciar el Timer de respaldo
                _updateTimer = new Timer { Interval = 500 };
                // This timer is the Windows Forms timer, so the tick already runs on the UI thread
                // and writes the bar directly.
                _updateTimer.Tick += (s, e) =>
                {
                    if (!_isUserDragging && _mediaPlayer.IsPlaying)
                    {
                        // Guards the Value setter, which accepts only values inside the bar's
                        // range; before LengthChanged arrives the Maximum is still 100, so no
                        // update happens past the first 100 ms.
                        if (_mediaPlayer.Time <= _timeTrackBar.Maximum)
                            _timeTrackBar.Value = (int)_mediaPlayer.Time;
                    }
                };

                // El video se carga al mostrarse el formulario: LengthChanged hace Invoke
                // en la barra, que sin la ventana del formulario no tiene a quién llamar.
                this.Load += (s, e) => CargarVideo();
                
                _updateTimer.Start();

            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error al inicializar el reproductor: {ex.Message}\n\nAsegúrate de que las librerías de VLC estén correctamente instaladas.", "Error Crítico", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The error box appears before the form is shown; closing from Load then removes
                // the form, which has no working player.
                this.Load += (s, e) => this.Close();
            }
        }

        private void CargarVideo()
        {
            try
            {
                // Verificación básica
                if (!System.IO.File.Exists(_currentFilePath))
                {
                    MessageBox.Show($"El archivo de video no se encuentra en la ruta: {_currentFilePath}", "Archivo no encontrado", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The form stays open with an empty view; Play/Pause will retry this same
                    // check.
                    return;
                }

                // Convertimos la ruta a formato URI absoluto.
                string fullPath = System.IO.Path.GetFullPath(_currentFilePath);
                
                // Usamos new Uri() para asegurar que se construya un URI absoluto.
                using (var media = new Media(_libVLC, new Uri(fullPath)))
                {
                    // Play returns false when the player cannot start the media; the throw sends
                    // that case to the same error box as any other failure.
                    if (!_mediaPlayer.Play(media))
                    {
                        throw new Exception("VLC no pudo iniciar la reproducción del archivo.");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error al cargar el video: {ex.Message}", "Error de Reproducción", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponentCustom()
        {
            try
            {
                // Configuración del formulario
                this.Text = "Reproductor CCTV: " + Path.GetFileName(_currentFilePath);
                this.WindowState = FormWindowState.Maximized;
                this.StartPosition = FormStartPosition.CenterScreen;
                this.BackColor = Color.FromArgb(30, 30, 30);

                // Panel para los controles
                Panel panelControles = new Panel
                {
                    Dock = DockStyle.Bottom,
                    Height = 85,
                    BackColor = Color.FromArgb(45, 45, 48)
                };

                // VideoView
                _videoView = new VideoView
                {
                    Dock = DockStyle.Fill,
                    BackColor = Color.Black
                };

                // Barra de Progreso
                _timeTrackBar = new TrackBar
                {
                    Dock = DockStyle.Top,
                    TickStyle = TickStyle.None,
                    Height = 30,
                    Minimum = 0,
                    Maximum = 100
                };

                // Any press on the bar counts as a drag, including a click on the track that moves
                // the thumb by a step.
                _timeTrackBar.MouseDown += (s, e) => _isUserDragging = true;

                _timeTrackBar.MouseUp += (s, e) =>
                {
                    // Seeking happens only on mouse release, using the thumb value as a time in
                    // milliseconds; for example, a thumb at 45000 seeks to 45 seconds.
                    _mediaPlayer.Time = _timeTrackBar.Value;
                    _isUserDragging = false;

                    // An ended player only plays again after a Stop(); Play() then restarts from
                    // the beginning, so the chosen position is applied again after restarting.
                    if (_mediaPlayer.State == LibVLCSharp.Shared.VLCState.Ended ||
                        _mediaPlayer.State == LibVLCSharp.Shared.VLCState.Stopped)
                    {
                        _mediaPlayer.Stop();
                        _mediaPlayer.Play();
                        _mediaPlayer.Time = _timeTrackBar.Value;
                    }
                };
                

                // Botón Play/Pausa
                System.Windows.Forms.Button btnPlayPause = new System.Windows.Forms.Button
                {
                    Text = "Play / Pausa",
                    Left = 20, Top = 40, Width = 120, Height = 30,
                    ForeColor = Color.White,
                    BackColor = Color.FromArgb(60, 60, 60),
                    FlatStyle = FlatStyle.Flat,
                    Cursor = Cursors.Hand
                };
                btnPlayPause.Click += (s, e) =>
                {
                    // When playback has finished or stopped, the file is built into a new Media
                    // and played again from the start through CargarVideo.
                    if (_mediaPlayer.State == LibVLCSharp.Shared.VLCState.Ended || 
                        _mediaPlayer.State == LibVLCSharp.Shared.VLCState.Stopped)
                    {
                        CargarVideo();
                    }
                    else
                    {
                        // Pause toggles the player, so the same button pauses a playing video and
                        // resumes a paused one.
                        _mediaPlayer.Pause();
                    }
                };

                // Botón Cerrar
                System.Windows.Forms.Button btnCerrar = new System.Windows.Forms.Button
                {
                    Text = "Cerrar",
                    Left = 150, Top = 40, Width = 100, Height = 30,
                    ForeColor = Color.White,
                    BackColor = Color.FromArgb(192, 0, 0),
                    FlatStyle = FlatStyle.Flat,
                    Cursor = Cursors.Hand
                };
                btnCerrar.Click += (s, e) => this.Close();

                panelControles.Controls.Add(btnPlayPause);
                panelControles.Controls.Add(btnCerrar);
                // Within the panel the bar docks to the top, so it takes the upper 30 pixels and
                // the buttons sit below it at Top 40.
                panelControles.Controls.Add(_timeTrackBar);

                this.Controls.Add(_videoView);
                // Docking lays out the last-added control first, so the panel claims the bottom 85
                // pixels and the video view fills the rest.
                this.Controls.Add(panelControles);

                // Releases the timer before the player so no tick reads a disposed player; the
                // engine is released last, after the player created from it.
                this.FormClosing += (s, e) =>
                {
                    _updateTimer?.Stop();
                    _updateTimer?.Dispose();
                    _mediaPlayer?.Stop();
                    _mediaPlayer?.Dispose();
                    _libVLC?.Dispose();
                };
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error al construir la interfaz del reproductor: {ex.Message}", "Error de Interfaz", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Load += (s, e) => this.Close();
            }
        }

        /// <summary>
        /// Attached only by the designer setup; it nulls each field after disposing it, so a later
        /// pass skips fields that are already released.
        /// </summary>
        private void frmVideoPlayer_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Detenemos todos los procesos antes de cerrar el formulario
                if (_updateTimer != null) 
                { 
                    _updateTimer.Stop(); 
                    _updateTimer.Dispose(); 
                    _updateTimer = null; 
                }

                if (_mediaPlayer != null) 
                { 
                    _mediaPlayer.Stop(); 
                    _mediaPlayer.Dispose(); 
                    _mediaPlayer = null; 
                }

                // Es buena práctica liberar el VideoView explícitamente
                if (_videoView != null)
                {
                    _videoView.Dispose();
                    _videoView = null;
                }

                // Disposed after the player and view that depend on it.
                if (_libVLC != null) 
                { 
                    _libVLC.Dispose(); 
                    _libVLC = null; 
                }
            }
            catch
            {
                // Ignoramos errores al cerrar
            }
        }
    }
}
