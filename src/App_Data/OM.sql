-- The order-management database.
CREATE TABLE OrderMessages (
    MessageId INTEGER PRIMARY KEY,
    UserCode TEXT NOT NULL,
    UserId INTEGER NOT NULL,
    MessageTime TEXT NOT NULL,
    OrderNo TEXT,
    Status TEXT,
    Message TEXT
);
