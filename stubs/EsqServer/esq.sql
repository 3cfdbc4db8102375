-- Stand-in for the MilaNix ESQ server: schema and small seed data for its SQLite database.
-- Run on an attached database named esq. All guids are INTEGER PRIMARY KEY; dtg values are
-- milliseconds since 1970 UTC.

CREATE TABLE esq.staff (guid INTEGER PRIMARY KEY, profile_id TEXT, password TEXT, first_name TEXT,
  last_name TEXT, email TEXT, phone TEXT, cell TEXT, state_bar TEXT, address TEXT, address2 TEXT,
  city TEXT, state TEXT, zip TEXT, employee_number TEXT, title TEXT, access_areas TEXT);
CREATE TABLE esq.grp (guid INTEGER PRIMARY KEY, name TEXT);
CREATE TABLE esq.staff_grp (guid INTEGER PRIMARY KEY, staff_guid INTEGER, group_guid INTEGER);
CREATE TABLE esq.server (guid INTEGER PRIMARY KEY, product TEXT, version TEXT);
CREATE TABLE esq.staff_calendar (guid INTEGER PRIMARY KEY, staff_guid INTEGER, staff_calendar_type TEXT, name TEXT);
CREATE TABLE esq.event (guid INTEGER PRIMARY KEY, staff_calendar_guid INTEGER, staff_guid INTEGER,
  link_table TEXT, link_guid INTEGER, subject TEXT, start_dtg INTEGER, end_dtg INTEGER);
CREATE TABLE esq.record_type (guid INTEGER PRIMARY KEY, link_table TEXT, name TEXT);
CREATE TABLE esq.record_subtype (guid INTEGER PRIMARY KEY, record_type_guid INTEGER, name TEXT);
CREATE TABLE esq.division (guid INTEGER PRIMARY KEY, name TEXT, phone TEXT);
CREATE TABLE esq.organization (guid INTEGER PRIMARY KEY, name TEXT, address TEXT, city TEXT, state TEXT, zip TEXT, phone TEXT);
CREATE TABLE esq.matter (guid INTEGER PRIMARY KEY, matter_number TEXT, name TEXT, record_type_guid INTEGER,
  division_guid INTEGER, description TEXT, open_date TEXT, status TEXT, staff_guid INTEGER);
CREATE TABLE esq.contact (guid INTEGER PRIMARY KEY, first_name TEXT, middle_name TEXT, last_name TEXT,
  invoice_name TEXT, email TEXT, phone TEXT, address TEXT, city TEXT, state TEXT, zip TEXT);
CREATE TABLE esq.contact_list (guid INTEGER PRIMARY KEY, contact_guid INTEGER, link_table TEXT, link_guid INTEGER, record_type_guid INTEGER);
CREATE TABLE esq.form (guid INTEGER PRIMARY KEY, link_table TEXT, link_guid INTEGER, name TEXT, notes TEXT);
CREATE TABLE esq.contract (guid INTEGER PRIMARY KEY, matter_guid INTEGER, contract_number TEXT,
  record_type_guid INTEGER, amount REAL, start_date TEXT);
CREATE TABLE esq.custom_field (guid INTEGER PRIMARY KEY, link_table TEXT, record_type_guid INTEGER, name TEXT);
CREATE TABLE esq.custom_value (guid INTEGER PRIMARY KEY, custom_field_guid INTEGER, link_guid INTEGER, value TEXT);
CREATE TABLE esq.attachment (guid INTEGER PRIMARY KEY, link_table TEXT, link_guid INTEGER, file_name TEXT,
  file_index_name TEXT, description TEXT, staff_guid INTEGER, private TEXT, dtg INTEGER, checkin_dtg INTEGER,
  record_type_guid INTEGER, record_subtype_guid INTEGER, bates_stamp TEXT, revision_attachment_guid INTEGER,
  revision_attachment_name TEXT, draft_copy TEXT);
CREATE TABLE esq.doc_template (guid INTEGER PRIMARY KEY, name TEXT, record_type_guid INTEGER, staff_guid INTEGER, dtg INTEGER);

INSERT INTO esq.staff VALUES
 (1, 'alice', 'alice-pw', 'Alice', 'Archer', 'alice@example.com', '555-0101', '555-0201', 'SB-1001',
  '1 Main Street', 'Suite 100', 'Springfield', 'IL', '62701', 'E-001', 'Partner', ''),
 (2, 'bob', 'bob-pw', 'Bob', 'Baker', 'bob@example.com', '555-0102', '555-0202', 'SB-1002',
  '1 Main Street', 'Suite 200', 'Springfield', 'IL', '62701', 'E-002', 'Associate', 'matters:Y;wordtemplates:N');
INSERT INTO esq.grp VALUES (1, 'Super User'), (2, 'Staff');
INSERT INTO esq.staff_grp VALUES (1, 1, 1), (2, 2, 2);
INSERT INTO esq.server VALUES (1, 'Practice2.0', '1.9.2');
INSERT INTO esq.staff_calendar VALUES (1, 0, 'SYS', 'Work'), (2, 1, 'USR', 'Alice');

INSERT INTO esq.record_type VALUES
 (1, 'doc', 'Correspondence'), (2, 'doc', 'Pleading'),
 (3, 'mat', 'Litigation'), (4, 'mat', 'Estate Planning'),
 (5, 'rct', 'Client'), (6, 'rct', 'Opposing Counsel'),
 (7, 'ctd', 'Service Agreement'), (8, 'rct', 'Beneficiary');
INSERT INTO esq.record_subtype VALUES (1, 1, 'Letter'), (2, 1, 'Memo');

INSERT INTO esq.division VALUES (1, 'Litigation Group', '555-0300');
INSERT INTO esq.organization VALUES (1, 'Archer & Baker LLP', '1 Main Street', 'Springfield', 'IL', '62701', '555-0100');

INSERT INTO esq.matter VALUES
 (1, '2026-001', 'Smith v. Jones', 3, 1, 'Contract dispute', '2026-01-02', 'Open', 1),
 (2, '2026-002', 'Estate of Brown', 4, 1, 'Will and trust', '2026-01-03', 'Open', 2);
INSERT INTO esq.contact VALUES
 (1, 'John', 'Q', 'Smith', '', 'john.smith@example.com', '555-1001', '10 Oak Lane', 'Springfield', 'IL', '62702'),
 (2, 'Mary', NULL, 'Jones', '', 'mary.jones@example.com', '555-1002', '20 Elm Road', 'Springfield', 'IL', '62703'),
 (3, 'Robert', NULL, 'Brown', '', 'robert.brown@example.com', '555-1003', '30 Pine Court', 'Shelbyville', 'IL', '62565');
INSERT INTO esq.contact_list VALUES (1, 1, 'mat', 1, 5), (2, 2, 'mat', 1, 6), (3, 3, 'mat', 2, 5), (4, 3, 'mat', 2, 8);
INSERT INTO esq.form VALUES (1, 'mat', 1, 'Intake Form', 'Client intake, first meeting');
INSERT INTO esq.contract VALUES (1, 1, 'SA-100', 7, 1500.5, '2026-01-15');
INSERT INTO esq.custom_field VALUES (1, 'mat', 3, 'court'), (2, 'ctd', 7, 'term_months');
INSERT INTO esq.custom_value VALUES (1, 1, 1, 'Superior Court of Sangamon County'), (2, 2, 1, '12');
INSERT INTO esq.event VALUES
 (1, 2, 1, 'mat', 1, 'Initial hearing', 1770714000000, 1770717600000);

INSERT INTO esq.attachment VALUES
 (1, 'mat', 1, '20260105093000000~Engagement Letter.docx~~alice~.docx', 'Engagement Letter.docx',
  'Engagement letter', 1, 'N', 1767605400000, 1767605400000, 1, 1, NULL, NULL, NULL, NULL),
 (2, 'mat', 1, '20260110140000000~Engagement Letter.docx~~alice~.docx', 'Engagement Letter.docx',
  'Engagement letter, revision 1', 1, 'N', 1768053600000, 1768053600000, 1, 1, NULL, 1, 'Engagement Letter.docx', NULL),
 (3, 'mat', 1, '20260112160000000~Engagement Letter.docx~~bob~.docx', 'Engagement Letter.docx',
  'Engagement letter, revision 2', 2, 'N', 1768233600000, NULL, 1, 1, NULL, 1, 'Engagement Letter.docx', NULL),
 (4, 'mat', 1, 'EML20260106100000000~Settlement email.eml~~alice~.eml', 'Settlement email.eml',
  'Settlement email', 1, 'N', 1767693600000, NULL, 1, NULL, NULL, 0, NULL, NULL),
 (5, 'mat', 2, '20260107110000000~Estate memo.docx~~bob~.docx', 'Estate memo.docx',
  'Estate planning memo', 2, 'N', 1767783600000, NULL, 1, 2, NULL, NULL, NULL, NULL),
 (6, 'crt', 1, '20260115120000000~Service agreement.docx~~alice~.docx', 'Service agreement.docx',
  'Signed service agreement', 1, 'N', 1768478400000, 1768478400000, 1, 1, 'AB000001', NULL, NULL, NULL);

INSERT INTO esq.doc_template VALUES
 (1, 'Engagement Template.odt', 1, 1, 1764576000000),
 (2, 'Pleading Template.odt', 2, 1, 1764662400000);
