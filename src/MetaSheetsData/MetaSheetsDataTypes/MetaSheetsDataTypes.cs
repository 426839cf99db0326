/*
 * Defines a row type for a character skill table and a sheet class that holds those rows as an
 * array compiled into the code. CharactersSkill carries one row's ten values.
 * SheetCharactersSkill.Init replaces a placeholder array with the literal table, and after that
 * Length, the indexer, ToArray, Random and foreach all read that same array. Init must run before
 * rows are read, because until then the array holds only null entries. The nested enumerator walks
 * the array by index and reads the sheet's field again on every step.
 */
using System;

using UnityEngine;

using SimpleJSONMetaSheets;


namespace MetaSheetsData.MetaSheetsDataTypes {
	// Simple Character Data
    public class CharactersSkill {

        /// <summary>
        /// Leaves every field at its default, so both enums hold their first members (amy and
        /// ch_amy), the ints hold zero and abilityLabel is null until a caller sets the public
        /// fields. A row built this way reports a maxAbilityRank of zero, which no Init entry uses.
        /// </summary>
        public CharactersSkill() {}

		/// <summary>
		/// Copies the ten arguments into the same-named fields with no check on ranges, ordering,
		/// or whether name and label match. Init passes every value by position, so the parameter
		/// order here, the field order and the labels array must stay aligned; swapping two int
		/// parameters would compile silently and scramble every row. Example: the first Init entry
		/// passes amy, ch_amy, 18, 3, 8, 0, 0, 0, "ab_extra_move", 2, so abilityUnlock becomes 3,
		/// abilityRank2 becomes 8 and maxAbilityRank becomes 2.
		/// </summary>
		public CharactersSkill(eCharacterName characterName, eCharacterLabel characterLabel, int maximumLevel, int abilityUnlock, int abilityRank2, int abilityRank3, int abilityRank4, int abilityRank5, string abilityLabel, int maxAbilityRank) {
			// Each parameter has its field's name and hides it inside the constructor, so the
			// this. prefix is what makes these assignments reach the fields rather than the
			// parameters.
			this.characterName = characterName;
			this.characterLabel = characterLabel;
			this.maximumLevel = maximumLevel;
			this.abilityUnlock = abilityUnlock;
			this.abilityRank2 = abilityRank2;
			this.abilityRank3 = abilityRank3;
			this.abilityRank4 = abilityRank4;
			this.abilityRank5 = abilityRank5;
			this.abilityLabel = abilityLabel;
			this.maxAbilityRank = maxAbilityRank;
		}

		/// <summary>
		/// Members take implicit values 0 to 19 in declaration order, so amy is 0, wanda is 1 and
		/// mitch is 19. Init lists characters in this same order with five rows each, so in the
		/// current table a character's rows sit at indices value * 5 through value * 5 + 4; wanda
		/// (1) owns rows 5 to 9. This holds only while the enum order and the table order stay in
		/// step, and inserting a member anywhere but the end shifts every later value.
		/// </summary>
		public enum eCharacterName {
			amy,
			wanda,
			josh,
			doug,
			derek,
			elsa,
			james,
			joe,
			neema,
			ned,
			tiff,
			belle,
			louise,
			phil,
			shannon,
			jane,
			parker,
			raoul,
			julien,
			/// <summary>
			/// Last member, value 19; its five rows close the table at indices 95 to 99.
			/// </summary>
			mitch
		}
		/// <summary>
		/// Identifies the row's character; ToString yields the member name as written, such as
		/// "amy".
		/// </summary>
		public eCharacterName characterName;
		/// <summary>
		/// Mirrors eCharacterName member for member, each with a ch_ prefix and the same implicit
		/// value, so casting one enum through int to the other maps amy to ch_amy and mitch to
		/// ch_mitch. Every Init entry pairs matching members, but nothing here checks that, so a
		/// mismatched pair would be stored as given.
		/// </summary>
		public enum eCharacterLabel {
			ch_amy,
			ch_wanda,
			ch_josh,
			ch_doug,
			ch_derek,
			ch_elsa,
			ch_james,
			ch_joe,
			ch_neema,
			ch_ned,
			ch_tiff,
			ch_belle,
			ch_louise,
			ch_phil,
			ch_shannon,
			ch_jane,
			ch_parker,
			ch_raoul,
			ch_julien,
			ch_mitch
		}
		/// <summary>
		/// In every current row this is the ch_ counterpart of characterName, so a row can be
		/// matched by either enum.
		/// </summary>
		public eCharacterLabel characterLabel;
		/// <summary>
		/// 18 in every current row, which is also the largest threshold any row holds (abilityRank5
		/// in each character's last row); the constructor does not compare thresholds against it.
		/// </summary>
		public int maximumLevel;
		/// <summary>
		/// The first threshold of each row, rising by one across a character's five rows: 3, 4, 5,
		/// 6, 7.
		/// </summary>
		public int abilityUnlock;
		/// <summary>
		/// Set in every row and always five above abilityUnlock in the current table, so the five
		/// rows give 8, 9, 10, 11 and 12.
		/// </summary>
		public int abilityRank2;
		/// <summary>
		/// Zero in each character's first row, whose maxAbilityRank is 2; the other four rows hold
		/// 11, 12, 13 and 14.
		/// </summary>
		public int abilityRank3;
		/// <summary>
		/// Zero in the first two rows of each character, where maxAbilityRank is below 4; the
		/// remaining rows hold 14, 15 and 16.
		/// </summary>
		public int abilityRank4;
		/// <summary>
		/// Nonzero only in each character's last two rows, where maxAbilityRank is 5, and there it
		/// holds 17 and 18.
		/// </summary>
		public int abilityRank5;
		/// <summary>
		/// A plain string with an ab_ prefix rather than an enum, so the compiler cannot catch a
		/// misspelling. One value ("ab_break-in") contains a hyphen, which any splitting or
		/// conversion to an identifier must allow for. The same label appears under several
		/// characters, so it is not a key on its own.
		/// </summary>
		public string abilityLabel;
		/// <summary>
		/// Matches how many thresholds are filled: a value of n leaves every abilityRank field
		/// above n at zero. For example, a row with 3 keeps abilityRank2 (9) and abilityRank3 (11)
		/// and zeros abilityRank4 and abilityRank5, while a row with 5 has all four rank fields
		/// set. Each character's five rows carry 2, 3, 4, 5 and 5, so the last two rows share a
		/// value and differ only in their thresholds and label.
		/// </summary>
		public int maxAbilityRank;
	}
	/// <summary>
	/// Implements only the non-generic IEnumerable, so foreach yields object. Writing foreach
	/// (CharactersSkill row in sheet) inserts a cast per item, and LINQ needs
	/// Cast&lt;CharactersSkill&gt;() first. The indexer and ToArray give typed rows directly.
	/// </summary>
	public class SheetCharactersSkill : System.Collections.IEnumerable {
		/// <summary>
		/// Built from literal parts when the sheet is constructed and left alone by Init, so it
		/// keeps the same value however many times the rows are reloaded.
		/// </summary>
		public System.DateTime updated = new System.DateTime(2018,10,2,10,20,10);
		/// <summary>
		/// Ten column names in exactly the constructor's parameter order, one per value in each
		/// Init entry, so labels[i] names the i-th value of a row. readonly stops the field from
		/// being pointed at another array, but its elements can still be overwritten.
		/// </summary>
		public readonly string[] labels = { "CharacterName", "CharacterLabel", "MaximumLevel", "AbilityUnlock", "AbilityRank2", "AbilityRank3", "AbilityRank4", "AbilityRank5", "AbilityLabel", "MaxAbilityRank" };

        /// <summary>
        /// Starts as 100 null slots, so reading before Init gives nulls: Length is 100, the indexer
        /// and Random return null, and foreach yields 100 nulls. Init swaps in a new array of
        /// exactly 100 filled rows, so Length is 100 both before and after.
        /// </summary>
        private CharactersSkill[] _rows = new CharactersSkill[100];
   		/// <summary>
   		/// Builds a fresh table on every call and assigns it in one step. A second call therefore
   		/// discards edits made through ToArray or through returned rows, and live enumerators read
   		/// the new array from their next step on. MetaSheetsData's static constructor makes the
   		/// single call shown in this code.
   		/// </summary>
   		public void Init() {
			// Entries are grouped by character in enum order, five per character, 100 in all.
			// Within each group every character repeats the same numbers (unlock 3 to 7, rank 2
			// from 8, maxAbilityRank 2, 3, 4, 5, 5), so only abilityLabel differs between groups.
			// When adding or editing an entry, keep its values in constructor order and its zero
			// thresholds in step with its maxAbilityRank.
			_rows = new CharactersSkill[] {
                new CharactersSkill(
                  CharactersSkill.eCharacterName.amy,
                  CharactersSkill.eCharacterLabel.ch_amy,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_move",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.amy,
                  CharactersSkill.eCharacterLabel.ch_amy,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_rotten",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.amy,
                  CharactersSkill.eCharacterLabel.ch_amy,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_roller_skater",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.amy,
                  CharactersSkill.eCharacterLabel.ch_amy,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_ambidextrous_melee",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.amy,
                  CharactersSkill.eCharacterLabel.ch_amy,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_extra_accuracy",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.wanda,
                  CharactersSkill.eCharacterLabel.ch_wanda,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_roller_skater",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.wanda,
                  CharactersSkill.eCharacterLabel.ch_wanda,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_move",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.wanda,
                  CharactersSkill.eCharacterLabel.ch_wanda,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_extra_accuracy",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.wanda,
                  CharactersSkill.eCharacterLabel.ch_wanda,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_reroll",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.wanda,
                  CharactersSkill.eCharacterLabel.ch_wanda,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_slippery",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.josh,
                  CharactersSkill.eCharacterLabel.ch_josh,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_dice",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.josh,
                  CharactersSkill.eCharacterLabel.ch_josh,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_combat",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.josh,
                  CharactersSkill.eCharacterLabel.ch_josh,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_slippery",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.josh,
                  CharactersSkill.eCharacterLabel.ch_josh,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_low_profile",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.josh,
                  CharactersSkill.eCharacterLabel.ch_josh,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_extra_reload",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.doug,
                  CharactersSkill.eCharacterLabel.ch_doug,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_combat",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.doug,
                  CharactersSkill.eCharacterLabel.ch_doug,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_dice",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.doug,
                  CharactersSkill.eCharacterLabel.ch_doug,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_low_profile",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.doug,
                  CharactersSkill.eCharacterLabel.ch_doug,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_slippery",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.doug,
                  CharactersSkill.eCharacterLabel.ch_doug,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_reroll",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.derek,
                  CharactersSkill.eCharacterLabel.ch_derek,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_steady_hand",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.derek,
                  CharactersSkill.eCharacterLabel.ch_derek,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_combat",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.derek,
                  CharactersSkill.eCharacterLabel.ch_derek,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_extra_accuracy",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.derek,
                  CharactersSkill.eCharacterLabel.ch_derek,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_extra_range",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.derek,
                  CharactersSkill.eCharacterLabel.ch_derek,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_extra_move",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.elsa,
                  CharactersSkill.eCharacterLabel.ch_elsa,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_point_blank",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.elsa,
                  CharactersSkill.eCharacterLabel.ch_elsa,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_combat",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.elsa,
                  CharactersSkill.eCharacterLabel.ch_elsa,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_ambidextrous_range",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.elsa,
                  CharactersSkill.eCharacterLabel.ch_elsa,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_extra_accuracy",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.elsa,
                  CharactersSkill.eCharacterLabel.ch_elsa,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_break-in",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.james,
                  CharactersSkill.eCharacterLabel.ch_james,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_sniper",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.james,
                  CharactersSkill.eCharacterLabel.ch_james,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_combat",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.james,
                  CharactersSkill.eCharacterLabel.ch_james,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_ambidextrous_range",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.james,
                  CharactersSkill.eCharacterLabel.ch_james,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_extra_dice",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.james,
                  CharactersSkill.eCharacterLabel.ch_james,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_extra_reload",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.joe,
                  CharactersSkill.eCharacterLabel.ch_joe,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_ambidextrous_melee",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.joe,
                  CharactersSkill.eCharacterLabel.ch_joe,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_move",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.joe,
                  CharactersSkill.eCharacterLabel.ch_joe,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_reroll",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.joe,
                  CharactersSkill.eCharacterLabel.ch_joe,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_roller_skater",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.joe,
                  CharactersSkill.eCharacterLabel.ch_joe,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_extra_accuracy",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.neema,
                  CharactersSkill.eCharacterLabel.ch_neema,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_dice",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.neema,
                  CharactersSkill.eCharacterLabel.ch_neema,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_combat",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.neema,
                  CharactersSkill.eCharacterLabel.ch_neema,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_tough",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.neema,
                  CharactersSkill.eCharacterLabel.ch_neema,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_toxic_immunity",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.neema,
                  CharactersSkill.eCharacterLabel.ch_neema,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_extra_reload",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.ned,
                  CharactersSkill.eCharacterLabel.ch_ned,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_damage",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.ned,
                  CharactersSkill.eCharacterLabel.ch_ned,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_combat",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.ned,
                  CharactersSkill.eCharacterLabel.ch_ned,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_tough",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.ned,
                  CharactersSkill.eCharacterLabel.ch_ned,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_steady_hand",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.ned,
                  CharactersSkill.eCharacterLabel.ch_ned,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_extra_accuracy",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.tiff,
                  CharactersSkill.eCharacterLabel.ch_tiff,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_accuracy",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.tiff,
                  CharactersSkill.eCharacterLabel.ch_tiff,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_combat",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.tiff,
                  CharactersSkill.eCharacterLabel.ch_tiff,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_sniper",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.tiff,
                  CharactersSkill.eCharacterLabel.ch_tiff,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_ambidextrous_range",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.tiff,
                  CharactersSkill.eCharacterLabel.ch_tiff,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_extra_range",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.belle,
                  CharactersSkill.eCharacterLabel.ch_belle,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_low_profile",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.belle,
                  CharactersSkill.eCharacterLabel.ch_belle,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_move",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.belle,
                  CharactersSkill.eCharacterLabel.ch_belle,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_ambidextrous_melee",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.belle,
                  CharactersSkill.eCharacterLabel.ch_belle,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_slippery",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.belle,
                  CharactersSkill.eCharacterLabel.ch_belle,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_roller_skater",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.louise,
                  CharactersSkill.eCharacterLabel.ch_louise,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_damage",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.louise,
                  CharactersSkill.eCharacterLabel.ch_louise,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_combat",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.louise,
                  CharactersSkill.eCharacterLabel.ch_louise,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_collect_walker",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.louise,
                  CharactersSkill.eCharacterLabel.ch_louise,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_extra_accuracy",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.louise,
                  CharactersSkill.eCharacterLabel.ch_louise,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_sniper",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.phil,
                  CharactersSkill.eCharacterLabel.ch_phil,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_combat",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.phil,
                  CharactersSkill.eCharacterLabel.ch_phil,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_damage",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.phil,
                  CharactersSkill.eCharacterLabel.ch_phil,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_sniper",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.phil,
                  CharactersSkill.eCharacterLabel.ch_phil,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_tough",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.phil,
                  CharactersSkill.eCharacterLabel.ch_phil,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_extra_accuracy",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.shannon,
                  CharactersSkill.eCharacterLabel.ch_shannon,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_combat",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.shannon,
                  CharactersSkill.eCharacterLabel.ch_shannon,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_dice",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.shannon,
                  CharactersSkill.eCharacterLabel.ch_shannon,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_reroll",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.shannon,
                  CharactersSkill.eCharacterLabel.ch_shannon,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_point_blank",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.shannon,
                  CharactersSkill.eCharacterLabel.ch_shannon,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_slippery",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.jane,
                  CharactersSkill.eCharacterLabel.ch_jane,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_dice",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.jane,
                  CharactersSkill.eCharacterLabel.ch_jane,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_combat",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.jane,
                  CharactersSkill.eCharacterLabel.ch_jane,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_reroll",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.jane,
                  CharactersSkill.eCharacterLabel.ch_jane,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_slippery",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.jane,
                  CharactersSkill.eCharacterLabel.ch_jane,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_extra_reload",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.parker,
                  CharactersSkill.eCharacterLabel.ch_parker,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_accuracy",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.parker,
                  CharactersSkill.eCharacterLabel.ch_parker,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_combat",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.parker,
                  CharactersSkill.eCharacterLabel.ch_parker,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_roller_skater",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.parker,
                  CharactersSkill.eCharacterLabel.ch_parker,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_extra_range",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.parker,
                  CharactersSkill.eCharacterLabel.ch_parker,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_extra_dice",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.raoul,
                  CharactersSkill.eCharacterLabel.ch_raoul,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_combat",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.raoul,
                  CharactersSkill.eCharacterLabel.ch_raoul,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_damage",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.raoul,
                  CharactersSkill.eCharacterLabel.ch_raoul,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_medic",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.raoul,
                  CharactersSkill.eCharacterLabel.ch_raoul,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_reroll",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.raoul,
                  CharactersSkill.eCharacterLabel.ch_raoul,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_toxic_immunity",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.julien,
                  CharactersSkill.eCharacterLabel.ch_julien,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_extra_damage",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.julien,
                  CharactersSkill.eCharacterLabel.ch_julien,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_combat",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.julien,
                  CharactersSkill.eCharacterLabel.ch_julien,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_steady_hand",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.julien,
                  CharactersSkill.eCharacterLabel.ch_julien,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_extra_accuracy",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.julien,
                  CharactersSkill.eCharacterLabel.ch_julien,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_low_profile",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.mitch,
                  CharactersSkill.eCharacterLabel.ch_mitch,
                  18,
                  3,
                  8,
                  0,
                  0,
                  0,
                  "ab_reroll",
                  2
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.mitch,
                  CharactersSkill.eCharacterLabel.ch_mitch,
                  18,
                  4,
                  9,
                  11,
                  0,
                  0,
                  "ab_extra_move",
                  3
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.mitch,
                  CharactersSkill.eCharacterLabel.ch_mitch,
                  18,
                  5,
                  10,
                  12,
                  14,
                  0,
                  "ab_collect_walker",
                  4
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.mitch,
                  CharactersSkill.eCharacterLabel.ch_mitch,
                  18,
                  6,
                  11,
                  13,
                  15,
                  17,
                  "ab_slippery",
                  5
                ),
                new CharactersSkill(
                  CharactersSkill.eCharacterName.mitch,
                  CharactersSkill.eCharacterLabel.ch_mitch,
                  18,
                  7,
                  12,
                  14,
                  16,
                  18,
                  "ab_medic",
                  5
                ),
            };
   		}


        /// <summary>
        /// Creates a new enumerator on each call, so two foreach loops over the same sheet keep
        /// independent positions; the enumerator holds this sheet rather than its array.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator() {
            return new SheetEnumerator(this);
        }

        /// <summary>
        /// Reads the array currently in place, giving 100 after Init. Since Init always builds 100
        /// rows, the valid index range for the indexer and Random is 0 to 99.
        /// </summary>
        public int Length {
            get {
                return _rows.Length;
            }
        }

        /// <summary>
        /// Read-only at the array level, but rows are class instances with public fields, so
        /// changing a returned row's fields changes the sheet's data for every later reader. An
        /// index outside 0 to Length - 1 throws IndexOutOfRangeException.
        /// </summary>
        public CharactersSkill this[int index] {
            get {
                return _rows[index];
            }
        }

        /// <summary>
        /// Returns the sheet's own array, not a copy, so assigning an element through it replaces
        /// that row for the indexer, Random and enumeration until Init runs again.
        /// </summary>
        public CharactersSkill[] ToArray() {
            return _rows;
        }

        /// <summary>
        /// The int overload of UnityEngine.Random.Range excludes its upper bound, so Range(0, 100)
        /// gives 0 to 99 and every row, including the last, can be chosen with equal chance. It
        /// draws from Unity's shared generator, so seeding that generator elsewhere makes these
        /// picks repeatable. Before Init it returns null.
        /// </summary>
        public CharactersSkill Random() {
            // With the current table, a draw of 37 falls in joe's group (37 / 5 = 7) at position 2
            // within it, returning the row with abilityLabel "ab_reroll" and maxAbilityRank 4.
            return _rows[UnityEngine.Random.Range(0, _rows.Length)];
        }
   
        /// <summary>
        /// Walks the sheet by position. As a nested class it can read the private _rows field, and
        /// it reads t._rows afresh on every call instead of caching the array, so if Init replaces
        /// the array mid-loop the walk continues at the same index in the new one.
        /// </summary>
        class SheetEnumerator : System.Collections.IEnumerator {
            /// <summary>
            /// -1 marks the position before the first row, so MoveNext must run before Current, as
            /// IEnumerator requires.
            /// </summary>
            private int idx = -1;

            /// <summary>
            /// The sheet being walked, fixed for the enumerator's lifetime.
            /// </summary>
            private SheetCharactersSkill t;

            public SheetEnumerator(SheetCharactersSkill t) {
                this.t = t;
            }
            /// <summary>
            /// Advances only while another row exists. With 100 rows, idx climbs from -1 to 99 over
            /// 100 calls that return true; the 101st call returns false and leaves idx at 99
            /// instead of moving past the end. For an empty array, Length - 1 is -1, so the first
            /// call already returns false.
            /// </summary>
            public bool MoveNext() {
                if (idx < t._rows.Length - 1) {
                    // Incrementing before returning true means the first successful call moves
                    // from -1 to 0, the first row.
                    idx++;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Sets the position back before the first row, so the next MoveNext lands on index 0
            /// and the walk starts over.
            /// </summary>
            public void Reset() {
                idx = -1;
            }
            
            /// <summary>
            /// Returns the row at idx without checking the position. At -1 (before the first
            /// MoveNext, or after Reset) the array access throws IndexOutOfRangeException. After
            /// MoveNext has returned false it still returns the last row, because idx was never
            /// moved past it.
            /// </summary>
            public object Current {
                get {
                    return t._rows[idx];
                }
            }
        }
        
    }
   
}
