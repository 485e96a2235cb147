-- Exit requests for the VIS workstations (read by MsgMonitor). A row asks the program running on
-- the computer named Pocitac to exit; the program deletes the row when it takes the request:
--   INSERT INTO VISPozadavkyUkonceni (Pocitac) VALUES (N'<computer name>')
CREATE TABLE VISPozadavkyUkonceni (
	IDPozadavek int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Pocitac nvarchar(64) NOT NULL
)
GO
