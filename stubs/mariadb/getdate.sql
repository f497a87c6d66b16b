-- Stand-in only: SQL Server's GETDATE() for the MariaDB stand-in of the program's SQL Server database.
DROP FUNCTION IF EXISTS getdate;
CREATE FUNCTION getdate() RETURNS DATETIME NOT DETERMINISTIC RETURN NOW();
