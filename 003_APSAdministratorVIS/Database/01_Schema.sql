-- APS400nAdministrator database: tables, procedures and first rows of a new installation.
-- T-SQL for Microsoft SQL Server; batches separated by GO. Schema version (Promenne 'Verze') 85.

-- Configuration variables. Names are compared without regard to case.
CREATE TABLE Promenne (
	Nazev nvarchar(50) NOT NULL PRIMARY KEY,
	hodnota int NULL
)
GO

-- Folder tree of persons ("Strom").
CREATE TABLE Strom (
	IDStrom int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ID_Rodic int NULL,
	Nazev nvarchar(100) NOT NULL,
	NazevFirmy nvarchar(100) NULL,
	APSKeyCardGroup int NOT NULL DEFAULT 0,
	Smazano bit NOT NULL DEFAULT 0
)
GO

-- Persons: residents, visitors and operators. Prava is the PersonRights bit mask,
-- Heslo the SHA-256 of the UTF-8 password in upper-case hex.
CREATE TABLE Osoby (
	IDOsoba int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ID_Strom int NOT NULL,
	Prijmeni nvarchar(50) NULL,
	Jmeno nvarchar(50) NULL,
	Titul nvarchar(20) NULL,
	Pracoviste nvarchar(100) NULL,
	Funkce nvarchar(50) NULL,
	OsobniCislo nvarchar(20) NULL,
	Telefon nvarchar(30) NULL,
	Mobil nvarchar(30) NULL,
	EMail nvarchar(100) NULL,
	PIN nvarchar(8) NULL,
	Expirace datetime NOT NULL,
	PlatnostOd datetime NULL,
	Foto varbinary(max) NULL,
	Prava int NOT NULL DEFAULT 0,
	Login nvarchar(50) NULL,
	Heslo nvarchar(64) NULL,
	ID_Trasa int NULL,
	TrasaPrirazena datetime NULL,
	Smazano bit NOT NULL DEFAULT 0
)
GO

-- Operator sessions (MarkLogin / MarkLogout).
CREATE TABLE PrihlaseniObsluhy (
	IDPrihlaseni int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ID_Osoba int NOT NULL,
	Prihlaseni datetime NOT NULL,
	Odhlaseni datetime NULL
)
GO

-- Personal documents (D.[Cislo] in the visitor search).
CREATE TABLE Doklady (
	IDDoklad int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ID_Osoba int NOT NULL,
	Cislo nvarchar(50) NOT NULL,
	Typ nchar(1) NOT NULL,
	PodTyp nchar(1) NULL,
	Stat nvarchar(3) NOT NULL,
	MRZPrijmeni nvarchar(50) NULL,
	MRZJmeno nvarchar(50) NULL,
	Smazano bit NOT NULL DEFAULT 0
)
GO

-- Areas; colours are hex RRGGBB without '#'.
CREATE TABLE Oblasti (
	IDOblast int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Nazev nvarchar(50) NOT NULL,
	Zkratka nvarchar(10) NOT NULL,
	BarvaPopredi nvarchar(6) NOT NULL,
	BarvaPozadi nvarchar(6) NOT NULL,
	Smazano bit NOT NULL DEFAULT 0
)
GO

-- Reader (controller, module) leading into an area.
CREATE TABLE OblastiHW (
	ID_Oblast int NOT NULL,
	HWSystem int NOT NULL,
	HWCtecka int NOT NULL
)
GO

-- Current area of each present person.
CREATE TABLE Pritomnost (
	ID_Osoba int NOT NULL PRIMARY KEY,
	ID_Oblast int NOT NULL,
	DatumACas datetime NOT NULL
)
GO

-- Cards. Kod is the card code in 16 hex digits. Priznaky bits: 0x01 deleted,
-- 0x02 visitor (spare) card, 0x04 one-shot, 0x08 APS Key card. APSKeyData: the key data last
-- written to an APS Key card.
CREATE TABLE Karty (
	IDKarta int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Kod nvarchar(16) NOT NULL,
	Text nvarchar(100) NULL,
	ID_Osoba int NULL,
	Priznaky int NOT NULL DEFAULT 0,
	APSKeyData varbinary(max) NULL
)
GO

-- Event archive. HWSitovyModul 252 with KodUdalosti 1 is the "visit issued" mark.
CREATE TABLE Archiv (
	IDArchiv bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	DatumACas datetime NOT NULL,
	HWSystem int NOT NULL,
	HWSitovyModul int NOT NULL,
	KodUdalosti int NOT NULL,
	KodKlavesy int NOT NULL DEFAULT 0,
	KodKarty nvarchar(16) NULL,
	ID_Osoba int NULL,
	ID_Karta int NULL,
	Poznamka nvarchar(255) NULL
)
GO

-- Access groups of a controller, and the groups a person holds.
CREATE TABLE Skupiny (
	IDSkupina int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Nazev nvarchar(50) NOT NULL,
	HWSystem int NOT NULL
)
GO

CREATE TABLE OsobySkupiny (
	ID_Osoba int NOT NULL,
	ID_Skupina int NOT NULL,
	PRIMARY KEY (ID_Osoba, ID_Skupina)
)
GO

-- Routes (a route is a set of access groups).
CREATE TABLE Trasy (
	IDTrasa int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Nazev nvarchar(50) NOT NULL,
	Poradi int NOT NULL DEFAULT 0,
	Zakazana bit NOT NULL DEFAULT 0,
	Smazano bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE TrasySkupiny (
	ID_Trasa int NOT NULL,
	ID_Skupina int NOT NULL,
	PRIMARY KEY (ID_Trasa, ID_Skupina)
)
GO

-- Attendant workplaces, their areas and routes.
CREATE TABLE PracovisteObsluhy (
	IDPracovisteObsluhy int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Nazev nvarchar(50) NOT NULL,
	Popis nvarchar(255) NULL,
	ID_Oblast int NOT NULL DEFAULT 0,
	Smazano bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE PracovisteObsluhyOblasti (
	ID_PracovisteObsluhy int NOT NULL,
	ID_Oblast int NOT NULL,
	PRIMARY KEY (ID_PracovisteObsluhy, ID_Oblast)
)
GO

CREATE TABLE PracovisteObsluhyTrasy (
	ID_PracovisteObsluhy int NOT NULL,
	ID_Trasa int NOT NULL,
	PRIMARY KEY (ID_PracovisteObsluhy, ID_Trasa)
)
GO

-- Controllers (systems) and their modules. Systemy.TypSystemu is SystemTypes.
CREATE TABLE Systemy (
	HWAdresa int NOT NULL PRIMARY KEY,
	Nazev nvarchar(50) NOT NULL,
	Priznaky int NOT NULL DEFAULT 0,
	TypSystemu int NOT NULL DEFAULT 0,
	Smazano bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE Moduly (
	HWSystem int NOT NULL,
	HWAdresa int NOT NULL,
	Nazev nvarchar(50) NOT NULL,
	Priznaky int NOT NULL DEFAULT 0,
	VyrobniCislo bigint NOT NULL DEFAULT 0,
	PlainData varbinary(max) NULL,
	Smazano bit NOT NULL DEFAULT 0,
	PRIMARY KEY (HWSystem, HWAdresa)
)
GO

-- Events a module reports, and user events a controller accepts.
CREATE TABLE SystemoveUdalosti (
	HWSystem int NOT NULL,
	HWModul int NOT NULL,
	KodUdalosti int NOT NULL,
	Popis nvarchar(100) NOT NULL
)
GO

CREATE TABLE UzivatelskeUdalosti (
	HWSystem int NOT NULL,
	Kod int NOT NULL,
	Nazev nvarchar(100) NOT NULL
)
GO

-- Function buttons of an operator.
CREATE TABLE PrideleneUdalosti (
	IDPridelenaUdalost int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ID_Osoba int NOT NULL,
	HWSystem int NOT NULL,
	KodUdalosti int NOT NULL,
	Nazev nvarchar(50) NOT NULL,
	Popis nvarchar(255) NULL,
	Poradi int NOT NULL DEFAULT 0
)
GO

-- Reader events that count as the visitor leaving (KodKlavesy -1 = any key).
CREATE TABLE PravidlaOdchodu (
	HWSystem int NOT NULL,
	HWModul int NOT NULL,
	KodKlavesy int NOT NULL
)
GO

-- Time plans, holidays and offline access of the APS Key readers.
CREATE TABLE CasovePlany (
	IDCasovyPlan int NOT NULL PRIMARY KEY,
	Data varbinary(max) NOT NULL
)
GO

CREATE TABLE Svatky (
	Datum datetime NOT NULL PRIMARY KEY
)
GO

CREATE TABLE OfflinePristupy (
	HWSystem int NOT NULL,
	HWModul int NOT NULL,
	ID_Skupina int NOT NULL
)
GO

-- Commands for the APS server. Prikaz: 1 release card (Parametr1 = IDKarta),
-- 2 user event (Parametr1 = HWSystem, Parametr2 = event code), 3 update access of a
-- person (Parametr1 = IDOsoba). Stav 0 = queued, > 0 = done, < 0 = failed.
CREATE TABLE Prikazy (
	IDPrikaz int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	DatumACas datetime NOT NULL,
	Prikaz int NOT NULL,
	Parametr1 int NULL,
	Parametr2 int NULL,
	Stav int NOT NULL DEFAULT 0
)
GO

-- The APS server's row: the schema version it supports and its heartbeat, kept current
-- by the APS server.
CREATE TABLE APSServer (
	Verze int NOT NULL,
	Odezva datetime NULL
)
GO

-- Current anti-passback state of a person: the archive event, and for time and attendance
-- events (Dochazka 1) the T&A status.
CREATE TABLE Antipassback (
	ID_Osoba int NOT NULL PRIMARY KEY,
	ID_Archiv bigint NOT NULL,
	Dochazka int NOT NULL DEFAULT 0,
	ID_StavDochazky int NOT NULL DEFAULT 0
)
GO

-- Areas assigned to an attendant workplace.
CREATE PROCEDURE GetIDOblast_PracovisteObsluhy
	@IDPracovisteObsluhy int
AS
	SELECT ID_Oblast FROM PracovisteObsluhyOblasti WHERE ID_PracovisteObsluhy = @IDPracovisteObsluhy
GO

-- Presence monitor: server time; present persons (a row per valid card); the APS server
-- heartbeat difference in seconds; the anti-passback rows.
CREATE PROCEDURE visMonitor
AS
	SELECT getdate()
	SELECT P.ID_Osoba, P.ID_Oblast, P.DatumACas, K.IDKarta, O.ID_Trasa, O.ID_Strom
		FROM Pritomnost P
		INNER JOIN Osoby O ON O.IDOsoba = P.ID_Osoba
		LEFT JOIN Karty K ON K.ID_Osoba = P.ID_Osoba AND (K.Priznaky & 1) = 0
		WHERE O.Smazano = 0
	SELECT DATEDIFF(second, Odezva, getdate()) FROM APSServer WHERE Odezva IS NOT NULL
	SELECT A.ID_Osoba, A.ID_Archiv, A.Dochazka, A.ID_StavDochazky FROM Antipassback A
GO

INSERT INTO Promenne (Nazev, hodnota) VALUES ('Verze', 85)
INSERT INTO Strom (ID_Rodic, Nazev, NazevFirmy, APSKeyCardGroup) VALUES (NULL, N'Osoby', NULL, 0)
INSERT INTO Strom (ID_Rodic, Nazev, NazevFirmy, APSKeyCardGroup) VALUES (1, N'Návštěvy', NULL, 2)
INSERT INTO Promenne (Nazev, hodnota) VALUES ('Navstevy_Slozka', 2)
INSERT INTO Osoby (ID_Strom, Prijmeni, Jmeno, Expirace, Prava, Login, Heslo)
	VALUES (1, N'Správce', N'', '2099-12-31T00:00:00', 15, N'admin', N'8C6976E5B5410415BDE908BD4DEE15DFB167A9C873FC4BB8A81F6F2AB448A918')
INSERT INTO APSServer (Verze, Odezva) VALUES (0, NULL)
GO
