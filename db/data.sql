-- Sample data: one country (BD, COUNTRYID 1), two regions, two importers with bases, SS,
-- distributors and retailers, items, stock and the posted importer transfers of June 2026.

INSERT INTO rinds.i_tbl_location (locationcode, countrycode) VALUES ('BD', 'BD');

INSERT INTO rinds.i_tbl_rgnmaster (region_code, region_name, countryid) VALUES
 ('R1', 'Dhaka Region', '1'),
 ('R2', 'Chattogram Region', '1');

INSERT INTO rinds.i_tbl_zonemaster (zone_code, zone_name, region_code, countryid) VALUES
 ('Z1', 'Dhaka North', 'R1', '1'),
 ('Z2', 'Dhaka South', 'R1', '1'),
 ('Z3', 'Chattogram City', 'R2', '1');

INSERT INTO rinds.i_tbl_importer (importer_code, importer_name, addr1, addr2, addr3, contact_person, contact_number, email, taxno, region_code, zone_code, country_code, countryid) VALUES
 ('IMP01', 'Alpha Imports', 'House 12, Road 5', 'Gulshan', 'Dhaka 1212', 'Rahim Uddin', '01711000001', 'alpha@example.com', 'TAX-1001', 'R1', 'Z1', 'BD', '1'),
 ('IMP02', 'Beta Traders', '45 Agrabad C/A', 'Agrabad', 'Chattogram 4100', 'Karim Ahmed', '01811000002', 'beta@example.com', 'TAX-1002', 'R2', 'Z3', 'BD', '1'),
 ('IMP03', 'Gamma Supplies', '7 Motijheel C/A', 'Motijheel', 'Dhaka 1000', 'Salma Khatun', '01911000003', 'gamma@example.com', 'TAX-1003', 'R1', 'Z2', 'BD', '1');

INSERT INTO rinds.i_tbl_base (base_id, base_name, imp_code) VALUES
 ('B1', 'Mirpur', 'IMP01'),
 ('B2', 'Uttara', 'IMP01'),
 ('B3', 'Agrabad', 'IMP02'),
 ('B4', 'Halishahar', 'IMP02');

INSERT INTO rinds.i_tbl_ss (ss_code, ss_name, importer_code, country_code) VALUES
 ('SS01', 'Alpha Secondary Stockist', 'IMP01', 'BD'),
 ('SS02', 'Beta Secondary Stockist', 'IMP02', 'BD');

INSERT INTO rinds.i_tbl_dist (dist_code, dist_name, addr1, addr2, addr3, contact_person, contact_number, email, region_code, zone_code, importer_code, country_code, countryid, pan_card_no) VALUES
 ('D101', 'Mirpur Distribution', 'Section 10', 'Mirpur', 'Dhaka 1216', 'Jamal Hossain', '01712000101', 'd101@example.com', 'R1', 'Z1', 'IMP01', 'BD', '1', 'PAN101'),
 ('D102', 'Uttara Distribution', 'Sector 7', 'Uttara', 'Dhaka 1230', 'Kamal Hossain', '01712000102', 'd102@example.com', 'R1', 'Z1', 'IMP01', 'BD', '1', 'PAN102'),
 ('D201', 'Agrabad Distribution', 'Badamtoli', 'Agrabad', 'Chattogram 4100', 'Nasir Uddin', '01812000201', 'd201@example.com', 'R2', 'Z3', 'IMP02', 'BD', '1', 'PAN201'),
 ('D202', 'Halishahar Distribution', 'Block K', 'Halishahar', 'Chattogram 4216', 'Babul Mia', '01812000202', 'd202@example.com', 'R2', 'Z3', 'IMP02', 'BD', '1', 'PAN202');

INSERT INTO rinds.i_tbl_retl (retl_code, retl_name, addr1, addr2, addr3, contact_person, contact_number, email, region_code, zone_code, importer_code, dist_code, country_code, countryid, pan_card_no) VALUES
 ('RT1011', 'Mirpur Pharmacy', 'Road 1', 'Mirpur', 'Dhaka', 'Abdul Kader', '01713000001', 'rt1011@example.com', 'R1', 'Z1', 'IMP01', 'D101', 'BD', '1', 'PRT1011'),
 ('RT1012', 'Pallabi Medicine Corner', 'Road 3', 'Mirpur', 'Dhaka', 'Shafiq Islam', '01713000002', 'rt1012@example.com', 'R1', 'Z1', 'IMP01', 'D101', 'BD', '1', 'PRT1012'),
 ('RT1021', 'Uttara Drug House', 'Sector 4', 'Uttara', 'Dhaka', 'Monir Hasan', '01713000003', 'rt1021@example.com', 'R1', 'Z1', 'IMP01', 'D102', 'BD', '1', 'PRT1021'),
 ('RT2011', 'Agrabad Pharma', 'Road 9', 'Agrabad', 'Chattogram', 'Rafiq Ullah', '01813000001', 'rt2011@example.com', 'R2', 'Z3', 'IMP02', 'D201', 'BD', '1', 'PRT2011'),
 ('RT2021', 'Port Medicine Store', 'Port Road', 'Halishahar', 'Chattogram', 'Hanif Ali', '01813000002', 'rt2021@example.com', 'R2', 'Z3', 'IMP02', 'D202', 'BD', '1', 'PRT2021');

INSERT INTO rinds.i_item_class (class_code, class_name) VALUES
 ('C1', 'Antibiotic'),
 ('C2', 'Analgesic'),
 ('C3', 'Vitamin');

INSERT INTO rinds.i_tbl_item_master (item_code, item_name, country_code, company, unit, factor, item_class_code, sub_class_name, group_name, imp_land_price, dist_land_price, rtl_land_price) VALUES
 ('1001', 'Amoxicillin 500', 'BD', 'Acme Labs', 'Box', 10, 'C1', 'Penicillin', 'G1', 100.00, 110.00, 120.00),
 ('1002', 'Paracetamol 500', 'BD', 'Acme Labs', 'Strip', 12, 'C2', 'Antipyretic', 'G1', 20.00, 22.00, 25.00),
 ('1003', 'Ibuprofen 400', 'BD', 'Beacon Pharma', 'Strip', 10, 'C2', 'NSAID', 'G2', 30.00, 33.00, 36.00),
 ('1004', 'Vitamin C 250', 'BD', 'Beacon Pharma', 'Bottle', 1, 'C3', 'Water Soluble', 'G2', 15.00, 17.00, 19.00),
 ('1005', 'Cefixime 200', 'BD', 'Acme Labs', 'Box', 6, 'C1', 'Cephalosporin', 'G1', 80.00, 88.00, 95.00);

INSERT INTO rinds.i_tbl_stk (trntype, impcode, item_id, qty) VALUES
 ('NR', 'IMP01', '1001', 500), ('NR', 'IMP01', '1002', 800), ('NR', 'IMP01', '1003', 300),
 ('NR', 'IMP01', '1004', 400), ('NR', 'IMP01', '1005', 200),
 ('NR', 'IMP02', '1001', 350), ('NR', 'IMP02', '1002', 600), ('NR', 'IMP02', '1005', 150),
 ('NR', 'SS01', '1001', 60), ('NR', 'SS01', '1003', 40),
 ('NR', 'SS02', '1002', 90),
 ('NR', 'D101', '1001', 105), ('NR', 'D101', '1002', 50),
 ('NR', 'D102', '1003', 40), ('NR', 'D102', '1004', 60),
 ('NR', 'D201', '1001', 30), ('NR', 'D201', '1005', 20),
 ('NR', 'D202', '1002', 80);

-- Posted importer transfers out: T0001 to T0004 to distributors (received, see i_tbl_dist_in),
-- T0005 and T0006 to an SS that has not received them yet; T0007 to a distributor, not posted.
INSERT INTO rinds.i_tbl_imptrn_out (trnid, oid, trnno, invno, trntype, impcode, impoutcodess, impoutcodedi, item_id, item_name, item_class, group_name, qty, sample_qty, landing_cost, status, s_ss, udt) VALUES
 ('1', 'O0001', 'T0001', '0001', 'IO', 'IMP01', NULL, 'D101', '1001', 'Amoxicillin 500', 'Antibiotic', 'G1', 100, 5, 100.00, 'Y', 'N', '2026-06-05 10:00'),
 ('2', 'O0002', 'T0001', '0001', 'IO', 'IMP01', NULL, 'D101', '1002', 'Paracetamol 500', 'Analgesic', 'G1', 50, 0, 20.00, 'Y', 'N', '2026-06-05 10:00'),
 ('3', 'O0003', 'T0002', '0002', 'IO', 'IMP01', NULL, 'D102', '1003', 'Ibuprofen 400', 'Analgesic', 'G2', 40, 0, 30.00, 'Y', 'N', '2026-06-12 11:00'),
 ('4', 'O0004', 'T0002', '0002', 'IO', 'IMP01', NULL, 'D102', '1004', 'Vitamin C 250', 'Vitamin', 'G2', 60, 0, 15.00, 'Y', 'N', '2026-06-12 11:00'),
 ('5', 'O0005', 'T0003', '0003', 'IO', 'IMP02', NULL, 'D201', '1001', 'Amoxicillin 500', 'Antibiotic', 'G1', 30, 0, 100.00, 'Y', 'N', '2026-06-15 09:30'),
 ('6', 'O0006', 'T0003', '0003', 'IO', 'IMP02', NULL, 'D201', '1005', 'Cefixime 200', 'Antibiotic', 'G1', 20, 0, 80.00, 'Y', 'N', '2026-06-15 09:30'),
 ('7', 'O0007', 'T0004', '0004', 'IO', 'IMP02', NULL, 'D202', '1002', 'Paracetamol 500', 'Analgesic', 'G1', 80, 0, 20.00, 'Y', 'N', '2026-06-20 14:00'),
 ('8', 'O0008', 'T0005', '0005', 'IO', 'IMP01', 'SS01', NULL, '1001', 'Amoxicillin 500', 'Antibiotic', 'G1', 25, 2, 100.00, 'Y', 'N', '2026-06-22 12:00'),
 ('9', 'O0009', 'T0005', '0005', 'IO', 'IMP01', 'SS01', NULL, '1002', 'Paracetamol 500', 'Analgesic', 'G1', 10, 0, 20.00, 'Y', 'N', '2026-06-22 12:00'),
 ('10', 'O0010', 'T0006', '0006', 'IO', 'IMP02', 'SS02', NULL, '1005', 'Cefixime 200', 'Antibiotic', 'G1', 12, 0, 80.00, 'Y', 'N', '2026-06-25 16:00'),
 ('11', 'O0011', 'T0007', '0007', 'IO', 'IMP01', NULL, 'D101', '1001', 'Amoxicillin 500', 'Antibiotic', 'G1', 7, 0, 100.00, 'N', 'N', '2026-06-08 10:00');

INSERT INTO rinds.i_tbl_dist_in (distcode, trnno, item_id, qty, sample_qty, landing_cost) VALUES
 ('D101', 'T0001', '1001', 100, 5, 100.00),
 ('D101', 'T0001', '1002', 50, 0, 20.00),
 ('D102', 'T0002', '1003', 40, 0, 30.00),
 ('D102', 'T0002', '1004', 60, 0, 15.00),
 ('D201', 'T0003', '1001', 30, 0, 100.00),
 ('D201', 'T0003', '1005', 20, 0, 80.00),
 ('D202', 'T0004', '1002', 80, 0, 20.00);

INSERT INTO rinds.i_tbl_sr (sr_id, sr_name, base_name, imp_code, group_name) VALUES
 ('SR01', 'Habib Rahman', 'Mirpur', 'IMP01', 'G1'),
 ('SR02', 'Mizanur Rahman', 'Mirpur', 'IMP01', 'G2'),
 ('SR03', 'Sohel Rana', 'Uttara', 'IMP01', 'G1'),
 ('SR04', 'Tanvir Ahmed', 'Uttara', 'IMP01', 'G2'),
 ('SR05', 'Faruk Hossain', 'Agrabad', 'IMP02', 'G1'),
 ('SR06', 'Jahid Hasan', 'Agrabad', 'IMP02', 'G2'),
 ('SR07', 'Rubel Mia', 'Halishahar', 'IMP02', 'G1'),
 ('SR08', 'Selim Reza', 'Halishahar', 'IMP02', 'G2');

INSERT INTO rinds.i_tbl_user (userid, password, user_name, user_type, prms, country_code, countryid, manager_name) VALUES
 ('admin', 'admin123', 'Administrator', 'admin', 'Y', 'BD', '1', 'Admin Manager'),
 ('user1', 'user123', 'Plain User', 'user', 'N', 'BD', '1', 'Field Manager');

INSERT INTO rinds.i_tbl_permsn (userid, ss) VALUES ('user1', 'SS01');

-- Adjustment page
-- Transfers of May 2026 that the adjustment tests edit (T0901) and delete from (T0902, and T0903
-- of IMP30, which holds no stock row of its item).
INSERT INTO rinds.i_tbl_imptrn_out (trnid, oid, trnno, invno, trntype, impcode, impoutcodess, impoutcodedi, item_id, item_name, item_class, group_name, qty, sample_qty, landing_cost, status, s_ss, udt) VALUES
 ('901', 'O0901', 'T0901', '0901', 'IO', 'IMP01', NULL, 'D101', '1001', 'Amoxicillin 500', 'Antibiotic', 'G1', 20, 0, 100.00, 'Y', 'N', '2026-05-10 10:00'),
 ('902', 'O0902', 'T0901', '0901', 'IO', 'IMP01', NULL, 'D101', '1002', 'Paracetamol 500', 'Analgesic', 'G1', 15, 0, 20.00, 'Y', 'N', '2026-05-10 10:00'),
 ('903', 'O0903', 'T0902', '0902', 'IO', 'IMP01', NULL, 'D102', '1003', 'Ibuprofen 400', 'Analgesic', 'G2', 10, 0, 30.00, 'Y', 'N', '2026-05-18 11:00'),
 ('904', 'O0904', 'T0902', '0902', 'IO', 'IMP01', NULL, 'D102', '1004', 'Vitamin C 250', 'Vitamin', 'G2', 20, 2, 15.00, 'Y', 'N', '2026-05-18 11:00'),
 ('905', 'O0905', 'T0903', '0903', 'IO', 'IMP30', NULL, 'D301', '1001', 'Amoxicillin 500', 'Antibiotic', 'G1', 5, 0, 100.00, 'N', 'N', '2026-05-20 10:00');

INSERT INTO rinds.i_tbl_dist_in (distcode, trnno, item_id, qty, sample_qty, landing_cost) VALUES
 ('D101', 'T0901', '1001', 20, 0, 100.00),
 ('D101', 'T0901', '1002', 15, 0, 20.00),
 ('D102', 'T0902', '1003', 10, 0, 30.00),
 ('D102', 'T0902', '1004', 20, 2, 15.00),
 ('D301', 'T0903', '1001', 5, 0, 100.00);

INSERT INTO rinds.i_tbl_stk (trntype, impcode, item_id, qty) VALUES ('NR', 'D301', '1001', 5);

-- Report and opening pages
INSERT INTO rinds.i_tbl_importer (importer_code, importer_name, addr1, addr2, addr3, contact_person, contact_number, email, taxno, region_code, zone_code, country_code, countryid) VALUES
 ('IMP30', 'Delta Medical Imports', '3 Zindabazar', 'Zindabazar', 'Sylhet 3100', 'Rokeya Begum', '01911000030', 'delta@example.com', 'TAX-1030', 'R1', 'Z2', 'BD', '1');

INSERT INTO rinds.i_tbl_base (base_id, base_name, imp_code) VALUES
 ('B30', 'Sylhet', 'IMP30');

INSERT INTO rinds.i_tbl_dist (dist_code, dist_name, addr1, addr2, addr3, contact_person, contact_number, email, region_code, zone_code, importer_code, country_code, countryid, pan_card_no) VALUES
 ('D301', 'Sylhet Distribution', 'Amberkhana', 'Sylhet', 'Sylhet 3100', 'Liton Das', '01912000301', 'd301@example.com', 'R1', 'Z2', 'IMP30', 'BD', '1', 'PAN301');
