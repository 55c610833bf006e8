-- The site's database (SQLite).
CREATE TABLE acount (id INTEGER PRIMARY KEY, username TEXT, password TEXT, fname TEXT, lname TEXT);
CREATE TABLE Questions (id INTEGER PRIMARY KEY, question TEXT, userId INTEGER, questionDate DATETIME, reply INTEGER, anon_user TEXT);
CREATE TABLE Answers (id INTEGER PRIMARY KEY, answer TEXT, questionId INTEGER);
