-- The stored procedures that src/Data/SPs.cs calls.
DROP PROCEDURE IF EXISTS domint_usp_GetSearchResults;
DROP PROCEDURE IF EXISTS domint_usp_DeleteContentPageChildTree;
DROP PROCEDURE IF EXISTS domint_usp_UpdateAreasForContentPageChildTree;

DELIMITER //

-- Live pages whose title or live section content holds the text: one row per live section.
CREATE PROCEDURE domint_usp_GetSearchResults(IN searchText VARCHAR(1000))
BEGIN
  SELECT p.Id AS PageId, p.Title, IFNULL(s.SectionContent, '') AS SectionContent
  FROM domint_ContentPages p
  LEFT JOIN domint_ContentPageSections s ON s.PageId = p.Id AND s.IsDeleted = FALSE
  WHERE p.IsDeleted = FALSE
    AND (p.Title LIKE CONCAT('%', searchText, '%') OR s.SectionContent LIKE CONCAT('%', searchText, '%'))
  ORDER BY p.Id, s.Id;
END //

-- Flags every descendant of the page, and their sections, deleted.
CREATE PROCEDURE domint_usp_DeleteContentPageChildTree(IN pageId INT)
BEGIN
  UPDATE domint_ContentPages p
  JOIN (WITH RECURSIVE tree AS (
          SELECT Id FROM domint_ContentPages WHERE ParentId = pageId
          UNION SELECT c.Id FROM domint_ContentPages c JOIN tree t ON c.ParentId = t.Id)
        SELECT Id FROM tree) d ON d.Id = p.Id
  LEFT JOIN domint_ContentPageSections s ON s.PageId = p.Id
  SET p.IsDeleted = TRUE, s.IsDeleted = TRUE;
END //

-- Puts every descendant of the page into the area.
CREATE PROCEDURE domint_usp_UpdateAreasForContentPageChildTree(IN pageId INT, IN areaId INT)
BEGIN
  UPDATE domint_ContentPages p
  JOIN (WITH RECURSIVE tree AS (
          SELECT Id FROM domint_ContentPages WHERE ParentId = pageId
          UNION SELECT c.Id FROM domint_ContentPages c JOIN tree t ON c.ParentId = t.Id)
        SELECT Id FROM tree) d ON d.Id = p.Id
  SET p.AreaId = areaId;
END //

DELIMITER ;
