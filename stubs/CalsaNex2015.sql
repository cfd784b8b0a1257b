-- Stand-in for the shop's ERP database (MySQL, CalsaNex2015): the two tables that FashionDbService reads,
-- the app's user and a few sample models. Colours are stored as "code█name", as the query expects.
CREATE DATABASE IF NOT EXISTS CalsaNex2015 CHARACTER SET utf8mb4;
USE CalsaNex2015;

DROP TABLE IF EXISTS items, invoicesdet;
CREATE TABLE items (
    ItemId     VARCHAR(20) PRIMARY KEY,
    ItemString VARCHAR(200),
    Barcode    VARCHAR(50),
    ItemParent VARCHAR(20),
    Prop3      VARCHAR(50),
    Prop5      VARCHAR(50)
);
CREATE TABLE invoicesdet (
    id        INT AUTO_INCREMENT PRIMARY KEY,
    theitemid VARCHAR(20),
    Color     VARCHAR(100),
    size      VARCHAR(20),
    price     DECIMAL(12,2),
    quantity  DECIMAL(12,2)
);

INSERT INTO items VALUES
    ('M1001', 'فستان سهرة مطرز', 'INV1001', '', 'سهرة',  'A'),
    ('M1002', 'فستان صيفي',      'INV1002', '', 'صيفي',  'B'),
    ('M2001', 'عباية كلاسيك',    'INV2001', '', 'عبايات', 'A'),
    ('M2002', 'بلوزة حرير',      'INV2002', '', 'بلوزات', 'C');

INSERT INTO invoicesdet (theitemid, Color, size, price, quantity) VALUES
    ('M1001', '01█أحمر', 'M', 250.00, 2),
    ('M1001', '01█أحمر', 'M', 275.00, 3),
    ('M1001', '01█أحمر', 'L', 250.00, 1),
    ('M1001', '02█أسود', 'M', 260.00, 4),
    ('M1002', '03█أبيض', 'S', 120.00, 6),
    ('M1002', '04█أزرق', 'M', 125.00, 2),
    ('M2001', '02█أسود', 'XL', 300.00, 1);

CREATE USER IF NOT EXISTS 'elnora'@'localhost' IDENTIFIED BY 'elnora';
CREATE USER IF NOT EXISTS 'elnora'@'127.0.0.1' IDENTIFIED BY 'elnora';
GRANT SELECT ON CalsaNex2015.* TO 'elnora'@'localhost', 'elnora'@'127.0.0.1';
