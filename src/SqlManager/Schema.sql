-- COM_SQL holds the statements; COM_SQL_TEMP is the backup that F11 fills.
CREATE TABLE IF NOT EXISTS COM_SQL (
    ID         varchar PRIMARY KEY,
    NAME1      text,
    MEMO       varchar,
    TYPE       varchar,
    SPELL_CODE varchar,
    MODUAL     varchar,
    INPUT      varchar,
    OUTPUT     varchar,
    ISVALID    varchar
);
CREATE TABLE IF NOT EXISTS COM_SQL_TEMP (LIKE COM_SQL INCLUDING ALL);
