-- Sample ERP data for the SQL Server stand-in (stubs/sqlserver.py), used by the README's start.
INSERT INTO ArticleGroup VALUES (10), (20);
INSERT INTO ArticleGroupDescription VALUES (10, 'n', 'Handschoenen'), (10, 'd', 'Handschuhe'), (20, 'E', 'Safety shoes');
INSERT INTO Article VALUES (1001, 'GLOVE-01'), (1002, 'SHOE-02');
INSERT INTO ArticleGroupArticle VALUES (10, 1001), (20, 1002);
INSERT INTO ArticleDescription VALUES
    (1001, 'n', 'Werkhandschoen van leder', 'Werkhandschoen', 'Leder'),
    (1001, 'd', 'Arbeitshandschuh, Größe 10', 'Arbeitshandschuh', 'Leder'),
    (1002, 'f', 'Chaussure de sécurité', 'Chaussure', NULL);
INSERT INTO ArticleComposition VALUES (1001, '100% leather');
INSERT INTO ArticleSize VALUES (1001, '10'), (1002, '42');
INSERT INTO ArticleNorm VALUES (1001, 'e', 'EN 388');
INSERT INTO ArticleScope VALUES (1002, 'n', 'Bouw');
