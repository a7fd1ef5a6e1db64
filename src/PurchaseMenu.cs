/// <summary>
/// The purchase confirmation and coin purchase screen. What it confirms or buys is in costIndex
/// (a coin pack), itemIndex and mode (a locked item); paying is not in this code.
/// </summary>
public sealed class PurchaseMenu : MenuPanel {
	public static int costIndex;
	public static int itemIndex;
	public static PurchaseMode mode;
	
	public override Menus MenuType {
		get { return Menus.PurchaseConfirmation | Menus.PurchaseCoins; }
	}
}
