/*
 * Makes a vehicle design cell that shows itself on Start and locks itself for Other or an unbought
 * design. It hands choices to the vehicle display of the player whose input came last.
 */
using System.Linq;

public sealed class VehicleOption : Option {
	public VehicleDesign vehicle;
	
	void Start() {
		Display();
	}
	
	protected override void OnUnlock() {
		locked = StarUtility.DetermineVehicleLock((int) vehicle, this);
	}
	
	protected override ModelDisplay Selection {
		get { return this.FindMany<CharacterVehicleSelection>().First(c => c.player == MultiInputController.lastPlayerInput); }
	}
}
