-- Stand-in for the SQL Server database that the handlers, EldeTro and DalroLia call (see stubs/SqlServer): the
-- tables, and the PostgreSQL functions that the SQL Server stand-in calls for their stored procedures. A function
-- takes the procedure's parameters by name (without @, in lower case); its INOUT parameters are the procedure's
-- output parameters. start.sh loads it into the stand-in's database; it can be loaded again.
CREATE SCHEMA IF NOT EXISTS dbo;

-- FolderStoredProcedure: each new file of a watched folder; @status tells that it was stored.
CREATE TABLE IF NOT EXISTS dbo.importedfiles (
    id serial PRIMARY KEY,
    filename varchar(260) NOT NULL,
    filelength int NOT NULL,
    filedata text,
    imported timestamp NOT NULL DEFAULT now()
);

CREATE OR REPLACE FUNCTION dbo.importfile(filename varchar, filelength int, filedata text, INOUT status boolean DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo.importedfiles (filename, filelength, filedata)
    VALUES (importfile.filename, importfile.filelength, importfile.filedata);
    status := true;
END $$;

-- StoredProcedure: each message of a watched serial port; @Status tells that it was stored, @Response is
-- written back to the port.
CREATE TABLE IF NOT EXISTS dbo.portmessages (
    id serial PRIMARY KEY,
    port varchar(6) NOT NULL,
    data varchar,
    msgnumber bigint,
    customname varchar(50),
    received timestamp NOT NULL DEFAULT now()
);

CREATE OR REPLACE FUNCTION dbo.importmessage(port varchar, data varchar, INOUT status varchar DEFAULT NULL,
    debugparam bigint DEFAULT NULL, customname varchar DEFAULT NULL, INOUT response varchar DEFAULT NULL)
LANGUAGE plpgsql AS $$
DECLARE
    newid int;
BEGIN
    INSERT INTO dbo.portmessages (port, data, msgnumber, customname)
    VALUES (importmessage.port, importmessage.data, importmessage.debugparam, importmessage.customname)
    RETURNING id INTO newid;
    status := 'OK';
    response := 'ACK ' || newid;
END $$;

-- SEH.StoredProcedure: each frame that a watched socket receives.
CREATE TABLE IF NOT EXISTS dbo.socketframes (
    id serial PRIMARY KEY,
    data text,
    ipaddress varchar(50),
    listeningport varchar(10),
    customname varchar(50),
    received timestamp NOT NULL DEFAULT now()
);

CREATE OR REPLACE FUNCTION dbo.importframe(data text, ipaddress varchar, listeningport varchar DEFAULT NULL,
    customname varchar DEFAULT NULL) RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo.socketframes (data, ipaddress, listeningport, customname)
    VALUES (importframe.data, importframe.ipaddress, importframe.listeningport, importframe.customname);
END $$;

-- DalroLia's webLog output (through EZWebserviceWrapper's WSDB2, Command "dbo.WebLog_Add"): each log message.
CREATE TABLE IF NOT EXISTS dbo.weblog (
    id serial PRIMARY KEY,
    logmessage text NOT NULL,
    logged timestamp NOT NULL DEFAULT now()
);

CREATE OR REPLACE FUNCTION dbo.weblog_add(logmessage text) RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo.weblog (logmessage) VALUES (weblog_add.logmessage);
END $$;

-- EldeTro's DatabaseVersionService and DatabaseErrorsService: the version of this database's schema (@Version) and
-- the errors recorded in it (@Errors), one a line.
CREATE TABLE IF NOT EXISTS dbo.databaseversion (version varchar(50) NOT NULL);
INSERT INTO dbo.databaseversion (version) SELECT '1.0' WHERE NOT EXISTS (SELECT FROM dbo.databaseversion);

CREATE TABLE IF NOT EXISTS dbo.databaseerrors (
    id serial PRIMARY KEY,
    error varchar(500) NOT NULL,
    logged timestamp NOT NULL DEFAULT now()
);

CREATE OR REPLACE FUNCTION dbo.getversion(INOUT version varchar DEFAULT NULL)
LANGUAGE sql AS $$
    SELECT max(v.version) FROM dbo.databaseversion v
$$;

CREATE OR REPLACE FUNCTION dbo.geterrors(INOUT errors varchar DEFAULT NULL)
LANGUAGE sql AS $$
    SELECT left(coalesce(string_agg(e.error, E'\n' ORDER BY e.id), ''), 8000) FROM dbo.databaseerrors e
$$;

-- EldeTro's data contexts: dbo.SaveItem @id, @name stores an item; dbo.ItemExists @id, OUT @Result bit.
-- (INOUT ... DEFAULT NULL: the ODBC driver leaves the output parameter out of {call dbo.itemexists(?,?)}.)
CREATE TABLE IF NOT EXISTS dbo.items (id int PRIMARY KEY, name varchar(50));

CREATE OR REPLACE FUNCTION dbo.saveitem(id int, name varchar) RETURNS void
LANGUAGE sql AS $$
    INSERT INTO dbo.items (id, name) VALUES ($1, $2) ON CONFLICT (id) DO UPDATE SET name = excluded.name
$$;

CREATE OR REPLACE FUNCTION dbo.itemexists(id int, INOUT result boolean DEFAULT NULL)
LANGUAGE sql AS $$
    SELECT EXISTS (SELECT FROM dbo.items i WHERE i.id = $1)
$$;
