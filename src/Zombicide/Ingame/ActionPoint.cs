/*
 * One action slot of a character: its type, whether it is locked, whether it was spent this turn,
 * and the danger level at which it unlocks. Only changes to WasUsed raise PropertyChanged, and
 * always with an empty property name.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Ingame.Characters.Skills;

namespace Selrolor.Zombicide.Ingame
{
	public class ActionPoint : IActionPoint
	{
		bool _wasUsed;

		public ActionPoint (ActionType actionType, bool locked, BoardSkill boardSkill = null)
		{
			ActionType = actionType;
			IsLocked = locked;
			WasUsed = false;

			// A slot with no skill unlocks at Blue; a skill slot takes its unlock level from the
			// skill.
			UnlockLevel = boardSkill != null ? boardSkill.UnlockDangerLevel : DangerLevel.Blue;
			BoardSkill = boardSkill;
		}

		public ActionType ActionType { get; set; }

		public BoardSkill BoardSkill { get; private set; }

		public bool IsLocked { get; set; }

		public bool WasUsed
		{
			get {
				return _wasUsed;
			}
			set {
				_wasUsed = value;
				NotifyPropertyChanged ();
			}
		}

        public DangerLevel UnlockLevel { get; private set; }

		public event PropertyChangedEventHandler PropertyChanged;
		void NotifyPropertyChanged(string propertyName = "")
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
