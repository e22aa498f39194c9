-- SecureVision's database, for the SQLite file that the OleDb stand-in opens. Yes/No columns
-- are YESNO, holding -1 or 0 as in Access; Id and CamaraID are numbered by the database.
CREATE TABLE Parametros (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    RutaDisco TEXT,
    TamanoDiscoGB INTEGER,
    DiasRetencion INTEGER,
    UmbralMovimiento INTEGER,
    RetrasoGrabacion INTEGER,
    FPS INTEGER,
    Resolucion TEXT,
    HabilitarGrabacion YESNO,
    Sobrescribir YESNO,
    NumeroCamaras INTEGER DEFAULT 4,
    ServidorWeb TEXT DEFAULT '',
    ServicioWeb YESNO DEFAULT 0
);

CREATE TABLE Camaras (
    CamaraID INTEGER PRIMARY KEY AUTOINCREMENT,
    Nombre TEXT,
    Usuario TEXT,
    Clave TEXT,
    Ip TEXT,
    Puerto INTEGER,
    Canal INTEGER,
    Subtipo INTEGER,
    Activa YESNO,
    Marca TEXT,
    Rtsp TEXT
);

CREATE TABLE Usuarios (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Nombre TEXT,
    Clave TEXT,
    Nivel TEXT
);

INSERT INTO Parametros (RutaDisco, TamanoDiscoGB, DiasRetencion, UmbralMovimiento, RetrasoGrabacion, FPS, Resolucion, HabilitarGrabacion, Sobrescribir, NumeroCamaras, ServidorWeb, ServicioWeb)
VALUES ('grabaciones', 100, 7, 5000, 5000, 15, '1280x720', -1, -1, 4, '', 0);

INSERT INTO Usuarios (Nombre, Clave, Nivel) VALUES ('admin', 'admin', '1');
