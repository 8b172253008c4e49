-- hg_wa.db: the wiring accessory catalogue read by RepositoryWA (Context<WaConfiguration>).
-- Tables and columns follow the Dapper.Contrib [Table] classes WaConfiguration, BaseItem (WaItem),
-- Function and FunctionGroup. Rebuild from this folder with:
--   rm -f hg_wa.db && sqlite3 hg_wa.db < hg_wa.sql
-- WaItem."Group" must equal a WaGroups constant exactly; Properties holds the JSON of the group's
-- *Properties class, keyed by its member names, every value a string. RevitFamilyName is a file in
-- Families/. Every picture is the same blank 1x1 PNG.

CREATE TEMP TABLE Blank (Png BLOB NOT NULL);
INSERT INTO Blank VALUES (X'89504E470D0A1A0A0000000D49484452000000010000000108060000001F15C4890000000B4944415478DA636000020000050001E9FADCD80000000049454E44AE426082');

CREATE TABLE WaConfiguration (
    Code             TEXT NOT NULL PRIMARY KEY,
    Range            TEXT NOT NULL,
    Category         TEXT NOT NULL,
    MountingMode     TEXT NOT NULL,
    Material         TEXT NOT NULL,
    Colour           TEXT NOT NULL,
    RalNumber        TEXT NOT NULL,
    SurfaceFinishing TEXT NOT NULL,
    Country          TEXT NOT NULL
);

CREATE TABLE FunctionGroup (
    Name       TEXT NOT NULL PRIMARY KEY,
    SmallImage BLOB,
    LargeImage BLOB
);

CREATE TABLE Function (
    Name        TEXT NOT NULL PRIMARY KEY,
    "Group"     TEXT NOT NULL REFERENCES FunctionGroup (Name),
    Description TEXT NOT NULL,
    SmallImage  BLOB,
    LargeImage  BLOB
);

CREATE TABLE WaItem (
    ItemCode          TEXT NOT NULL PRIMARY KEY,
    "Group"           TEXT NOT NULL,
    ConfigurationCode TEXT NOT NULL REFERENCES WaConfiguration (Code),
    ShortCode         TEXT NOT NULL,
    RevitFamilyName   TEXT NOT NULL,
    Function          TEXT NOT NULL REFERENCES Function (Name),
    Properties        TEXT NOT NULL,
    Image             BLOB,
    Country           TEXT NOT NULL
);

INSERT INTO WaConfiguration (Code, Range, Category, MountingMode, Material, Colour, RalNumber, SurfaceFinishing, Country) VALUES
    ('WA-DE-01', 'Classic', 'Standard', 'Flush-mounted', 'Thermoplastic', 'Pure white', '9010', 'Glossy', 'DE'),
    ('WA-DE-02', 'Classic', 'Standard', 'Flush-mounted', 'Thermoplastic', 'Anthracite', '7016', 'Matt', 'DE'),
    ('WA-DE-03', 'Aqua', 'Splash-protected', 'Surface-mounted', 'Thermoplastic', 'Light grey', '7035', 'Matt', 'DE'),
    ('WA-FR-01', 'Classic', 'Standard', 'Flush-mounted', 'Thermoplastic', 'Pure white', '9010', 'Glossy', 'FR'),
    ('WA-FR-02', 'Edge', 'Design', 'Flush-mounted', 'Aluminium', 'Aluminium', '9006', 'Brushed', 'FR');

INSERT INTO FunctionGroup (Name) VALUES ('Sockets'), ('Communication'), ('Switches'), ('Controls');

INSERT INTO Function (Name, "Group", Description) VALUES
    ('Socket outlet: single', 'Sockets', 'Earthed socket outlet, one unit'),
    ('Socket outlet: double', 'Sockets', 'Earthed socket outlet, two units'),
    ('Socket outlet: type E', 'Sockets', 'Socket outlet with earthing pin'),
    ('USB charger: A+C', 'Sockets', 'USB charger with one type A and one type C port'),
    ('Data outlet: RJ45', 'Communication', 'Data outlet, 2 x RJ45 Cat. 6A'),
    ('Phone outlet: TAE', 'Communication', 'Telephone outlet TAE 6 NFN'),
    ('Rocker: HDMI', 'Communication', 'Rocker for an HDMI connector'),
    ('Antenna outlet: TV-R-SAT', 'Communication', 'Antenna outlet, end outlet'),
    ('Cable outlet', 'Communication', 'Cable outlet with strain relief'),
    ('Loudspeaker outlet', 'Communication', 'Loudspeaker outlet, 2 terminals'),
    ('Dimmer: rotary', 'Controls', 'Rotary dimmer, LED'),
    ('Switch: one-way', 'Switches', 'One-way switch'),
    ('Push button: NO contact', 'Switches', 'Push button, normally open'),
    ('Thermostat: floor heating', 'Controls', 'Room thermostat for floor heating'),
    ('Motion detector: 180', 'Controls', 'Motion detector, 180 degree');

INSERT INTO WaItem (ItemCode, "Group", ConfigurationCode, ShortCode, RevitFamilyName, Function, Country, Properties) VALUES
    ('WA-DE-01-01', 'Socket outlet', 'WA-DE-01', 'DE01-SO1', 'BV_SocketOutlet.rfa', 'Socket outlet: single', 'DE',
     '{"NumberOfUnits": "Simple socket", "EnhancedContacts": "No", "WiredConnectionType": "Screwless terminals", "CurrentRating": "16 A", "RotatedOutlet": "No", "LabelOlder": "No", "OutletCover": "No", "WithLED": "No", "WithCircuitBreaker": "No", "ForVisuallyImpairedUsers": "No", "Engraved": "No", "WithPlate": "No", "SurfacePlateShape": "Square", "WithTwoUSBC": "No", "SpecialPurposeSocketOutlets": "No"}'),
    ('WA-DE-01-02', 'Socket outlet', 'WA-DE-01', 'DE01-SO2', 'BV_SocketOutlet.rfa', 'Socket outlet: double', 'DE',
     '{"NumberOfUnits": "Double socket", "EnhancedContacts": "No", "WiredConnectionType": "Screwless terminals", "CurrentRating": "16 A", "RotatedOutlet": "Yes", "LabelOlder": "No", "OutletCover": "No", "WithLED": "No", "WithCircuitBreaker": "No", "ForVisuallyImpairedUsers": "No", "Engraved": "No", "WithPlate": "Yes", "SurfacePlateShape": "Square", "WithTwoUSBC": "No", "SpecialPurposeSocketOutlets": "No"}'),
    ('WA-DE-01-03', 'USB', 'WA-DE-01', 'DE01-USB', 'BV_UsbOutlet.rfa', 'USB charger: A+C', 'DE',
     '{"OutletDirection": "Straight", "Frequency": "50-60 Hz", "MaxOutputCurrent": "3 A", "NumberOfPortsUSBA": "1", "NumberOfPortsUSBC": "1", "OperatingVoltage": "230 V", "OutputVoltage": "5 V", "PowerConsumption": "15 W"}'),
    ('WA-DE-01-04', 'RJ', 'WA-DE-01', 'DE01-RJ', 'BV_CommunicationOutlet.rfa', 'Data outlet: RJ45', 'DE',
     '{"OutletDirection": "Angled", "NumberOfConnector": "2", "Utilization": "Data", "UtilizationDetails": "Ethernet", "Category": "Cat. 6A", "ConnectionType": "RJ45", "TypeOfShielding": "Shielded"}'),
    ('WA-DE-01-05', 'Phone', 'WA-DE-01', 'DE01-TEL', 'BV_CommunicationOutlet.rfa', 'Phone outlet: TAE', 'DE',
     '{"OutletDirection": "Straight", "NumberOfConnector": "1", "Utilization": "Telephone", "UtilizationDetails": "Analogue line", "Category": "Cat. 3", "ConnectionType": "TAE", "TypeOfShielding": "Unshielded"}'),
    ('WA-DE-01-06', 'HDMI', 'WA-DE-01', 'DE01-HDMI', 'BV_CommunicationOutletOnlyRocker.rfa', 'Rocker: HDMI', 'DE',
     '{"OutletDirection": "Straight", "NumberOfConnectors": "1", "Utilization": "Multimedia", "UtilizationDetails": "HDMI"}'),
    ('WA-DE-01-07', 'Antenna', 'WA-DE-01', 'DE01-ANT', 'BV_AntennaOutlet.rfa', 'Antenna outlet: TV-R-SAT', 'DE',
     '{"OutletDirection": "Straight", "NumberOfOutlets": "3", "Utilization": "TV, R, SAT", "UtilizationDetails": "End outlet", "TapLossAt2150MHz": "2 dB", "TapLossAt860MHz": "1.5 dB", "ThroughLossAt2150MHz": "0 dB", "ThroughLossAt860MHz": "0 dB"}'),
    ('WA-DE-01-08', 'Dimmer', 'WA-DE-01', 'DE01-DIM', 'BV_Dimmer.rfa', 'Dimmer: rotary', 'DE',
     '{"TypeOfActuator": "Rotary knob"}'),
    ('WA-DE-01-09', 'Switch', 'WA-DE-01', 'DE01-SW', 'BV_Switch.rfa', 'Switch: one-way', 'DE',
     '{"WiredConnectionType": "Screwless terminals", "WithLED": "No", "LabelOlder": "No", "Engraved": "No", "ForVisuallyImpairedUsers": "No", "WithTactileMarking": "No", "WithGuideMouthHeldRod": "No"}'),
    ('WA-DE-01-10', 'Push button', 'WA-DE-01', 'DE01-PB', 'BV_PushButton.rfa', 'Push button: NO contact', 'DE',
     '{"WiredConnectionType": "Screwless terminals", "ChangeOverContacts": "0", "NormallyClosedContacts": "0", "NormallyOpenContacts": "1", "SignalContacts": "0", "CommonConnectionPoint": "No", "WithLED": "Yes", "LabelOlder": "No", "Engraved": "No", "ForVisuallyImpairedUsers": "No", "WithTactileMarking": "No", "WithGuideMouthHeldRod": "No"}'),
    ('WA-DE-01-11', 'Cable outlet', 'WA-DE-01', 'DE01-CO', 'BV_CableOutlet.rfa', 'Cable outlet', 'DE',
     '{"MinBuiltInDepth": "32 mm", "OutletDirection": "Straight", "NumberOfConnector": "1", "UtilizationDetails": "Cable up to 10 mm"}'),
    ('WA-DE-01-12', 'Sound', 'WA-DE-01', 'DE01-SND', 'BV_SoundOutlet.rfa', 'Loudspeaker outlet', 'DE',
     '{"MinBuiltInDepth": "32 mm", "OutletDirection": "Straight", "NumberOfConnector": "2", "UtilizationDetails": "Loudspeaker"}'),
    ('WA-DE-01-13', 'Thermostat', 'WA-DE-01', 'DE01-TH', 'BV_Thermostat.rfa', 'Thermostat: floor heating', 'DE',
     '{"Usage": "Floor heating"}'),
    ('WA-DE-01-14', 'Detector', 'WA-DE-01', 'DE01-MD', 'BV_Detector.rfa', 'Motion detector: 180', 'DE',
     '{"MaxReachSideways": "8 m", "WithButton": "Yes", "Model": "180 degree", "WirelessTransmission": "No"}'),
    ('WA-DE-02-01', 'Socket outlet', 'WA-DE-02', 'DE02-SO1', 'BV_SocketOutlet.rfa', 'Socket outlet: single', 'DE',
     '{"NumberOfUnits": "Simple socket", "EnhancedContacts": "No", "WiredConnectionType": "Screwless terminals", "CurrentRating": "16 A", "RotatedOutlet": "No", "LabelOlder": "No", "OutletCover": "No", "WithLED": "No", "WithCircuitBreaker": "No", "ForVisuallyImpairedUsers": "No", "Engraved": "No", "WithPlate": "No", "SurfacePlateShape": "Square", "WithTwoUSBC": "No", "SpecialPurposeSocketOutlets": "No"}'),
    ('WA-DE-02-02', 'Socket outlet', 'WA-DE-02', 'DE02-SO2', 'BV_SocketOutlet.rfa', 'Socket outlet: double', 'DE',
     '{"NumberOfUnits": "Double socket", "EnhancedContacts": "No", "WiredConnectionType": "Screwless terminals", "CurrentRating": "16 A", "RotatedOutlet": "Yes", "LabelOlder": "No", "OutletCover": "No", "WithLED": "No", "WithCircuitBreaker": "No", "ForVisuallyImpairedUsers": "No", "Engraved": "No", "WithPlate": "Yes", "SurfacePlateShape": "Square", "WithTwoUSBC": "No", "SpecialPurposeSocketOutlets": "No"}'),
    ('WA-DE-02-03', 'RJ', 'WA-DE-02', 'DE02-RJ', 'BV_CommunicationOutlet.rfa', 'Data outlet: RJ45', 'DE',
     '{"OutletDirection": "Angled", "NumberOfConnector": "2", "Utilization": "Data", "UtilizationDetails": "Ethernet", "Category": "Cat. 6A", "ConnectionType": "RJ45", "TypeOfShielding": "Shielded"}'),
    ('WA-DE-02-04', 'Switch', 'WA-DE-02', 'DE02-SW', 'BV_Switch.rfa', 'Switch: one-way', 'DE',
     '{"WiredConnectionType": "Screwless terminals", "WithLED": "No", "LabelOlder": "No", "Engraved": "No", "ForVisuallyImpairedUsers": "No", "WithTactileMarking": "No", "WithGuideMouthHeldRod": "No"}'),
    ('WA-DE-02-05', 'Push button', 'WA-DE-02', 'DE02-PB', 'BV_PushButton.rfa', 'Push button: NO contact', 'DE',
     '{"WiredConnectionType": "Screwless terminals", "ChangeOverContacts": "0", "NormallyClosedContacts": "0", "NormallyOpenContacts": "1", "SignalContacts": "0", "CommonConnectionPoint": "No", "WithLED": "Yes", "LabelOlder": "No", "Engraved": "No", "ForVisuallyImpairedUsers": "No", "WithTactileMarking": "No", "WithGuideMouthHeldRod": "No"}'),
    ('WA-DE-03-01', 'Socket outlet', 'WA-DE-03', 'DE03-SO1', 'BV_SocketOutlet.rfa', 'Socket outlet: single', 'DE',
     '{"NumberOfUnits": "Simple socket", "EnhancedContacts": "No", "WiredConnectionType": "Screw terminals", "CurrentRating": "16 A", "RotatedOutlet": "No", "LabelOlder": "No", "OutletCover": "Yes", "WithLED": "No", "WithCircuitBreaker": "No", "ForVisuallyImpairedUsers": "No", "Engraved": "No", "WithPlate": "Yes", "SurfacePlateShape": "Square", "WithTwoUSBC": "No", "SpecialPurposeSocketOutlets": "No"}'),
    ('WA-DE-03-02', 'Switch', 'WA-DE-03', 'DE03-SW', 'BV_Switch.rfa', 'Switch: one-way', 'DE',
     '{"WiredConnectionType": "Screwless terminals", "WithLED": "No", "LabelOlder": "No", "Engraved": "No", "ForVisuallyImpairedUsers": "No", "WithTactileMarking": "No", "WithGuideMouthHeldRod": "No"}'),
    ('WA-FR-01-01', 'Socket outlet', 'WA-FR-01', 'FR01-SOE', 'BV_SocketOutlet.rfa', 'Socket outlet: type E', 'FR',
     '{"NumberOfUnits": "Simple socket", "EnhancedContacts": "Yes", "WiredConnectionType": "Screwless terminals", "CurrentRating": "16 A", "RotatedOutlet": "No", "LabelOlder": "No", "OutletCover": "No", "WithLED": "No", "WithCircuitBreaker": "No", "ForVisuallyImpairedUsers": "No", "Engraved": "No", "WithPlate": "No", "SurfacePlateShape": "Square", "WithTwoUSBC": "No", "SpecialPurposeSocketOutlets": "No"}'),
    ('WA-FR-01-02', 'USB', 'WA-FR-01', 'FR01-USB', 'BV_UsbOutlet.rfa', 'USB charger: A+C', 'FR',
     '{"OutletDirection": "Straight", "Frequency": "50-60 Hz", "MaxOutputCurrent": "3 A", "NumberOfPortsUSBA": "1", "NumberOfPortsUSBC": "1", "OperatingVoltage": "230 V", "OutputVoltage": "5 V", "PowerConsumption": "15 W"}'),
    ('WA-FR-01-03', 'RJ', 'WA-FR-01', 'FR01-RJ', 'BV_CommunicationOutlet.rfa', 'Data outlet: RJ45', 'FR',
     '{"OutletDirection": "Angled", "NumberOfConnector": "2", "Utilization": "Data", "UtilizationDetails": "Ethernet", "Category": "Cat. 6A", "ConnectionType": "RJ45", "TypeOfShielding": "Shielded"}'),
    ('WA-FR-01-04', 'Switch', 'WA-FR-01', 'FR01-SW', 'BV_Switch.rfa', 'Switch: one-way', 'FR',
     '{"WiredConnectionType": "Screwless terminals", "WithLED": "No", "LabelOlder": "No", "Engraved": "No", "ForVisuallyImpairedUsers": "No", "WithTactileMarking": "No", "WithGuideMouthHeldRod": "No"}'),
    ('WA-FR-01-05', 'Dimmer', 'WA-FR-01', 'FR01-DIM', 'BV_Dimmer.rfa', 'Dimmer: rotary', 'FR',
     '{"TypeOfActuator": "Rotary knob"}'),
    ('WA-FR-02-01', 'Socket outlet', 'WA-FR-02', 'FR02-SOE', 'BV_SocketOutlet.rfa', 'Socket outlet: type E', 'FR',
     '{"NumberOfUnits": "Simple socket", "EnhancedContacts": "Yes", "WiredConnectionType": "Screwless terminals", "CurrentRating": "16 A", "RotatedOutlet": "No", "LabelOlder": "No", "OutletCover": "No", "WithLED": "No", "WithCircuitBreaker": "No", "ForVisuallyImpairedUsers": "No", "Engraved": "No", "WithPlate": "No", "SurfacePlateShape": "Square", "WithTwoUSBC": "No", "SpecialPurposeSocketOutlets": "No"}'),
    ('WA-FR-02-02', 'Switch', 'WA-FR-02', 'FR02-SW', 'BV_Switch.rfa', 'Switch: one-way', 'FR',
     '{"WiredConnectionType": "Screwless terminals", "WithLED": "No", "LabelOlder": "No", "Engraved": "No", "ForVisuallyImpairedUsers": "No", "WithTactileMarking": "No", "WithGuideMouthHeldRod": "No"}');

UPDATE FunctionGroup SET SmallImage = (SELECT Png FROM Blank), LargeImage = (SELECT Png FROM Blank);
UPDATE Function SET SmallImage = (SELECT Png FROM Blank), LargeImage = (SELECT Png FROM Blank);
UPDATE WaItem SET Image = (SELECT Png FROM Blank);
