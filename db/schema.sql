-- Schema of the application (PostgreSQL), created in schema rinds by role rinds.
-- Codes and names are text; quantities are integers; prices and costs numeric(12,2).

CREATE FUNCTION rinds.to_date(timestamp, text) RETURNS date
    LANGUAGE sql IMMUTABLE AS 'SELECT $1::date';

CREATE TABLE rinds.i_tbl_location (
    locationcode varchar(20) PRIMARY KEY,
    countrycode  varchar(20) NOT NULL
);

CREATE TABLE rinds.i_tbl_rgnmaster (
    region_code varchar(20) PRIMARY KEY,
    region_name varchar(100) NOT NULL,
    countryid   varchar(10) NOT NULL
);

CREATE TABLE rinds.i_tbl_zonemaster (
    zone_code   varchar(20) PRIMARY KEY,
    zone_name   varchar(100) NOT NULL,
    region_code varchar(20) NOT NULL,
    countryid   varchar(10) NOT NULL
);

CREATE TABLE rinds.i_tbl_importer (
    importer_code  varchar(20) PRIMARY KEY,
    importer_name  varchar(100) NOT NULL,
    addr1          varchar(200),
    addr2          varchar(200),
    addr3          varchar(200),
    contact_person varchar(100),
    contact_number varchar(50),
    email          varchar(100),
    taxno          varchar(50),
    region_code    varchar(20),
    zone_code      varchar(20),
    country_code   varchar(20) NOT NULL,
    countryid      varchar(10) NOT NULL
);

CREATE TABLE rinds.i_tbl_base (
    base_id   varchar(20) PRIMARY KEY,
    base_name varchar(100) NOT NULL,
    imp_code  varchar(20) NOT NULL
);

CREATE TABLE rinds.i_tbl_ss (
    ss_code       varchar(20) PRIMARY KEY,
    ss_name       varchar(100) NOT NULL,
    importer_code varchar(20) NOT NULL,
    country_code  varchar(20) NOT NULL
);

CREATE TABLE rinds.i_tbl_dist (
    dist_code      varchar(20) PRIMARY KEY,
    dist_name      varchar(100) NOT NULL,
    addr1          varchar(200),
    addr2          varchar(200),
    addr3          varchar(200),
    contact_person varchar(100),
    contact_number varchar(50),
    email          varchar(100),
    region_code    varchar(20),
    zone_code      varchar(20),
    importer_code  varchar(20) NOT NULL,
    country_code   varchar(20),
    countryid      varchar(10),
    pan_card_no    varchar(50),
    active         char(1) NOT NULL DEFAULT 'Y'
);

CREATE TABLE rinds.i_tbl_retl (
    retl_code      varchar(20) PRIMARY KEY,
    retl_name      varchar(100) NOT NULL,
    addr1          varchar(200),
    addr2          varchar(200),
    addr3          varchar(200),
    contact_person varchar(100),
    contact_number varchar(50),
    email          varchar(100),
    region_code    varchar(20),
    zone_code      varchar(20),
    importer_code  varchar(20) NOT NULL,
    dist_code      varchar(20) NOT NULL,
    country_code   varchar(20),
    countryid      varchar(10),
    pan_card_no    varchar(50),
    active         char(1) NOT NULL DEFAULT 'Y'
);

CREATE TABLE rinds.i_item_class (
    class_code varchar(20) PRIMARY KEY,
    class_name varchar(100) NOT NULL
);

CREATE TABLE rinds.i_tbl_item_master (
    item_code       varchar(20) NOT NULL,
    item_name       varchar(100) NOT NULL,
    country_code    varchar(20) NOT NULL,
    company         varchar(100),
    unit            varchar(20),
    factor          integer,
    item_class_code varchar(20),
    sub_class_name  varchar(100),
    group_name      varchar(50),
    imp_land_price  numeric(12,2),
    dist_land_price numeric(12,2),
    rtl_land_price  numeric(12,2),
    PRIMARY KEY (item_code, country_code)
);

-- Stock of importers, SS and distributors (IMPCODE holds the owner's code).
CREATE TABLE rinds.i_tbl_stk (
    trntype varchar(10) NOT NULL,
    impcode varchar(20) NOT NULL,
    item_id varchar(20) NOT NULL,
    qty     integer NOT NULL DEFAULT 0
);

CREATE TABLE rinds.i_tbl_imptrn_out (
    trnid        varchar(30),
    oid          varchar(40),
    trnno        varchar(30),
    invno        varchar(30),
    trntype      varchar(10),
    impcode      varchar(20) NOT NULL,
    impoutcodess varchar(20),
    impoutcodedi varchar(20),
    item_id      varchar(20) NOT NULL,
    item_name    varchar(100),
    item_class   varchar(100),
    group_name   varchar(50),
    qty          integer NOT NULL DEFAULT 0,
    sample_qty   integer NOT NULL DEFAULT 0,
    landing_cost numeric(12,2),
    status       char(1) NOT NULL DEFAULT 'N',
    s_ss         char(1) NOT NULL DEFAULT 'N',
    udt          timestamp DEFAULT now()
);

CREATE TABLE rinds.i_tbl_dist_in (
    distcode     varchar(20) NOT NULL,
    trnno        varchar(30),
    item_id      varchar(20) NOT NULL,
    qty          integer NOT NULL DEFAULT 0,
    sample_qty   integer NOT NULL DEFAULT 0,
    landing_cost numeric(12,2)
);

CREATE TABLE rinds.i_tbl_ss_in (
    trnid        varchar(30),
    oid          varchar(40),
    trnno        varchar(30),
    trntype      varchar(10),
    impcode      varchar(20),
    impoutcodess varchar(20),
    item_id      varchar(20) NOT NULL,
    item_name    varchar(100),
    qty          integer NOT NULL DEFAULT 0,
    sample_qty   integer NOT NULL DEFAULT 0,
    landing_cost numeric(12,2),
    status       char(1)
);
-- A line of an importer transfer (its OID) is received once.
CREATE UNIQUE INDEX i_tbl_ss_in_oid ON rinds.i_tbl_ss_in (oid);

CREATE TABLE rinds.i_tbl_ss_out (
    oid          varchar(40) PRIMARY KEY,
    trnno        varchar(30),
    trntype      varchar(10),
    sscode       varchar(20) NOT NULL,
    distcode     varchar(20) NOT NULL,
    item_id      varchar(20) NOT NULL,
    item_name    varchar(100),
    item_class   varchar(100),
    sub_class    varchar(100),
    group_name   varchar(50),
    qty          integer NOT NULL DEFAULT 0,
    sample_qty   integer NOT NULL DEFAULT 0,
    landing_cost numeric(12,2),
    status       char(1) NOT NULL DEFAULT 'N',
    udt          timestamp DEFAULT now(),
    edate        timestamp DEFAULT now()
);

CREATE TABLE rinds.i_tbl_dist_out (
    oid          varchar(40) PRIMARY KEY,
    trnno        varchar(30),
    ref_no       varchar(50),
    trntype      varchar(10),
    distcode     varchar(20) NOT NULL,
    rtlcode      varchar(20) NOT NULL,
    item_id      varchar(20) NOT NULL,
    item_class   varchar(100),
    sub_class    varchar(100),
    group_name   varchar(50),
    qty          integer NOT NULL DEFAULT 0,
    sample_qty   integer NOT NULL DEFAULT 0,
    landing_cost numeric(12,2),
    status       char(1) NOT NULL DEFAULT 'N',
    udt          timestamp DEFAULT now(),
    edate        timestamp DEFAULT now()
);

-- Sales representatives: one for each base (a distributor's ADDR2) and item group of an importer.
CREATE TABLE rinds.i_tbl_sr (
    sr_id      varchar(20) PRIMARY KEY,
    sr_name    varchar(100) NOT NULL,
    base_name  varchar(100) NOT NULL,
    imp_code   varchar(20) NOT NULL,
    group_name varchar(50) NOT NULL
);

-- The SS that a user who is not an admin may work for.
CREATE TABLE rinds.i_tbl_permsn (
    userid varchar(30) NOT NULL,
    ss     varchar(20) NOT NULL
);

-- Users of the sign-in page.
CREATE TABLE rinds.i_tbl_user (
    userid       varchar(30) PRIMARY KEY,
    password     varchar(100) NOT NULL,
    user_name    varchar(100) NOT NULL,
    user_type    varchar(20) NOT NULL,
    prms         char(1) NOT NULL DEFAULT 'N',
    country_code varchar(20) NOT NULL,
    countryid    varchar(10) NOT NULL,
    manager_name varchar(100)
);

-- Stock of each importer (v_imp) and distributor (v_dist) by item, valued at the importer landing price.
CREATE VIEW rinds.v_imp AS
SELECT ip.importer_code, im.company, im.item_code, im.item_name, im.unit, s.qty,
       s.qty * im.imp_land_price AS value
  FROM rinds.i_tbl_stk s
  JOIN rinds.i_tbl_importer ip ON ip.importer_code = s.impcode
  JOIN rinds.i_tbl_item_master im ON im.item_code = s.item_id AND im.country_code = ip.country_code
 WHERE s.trntype = 'NR';

CREATE VIEW rinds.v_dist AS
SELECT dt.dist_code, im.company, im.item_code, im.item_name, im.unit, s.qty,
       s.qty * im.imp_land_price AS value
  FROM rinds.i_tbl_stk s
  JOIN rinds.i_tbl_dist dt ON dt.dist_code = s.impcode
  JOIN rinds.i_tbl_item_master im ON im.item_code = s.item_id AND im.country_code = dt.country_code
 WHERE s.trntype = 'NR';

-- Sales: the posted importer transfers out. LC is the importer's location code, IC its code;
-- value is quantity x landing cost / 1000, as the sales reports show it.
CREATE VIEW rinds.v_impwisesales AS
SELECT ip.country_code AS lc, ip.importer_code AS ic, ip.importer_name,
       sum(io.qty) AS qty, round(sum(io.qty * io.landing_cost) / 1000, 2) AS value
  FROM rinds.i_tbl_imptrn_out io
  JOIN rinds.i_tbl_importer ip ON ip.importer_code = io.impcode
 WHERE io.status = 'Y'
 GROUP BY ip.country_code, ip.importer_code, ip.importer_name;

CREATE VIEW rinds.v_srwisesales AS
SELECT ip.country_code AS lc, ip.importer_code AS ic, sr.base_name, sr.group_name, sr.sr_id, sr.sr_name,
       sum(io.qty) AS qty, round(sum(io.qty * io.landing_cost) / 1000, 2) AS value
  FROM rinds.i_tbl_imptrn_out io
  JOIN rinds.i_tbl_dist dt ON dt.dist_code = io.impoutcodedi
  JOIN rinds.i_tbl_sr sr ON sr.base_name = dt.addr2 AND sr.imp_code = io.impcode AND sr.group_name = io.group_name
  JOIN rinds.i_tbl_importer ip ON ip.importer_code = io.impcode
 WHERE io.status = 'Y'
 GROUP BY ip.country_code, ip.importer_code, sr.base_name, sr.group_name, sr.sr_id, sr.sr_name;

CREATE VIEW rinds.v_srwisesummary AS
SELECT lc, ic, base_name, sr_id, sr_name, sum(qty) AS qty, sum(value) AS value
  FROM rinds.v_srwisesales
 GROUP BY lc, ic, base_name, sr_id, sr_name;

CREATE VIEW rinds.v_distwisesales AS
SELECT ip.country_code AS lc, ip.importer_code AS ic, dt.dist_code, dt.dist_name AS distributor_name,
       sum(io.qty) AS qty, round(sum(io.qty * io.landing_cost) / 1000, 2) AS value
  FROM rinds.i_tbl_imptrn_out io
  JOIN rinds.i_tbl_dist dt ON dt.dist_code = io.impoutcodedi
  JOIN rinds.i_tbl_importer ip ON ip.importer_code = io.impcode
 WHERE io.status = 'Y'
 GROUP BY ip.country_code, ip.importer_code, dt.dist_code, dt.dist_name;
