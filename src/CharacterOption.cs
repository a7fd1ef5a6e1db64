/*
 * Makes a character cell that shows itself on Start and locks itself for Other or an unbought
 * character. It hands choices to the costume display of the player whose input came last, skipping
 * the mission display.
 */
using System.Linq;

public sealed class CharacterOption : Option {
	public Character character;
	
	void Start() {
		Display();
	}
	
	protected override void OnUnlock() {
		locked = StarUtility.DetermineCharacterLock((int) character, this);
	}
	
	protected override ModelDisplay Selection {
		get { return this.FindMany<CharacterCostumeSelection>().First(c => !c.isAdventure && c.player == MultiInputController.lastPlayerInput); }
	}
}
