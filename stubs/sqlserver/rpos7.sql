-- Stand-in RPOS7 database of the point-of-sale program (SQLite, loaded by server.py when its file is missing):
-- the tables that OBDANEX and the MasterImportTool stand-in read and write, with a few rows.
CREATE TABLE med_tax_mast (mtm_tax_code INTEGER PRIMARY KEY, mtm_tax_name TEXT, mtm_tngst_rate REAL);
INSERT INTO med_tax_mast VALUES (1, 'VAT 0%', 0), (2, 'VAT 5%', 5), (3, 'VAT 12.5%', 12.5), (4, 'VAT 14.5%', 14.5);

CREATE TABLE med_category_dtl (mcd_cat_code INTEGER, mcd_cat_name TEXT, mcd_cat_aname TEXT);
INSERT INTO med_category_dtl VALUES
  (1, 'EMULSION', 'mih_category_2'), (1, '1 LTR', 'mih_category_3'), (1, 'WHITE', 'mih_category_4'), (1, 'INTERIOR', 'mih_category_6');

CREATE TABLE med_item_hdr (
  mih_item_code INTEGER PRIMARY KEY, mih_item_name TEXT, mih_alias TEXT, mih_vendor_code TEXT,
  mih_mrp REAL, mih_selling_price REAL, mih_purchase_price REAL,
  mih_saletax_code INTEGER, mih_purtax_code INTEGER,
  mih_category_2 INTEGER, mih_category_3 INTEGER, mih_category_4 INTEGER, mih_category_6 INTEGER);
INSERT INTO med_item_hdr VALUES
  (1, 'GENERAL ITEM', 'GENERAL', '0', 0, 0, 0, 3, 3, NULL, NULL, NULL, NULL),
  (2, 'EMULSION WHITE 1 LTR', 'EMW1', 'V1001', 450, 440, 380, 3, 3, 1, 1, 1, 1);

CREATE TABLE MED_SHADE_CARD (
  MSC_AUTOID INTEGER PRIMARY KEY, MSC_PARENT_ITEM_CODE INTEGER, MSC_SEARCH_ITEM_NAME TEXT, MSC_VIRTUAL_NAME TEXT,
  MSC_COL1 TEXT, MSC_COL2 TEXT, MSC_COL3 TEXT, MSC_COL4 TEXT, MSC_COL5 TEXT,
  MSC_COL6 TEXT, MSC_COL7 TEXT, MSC_COL8 TEXT, MSC_COL9 TEXT, MSC_COL10 TEXT,
  MSC_MRP REAL, MSC_MAX_RATE REAL, MSC_PUR_PRICE REAL, MSC_PURC_NET REAL, MSC_BASE_DPL REAL, MSC_COLOR_DPL REAL,
  MSC_BASE_MARGIN REAL, MSC_COLOR_MARGIN REAL, MSC_INV_QTY TEXT, MSC_ITEMHDR_PRODNAME TEXT,
  MSC_Base_Vendorcode TEXT, MSC_IsWoodpalette INTEGER);
INSERT INTO MED_SHADE_CARD VALUES
  (1, 2, 'EMULSION WHITE', 'WHITE', 'WHITE', '', '', '', '', '', '', '', '', '',
   450, 440, 380, 380, 0, 0, 0, 0, '1', 'EMULSION', 'V1001', 0);

CREATE TABLE AP_GDATA_VERHISTORY (
  GDATA_VERSION TEXT, GDATA_REVISION_DATE TEXT, GDATA_WITH_EFFECT_FROM TEXT,
  POS_COMPATIBLE_VERSION TEXT, REASON_FOR_GDATA_CHANGE TEXT, REMARKS_IF_ANY TEXT);

CREATE TABLE AP_IMPORT_STATUS (
  AP_ID INTEGER PRIMARY KEY AUTOINCREMENT, AP_VERSION TEXT, AP_BEGIN_TIME TEXT, AP_END_TIME TEXT,
  AP_TIME_TAKEN INTEGER, AP_STATUS TEXT, AP_MIT_STATUS TEXT);

-- Stand-in stored procedures: server.py runs BODY (one SQLite statement) for `exec NAME a, b, ...`
-- (or bare `NAME a, b, ...`) with :p1, :p2, ... bound to the arguments; OBJECT_ID finds them here.
CREATE TABLE stub_procedures (name TEXT PRIMARY KEY, body TEXT);
-- Proc_AP_ShadeMarginTaxRepost(tax %, product, shade, packing): a shade's selling price may not exceed its MRP.
INSERT INTO stub_procedures VALUES ('Proc_AP_ShadeMarginTaxRepost',
  'UPDATE MED_SHADE_CARD SET MSC_MAX_RATE = MSC_MRP WHERE MSC_MAX_RATE > MSC_MRP AND MSC_ITEMHDR_PRODNAME = :p2');
