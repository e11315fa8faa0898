-- 医院集团月报的数据库 yybb：表结构和第一批数据（密码为 MD5，123456）
SET NAMES utf8mb4;

-- 单位：SJBM 为上级单位编号，下级单位的编号以上级的编号开头
CREATE TABLE tbA01_UNITDEF (UNITNO varchar(50) PRIMARY KEY, UNITNAME varchar(100), PASSWORD varchar(50), SJBM int);
INSERT INTO tbA01_UNITDEF VALUES
('10', '集团总院', 'E10ADC3949BA59ABBE56E057F20F883E', 0),
('1001', '第一分院', 'E10ADC3949BA59ABBE56E057F20F883E', 10),
('1002', '第二分院', 'E10ADC3949BA59ABBE56E057F20F883E', 10),
('100101', '第一分院门诊部', 'E10ADC3949BA59ABBE56E057F20F883E', 1001),
('20', '独立医院', 'E10ADC3949BA59ABBE56E057F20F883E', 0);

-- 报表：TYPE 为 KJ（会计）、GL（管理）、CX（查询），CXTJ 为查询条件
CREATE TABLE tbA01_BGGL (NO varchar(50) PRIMARY KEY, NAME varchar(100), TYPE varchar(10), CXTJ varchar(100));
INSERT INTO tbA01_BGGL VALUES
('101', '资产负债表', 'KJ', NULL),
('102', '收入费用表', 'KJ', NULL),
('201', '成本分析表', 'GL', NULL),
('202', '科室收支表', 'GL', NULL),
('301', '项目收入查询', 'CX', '项目名称'),
('302', '病种成本查询', 'CX', NULL);

-- 报表文件（OWC 电子表格的 XML），标题在 A1
CREATE TABLE tbA01_TABLES (NO varchar(50) PRIMARY KEY, FILEDATA longblob);
INSERT INTO tbA01_TABLES SELECT NO, CONCAT('<?xml version="1.0"?><Workbook xmlns="urn:schemas-microsoft-com:office:spreadsheet"><Worksheet><Table><Row><Cell><Data>', NAME, '</Data></Cell></Row></Table></Worksheet></Workbook>') FROM tbA01_BGGL;

-- 报表不需要填写的单元格
CREATE TABLE tbA01_Tables_NoDataCell (NO varchar(50), CELL varchar(10));
INSERT INTO tbA01_Tables_NoDataCell SELECT NO, 'A1' FROM tbA01_BGGL UNION ALL SELECT NO, 'C3' FROM tbA01_BGGL;

-- 查询种类
CREATE TABLE tbYLXMBMDY (MC varchar(100));
INSERT INTO tbYLXMBMDY VALUES ('门诊收入'), ('住院收入'), ('药品收入');
