-- Tables of the CmsDb database, as the records in src/Data describe them.
DROP TABLE IF EXISTS domint_Users, domint_Areas, domint_ContentPages, domint_ContentPageSections, domint_AreaAdministrators;

CREATE TABLE domint_Users (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Login VARCHAR(100) NOT NULL,
  DisplayName VARCHAR(100) NOT NULL,
  IsSystemAdministrator BOOLEAN NOT NULL
);

CREATE TABLE domint_Areas (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Title VARCHAR(100) NOT NULL,
  Position INT NOT NULL DEFAULT 0
);

CREATE TABLE domint_ContentPages (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AreaId INT NULL,
  ParentId INT NULL,
  Title VARCHAR(100) NOT NULL,
  ContentTemplate VARCHAR(100) NOT NULL,
  TopGraphicPath VARCHAR(255) NULL,
  FooterContent LONGTEXT NULL,
  Position INT NOT NULL DEFAULT 0,
  IsDeleted BOOLEAN NOT NULL DEFAULT FALSE
);

CREATE TABLE domint_ContentPageSections (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PageId INT NOT NULL,
  SectionName VARCHAR(50) NOT NULL,
  SectionContent LONGTEXT NOT NULL,
  IsDeleted BOOLEAN NOT NULL DEFAULT FALSE
);

CREATE TABLE domint_AreaAdministrators (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AreaId INT NOT NULL,
  UserId INT NOT NULL
);
