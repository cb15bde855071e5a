CREATE TABLE IF NOT EXISTS restriction_items (
    id serial PRIMARY KEY,
    request_date timestamp NOT NULL,
    extension varchar NOT NULL,
    disable_external boolean NOT NULL,
    execution_date timestamp NULL
);
