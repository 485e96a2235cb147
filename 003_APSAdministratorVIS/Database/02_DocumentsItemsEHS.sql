-- APS400nAdministrator database, part 2: document types and issuing states, rentable items,
-- EHS contractors (from version 64), stored files (card templates) and mail settings.
-- T-SQL for Microsoft SQL Server; batches separated by GO. Runs after 01_Schema.sql
-- (Doklady, Osoby, Strom, Trasy, PracovisteObsluhy are there).

-- Document types (Doklady.Typ) and issuing states (Doklady.Stat), keyed by their MRZ codes.
CREATE TABLE TypyDokladu (
	IDTypDokladu int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Typ nchar(1) NOT NULL UNIQUE,
	Popis nvarchar(100) NULL,
	Smazano bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE StatyVydani (
	IDStatVydani int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Kod nvarchar(3) NOT NULL UNIQUE,
	Popis nvarchar(100) NULL,
	Smazano bit NOT NULL DEFAULT 0
)
GO

-- Rentable items; ID_Osoba is the person the item is lent to, 0 when it is free.
CREATE TABLE TypyProstredku (
	IDTypProstredku int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Nazev nvarchar(100) NOT NULL
)
GO

CREATE TABLE Prostredky (
	IDProstredek int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Nazev nvarchar(100) NOT NULL,
	Popis nvarchar(255) NULL,
	ID_TypProstredku int NOT NULL,
	ID_Osoba int NOT NULL DEFAULT 0,
	Smazano bit NOT NULL DEFAULT 0
)
GO

-- EHS contracts: the contractor's folder (Strom), the responsible person, the route its
-- members get.
CREATE TABLE EHSContract (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Nazev nvarchar(200) NOT NULL,
	Od datetime NOT NULL,
	Id_Strom int NOT NULL,
	Id_OdpovednaOsoba int NOT NULL,
	Id_Trasa int NOT NULL,
	Smazano bit NOT NULL DEFAULT 0
)
GO

-- Status history of a contract; EHSStatus: 0 created, 1 created manually, 2 started.
CREATE TABLE EHSContractStatus (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Id_EHSContract int NOT NULL,
	Id_Osoba int NOT NULL,
	DatumACas datetime NOT NULL,
	Popis nvarchar(255) NULL,
	EHSStatus int NOT NULL,
	Smazano bit NOT NULL DEFAULT 0
)
GO

-- Contract members: the person's stay from Od to Do, whether the person has entered or left.
CREATE TABLE EhsNavsteva_Osoba (
	Id_EHSContract int NOT NULL,
	Id_Osoba int NOT NULL,
	Od datetime NOT NULL,
	Do datetime NOT NULL,
	Vstoupil bit NOT NULL DEFAULT 0,
	Odesel bit NOT NULL DEFAULT 0,
	Smazano bit NOT NULL DEFAULT 0,
	PRIMARY KEY (Id_EHSContract, Id_Osoba)
)
GO

-- Works done under a contract and the trainings each work requires.
CREATE TABLE EHSWork (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Nazev nvarchar(100) NOT NULL,
	Smazano bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE EHSTraining (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Nazev nvarchar(100) NOT NULL,
	Smazano bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE EHSWork_Contract (
	Id_EHSWork int NOT NULL,
	Id_EHSContract int NOT NULL,
	PRIMARY KEY (Id_EHSWork, Id_EHSContract)
)
GO

CREATE TABLE EHSWork_EHSTraining (
	Id_EHSWork int NOT NULL,
	Id_EHSTraining int NOT NULL,
	PRIMARY KEY (Id_EHSWork, Id_EHSTraining)
)
GO

-- Trainings a person has passed, valid until PlatnostDo.
CREATE TABLE EHSAppliedTraining (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Id_Osoba int NOT NULL,
	Id_EHSTraining int NOT NULL,
	PlatnostDo datetime NOT NULL,
	Smazano bit NOT NULL DEFAULT 0
)
GO

-- Attendant workplaces a contract is allowed at; a contract with none is allowed everywhere.
CREATE TABLE IDAttendantWorkplace_EHSContract (
	Id_EHSContract int NOT NULL,
	Id_PracovisteObsluhy int NOT NULL,
	PRIMARY KEY (Id_EHSContract, Id_PracovisteObsluhy)
)
GO

-- Stored files; Typ is IDFile.FileTypes (1 card template, Data = UTF-8 XML).
CREATE TABLE Soubory (
	IDSoubor int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Nazev nvarchar(255) NOT NULL,
	Typ int NOT NULL,
	Data varbinary(max) NULL,
	Smazano bit NOT NULL DEFAULT 0
)
GO

-- The SMTP server the EHS mails go through (one row; no row = no mails), and the addresses
-- that get each event's mail (Udalost 'EHSContractStarting', 'EHSContractNearEnd') besides the
-- contract's responsible person.
CREATE TABLE MailSettings (
	SmtpServer nvarchar(255) NOT NULL,
	SmtpPort int NOT NULL DEFAULT 25,
	Odesilatel nvarchar(255) NOT NULL,
	Uzivatel nvarchar(255) NULL,
	Heslo nvarchar(255) NULL,
	SSL bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE MailRules (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Udalost nvarchar(50) NOT NULL,
	Prijemce nvarchar(255) NOT NULL,
	Smazano bit NOT NULL DEFAULT 0
)
GO

-- The program's default document type and issuing state.
INSERT INTO TypyDokladu (Typ, Popis) VALUES (N'I', N'Občanský průkaz')
INSERT INTO TypyDokladu (Typ, Popis) VALUES (N'P', N'Cestovní pas')
INSERT INTO StatyVydani (Kod, Popis) VALUES (N'CZE', N'Česká republika')
GO

-- A plain card template (IDSoubor 1), in the format that APSAdministrator.CardDesigner.DesignerCanvas
-- reads: the card's text and the card holder's first and last name.
INSERT INTO Soubory (Nazev, Typ, Data) VALUES (N'Karta', 1, CAST('<CardTemplate><Card Width="85.6" Height="54"><Field X="5" Y="5" Width="75" Height="10" Size="14" Bold="true" Name="CardText" /><Field X="5" Y="25" Width="75" Height="9" Size="14" Name="Name" /><Field X="5" Y="35" Width="75" Height="9" Size="14" Bold="true" Name="Family" /></Card></CardTemplate>' AS varbinary(max)))
GO
