-- Schema of the talvaria database (PostgreSQL). Every site (the center, client_id 1, and each client)
-- uses the same DDL: the broadcast files are moved between sites with COPY, which is positional.
-- Flags are integer 0/1, ids bigint (new ids come from the sequences, x10 on the center, x10+1 elsewhere).

CREATE SEQUENCE sequence_user_id;
CREATE SEQUENCE sequence_client_group_id;
CREATE SEQUENCE sequence_client_id;
CREATE SEQUENCE sequence_group_id;
CREATE SEQUENCE sequence_viewer_id;
CREATE SEQUENCE sequence_program_id;
CREATE SEQUENCE sequence_content_id;
CREATE SEQUENCE sequence_telop_id;
CREATE SEQUENCE sequence_program_schedule_id;
CREATE SEQUENCE sequence_telop_schedule_id;
CREATE SEQUENCE sequence_playlog_id;

CREATE TABLE M_SYSTEM_CONFIG (
    config_key text PRIMARY KEY,
    config_value text NOT NULL
);

CREATE TABLE M_USER (
    user_id bigint PRIMARY KEY,
    user_name text,
    user_password text,
    client_id bigint,
    user_grant integer NOT NULL DEFAULT 0
);

CREATE TABLE M_CLIENT_GROUP (
    client_group_id bigint PRIMARY KEY,
    client_group_name text,
    delete_flag integer NOT NULL DEFAULT 0
);

CREATE TABLE M_CLIENT (
    client_id bigint PRIMARY KEY,
    client_name text,
    client_group_id bigint,
    delete_flag integer NOT NULL DEFAULT 0
);

CREATE TABLE M_GROUP (
    group_id bigint PRIMARY KEY,
    group_name text,
    client_id bigint,
    delete_flag integer NOT NULL DEFAULT 0
);

CREATE TABLE M_VIEWER (
    viewer_id bigint PRIMARY KEY,
    client_id bigint,
    group_id bigint,
    viewer_name text,
    viewer_address text,
    status integer,
    delete_flag integer NOT NULL DEFAULT 0
);

CREATE TABLE D_PROGRAM (
    program_id bigint PRIMARY KEY,
    program_name text,
    client_id bigint,
    interrupt_flag integer NOT NULL DEFAULT 0,
    emergency_flag integer NOT NULL DEFAULT 0,
    stop_flag integer NOT NULL DEFAULT 0,
    random_flag integer NOT NULL DEFAULT 0
);

CREATE TABLE D_CONTENT (
    content_id bigint PRIMARY KEY,
    program_id bigint,
    content_kind_id integer,
    content_order integer,
    content_playtime integer,
    content_data_1 text,
    content_data_2 text,
    content_data_3 text,
    content_data_4 text,
    content_data_5 text
);

CREATE TABLE D_TELOP (
    telop_id bigint PRIMARY KEY,
    telop_name text,
    client_id bigint,
    telop_text text,
    font_name text,
    font_size integer,
    back_color integer,
    font_color integer,
    scroll_speed integer,
    interrupt_flag integer NOT NULL DEFAULT 0,
    blink_flag integer NOT NULL DEFAULT 0
);

CREATE TABLE D_PROGRAM_SCHEDULE (
    program_schedule_id bigint PRIMARY KEY,
    program_id bigint,
    client_id bigint,
    start_date date,
    end_date date,
    start_time timestamp,
    end_time timestamp,
    sunday integer NOT NULL DEFAULT 0,
    monday integer NOT NULL DEFAULT 0,
    tuesday integer NOT NULL DEFAULT 0,
    wednesday integer NOT NULL DEFAULT 0,
    thursday integer NOT NULL DEFAULT 0,
    friday integer NOT NULL DEFAULT 0,
    saturday integer NOT NULL DEFAULT 0,
    priority integer
);

CREATE TABLE D_PROGRAM_SCHEDULE_DAY (
    program_schedule_id bigint,
    schedule_date date,
    PRIMARY KEY (program_schedule_id, schedule_date)
);

CREATE TABLE L_PROGRAM_SCHEDULE_VIEWER (
    program_schedule_id bigint,
    viewer_id bigint,
    PRIMARY KEY (program_schedule_id, viewer_id)
);

CREATE TABLE D_TELOP_SCHEDULE (
    telop_schedule_id bigint PRIMARY KEY,
    telop_id bigint,
    client_id bigint,
    telop_align integer,
    start_date date,
    end_date date,
    start_time timestamp,
    end_time timestamp,
    sunday integer NOT NULL DEFAULT 0,
    monday integer NOT NULL DEFAULT 0,
    tuesday integer NOT NULL DEFAULT 0,
    wednesday integer NOT NULL DEFAULT 0,
    thursday integer NOT NULL DEFAULT 0,
    friday integer NOT NULL DEFAULT 0,
    saturday integer NOT NULL DEFAULT 0,
    priority integer
);

CREATE TABLE D_TELOP_SCHEDULE_DAY (
    telop_schedule_id bigint,
    schedule_date date,
    PRIMARY KEY (telop_schedule_id, schedule_date)
);

CREATE TABLE L_TELOP_SCHEDULE_VIEWER (
    telop_schedule_id bigint,
    viewer_id bigint,
    PRIMARY KEY (telop_schedule_id, viewer_id)
);

CREATE TABLE D_PLAYLOG (
    playlog_id bigint PRIMARY KEY,
    client_id bigint,
    viewer_id bigint,
    program_name text,
    content_data text,
    start_time timestamp,
    end_time timestamp,
    play_seconds integer
);

CREATE TABLE D_OPERATIONLOG (
    client_id bigint,
    client_name text,
    user_id bigint,
    user_name text,
    operation text,
    operation_detail text,
    operation_datetime timestamp,
    operation_result integer
);

CREATE TABLE D_BROADCAST_LOG (
    broadcast_datetime timestamp,
    viewer_id bigint,
    note text
);

-- Staging tables of the client's import (COPY FROM the center's files).
CREATE TABLE TEMP_M_USER (LIKE M_USER);
CREATE TABLE TEMP_M_CLIENT (LIKE M_CLIENT);
CREATE TABLE TEMP_M_GROUP (LIKE M_GROUP);
CREATE TABLE TEMP_M_VIEWER (LIKE M_VIEWER);
CREATE TABLE TEMP_D_PROGRAM (LIKE D_PROGRAM);
CREATE TABLE TEMP_D_CONTENT (LIKE D_CONTENT);
CREATE TABLE TEMP_D_TELOP (LIKE D_TELOP);
CREATE TABLE TEMP_D_PROGRAM_SCHEDULE (LIKE D_PROGRAM_SCHEDULE);
CREATE TABLE TEMP_D_TELOP_SCHEDULE (LIKE D_TELOP_SCHEDULE);
CREATE TABLE TEMP_L_PROGRAM_SCHEDULE_VIEWER (LIKE L_PROGRAM_SCHEDULE_VIEWER);
CREATE TABLE TEMP_L_TELOP_SCHEDULE_VIEWER (LIKE L_TELOP_SCHEDULE_VIEWER);

-- Priority: 1 Stop, 2 Emergency, 3 InterruptServer, 4 InterruptClient, 5 LockServer, 6 NormalServer, 7 NormalClient.
CREATE VIEW V_GROUP AS SELECT * FROM M_GROUP WHERE delete_flag = 0;
CREATE VIEW V_VIEWER AS SELECT * FROM M_VIEWER WHERE delete_flag = 0;
CREATE VIEW V_NORMAL_PROGRAM AS SELECT * FROM D_PROGRAM WHERE interrupt_flag = 0 AND emergency_flag = 0 AND stop_flag = 0;
CREATE VIEW V_INTERRUPT_PROGRAM AS SELECT * FROM D_PROGRAM WHERE interrupt_flag = 1;
CREATE VIEW V_INTERRUPT_STOP_PROGRAM AS SELECT * FROM D_PROGRAM WHERE interrupt_flag = 1 OR stop_flag = 1;
CREATE VIEW V_NORMAL_TELOP AS SELECT * FROM D_TELOP WHERE interrupt_flag = 0;
CREATE VIEW V_INTERRUPT_TELOP AS SELECT * FROM D_TELOP WHERE interrupt_flag = 1;
CREATE VIEW V_NORMAL_PROGRAM_SCHEDULE AS SELECT * FROM D_PROGRAM_SCHEDULE WHERE priority IN (5, 6, 7);
CREATE VIEW V_INTERRUPT_PROGRAM_SCHEDULE AS SELECT * FROM D_PROGRAM_SCHEDULE WHERE priority IN (3, 4);
CREATE VIEW V_STOP_PROGRAM_SCHEDULE AS SELECT * FROM D_PROGRAM_SCHEDULE WHERE priority = 1;
CREATE VIEW V_EMERGENCY_PROGRAM_SCHEDULE AS SELECT * FROM D_PROGRAM_SCHEDULE WHERE priority = 2;
CREATE VIEW V_INTERRUPT_STOP_PROGRAM_SCHEDULE AS SELECT * FROM D_PROGRAM_SCHEDULE WHERE priority IN (1, 3, 4);
CREATE VIEW V_NORMAL_TELOP_SCHEDULE AS SELECT * FROM D_TELOP_SCHEDULE WHERE priority IN (5, 6, 7);
CREATE VIEW V_INTERRUPT_TELOP_SCHEDULE AS SELECT * FROM D_TELOP_SCHEDULE WHERE priority IN (3, 4);

-- The rows a site needs to start: this is the center (client_id 1); a client site sets its own client_id.
INSERT INTO M_SYSTEM_CONFIG (config_key, config_value) VALUES
    ('client_id', '1'),
    ('root_path', '/tmp/talvaria/root'),
    ('anonymous_login', '0'),
    ('minimum_schedule_seconds', '60');
INSERT INTO M_CLIENT_GROUP (client_group_id, client_group_name, delete_flag) VALUES (1, 'CENTER GROUP', 0);
INSERT INTO M_CLIENT (client_id, client_name, client_group_id, delete_flag) VALUES (1, 'CENTER', 1, 0);
INSERT INTO M_USER (user_id, user_name, user_password, client_id, user_grant) VALUES (1, 'admin', 'admin', 1, 1);
