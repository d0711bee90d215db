-- Data of the stand-in XDBService (not the real service): loaded into an in-memory SQLite database on first use.
CREATE TABLE documents (DocID TEXT PRIMARY KEY, DocTitle TEXT, PatientID TEXT, VisitID TEXT,
    VisitType TEXT, VisitTime TEXT, DocTypeID TEXT);
CREATE TABLE elements (DocID TEXT, ElementName TEXT, ElementValue TEXT);

INSERT INTO documents VALUES
    ('D001', 'Admission note', 'P001', 'V1', 'IP', '2026-03-02 09:30:00', 'ADM'),
    ('D002', 'Discharge summary', 'P001', 'V1', 'IP', '2026-03-02 09:30:00', 'DIS'),
    ('D003', 'Outpatient record', 'P002', 'V7', 'OP', '2026-04-15 14:00:00', 'OPR'),
    ('D004', 'Admission note', 'P003', 'V2', 'IP', '2026-05-20 08:15:00', 'ADM');

INSERT INTO elements VALUES
    ('D001', 'Diagnosis', 'Pneumonia'),
    ('D001', 'Allergy', 'Penicillin'),
    ('D001', 'Complaint', 'Fever and cough for three days'),
    ('D002', 'Diagnosis', 'Pneumonia'),
    ('D002', 'Outcome', 'Recovered, discharged home'),
    ('D003', 'Diagnosis', 'Hypertension'),
    ('D003', 'Complaint', 'Headache'),
    ('D004', 'Diagnosis', 'Fracture of the left wrist'),
    ('D004', 'Allergy', 'Penicillin'),
    ('D004', 'Complaint', 'Fall with wrist pain and fever');
