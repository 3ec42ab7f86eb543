-- Sample rows for the example: one Luxembourg-chart dossier, DEMO, whose data is this same file
-- (sample.db in the folder the example runs from), with fiscal years 2025 and 2026. Balances are
-- kept by period: 0 holds the opening, 255 the year's movements.
INSERT INTO SOCIETE (Code, TypePlan, CheminDonnees, NomDeLaBase, Matricule, NumeroTVA, Nom1, Nom2, CodeDevise, RegistreCom,
  Rue, Adresse2, CodePays, CodePostal, Localite, Telephone1, Telephone2, PersonneContact, NumeroVersion, BureauImposition)
VALUES ('DEMO', 4, 'sample.db', 'sample.db', '20151234567', 'LU12345678', 'Demo Conseil', 'SARL', 'EUR', 'B123456',
  '12 rue de la Gare', 'Bâtiment A', 'L', '1611', 'Luxembourg', '26 12 34', '', 'Marie Muller', '5.2', 'Luxembourg 3');
INSERT INTO EXERCICE_ENTETE VALUES (2025, '20250101', '20251231'), (2026, '20260101', '20261231');
INSERT INTO BANQUE VALUES ('LU280019400644750000');

INSERT INTO PLAN_COMPTABLE (Idft, Code, Libelle1, CodePCN, NumClasse, DateCreation, AnneeDebValidite, AnneeFinValidite) VALUES
  ('P1', '411000', 'Clients', '401110', 4, '20200101', 2020, 2099),
  ('P2', '401000', 'Fournisseurs', '441110', 4, '20200101', 2020, 2099),
  ('P3', '606000', 'Achats de fournitures', '606130', 6, '20200101', 2020, 2099),
  ('P4', '706000', 'Prestations de services', '703000', 7, '20200101', 2020, 2099),
  ('P5', '461400', 'TVA', '461411', 4, '20200101', 2020, 2099),
  ('P6', '513000', 'Banque', '513100', 5, '20200101', 2020, 2099);
INSERT INTO FAMILLE VALUES ('41', 'P1', 'P1'), ('40', 'P2', 'P2');
INSERT INTO TIERS (Code, CodeFamille, TypeFamille, NumeroFiscal, Nom, Appelation, Rue, Localite, CodePostal, CodePays,
  Telephone, Email, NumeroTVA) VALUES
  ('C001', '41', '41', 'B654321', 'Boulangerie Weber', 'SA', '3 place Guillaume', 'Esch-sur-Alzette', '4010', 'L',
   '55 44 33', 'compta@weber.lu', 'LU87654321'),
  ('F001', '40', '40', '', 'Papeterie Hoffmann', '', '8 route d''Arlon', 'Strassen', '8008', 'LU', '', '', 'LU11223344');
INSERT INTO BANQUETIERS VALUES ('C001', '41', 'LU120010001234567891');

INSERT INTO SOLDE (CodePC, IdftPC, Annee, CodePeriode, MontantD, MontantC) VALUES
  ('P1', 'P1', 2025, 0, 1500, 400), ('P1', 'P1', 2025, 255, 117, 0),
  ('P2', 'P2', 2025, 0, 0, 250), ('P2', 'P2', 2025, 255, 0, 234),
  ('P3', 'P3', 2025, 255, 200, 0), ('P4', 'P4', 2025, 255, 0, 100), ('P5', 'P5', 2025, 255, 34, 17),
  ('P6', 'P6', 2025, 0, 5000, 0);
INSERT INTO SLDCPT_CSD VALUES ('P1', 2025, 255, 50, 0), ('P4', 2025, 255, 0, 50);
INSERT INTO SOLDETIERS VALUES ('41', 'C001', 2025, 0, 300, 0), ('41', 'C001', 2025, 255, 117, 0),
  ('40', 'F001', 2025, 0, 0, 250), ('40', 'F001', 2025, 255, 0, 234);

INSERT INTO TAUXTVA VALUES ('T17', 17), ('T3', 3);
INSERT INTO TVA VALUES ('V17', 'TVA 17 % ventes', 'L', 'T17', 2, 1, '19000101', '20990101'),
  ('A17', 'TVA 17 % achats', 'LU', 'T17', 1, 1, '20150101', '20990101'),
  ('V3', 'TVA 3 % ventes', 'L', 'T3', 2, 1, '19000101', '20990101');

INSERT INTO JOURNAUX VALUES ('AC', 'Achats', 1), ('VT', 'Ventes', 3), ('OD', 'Opérations diverses', 6);
INSERT INTO FACTURE_ENTETE VALUES
  (1, 'VT', 3, 3, 2025, '20250315', 'ADMIN', 'Facture 2025-001', '20250316', '41', 'C001', 'DEMO', 'DEMO'),
  (2, 'AC', 1, 4, 2025, '20250402', 'ADMIN', '', '20250402', '40', 'F001', 'DEMO', 'DEMO');
INSERT INTO FACTURE_DETAIL (IDFacture, NumLigne, LigneLiee, CodePC, IdftPC, DateDocument, Libelle, CodeFamille, CodeTiers,
  Sens, CodeDevise, Montant, MontantDevise, CoursDevise, CodeTVA, TauxTVA, CodeSociete, CodeComposante) VALUES
  (1, 1, 1, 'P1', 'P1', '20250315', 'Weber', '41', 'C001', 'D', 'EUR', 117, 117, 1, '', 0, 'DEMO', 'DEMO'),
  (1, 2, 2, 'P4', 'P4', '20250315', 'Conseil mars', '', '', 'C', 'EUR', 100, 100, 1, '', 0, 'DEMO', 'DEMO'),
  (1, 3, 2, 'P5', 'P5', '20250315', 'TVA 17 %', '', '', 'C', 'EUR', 17, 17, 1, 'V17', 17, 'DEMO', 'DEMO'),
  (2, 1, 1, 'P2', 'P2', '20250402', 'Hoffmann', '40', 'F001', 'C', 'EUR', 234, 234, 1, '', 0, 'DEMO', 'DEMO'),
  (2, 2, 2, 'P3', 'P3', '20250402', 'Fournitures', '', '', 'D', 'EUR', 200, 200, 1, '', 0, 'DEMO', 'DEMO'),
  (2, 3, 2, 'P5', 'P5', '20250402', 'TVA 17 %', '', '', 'D', 'EUR', 34, 34, 1, 'A17', 17, 'DEMO', 'DEMO');
INSERT INTO PLAN_ANA VALUES ('CC01', 'Conseil');
INSERT INTO MOUVEMENT_ANA VALUES (1, 2, 'CC01', 100);

-- Entries of a consolidated company, added only to a consolidated file.
INSERT INTO DOCENT_CSD VALUES (101, 'VT', 3, 5, 2025, '20250520', 'ADMIN', 'Facture filiale', '20250520', '41', 'C001', 'FILIALE');
INSERT INTO DOCDET_CSD VALUES
  (101, 1, 1, 'P1', '20250520', 'Weber', '41', 'C001', 'D', 'EUR', 50, 50, 1, 'FILIALE'),
  (101, 2, 2, 'P4', '20250520', 'Conseil filiale', '', '', 'C', 'EUR', 50, 50, 1, 'FILIALE');
