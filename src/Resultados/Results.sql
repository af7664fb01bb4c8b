CREATE TABLE Results (
    Id          TEXT,
    Fecha       DATETIME,
    Peso        DOUBLE,
    Presion     DOUBLE,
    Temperatura DOUBLE,
    Resultado   DOUBLE,
    Presiones   TEXT,
    Litraje     DOUBLE,
    Unidad      TEXT
);
