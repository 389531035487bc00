-- Builds the sample database of the profile wizard: sqlite3 example/sample.mdb < example/sample.sql
DROP TABLE IF EXISTS Data;
DROP TABLE IF EXISTS Source;
DROP TABLE IF EXISTS TimePeriod;
DROP TABLE IF EXISTS Indicator_Unit_Subgroup;
DROP TABLE IF EXISTS Subgroup_Val;
DROP TABLE IF EXISTS Unit;
DROP TABLE IF EXISTS Indicator;
DROP TABLE IF EXISTS Area_Level;
DROP TABLE IF EXISTS Area;

CREATE TABLE Area(Area_NId INTEGER PRIMARY KEY, Area_Parent_NId INTEGER, Area_ID TEXT, Area_Name TEXT, Area_Level INTEGER);
CREATE TABLE Area_Level(Area_Level INTEGER PRIMARY KEY, Area_Level_Name TEXT);
CREATE TABLE Indicator(Indicator_NId INTEGER PRIMARY KEY, Indicator_GId TEXT, Indicator_Name TEXT);
CREATE TABLE Unit(Unit_NId INTEGER PRIMARY KEY, Unit_GId TEXT, Unit_Name TEXT);
CREATE TABLE Subgroup_Val(Subgroup_Val_NId INTEGER PRIMARY KEY, Subgroup_Val_GId TEXT, Subgroup_Val TEXT);
CREATE TABLE Indicator_Unit_Subgroup(IUSNId INTEGER PRIMARY KEY, Indicator_NId INTEGER, Unit_NId INTEGER, Subgroup_Val_NId INTEGER);
CREATE TABLE TimePeriod(TimePeriod_NId INTEGER PRIMARY KEY, TimePeriod TEXT);
CREATE TABLE Source(Source_NId INTEGER PRIMARY KEY, Source_Name TEXT);
CREATE TABLE Data(Data_NId INTEGER PRIMARY KEY, IUSNId INTEGER, TimePeriod_NId INTEGER, Area_NId INTEGER, Source_NId INTEGER, Data_Value DOUBLE);

INSERT INTO Area VALUES (1, -1, 'IND', 'India', 1);
INSERT INTO Area VALUES (12, 1, 'IND012', 'North', 2);
INSERT INTO Area VALUES (40, 1, 'IND040', 'South', 2);
INSERT INTO Area VALUES (121, 12, 'IND012001', 'North-A', 3);
INSERT INTO Area VALUES (122, 12, 'IND012002', 'North-B', 3);
INSERT INTO Area VALUES (401, 40, 'IND040001', 'South-A', 3);

INSERT INTO Area_Level VALUES (1, 'Country');
INSERT INTO Area_Level VALUES (2, 'State');
INSERT INTO Area_Level VALUES (3, 'District');

INSERT INTO Indicator VALUES (1, 'I_POP', 'Population');
INSERT INTO Indicator VALUES (2, 'I_LIT', 'Literacy rate');

INSERT INTO Unit VALUES (1, 'U_NUM', 'Number');
INSERT INTO Unit VALUES (2, 'U_PCT', 'Percent');

INSERT INTO Subgroup_Val VALUES (1, 'S_TOT', 'Total');
INSERT INTO Subgroup_Val VALUES (2, 'S_FEM', 'Female');

-- 1 Population/Number/Total, 2 Population/Number/Female, 3 Literacy rate/Percent/Total, 4 Literacy rate/Percent/Female
INSERT INTO Indicator_Unit_Subgroup VALUES (1, 1, 1, 1);
INSERT INTO Indicator_Unit_Subgroup VALUES (2, 1, 1, 2);
INSERT INTO Indicator_Unit_Subgroup VALUES (3, 2, 2, 1);
INSERT INTO Indicator_Unit_Subgroup VALUES (4, 2, 2, 2);

INSERT INTO TimePeriod VALUES (1, '2005');
INSERT INTO TimePeriod VALUES (2, '2010');
INSERT INTO TimePeriod VALUES (3, '2015');

INSERT INTO Source VALUES (1, 'IND_Census_2011');
INSERT INTO Source VALUES (2, 'IND_Survey_2015');

-- One value for every IUS x time period x area x source. Population grows 7% per period, females are
-- 48.6% of it; literacy rises 3.3 points per period, females 9.1 points lower; the survey differs a little.
INSERT INTO Data (IUSNId, TimePeriod_NId, Area_NId, Source_NId, Data_Value)
SELECT i.IUSNId, t.TimePeriod_NId, a.Area_NId, s.Source_NId,
    CASE WHEN i.Indicator_NId = 1 THEN
        ROUND((CASE a.Area_NId WHEN 1 THEN 1103000 WHEN 12 THEN 412500 WHEN 40 THEN 296800
            WHEN 121 THEN 187300 WHEN 122 THEN 225200 ELSE 151400 END)
            * (1 + 0.07 * (t.TimePeriod_NId - 1))
            * (CASE i.Subgroup_Val_NId WHEN 2 THEN 0.486 ELSE 1 END)
            * (CASE s.Source_NId WHEN 2 THEN 1.013 ELSE 1 END))
    ELSE
        ROUND((CASE a.Area_NId WHEN 1 THEN 64.8 WHEN 12 THEN 61.3 WHEN 40 THEN 71.6
            WHEN 121 THEN 58.7 WHEN 122 THEN 63.4 ELSE 73.2 END)
            + 3.3 * (t.TimePeriod_NId - 1)
            - (CASE i.Subgroup_Val_NId WHEN 2 THEN 9.1 ELSE 0 END)
            + (CASE s.Source_NId WHEN 2 THEN 0.6 ELSE 0 END), 1)
    END
FROM Indicator_Unit_Subgroup i, TimePeriod t, Area a, Source s
ORDER BY i.IUSNId, t.TimePeriod_NId, a.Area_ID, s.Source_NId;
