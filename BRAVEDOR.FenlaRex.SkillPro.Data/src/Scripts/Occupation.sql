-- The Occupation database: occupational tasks by job, with the version of the data they come from.
CREATE TABLE OccupationalTask (OccupationalJobCd nvarchar(20) NOT NULL, OccupationalJobTitle nvarchar(200), OccupationalTaskCd nvarchar(20) NOT NULL, OccupationalTaskDesc ntext, Version int);
INSERT INTO OccupationalTask (OccupationalJobCd, OccupationalJobTitle, OccupationalTaskCd, OccupationalTaskDesc, Version) VALUES
  ('47-2111.00', 'Electricians', '12170', 'Connect wires to circuit breakers, transformers, or other components.', 25),
  ('47-2111.00', 'Electricians', '12171', 'Inspect electrical systems, equipment, or components to identify hazards, defects, or the need for adjustment or repair.', 25),
  ('51-4041.00', 'Machinists', '13300', 'Measure, examine, or test completed units to check for defects and ensure conformance to specifications, using precision instruments.', 25),
  ('51-4041.00', 'Machinists', '13301', 'Set up, adjust, and operate machine tools to perform machining operations.', 25),
  ('29-1141.00', 'Registered Nurses', '14600', 'Record patients'' medical information and vital signs.', 25);
