-- EventScavenger database (PostgreSQL). Run in an empty database, e.g.:
--   createdb eventscavenger && psql -d eventscavenger -f EventScavenger.sql
-- A collector service (not part of this program) polls the enabled machine logs and writes
-- event_entries; the viewer reads the events and edits the machine logs.

CREATE TABLE collectors (
    collector_id serial PRIMARY KEY,
    name varchar(255) NOT NULL UNIQUE
);

CREATE TABLE poll_filters (
    poll_filter_id serial PRIMARY KEY,
    name varchar(255) NOT NULL UNIQUE
);

-- enabled: polled by its collector; db_import_enabled: imported from another database.
CREATE TABLE machine_logs (
    machine_log_id serial PRIMARY KEY,
    machine varchar(255) NOT NULL,
    log_name varchar(255) NOT NULL,
    collector_id int NOT NULL REFERENCES collectors,
    poll_filter_id int REFERENCES poll_filters,
    last_poll_time timestamp NOT NULL,
    poll_frequency int NOT NULL,
    max_entry_count int NOT NULL,
    enabled boolean NOT NULL,
    db_import_enabled boolean NOT NULL,
    db_import_server varchar(255) NOT NULL DEFAULT '',
    db_import_database varchar(255) NOT NULL DEFAULT '',
    UNIQUE (machine, log_name)
);

-- event_type: Error, Warning, Information, SuccessAudit or FailureAudit.
CREATE TABLE event_entries (
    event_entry_id bigserial PRIMARY KEY,
    machine_log_id int NOT NULL REFERENCES machine_logs,
    event_type varchar(20) NOT NULL,
    time_generated timestamp NOT NULL,
    source_name varchar(255) NOT NULL,
    event_id int NOT NULL,
    repeat int NOT NULL DEFAULT 1,
    user_name varchar(255) NOT NULL DEFAULT '',
    message text NOT NULL DEFAULT ''
);

CREATE INDEX event_entries_time ON event_entries (time_generated);
