using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class MissionSelect : MenuPanel {
	public float interval = -5f;
	public GameObject anchor;

	public MissionOption missionOptionPrefab;
	
	public CharacterCostumeSelection playerAvatar;
	public List<UISprite> stars = new List<UISprite>(3);
	public UILabel title;
	public UILabel info;
	
	static int lastSelectedMission;
	
	public List<Character> missionCharacterAssociations = new List<Character>(10);
	public List<MissionType> missionTypeAssociations = new List<MissionType>(10);
	public List<VehicleMode> missionVehicleAssociations = new List<VehicleMode>(10);
	public List<int> missionTrackAssociations = new List<int>(10);
	
	readonly List<MissionOption> missions = new List<MissionOption>();
	
	public override Menus MenuType {
		get { return Menus.MissionSelect; }
	}
	
	void Awake() {
		// A remembered mission whose preceding mission has no score is reset to the first mission.
		if(lastSelectedMission != 0 && PersistentData.Sing.players[0].missionScores[lastSelectedMission-1] <= 0) {
			lastSelectedMission = 0;
		}
	}
	
	public override void Show(int delta) {
		base.Show(delta);
		
		//Once we activate the adventure menu the avatar materials of the first player are reset for every character
		//Required for the cost calculations in CharacterCostume
		foreach(Character character in EnumUtil.GetValues(typeof(Character))) {
			PersistentData.Sing.players[0].avatarMaterials[character] = 0;
		}
	}
	
	/// <summary>
	/// Select is delayed by 0.1 seconds, likely so the option list built below exists before the
	/// side panel is filled.
	/// </summary>
	void Start() {
		this.Invoke(() => Select(lastSelectedMission), 0.1f);
		
		int missionsPerColumn = 5;
		var missionHeight = missionOptionPrefab.background.transform.localScale.y + interval;
		var missionWidth = missionOptionPrefab.background.transform.localScale.x;
		
		// Centres the column vertically: with 5 per column, offset is 2.5 heights minus half a
		// height, which is 2 heights above the anchor.
		var centre = (missionsPerColumn / 2f) * missionHeight;
		var half = missionHeight / 2f;
		var offset =  centre - half;
		
		// Ten missions are laid out as two columns of five, and the association lists are indexed
		// by the same 0 to 9.
		for(int i = 0; i < 10; i++) {
			
			var missionInstance = missionOptionPrefab.InstantiateToParentLocal(anchor.transform);
			missionInstance.locked = StarUtility.DetermineAdventureLock(i);

			missions.Add(missionInstance);
			missionInstance.transform.SetY(-(i % missionsPerColumn) * missionHeight + offset);
			missionInstance.transform.SetX(missionWidth * 0.5f - 2f * missionWidth * 0.5f / 2f + (i / missionsPerColumn) * (missionWidth + interval) - 60f);
			missionInstance.label.text = missionInstance.locked ? "(KC) " + Purchases.MISSION_PRICE : LocalisationUtility.GetAdventureName(i+1);
			missionInstance.missionSelect = this;
			missionInstance.mission = i;
			
			if(i == lastSelectedMission) {
				UICamera.selectedObject = missionInstance.buttonKeys.gameObject;
			}
		}
		
		for(int i = 0; i < missions.Count; i ++) {
			var m = missions[i];
			// The neighbours above and below wrap within the same column of five, so index 0 links
			// to 4 and index 4 links to 0.
			var aboveIndex = i-1;
			
			if(aboveIndex < 0) {
				aboveIndex += missionsPerColumn;
			}
			
			// The neighbours left and right jump by five and wrap across all ten, so index 2 links
			// to 7 in both directions.
			var leftIndex = i - missionsPerColumn;
			if(leftIndex < 0) {
				leftIndex += 10;
			}
			
			var missionAbove = missions[aboveIndex % missionsPerColumn + (i / missionsPerColumn) * missionsPerColumn];
			var missionBelow = missions[(i+1) % missionsPerColumn + (i / missionsPerColumn) * missionsPerColumn];
			var missionLeft = missions[leftIndex % 10];
			var missionRight = missions[(i+missionsPerColumn) % 10];
			// Locked targets give null, which blocks moving onto them.
			m.buttonKeys.selectOnUp = missionAbove.locked ? null : missionAbove.buttonKeys;
			m.buttonKeys.selectOnDown = missionBelow.locked ? null : missionBelow.buttonKeys;
			m.buttonKeys.selectOnLeft = missionLeft.locked ? null : missionLeft.buttonKeys;
			m.buttonKeys.selectOnRight = missionRight.locked ? null : missionRight.buttonKeys;
		}
		
		// Clicking the remembered mission fills the selected track and player data at once. If it
		// is locked, the purchase screen opens instead.
		missions[lastSelectedMission].SendMessage("OnClick");
	}
	
	public void Select(int mission) {
		lastSelectedMission = mission;
		playerAvatar.Show(missionCharacterAssociations[mission], 0);
		var pd = PersistentData.Sing;

		// Missions beyond the stored scores count as zero stars; at most the number of star
		// sprites is lit.
		var numStars = pd.players[0].missionScores.Count > mission ? pd.players[0].missionScores[mission] : 0;
		stars.ForEach(s => s.spriteName = "starEmpty");
		stars.Take(numStars).ForEach(s => s.spriteName = "star");
		title.text = LocalisationUtility.GetAdventureTypeName(missionTypeAssociations[mission]);
		info.text = LocalisationUtility.GetAdventureDescription(missionTypeAssociations[mission]);
	}
	
	void Confirm() {
		var pd = PersistentData.Sing;
		if(Prefs.VERSION_TYPE == MobileGameVersion.Lite || Prefs.VERSION_TYPE == MobileGameVersion.Standard) {
			pd.Menu = Menus.Game;
		} else {
			pd.Menu = Menus.VehicleSelect;
		}
	}
}
