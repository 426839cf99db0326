/*
 * Holds one shared character skill sheet, which the static constructor creates and fills once
 * before the field is first used.
 */
using MetaSheetsData.MetaSheetsDataTypes;

namespace MetaSheetsData {
    // Meta Sheets
    public class MetaSheetsData {
        public static SheetCharactersSkill charactersSkill;


		static MetaSheetsData() {
   			charactersSkill = new SheetCharactersSkill();
			charactersSkill.Init();
   		}
    }
}
