-- Schema of the Aquarium catalogue, timepoint images, licence sessions and application options:
-- the tables, columns and stored procedure that the library uses. SQL Server's types stand as
-- uniqueidentifier = CHAR(36), tinyint = TINYINT UNSIGNED, int, bigint, datetime; text columns
-- compare whatever their letter case, as SQL Server's default collation does.
-- Loaded into MariaDB by stubs/SqlServer/start.sh.

DROP TABLE IF EXISTS AquariumPlaylists;
CREATE TABLE AquariumPlaylists (
  playlistID CHAR(36) NOT NULL PRIMARY KEY,
  playlistName VARCHAR(255) NULL,
  playlistDescription TEXT NULL,
  playlistIndex INT NULL,
  playlistDefault TINYINT UNSIGNED NOT NULL DEFAULT 0,
  playlistName1040 VARCHAR(255) NULL,
  playlistName1046 VARCHAR(255) NULL,
  playlistName1041 VARCHAR(255) NULL,
  playlistName1049 VARCHAR(255) NULL,
  playlistName2052 VARCHAR(255) NULL,
  playlistName1028 VARCHAR(255) NULL,
  playlistName1034 VARCHAR(255) NULL,
  playlistName1036 VARCHAR(255) NULL,
  playlistName1055 VARCHAR(255) NULL,
  playlistDescription1040 TEXT NULL,
  playlistDescription1046 TEXT NULL,
  playlistDescription1041 TEXT NULL,
  playlistDescription1049 TEXT NULL,
  playlistDescription2052 TEXT NULL,
  playlistDescription1028 TEXT NULL,
  playlistDescription1034 TEXT NULL,
  playlistDescription1036 TEXT NULL,
  playlistDescription1055 TEXT NULL
);

DROP TABLE IF EXISTS AquariumPlaylistItems;
CREATE TABLE AquariumPlaylistItems (
  plitemID CHAR(36) NOT NULL PRIMARY KEY,
  playlistID CHAR(36) NULL,
  plitemDescription TEXT NULL,
  plitemDescription1040 TEXT NULL,
  plitemDescription1046 TEXT NULL,
  plitemDescription1041 TEXT NULL,
  plitemDescription1049 TEXT NULL,
  plitemDescription2052 TEXT NULL,
  plitemDescription1028 TEXT NULL,
  plitemDescription1034 TEXT NULL,
  plitemDescription1036 TEXT NULL,
  plitemDescription1055 TEXT NULL,
  plitemKeywords TEXT NULL,
  plitemKeywords1040 TEXT NULL,
  plitemKeywords1046 TEXT NULL,
  plitemKeywords1041 TEXT NULL,
  plitemKeywords1049 TEXT NULL,
  plitemKeywords2052 TEXT NULL,
  plitemKeywords1028 TEXT NULL,
  plitemKeywords1034 TEXT NULL,
  plitemKeywords1036 TEXT NULL,
  plitemKeywords1055 TEXT NULL,
  plitemIndex INT NULL,
  presID CHAR(36) NULL,
  plitemFilename VARCHAR(255) NULL,
  langID CHAR(36) NULL,
  plitemIsEdited TINYINT UNSIGNED NOT NULL DEFAULT 0,
  plitemEditStart BIGINT NULL,
  plitemEditEnd BIGINT NULL
);

DROP TABLE IF EXISTS AquariumPresentation;
CREATE TABLE AquariumPresentation (
  presID CHAR(36) NOT NULL PRIMARY KEY,
  presDescription TEXT NULL,
  presDescription1040 TEXT NULL,
  presDescription1046 TEXT NULL,
  presDescription1041 TEXT NULL,
  presDescription1049 TEXT NULL,
  presDescription2052 TEXT NULL,
  presDescription1028 TEXT NULL,
  presDescription1034 TEXT NULL,
  presDescription1036 TEXT NULL,
  presDescription1055 TEXT NULL,
  presKeywords TEXT NULL,
  presKeywords1040 TEXT NULL,
  presKeywords1046 TEXT NULL,
  presKeywords1041 TEXT NULL,
  presKeywords1049 TEXT NULL,
  presKeywords2052 TEXT NULL,
  presKeywords1028 TEXT NULL,
  presKeywords1034 TEXT NULL,
  presKeywords1036 TEXT NULL,
  presKeywords1055 TEXT NULL,
  presFileName VARCHAR(255) NULL,
  presDateAdded DATETIME NULL,
  presHidden TINYINT UNSIGNED NOT NULL DEFAULT 0,
  presMisarioImage TINYINT UNSIGNED NOT NULL DEFAULT 0,
  presExternal TINYINT UNSIGNED NOT NULL DEFAULT 0,
  presManufacturer TINYINT UNSIGNED NULL,
  presHasCaption TINYINT UNSIGNED NOT NULL DEFAULT 0,
  presHasSound TINYINT UNSIGNED NOT NULL DEFAULT 0,
  presHasInternalSound TINYINT UNSIGNED NOT NULL DEFAULT 0,
  presHasAnnotation TINYINT UNSIGNED NOT NULL DEFAULT 0,
  presIsFavorite TINYINT UNSIGNED NOT NULL DEFAULT 0,
  presSurgeryOnly TINYINT UNSIGNED NOT NULL DEFAULT 0
);

DROP TABLE IF EXISTS AquariumLibrary;
CREATE TABLE AquariumLibrary (
  libID CHAR(36) NOT NULL PRIMARY KEY,
  libName VARCHAR(255) NULL,
  libName1040 VARCHAR(255) NULL,
  libName1046 VARCHAR(255) NULL,
  libName1041 VARCHAR(255) NULL,
  libName1049 VARCHAR(255) NULL,
  libName2052 VARCHAR(255) NULL,
  libName1028 VARCHAR(255) NULL,
  libName1034 VARCHAR(255) NULL,
  libName1036 VARCHAR(255) NULL,
  libName1055 VARCHAR(255) NULL,
  libTooltip VARCHAR(255) NULL,
  libTooltip1040 VARCHAR(255) NULL,
  libTooltip1046 VARCHAR(255) NULL,
  libTooltip1041 VARCHAR(255) NULL,
  libTooltip1049 VARCHAR(255) NULL,
  libTooltip2052 VARCHAR(255) NULL,
  libTooltip1028 VARCHAR(255) NULL,
  libTooltip1034 VARCHAR(255) NULL,
  libTooltip1036 VARCHAR(255) NULL,
  libTooltip1055 VARCHAR(255) NULL
);

DROP TABLE IF EXISTS AquariumPresLibrary;
CREATE TABLE AquariumPresLibrary (
  libID CHAR(36) NOT NULL,
  presID CHAR(36) NOT NULL,
  PRIMARY KEY (libID, presID)
);

DROP TABLE IF EXISTS AquariumDiagnosis;
CREATE TABLE AquariumDiagnosis (
  diagID CHAR(36) NOT NULL PRIMARY KEY,
  diagName VARCHAR(255) NULL,
  diagName1040 VARCHAR(255) NULL,
  diagName1046 VARCHAR(255) NULL,
  diagName1041 VARCHAR(255) NULL,
  diagName1049 VARCHAR(255) NULL,
  diagName2052 VARCHAR(255) NULL,
  diagName1028 VARCHAR(255) NULL,
  diagName1034 VARCHAR(255) NULL,
  diagName1036 VARCHAR(255) NULL,
  diagName1055 VARCHAR(255) NULL,
  diagExternal TINYINT UNSIGNED NOT NULL DEFAULT 0,
  diagOrder INT NULL
);

DROP TABLE IF EXISTS AquariumTreatment;
CREATE TABLE AquariumTreatment (
  treatID CHAR(36) NOT NULL PRIMARY KEY,
  treatName VARCHAR(255) NULL,
  treatName1040 VARCHAR(255) NULL,
  treatName1046 VARCHAR(255) NULL,
  treatName1041 VARCHAR(255) NULL,
  treatName1049 VARCHAR(255) NULL,
  treatName2052 VARCHAR(255) NULL,
  treatName1028 VARCHAR(255) NULL,
  treatName1034 VARCHAR(255) NULL,
  treatName1036 VARCHAR(255) NULL,
  treatName1055 VARCHAR(255) NULL,
  treatExternal TINYINT UNSIGNED NOT NULL DEFAULT 0
);

DROP TABLE IF EXISTS AquariumDiagTreatment;
CREATE TABLE AquariumDiagTreatment (
  diagID CHAR(36) NOT NULL,
  treatID CHAR(36) NOT NULL,
  PRIMARY KEY (diagID, treatID)
);

DROP TABLE IF EXISTS AquariumDiagPresentation;
CREATE TABLE AquariumDiagPresentation (
  diagID CHAR(36) NOT NULL,
  presID CHAR(36) NOT NULL,
  PRIMARY KEY (diagID, presID)
);

DROP TABLE IF EXISTS AquariumTreatPresentation;
CREATE TABLE AquariumTreatPresentation (
  treatID CHAR(36) NOT NULL,
  presID CHAR(36) NOT NULL,
  PRIMARY KEY (treatID, presID)
);

DROP TABLE IF EXISTS AquariumShares;
CREATE TABLE AquariumShares (
  presID CHAR(36) NOT NULL,
  patID CHAR(36) NOT NULL,
  shareIndex INT NULL,
  PRIMARY KEY (patID, presID)
);

DROP TABLE IF EXISTS AquariumSearches;
CREATE TABLE AquariumSearches (
  searchID CHAR(36) NOT NULL PRIMARY KEY,
  searchName VARCHAR(255) NULL,
  searchText VARCHAR(255) NULL,
  searchText1040 VARCHAR(255) NULL,
  searchText1046 VARCHAR(255) NULL,
  searchText1041 VARCHAR(255) NULL,
  searchText1049 VARCHAR(255) NULL,
  searchText2052 VARCHAR(255) NULL,
  searchText1028 VARCHAR(255) NULL,
  searchText1034 VARCHAR(255) NULL,
  searchText1036 VARCHAR(255) NULL,
  searchText1055 VARCHAR(255) NULL,
  searchCount INT NULL,
  searchDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DROP TABLE IF EXISTS AquariumEmail;
CREATE TABLE AquariumEmail (
  emailID CHAR(36) NOT NULL PRIMARY KEY,
  emailDescription VARCHAR(255) NULL,
  emailHeader TEXT NULL,
  emailFooter TEXT NULL,
  emailSubject VARCHAR(255) NULL
);

DROP TABLE IF EXISTS ApplicationOptions;
CREATE TABLE ApplicationOptions (
  aoID CHAR(36) NOT NULL PRIMARY KEY,
  aoKey VARCHAR(100) NOT NULL,
  aoValue TEXT NULL,
  aoType INT NULL,
  aoDescription VARCHAR(255) NULL
);

DROP TABLE IF EXISTS DatabaseLog;
CREATE TABLE DatabaseLog (
  logID CHAR(36) NOT NULL PRIMARY KEY,
  logDate DATETIME NOT NULL,
  logType VARCHAR(50) NOT NULL,
  presID CHAR(36) NULL
);

DROP TABLE IF EXISTS TimepointImages;
CREATE TABLE TimepointImages (
  tpiID CHAR(36) NOT NULL PRIMARY KEY,
  patID CHAR(36) NULL,
  tpID CHAR(36) NULL,
  tpiImageFile VARCHAR(255) NULL,
  tpiImageDate DATETIME NULL,
  tpiKeywords VARCHAR(255) NULL,
  tpiNotes TEXT NULL,
  tpiImageType VARCHAR(10) NULL
);

DROP TABLE IF EXISTS Computers;
CREATE TABLE Computers (
  compID CHAR(36) NOT NULL PRIMARY KEY,
  compName VARCHAR(100) NULL
);

DROP TABLE IF EXISTS Sessions;
CREATE TABLE Sessions (
  sessID CHAR(36) NOT NULL PRIMARY KEY,
  sessProgram VARCHAR(100) NULL,
  sessModule VARCHAR(50) NULL,
  empID CHAR(36) NULL,
  compID CHAR(36) NULL,
  sessStart DATETIME NULL,
  sessExpires DATETIME NULL,
  sessLicenseID CHAR(36) NULL
);

-- Records a session, or renews it, for its lifetime in minutes and returns its row: the session
-- id in column 0, the expiry in column 6.
DROP PROCEDURE IF EXISTS spSaveSession3;
DELIMITER //
CREATE PROCEDURE spSaveSession3(IN sessID_ CHAR(36), IN sessProgram_ VARCHAR(100), IN sessModule_ VARCHAR(50),
  IN empID_ CHAR(36), IN compID_ CHAR(36), IN lifetimeMinutes_ INT, IN sessLicenseID_ CHAR(36))
BEGIN
  INSERT INTO Sessions (sessID, sessProgram, sessModule, empID, compID, sessStart, sessExpires, sessLicenseID)
    VALUES (sessID_, sessProgram_, sessModule_, empID_, compID_, NOW(), NOW() + INTERVAL lifetimeMinutes_ MINUTE, sessLicenseID_)
    ON DUPLICATE KEY UPDATE sessExpires = NOW() + INTERVAL lifetimeMinutes_ MINUTE;
  SELECT sessID, sessProgram, sessModule, empID, compID, sessStart, sessExpires, sessLicenseID FROM Sessions WHERE sessID = sessID_;
END //
DELIMITER ;
