-- The blank run database: the 14 tables of BrivabexSQL2015Entities, each named for its entity,
-- the lookup rows that the enums name, and the Versions row that start-up checks.
CREATE TABLE RunType (RunTypeId INTEGER PRIMARY KEY, Value TEXT);
CREATE TABLE FlowType (FlowTypeId INTEGER PRIMARY KEY, Value TEXT);
CREATE TABLE MethodParameter (MethodParameterId INTEGER PRIMARY KEY, Value TEXT);
CREATE TABLE OtherDataPointType (OtherDataPointTypeId INTEGER PRIMARY KEY, Value TEXT);
CREATE TABLE Version (VersionId INTEGER PRIMARY KEY, DatabaseVersion TEXT, FileVersion TEXT, AssemblyVersion TEXT, Note TEXT);

CREATE TABLE Header (
    HeaderId INTEGER PRIMARY KEY, UniqueGuid TEXT, RunTypeId INTEGER NOT NULL REFERENCES RunType,
    SequenceID TEXT, SampleName TEXT, Tray TEXT, Position TEXT,
    InternalStandardVolume REAL NOT NULL, CalibrationStandardVolume REAL NOT NULL, SampleVolume REAL NOT NULL,
    StartTime DATETIME NOT NULL, InjectTime DATETIME, MethodName TEXT, SoftwareVersion TEXT, SystemID TEXT,
    Inlet TEXT, AutoSampler TEXT, AutoSamplerPosition TEXT, SerialNumber TEXT);

CREATE TABLE AS7650 (
    AS7650Id INTEGER PRIMARY KEY, HeaderId INTEGER NOT NULL REFERENCES Header, Step TEXT, Inlet TEXT, Position TEXT,
    Gripper INT, GripperSetpoint INT, TransferLine INT, TransferLineSetpoint INT, Oven INT, OvenSetpoint INT,
    Aux1 INT, Aux1Setpoint INT, LoopValve INT, LoopValveSetpoint INT, JunctionBlock INT, JunctionBlockSetpoint INT,
    TransferLine2 INT, TransferLine2Setpoint INT, Aux2 INT, Aux2Setpoint INT,
    XSetpoint INT, YSetpoint INT, ZSetpoint INT, X INT, Y INT, Z INT, TrayA INT, TrayB INT);

CREATE TABLE ASRotary (
    ASRotaryId INTEGER PRIMARY KEY, HeaderId INTEGER NOT NULL REFERENCES Header, Step TEXT, Inlet TEXT,
    RotaryValve INT, RotaryValveSetpoint INT, TransferLine INT, TransferLineSetpoint INT, Sample INT, SampleSetpoint INT);

CREATE TABLE Event (
    EventId INTEGER PRIMARY KEY, HeaderId INTEGER NOT NULL REFERENCES Header, Step TEXT,
    DurationInSeconds INTEGER NOT NULL, StartTime DATETIME, EndTime DATETIME, Error TEXT);

CREATE TABLE Flow (
    FlowId INTEGER PRIMARY KEY, HeaderId INTEGER NOT NULL REFERENCES Header, FlowTypeId INTEGER NOT NULL REFERENCES FlowType,
    Step TEXT, DurationInSeconds INTEGER NOT NULL, InitialVolume REAL, Volume REAL, VolumeSetpoint REAL,
    FlowRate REAL, FlowRateSetpoint REAL, InitialSystemPressure REAL, FinalSystemPressure REAL,
    InitialReservoirPressure REAL, FinalReservoirPressure REAL,
    InitialProportionalValveDAC INTEGER NOT NULL, FinalProportionalValveDAC INTEGER NOT NULL);

CREATE TABLE Method (
    MethodId INTEGER PRIMARY KEY, HeaderId INTEGER NOT NULL REFERENCES Header,
    MethodParameterId INTEGER NOT NULL REFERENCES MethodParameter, Value TEXT);

CREATE TABLE OtherDataPoint (
    OtherDataPointId INTEGER PRIMARY KEY, HeaderId INTEGER NOT NULL REFERENCES Header,
    OtherDataPointTypeId INTEGER NOT NULL REFERENCES OtherDataPointType, Value TEXT);

CREATE TABLE RotaryValvePosition (
    RotaryValvePositionId INTEGER PRIMARY KEY, HeaderId INTEGER NOT NULL REFERENCES Header, Step TEXT,
    StreamPosition TEXT, TrapPosition TEXT, LoopPosition TEXT, StreamVoltage REAL, TrapVoltage REAL, LoopVoltage REAL,
    StreamVoltageSetpoint REAL, TrapVoltageSetpoint REAL, LoopVoltageSetpoint REAL);

CREATE TABLE ZoneTemperature (
    ZoneTemperatureId INTEGER PRIMARY KEY, HeaderId INTEGER NOT NULL REFERENCES Header, Step TEXT,
    M1 INT, M1Setpoint INT, M2 INT, M2Setpoint INT, M3 INT, M3Setpoint INT, M4 INT, M4Setpoint INT,
    FrontRotaryValvePlate INT, FrontRotaryValvePlateSetpoint INT, BackRotaryValvePlate INT, BackRotaryValvePlateSetpoint INT,
    GCTransferLine INT, GCTransferLineSetpoint INT, SampleTransferLine INT, SampleTransferLineSetpoint INT,
    M1BulkHead INT, M1BulkHeadSetpoint INT, M2BulkHead INT, M2BulkHeadSetpoint INT,
    M3WarmestTemperature INT, M3ColdestTemperature INT);

-- RunType follows MethodTypesConverter.ToInt32, FlowType the FlowTypes enum.
INSERT INTO RunType VALUES (1, 'CTD'), (2, 'MPT'), (3, 'MIL'), (4, 'LP1'), (5, 'CTS'), (6, 'CTSC2'), (7, 'CTSLN2');
INSERT INTO FlowType VALUES (1, 'InternalStandard'), (2, 'CalibrationStandard'), (3, 'Sample'), (4, 'Flush'), (5, 'M1M2'), (6, 'CoolPurge');
INSERT INTO Version (DatabaseVersion) VALUES ('1.2');
