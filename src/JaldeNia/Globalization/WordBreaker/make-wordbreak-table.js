// Builds WordBreakCategories.bin, the table WordBreaker loads: one WordBreakCategory byte for
// each UTF-16 code unit, from Unicode 8.0's Word_Break property.
// Run once: npm install unicode-8.0.0 && node make-wordbreak-table.js
const fs = require('fs');
// WordBreakCategory's values, by the property value names of the Unicode data
const categories = { CR: 1, LF: 2, Newline: 3, Extend: 4, Format: 5, Katakana: 6, Hebrew_Letter: 7,
    ALetter: 8, Single_Quote: 9, Double_Quote: 10, MidNumLet: 11, MidLetter: 12, MidNum: 13,
    Numeric: 14, ExtendNumLet: 15, Regional_Indicator: 16 };
const OTHER = 17;
const table = Buffer.alloc(0x10000, OTHER);
for (const [name, value] of Object.entries(categories)) {
    for (const codePoint of require('unicode-8.0.0/Word_Break/' + name + '/code-points.js')) {
        if (codePoint < 0x10000) table[codePoint] = value;
    }
}
fs.writeFileSync(__dirname + '/WordBreakCategories.bin', table);
