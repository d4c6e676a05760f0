-- Sample example-sentence data (built into Example.db by RSDicSDKWrap.csproj) for the stand-in of the dictionary SDK.
-- kind 0: 例文 (sentence), kind 1: 用例 (usage).
CREATE TABLE headword (id INTEGER PRIMARY KEY, word TEXT NOT NULL COLLATE NOCASE);
CREATE TABLE example (id INTEGER PRIMARY KEY, headword_id INTEGER NOT NULL REFERENCES headword(id), kind INTEGER NOT NULL, english TEXT NOT NULL, japanese TEXT NOT NULL);
INSERT INTO headword (id, word) VALUES (1, 'blood pressure'), (2, 'hypertension'), (3, 'fever'), (4, 'diagnosis'), (5, 'anemia'), (6, 'heart rate'), (7, 'infection'), (8, 'fracture'), (9, 'pulse');
INSERT INTO example (headword_id, kind, english, japanese) VALUES
(1, 0, 'Her blood pressure was 120/80 mmHg.', '彼女の血圧は120/80 mmHgだった.'),
(1, 0, 'The nurse took his blood pressure every hour.', '看護師は1時間ごとに彼の血圧を測った.'),
(1, 1, 'lower blood pressure', '[名] 血圧を下げる'),
(1, 1, 'a drop in blood pressure', '[名] 血圧の低下'),
(2, 0, 'Hypertension is a major risk factor for stroke.', '高血圧は脳卒中の主な危険因子である.'),
(2, 0, 'He has been treated for hypertension for ten years.', '彼は10年間高血圧の治療を受けている.'),
(2, 1, 'essential hypertension', '[名] 本態性高血圧'),
(2, 1, 'control hypertension', '[名] 高血圧をコントロールする'),
(3, 0, 'The child had a fever of 39 degrees.', 'その子は39度の熱があった.'),
(3, 0, 'The fever went down after two days.', '熱は2日後に下がった.'),
(3, 1, 'a high fever', '[名] 高熱'),
(3, 1, 'bring down a fever', '[名] 熱を下げる'),
(4, 0, 'The diagnosis was confirmed by a biopsy.', '診断は生検によって確定した.'),
(4, 1, 'an early diagnosis', '[名] 早期診断'),
(4, 1, 'a differential diagnosis', '[専門] 鑑別診断'),
(5, 0, 'Anemia can cause tiredness and shortness of breath.', '貧血は疲労感や息切れを起こすことがある.'),
(5, 1, 'severe anemia', '[名] 重度の貧血'),
(6, 0, 'Her heart rate rose during exercise.', '運動中に彼女の心拍数が上がった.'),
(6, 1, 'a rapid heart rate', '[名] 速い心拍数'),
(7, 0, 'Wash your hands to prevent infection.', '感染を防ぐために手を洗いなさい.'),
(7, 1, 'a viral infection', '[名] ウイルス感染'),
(7, 1, 'a wound infection', '[名] 創傷感染'),
(8, 0, 'The X-ray showed a fracture of the left arm.', 'X線写真で左腕の骨折がわかった.'),
(8, 1, 'a compound fracture', '[名] 開放骨折'),
(9, 0, 'The patient''s pulse was weak and fast.', '患者の脈は弱く速かった.'),
(9, 1, 'check the pulse', '[名] 脈を確かめる');
