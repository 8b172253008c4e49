-- hg_plates.db: the plate catalogue read by RepositoryPlates (Context<PlateConfiguration>).
-- Tables and columns follow the Dapper.Contrib [Table] classes PlateConfiguration, PlateItem and
-- PlateType. Rebuild from this folder with:
--   rm -f hg_plates.db && sqlite3 hg_plates.db < hg_plates.sql
-- PlateType.Orientation: 0 vertical, 1 horizontal. A horizontal plate holds Modules/2 items, a vertical
-- one RowsCount items. A single item's group is horizontal, so '1-gang' is horizontal.
-- PlateConfiguration.DoubleSocket "true" marks plates for double sockets.
-- PlateItem.Function is the PlateType name. Every picture is the same blank 1x1 PNG.

CREATE TEMP TABLE Blank (Png BLOB NOT NULL);
INSERT INTO Blank VALUES (X'89504E470D0A1A0A0000000D49484452000000010000000108060000001F15C4890000000B4944415478DA636000020000050001E9FADCD80000000049454E44AE426082');

CREATE TABLE PlateConfiguration (
    Code                   TEXT    NOT NULL PRIMARY KEY,
    Range                  TEXT    NOT NULL,
    Category               TEXT    NOT NULL,
    MountingMode           TEXT    NOT NULL,
    Colour                 TEXT    NOT NULL,
    Material               TEXT    NOT NULL,
    MaterialQuality        TEXT    NOT NULL,
    RalNumber              TEXT    NOT NULL,
    CenterToCenterDistance INTEGER NOT NULL, -- mm
    Module                 REAL    NOT NULL,
    Stack                  TEXT    NOT NULL, -- Monoblock
    Shape                  TEXT    NOT NULL,
    Led                    TEXT    NOT NULL,
    Label                  TEXT    NOT NULL,
    DoubleSocket           TEXT    NOT NULL,
    Size                   REAL    NOT NULL,
    SurfaceFinishing       TEXT    NOT NULL,
    Country                TEXT    NOT NULL
);

CREATE TABLE PlateType (
    Name        TEXT    NOT NULL PRIMARY KEY,
    Orientation INTEGER NOT NULL,
    RowsCount   INTEGER NOT NULL,
    Modules     INTEGER NOT NULL,
    SmallImage  BLOB,
    LargeImage  BLOB
);

CREATE TABLE PlateItem (
    ItemCode          TEXT NOT NULL PRIMARY KEY,
    ConfigurationCode TEXT NOT NULL REFERENCES PlateConfiguration (Code),
    RevitFamilyName   TEXT NOT NULL,
    ShortCode         TEXT NOT NULL,
    Function          TEXT NOT NULL REFERENCES PlateType (Name),
    Image             BLOB
);

INSERT INTO PlateConfiguration (Code, Range, Category, MountingMode, Colour, Material, MaterialQuality, RalNumber,
    CenterToCenterDistance, Module, Stack, Shape, Led, Label, DoubleSocket, Size, SurfaceFinishing, Country) VALUES
    ('PL-DE-01', 'Classic', 'Standard', 'Flush-mounted', 'Pure white', 'Thermoplastic', 'Standard', '9010', 71, 1.0, 'No', 'Square', 'No', 'No', 'false', 80.0, 'Glossy', 'DE'),
    ('PL-DE-02', 'Classic', 'Standard', 'Flush-mounted', 'Pure white', 'Thermoplastic', 'Standard', '9010', 71, 1.0, 'No', 'Square', 'No', 'No', 'true', 80.0, 'Glossy', 'DE'),
    ('PL-DE-03', 'Classic', 'Standard', 'Flush-mounted', 'Anthracite', 'Thermoplastic', 'Standard', '7016', 71, 1.0, 'No', 'Square', 'No', 'No', 'false', 80.0, 'Matt', 'DE'),
    ('PL-FR-01', 'Classic', 'Standard', 'Flush-mounted', 'Pure white', 'Thermoplastic', 'Standard', '9010', 71, 1.0, 'No', 'Square', 'No', 'No', 'false', 80.0, 'Glossy', 'FR'),
    ('PL-FR-02', 'Edge', 'Design', 'Flush-mounted', 'Aluminium', 'Aluminium', 'Premium', '9006', 71, 1.0, 'Yes', 'Rounded', 'No', 'No', 'true', 86.0, 'Brushed', 'FR');

INSERT INTO PlateType (Name, Orientation, RowsCount, Modules) VALUES
    ('1-gang', 1, 1, 2),
    ('2-gang horizontal', 1, 1, 4),
    ('3-gang horizontal', 1, 1, 6),
    ('2-gang vertical', 0, 2, 2),
    ('3-gang vertical', 0, 3, 2);

-- One item per plate type in every configuration.
INSERT INTO PlateItem (ItemCode, ConfigurationCode, RevitFamilyName, ShortCode, Function) VALUES
    ('PL-DE-01-01', 'PL-DE-01', 'BV_Plate_Horizontal.rfa', 'DE01-P1H', '1-gang'),
    ('PL-DE-01-02', 'PL-DE-01', 'BV_Plate_Horizontal.rfa', 'DE01-P2H', '2-gang horizontal'),
    ('PL-DE-01-03', 'PL-DE-01', 'BV_Plate_Horizontal.rfa', 'DE01-P3H', '3-gang horizontal'),
    ('PL-DE-01-04', 'PL-DE-01', 'BV_Plate_Vertical.rfa', 'DE01-P2V', '2-gang vertical'),
    ('PL-DE-01-05', 'PL-DE-01', 'BV_Plate_Vertical.rfa', 'DE01-P3V', '3-gang vertical'),
    ('PL-DE-02-01', 'PL-DE-02', 'BV_Plate_Horizontal.rfa', 'DE02-P1H', '1-gang'),
    ('PL-DE-02-02', 'PL-DE-02', 'BV_Plate_Horizontal.rfa', 'DE02-P2H', '2-gang horizontal'),
    ('PL-DE-02-03', 'PL-DE-02', 'BV_Plate_Horizontal.rfa', 'DE02-P3H', '3-gang horizontal'),
    ('PL-DE-02-04', 'PL-DE-02', 'BV_Plate_Vertical.rfa', 'DE02-P2V', '2-gang vertical'),
    ('PL-DE-02-05', 'PL-DE-02', 'BV_Plate_Vertical.rfa', 'DE02-P3V', '3-gang vertical'),
    ('PL-DE-03-01', 'PL-DE-03', 'BV_Plate_Horizontal.rfa', 'DE03-P1H', '1-gang'),
    ('PL-DE-03-02', 'PL-DE-03', 'BV_Plate_Horizontal.rfa', 'DE03-P2H', '2-gang horizontal'),
    ('PL-DE-03-03', 'PL-DE-03', 'BV_Plate_Horizontal.rfa', 'DE03-P3H', '3-gang horizontal'),
    ('PL-DE-03-04', 'PL-DE-03', 'BV_Plate_Vertical.rfa', 'DE03-P2V', '2-gang vertical'),
    ('PL-DE-03-05', 'PL-DE-03', 'BV_Plate_Vertical.rfa', 'DE03-P3V', '3-gang vertical'),
    ('PL-FR-01-01', 'PL-FR-01', 'BV_Plate_Horizontal.rfa', 'FR01-P1H', '1-gang'),
    ('PL-FR-01-02', 'PL-FR-01', 'BV_Plate_Horizontal.rfa', 'FR01-P2H', '2-gang horizontal'),
    ('PL-FR-01-03', 'PL-FR-01', 'BV_Plate_Horizontal.rfa', 'FR01-P3H', '3-gang horizontal'),
    ('PL-FR-01-04', 'PL-FR-01', 'BV_Plate_Vertical.rfa', 'FR01-P2V', '2-gang vertical'),
    ('PL-FR-01-05', 'PL-FR-01', 'BV_Plate_Vertical.rfa', 'FR01-P3V', '3-gang vertical'),
    ('PL-FR-02-01', 'PL-FR-02', 'BV_Plate_Horizontal.rfa', 'FR02-P1H', '1-gang'),
    ('PL-FR-02-02', 'PL-FR-02', 'BV_Plate_Horizontal.rfa', 'FR02-P2H', '2-gang horizontal'),
    ('PL-FR-02-03', 'PL-FR-02', 'BV_Plate_Horizontal.rfa', 'FR02-P3H', '3-gang horizontal'),
    ('PL-FR-02-04', 'PL-FR-02', 'BV_Plate_Vertical.rfa', 'FR02-P2V', '2-gang vertical'),
    ('PL-FR-02-05', 'PL-FR-02', 'BV_Plate_Vertical.rfa', 'FR02-P3V', '3-gang vertical');

UPDATE PlateType SET SmallImage = (SELECT Png FROM Blank), LargeImage = (SELECT Png FROM Blank);
UPDATE PlateItem SET Image = (SELECT Png FROM Blank);
