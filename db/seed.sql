-- A small site: logins match the sign-in stand-in's list (stubs/AuthenticationService).
INSERT INTO domint_Users (Id, Login, DisplayName, IsSystemAdministrator) VALUES
  (1, 'admin', 'System Administrator', TRUE),
  (2, 'areaadmin', 'Area Administrator', FALSE),
  (3, 'user', 'Plain User', FALSE);

INSERT INTO domint_Areas (Id, Title, Position) VALUES
  (1, 'Home', 1),
  (2, 'News', 2);

INSERT INTO domint_AreaAdministrators (AreaId, UserId) VALUES (2, 2);

-- Page 1 is the appSettings DefaultPageId.
INSERT INTO domint_ContentPages (Id, AreaId, ParentId, Title, ContentTemplate, TopGraphicPath, FooterContent, Position) VALUES
  (1, 1, NULL, 'Home', 'OneColumn.ascx', '/Images/home_graphic.jpg', '<p>Home area footer</p>', 0),
  (2, 1, 1, 'Welcome', 'OneColumn.ascx', NULL, NULL, 1),
  (3, 2, NULL, 'News', 'OneColumn.ascx', NULL, NULL, 0),
  (4, 2, 3, 'Latest news', 'TwoColumn.ascx', NULL, NULL, 1),
  (5, 2, 3, 'Archive', 'OneColumn.ascx', NULL, NULL, 2),
  (6, 2, 4, 'Events', 'OneColumn.ascx', NULL, NULL, 1);

INSERT INTO domint_ContentPageSections (PageId, SectionName, SectionContent) VALUES
  (1, 'ColumnOne', '<p>Welcome to the home page.</p>'),
  (2, 'ColumnOne', '<p>This site is run by the <b>content team</b>.</p>'),
  (3, 'ColumnOne', '<p>News of the company.</p>'),
  (4, 'ColumnOne', '<p>The new office opens in spring.</p>'),
  (4, 'ColumnTwo', '<p>Contact the office team.</p>'),
  (5, 'ColumnOne', '<p>Older news.</p>'),
  (6, 'ColumnOne', '<p>Coming events.</p>');
